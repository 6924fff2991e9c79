/*
 * Lists BackupFile records of the current user view, sorted by FromFile. Both list methods use the
 * same filter and order. One returns tracked entities that can be edited and saved, and the other
 * returns untracked ones meant only for display.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DAL;
using DataAccess.Models;

namespace Domain.Domains
{
    public class BackupFileRepository : Repository<BackupFile>
    {
        public BackupFileRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }

        public override List<BackupFile> GetAll()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.FromFile)
                .ToList();
        }

        public override List<BackupFile> GetAllReadOnly()
        {
            return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.FromFile)
                .ToList();
        }
    }
}
