/*
 * Entity Framework context of the payroll program, which shares this data layer; UnitOfWork
 * picks it when the product name is PrimeLohnbuchhaltung.
 */
namespace DataAccess.Models
{
    using DataAccess.DAL;
    using System.Data.Entity;

    [DbConfigurationType(typeof(DbConfigurations))]
    public class PrimeLohnbuchhaltungModel : DbContext
    {
        public PrimeLohnbuchhaltungModel()
            : base(UnitOfWork.ConnectionString)
        {
        }

        public DbSet<Mitarbeiter> Mitarbeiter { get; set; }
    }
}
