/*
 * Entity Framework context of the marketing program, which shares this data layer; UnitOfWork
 * picks it when the product name is PrimeMarketing.
 */
namespace DataAccess.Models
{
    using DataAccess.DAL;
    using System.Data.Entity;

    [DbConfigurationType(typeof(DbConfigurations))]
    public class PrimeMarketingModel : DbContext
    {
        public PrimeMarketingModel()
            : base(UnitOfWork.ConnectionString)
        {
        }

        public DbSet<RegisterData> RegisterData { get; set; }
    }
}
