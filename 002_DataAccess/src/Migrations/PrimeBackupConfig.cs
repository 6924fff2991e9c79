/*
 * Migrations configuration of PrimeBackupModel: automatic migrations only, with the same T-SQL
 * functions as PrimeOffertenRechnungenConfig.
 */
using System.Data.Entity;
using System.Data.Entity.Migrations;
using DataAccess.Models;

namespace DataAccess.Migrations
{
    internal sealed class PrimeBackupConfig : DbMigrationsConfiguration<PrimeBackupModel>
    {
        public PrimeBackupConfig()
        {
            AutomaticMigrationsEnabled = true;
            AutomaticMigrationDataLossAllowed = false;
            ContextKey = "DataAccess.Models.PrimeBackupModel";
        }

        protected override void Seed(PrimeBackupModel context)
        {
            foreach (var sql in PrimeOffertenRechnungenConfig.TsqlFunctions)
                context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sql);
        }
    }
}
