/*
 * Lists payment types of the current user view in Code order, either as tracked entities, as DTOs
 * for combo boxes, or untracked with translated names. It then finds duplicates among those
 * translated names.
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
    public class ZahlungsArtRepository : Repository<ZahlungsArt>
    {
        public ZahlungsArtRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }

        public override List<ZahlungsArt> GetAll()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code)
                .ToList();
        }

        public List<ZahlungsArtDTO> GetComboView()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code)
                .ProjectTo<ZahlungsArtDTO>().ToList();
        }

        public override List<ZahlungsArt> GetAllReadOnly()
        {
            var list = _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Code)
                .ToList();

            // Names are translated on untracked entities, so the translated text stays in memory
            // and is not written back.
            foreach (var item in list)
            {
                item.Name = SprachFactory.Get(item.Name);
            }

            return list;
        }

        /// <summary>
        /// Duplicates are grouped by translated name, and the record with the earliest DateModified
        /// in each group is paired with every other one. Example: A, B and C modified at times 1, 2
        /// and 3 give oldOID A, A and newOID B, C. Ties keep Code order.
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
