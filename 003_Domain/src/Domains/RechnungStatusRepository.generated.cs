/*
 * Reads invoice statuses that belong to the current UserView, ordered by Code, either as tracked
 * entities or as untracked copies whose Status text has been replaced through SprachFactory.
 */
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using System.Collections.Generic;
using System.Linq;
using Core.Utilities;

namespace Domain.Domains
{
	public partial class RechnungStatusRepository : Repository<RechnungStatus>
	{
		public RechnungStatusRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context) 
		{  
			_unitOfWork = unitOfWork;
		}
		public override List<RechnungStatus> GetAll()
		{
			return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Code).ToList();
		}

		public override List<RechnungStatus> GetAllReadOnly()
		{
			// These entities are untracked, so replacing Status below changes only these copies
			// and is never saved through change tracking.
			List<RechnungStatus> List = _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Code).ToList(); 
			foreach (RechnungStatus d in List) 
			{
				d.Status = SprachFactory.Get(d.Status, "");
			}
			return List;
		}
	}
}
