/*
 * Reads and writes BackupExclude records through the context of the given unit of work, which it
 * also keeps.
 */
using DataAccess.DAL;
using DataAccess.Models;

namespace Domain.Domains
{
    public class BackupExcludeRepository : Repository<BackupExclude>
    {
        public BackupExcludeRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }
    }
}
