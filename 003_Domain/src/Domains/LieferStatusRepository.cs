/*
 * Lists delivery statuses of the current user view in Code order, either as tracked entities, as
 * combo-box DTOs, or untracked with translated status texts. It also detects duplicates among
 * those translated texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper.QueryableExtensions;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using Core.Utilities;

namespace Domain.Domains
{
    public class LieferStatusRepository : Repository<LieferStatus>
    {
        public LieferStatusRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }

        public override List<LieferStatus> GetAll()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code).ToList();
                
        }

        public override List<LieferStatus> GetAllReadOnly()
        {
            var list = _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code)
                .ToList();

            // Status texts are translated on untracked entities, so the translations are never
            // saved back to the database.
            foreach (var item in list)
            {
                item.Status = SprachFactory.Get(item.Status);
            }

            return list;
        }

        public List<LieferStatusDTO> GetComboView()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code)
                .ProjectTo<LieferStatusDTO>().ToList();
        }

        /// <summary>
        /// Groups by translated Status and pairs the record with the earliest DateModified in each
        /// group with every other member. Example: P, Q and R at times 1, 2 and 3 give oldOID P, P
        /// and newOID Q, R. Equal times keep Code order.
        /// </summary>
        public void GetDuplicateData(out List<Guid> oldOID, out List<Guid> newOID)
        {
            oldOID = new List<Guid>();
            newOID = new List<Guid>();

            var dbl = GetAllReadOnly()
                        .GroupBy(i => i.Status)
                        .Where(x => x.Count() > 1);

            foreach (var work in dbl)
            {
                var sec = work.OrderBy(i => i.DateModified);

                foreach (var p in sec)
                {
                    if (sec.ElementAt(0).OID != p.OID)
                    {
                        oldOID.Add(sec.ElementAt(0).OID);
                        newOID.Add(p.OID);
                    }
                }
            }
        }
    }
}
