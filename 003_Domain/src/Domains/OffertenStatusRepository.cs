/*
 * Reads offer statuses of the current UserView in Code order and finds statuses whose translated
 * text occurs more than once. GetDuplicateData builds on GetAllReadOnly, so duplicates are judged
 * by the text after SprachFactory.Get, not by the stored value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using DataAccess.DAL;
using DataAccess.Models;
using DataAccess.DTO;
using Core.Utilities;


namespace Domain.Domains
{
    public class OffertenStatusRepository : Repository<OffertenStatus>
    {


        public OffertenStatusRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }

        public override List<OffertenStatus> GetAll()
        {
            return _dbSet
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code)
                .ToList();
        }

        public override List<OffertenStatus> GetAllReadOnly()
        {
            List<OffertenStatus> list = _dbSet.AsNoTracking()
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code)
                .ToList();

            // The list is untracked, so replacing Status with its translation changes only the
            // returned objects, not the stored rows.
            foreach (OffertenStatus entity in list)
            {
                entity.Status = SprachFactory.Get(entity.Status);
            }

            return list;
        }


        public List<OffertenStatusDTO> GetComboView()
        {
            return _dbSet
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code)
                .ProjectTo<OffertenStatusDTO>()
                .ToList();
        }


        /// <summary>
        /// Returns two parallel lists: oldOID[i] is the oldest status of a duplicate group and
        /// newOID[i] is one of that group's newer members. For example, if A, B and C share a text
        /// and were modified in that order, the result is oldOID [A, A] and newOID [B, C]. Statuses
        /// with a unique text add nothing.
        /// </summary>
        public void GetDuplicateData(out List<Guid> oldOID, out List<Guid> newOID)
        {
            oldOID = new List<Guid>();
            newOID = new List<Guid>();

            //group data and find the duplicates
            foreach (var x in GetAllReadOnly()
                .GroupBy(i => i.Status)
                .Where(x => x.Count() > 1))
            {
                // OrderBy is stable, so statuses with equal DateModified keep their Code order,
                // and the one with the lowest Code counts as oldest.
                var sortedlist = x.OrderBy(i => i.DateModified);

                //iterate thru the duplicates and make the newer one point to the older one's name 
                foreach (var tbl in sortedlist)
                {
                    if (sortedlist.ElementAt(0).OID != tbl.OID)
                    {
                        oldOID.Add(sortedlist.ElementAt(0).OID);
                        newOID.Add(tbl.OID);
                    }
                }
            }
        }
    }
}
