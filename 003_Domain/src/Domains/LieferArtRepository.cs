/*
 * Lists delivery types of the current user view in Code order, either as tracked entities, as
 * combo-box DTOs, or untracked with translated names. The translated names are also the basis for
 * finding duplicate records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using AutoMapper.QueryableExtensions;
using Core.Utilities;

namespace Domain.Domains
{
    public class LieferArtRepository : Repository<LieferArt>
    {
        public LieferArtRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }

        public override List<LieferArt> GetAll()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code)
                .ToList();
        }

        public override List<LieferArt> GetAllReadOnly()
        {
            var list = _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code)
                .ToList();

            // Translation happens on untracked entities, so the stored names in the database are
            // left unchanged.
            foreach (var item in list)
            {
                item.Name = SprachFactory.Get(item.Name);
            }

            return list;
        }

        public List<LieferArtDTO> GetComboView()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code)
                .ProjectTo<LieferArtDTO>().ToList();
        }

        /// <summary>
        /// Groups by translated name and pairs the earliest-modified record of each group with
        /// every later one. Example: X, Y and Z at times 1, 2 and 3 yield oldOID X, X and newOID Y,
        /// Z. Equal times keep Code order, and names appearing once add nothing.
        /// </summary>
        public void GetDuplicateData(out List<Guid> oldOID, out List<Guid> newOID)
        {
            oldOID = new List<Guid>();
            newOID = new List<Guid>();

            var dbl = GetAllReadOnly()
                        .GroupBy(i => i.Name)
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
