/*
 * Reads and writes BackupDirRec records through the context of the given unit of work, which it
 * also keeps.
 */
using DataAccess.DAL;
using DataAccess.Models;

namespace Domain.Domains
{
    public class BackupDirRecRepository : Repository<BackupDirRec>
    {
        public BackupDirRecRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }
    }
}
