/*
 * Entity Framework context over the backup tables, exposing six entity sets. Each instance
 * connects through the static UnitOfWork.ConnectionString and registers a migrating initializer,
 * so pending PrimeBackupConfig migrations are applied when the context first reaches the database.
 */
namespace DataAccess.Models
{
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration.Conventions;

    using DataAccess.DAL;
    using DataAccess.Migrations;

    [DbConfigurationType(typeof(DbConfigurations))]
    public class PrimeBackupModel : DbContext
    {
        public PrimeBackupModel()
            : base(UnitOfWork.ConnectionString)
        {
            // Every constructor call registers the same initializer again; EF runs the migration
            // check once per application domain.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<PrimeBackupModel, PrimeBackupConfig>());
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Add(new DecimalPrecisionAttributeConvention());
            // Model-wide rule for every string property: an nvarchar column with a length of 500.
            modelBuilder.Properties<string>().Configure(s => s.HasMaxLength(500).HasColumnType("nvarchar"));
            base.OnModelCreating(modelBuilder);
        }

        public virtual DbSet<Verzeichnis> Verzeichnis { get; set; }
        public virtual DbSet<BackupDir> BackupDir { get; set; }
        public virtual DbSet<BackupFileMask> BackupFileMask { get; set; }
        public virtual DbSet<BackupDirRec> BackupDirRec { get; set; }
        public virtual DbSet<BackupFile> BackupFile { get; set; }
        public virtual DbSet<BackupExclude> BackupExclude { get; set; }
    }
}
