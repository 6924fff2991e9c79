/*
 * Tells Entity Framework which failed database operations to retry. Only a SqlException with a
 * listed error number or a TimeoutException qualifies. The base DbExecutionStrategy performs the
 * retries itself; this class only judges each exception.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;

namespace DataAccess.DAL
{
    public class PrimeExecutionStrategy : DbExecutionStrategy
    {
        /// <summary>
        /// Both limits go unchanged to the base class, which caps the number of attempts and the
        /// wait between them.
        /// </summary>
        public PrimeExecutionStrategy(int maxRetryCount, TimeSpan maxDelay) : base(maxRetryCount, maxDelay)
        {
        }

        protected override bool ShouldRetryOn(Exception ex)
        {
            var retry = false;
            var sqlException = ex as SqlException;
            if (sqlException != null)
            {
                var errorsNumbersListToRetry = new[]
                {
                                   -2,
                                   20,
                                   64,
                                   121,
                                   233,
                                   1205, // Deadlock-Fehlermeldungen sollen zu einem Retry f√ºhren.
                                   1236,
                                   10053,
                                   10054,
                                   10060,
                                   10928,
                                   10929,
                                   40143,
                                   40197,
                                   40501,
                                   40540,
                                   40613
                               };

                // A SqlException can hold several errors, and one listed number anywhere among
                // them is enough to retry.
                if (sqlException.Errors.Cast<SqlError>().Any(x => errorsNumbersListToRetry.Contains(x.Number)))
                {
                    retry = true;
                }
            }
            // Any exception that is neither matched here nor above returns false, so it is not
            // retried.
            if (ex is TimeoutException)
            {
                retry = true;
            }

            return retry;
        }
    }
}
