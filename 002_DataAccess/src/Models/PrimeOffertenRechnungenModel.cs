/*
 * Entity Framework context for quoting, invoicing and their master data. It reads the same static
 * UnitOfWork.ConnectionString as the backup context and migrates to the latest
 * PrimeOffertenRechnungenConfig version on first use. Its SaveChanges override stamps audit fields
 * on every added or modified BaseEntity before EF writes the batch, overwriting any values callers
 * put in those fields.
 */
namespace DataAccess.Models
{
    using DataAccess.DAL;
    using DataAccess.Migrations;
    using System;
    using System.Data.Entity;
    using System.Linq;

    [DbConfigurationType(typeof(DbConfigurations))]
    public class PrimeOffertenRechnungenModel : DbContext
    {
        public PrimeOffertenRechnungenModel()
            : base(UnitOfWork.ConnectionString)
        {
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<PrimeOffertenRechnungenModel, PrimeOffertenRechnungenConfig>());
        }

        public override int SaveChanges()
        {
            // Only BaseEntity entries that are Added or Modified are stamped. Deleted and
            // Unchanged entries, and types such as SprachText that don't derive from BaseEntity,
            // pass through untouched.
            foreach (var e in this.ChangeTracker.Entries().Where(x => x.Entity is BaseEntity && (x.State == EntityState.Modified || x.State == EntityState.Added)))
            {
                BaseEntity ChangedOrAddedEntity = (BaseEntity)e.Entity;
                // An entity without a RowVersion is treated as new: a Modified entry with a null
                // RowVersion is switched to Added, so EF inserts it instead of updating it, and it
                // also gets the creation stamps below.
                if (ChangedOrAddedEntity.RowVersion == null) { e.State = EntityState.Added; }
                if (e.State == EntityState.Added)
                {
                    // Creation stamps are written only for inserts; updates leave DateCreated and
                    // UserCreated alone.
                    ChangedOrAddedEntity.DateCreated = DateTime.Now;
                    ChangedOrAddedEntity.UserCreated = DataAccess.DAL.UnitOfWork.LoginUserName;
                    ChangedOrAddedEntity.UserView = DataAccess.DAL.UnitOfWork.UserView;
                }
                // Inserts get these too, so a new row carries DateModified equal to or just after
                // DateCreated, both in local time.
                ChangedOrAddedEntity.DateModified = DateTime.Now;
                ChangedOrAddedEntity.UserModified = DataAccess.DAL.UnitOfWork.LoginUserName;
                ChangedOrAddedEntity.UserView = DataAccess.DAL.UnitOfWork.UserView;
            }
            // The state changes above must happen before this call, because EF builds its INSERT
            // and UPDATE commands from the states it finds here.
            return base.SaveChanges();
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Add(new DecimalPrecisionAttributeConvention());
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.ColumnAttributeConvention>();
            modelBuilder.Conventions.Add(new NtextAsLongtextColumnAttributeConvention());
            modelBuilder.Properties<string>().Configure(s => s.HasMaxLength(500).HasColumnType("nvarchar"));
            base.OnModelCreating(modelBuilder);
        }

        public DbSet<Role> Role { get; set; }
        public DbSet<User> User { get; set; }
        public DbSet<UserRole> UserRole { get; set; }
        public DbSet<UserGroup> UserGroup { get; set; }

        public DbSet<SprachText> SprachText { get; set; }
        public DbSet<SettingMenu> SettingMenu { get; set; }
        public DbSet<Setting> Setting { get; set; }
        public DbSet<Counter> Counter { get; set; }

        public DbSet<Kontakt> Kontakt { get; set; }
        public DbSet<Mwst> Mwst { get; set; }
        public DbSet<Einheit> Einheit { get; set; }
        public DbSet<Waehrung> Waehrung { get; set; }

        public DbSet<Artikel> Artikel { get; set; }

        public DbSet<Offerte> Offerte { get; set; }
        public DbSet<OffertArtikel> OffertArtikel { get; set; }

        public DbSet<Rechnung> Rechnung { get; set; }
        public DbSet<RechnungArtikel> RechnungArtikel { get; set; }

        public DbSet<OffertenStatus> OffertenStatus { get; set; }
        public DbSet<RechnungStatus> RechnungStatus { get; set; }
        public DbSet<LieferStatus> LieferStatus { get; set; }
        public DbSet<LieferArt> LieferArt { get; set; }
        public DbSet<ZahlungsArt> ZahlungsArt { get; set; }

        public DbSet<Document> Document { get; set; }
        public DbSet<Buchung> Buchung { get; set; }
        public DbSet<AboRechnung> AboRechnung { get; set; }
    }
}
