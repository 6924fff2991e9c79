/*
 * Feeds the status dropdown with DTOs projected inside the query, and pairs duplicate statuses by
 * the Status text that GetAllReadOnly has already passed through SprachFactory.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;

namespace Domain.Domains
{
    public partial class RechnungStatusRepository
    {
        public List<RechnungStatusDTO> GetComboView()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Code).ProjectTo<RechnungStatusDTO>().ToList();
        }

        public void GetDuplicateData(out List<System.Guid> oldOID, out List<System.Guid> newOID)
        {
            oldOID = new List<System.Guid>();
            newOID = new List<System.Guid>();
            foreach (var group in GetAllReadOnly().GroupBy(i => i.Status).Where(x => x.Count() > 1))
            {
                // The group is sorted by ascending DateModified, so the oldest record is paired
                // with every later one. For example, records A, B and C give oldOID [A, A] and
                // newOID [B, C], and the two lists always have the same length.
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
