/*
 * Reads and writes BackupFileMask records through the context of the given unit of work, which it
 * also keeps.
 */
using DataAccess.DAL;
using DataAccess.Models;

namespace Domain.Domains
{
    public class BackupFileMaskRepository : Repository<BackupFileMask>
    {
        public BackupFileMaskRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }
    }
}
