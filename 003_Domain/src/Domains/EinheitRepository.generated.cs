/*
 * Reads the units that belong to the current UserView, ordered by Name, either as tracked entities
 * for editing or as untracked entities for display.
 */
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using System.Collections.Generic;
using System.Linq;
using Core.Utilities;

namespace Domain.Domains
{
	public partial class EinheitRepository : Repository<Einheit>
	{
		public EinheitRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context) 
		{  
			// This unit of work is kept so that other code in this class can build more
			// repositories that share it.
			_unitOfWork = unitOfWork;
		}
		public override List<Einheit> GetAll()
		{
			return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ToList();
		}

		public override List<Einheit> GetAllReadOnly()
		{
			return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ToList();
		}
	}
}
