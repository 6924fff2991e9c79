/*
 * Migrations configuration of PrimeOffertenRechnungenModel: automatic migrations only. Seed()
 * runs on every Initialize(true) and makes the T-SQL functions the code's raw SQL calls
 * (GETDATE, GETUTCDATE, DB_NAME).
 */
using System.Data.Entity;
using System.Data.Entity.Migrations;
using DataAccess.Models;

namespace DataAccess.Migrations
{
    internal sealed class PrimeOffertenRechnungenConfig : DbMigrationsConfiguration<PrimeOffertenRechnungenModel>
    {
        public static readonly string[] TsqlFunctions =
        {
            "CREATE FUNCTION IF NOT EXISTS GETDATE() RETURNS DATETIME(3) NOT DETERMINISTIC NO SQL RETURN NOW(3)",
            "CREATE FUNCTION IF NOT EXISTS GETUTCDATE() RETURNS DATETIME(3) NOT DETERMINISTIC NO SQL RETURN UTC_TIMESTAMP(3)",
            "CREATE FUNCTION IF NOT EXISTS DB_NAME() RETURNS VARCHAR(64) NOT DETERMINISTIC NO SQL RETURN DATABASE()",
        };

        public PrimeOffertenRechnungenConfig()
        {
            AutomaticMigrationsEnabled = true;
            AutomaticMigrationDataLossAllowed = false;
            // Same key that CreateIfNotExists() writes, so both paths see one history.
            ContextKey = "DataAccess.Models.PrimeOffertenRechnungenModel";
        }

        protected override void Seed(PrimeOffertenRechnungenModel context)
        {
            foreach (var sql in TsqlFunctions)
                context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sql);
        }
    }
}
