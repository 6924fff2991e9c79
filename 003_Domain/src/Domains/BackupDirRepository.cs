/*
 * Reads and writes BackupDir records through the context of the given unit of work, which it also
 * keeps.
 */
using DataAccess.DAL;
using DataAccess.Models;

namespace Domain.Domains
{
    public class BackupDirRepository : Repository<BackupDir>
    {
        public BackupDirRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }
    }
}
