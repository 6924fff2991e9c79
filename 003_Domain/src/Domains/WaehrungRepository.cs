/*
 * Lists the currencies of the current user view in Name order, either as tracked entities, as
 * combo-box DTOs or untracked, and finds currencies that share a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper.QueryableExtensions;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;

namespace Domain.Domains
{
    public class WaehrungRepository : Repository<Waehrung>
    {
        public WaehrungRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }

        public override List<Waehrung> GetAll()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ToList();
        }

        public override List<Waehrung> GetAllReadOnly()
        {
            return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ToList();
        }

        public List<WaehrungDTO> GetComboView()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ProjectTo<WaehrungDTO>().ToList();
        }

        /// <summary>
        /// Currencies are grouped by Name, and the record with the earliest DateModified in each
        /// group is paired with every other one, as ToolsForm.RemoveDuplicate expects.
        /// </summary>
        public void GetDuplicateData(out List<Guid> oldOID, out List<Guid> newOID)
        {
            oldOID = new List<Guid>();
            newOID = new List<Guid>();

            foreach (var group in GetAllReadOnly().GroupBy(i => i.Name).Where(x => x.Count() > 1))
            {
                var doubletten = group.OrderBy(i => i.DateModified);
                foreach (var d in doubletten)
                {
                    if (doubletten.ElementAt(0).OID != d.OID)
                    {
                        oldOID.Add(doubletten.ElementAt(0).OID);
                        newOID.Add(d.OID);
                    }
                }
            }
        }
    }
}
