/*
 * Reads credit-note bookings, meaning only Buchung rows of the current UserView whose Typ is
 * "Gutschrift", with the newest Datum first in the entity lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using DataAccess.DAL;
using DataAccess.Models;
using DataAccess.DTO;
using Core.Utilities;
using Core.Settings;


namespace Domain.Domains
{
    public class GutschriftRepository : Repository<Buchung>
    {


        /// <summary>
        /// Hands the context to the base repository and keeps the unit of work.
        /// </summary>
        public GutschriftRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }

        public override List<Buchung> GetAll()
        {
            return _dbSet
                .Where(o => o.UserView == UnitOfWork.UserView && o.Typ == "Gutschrift")
                .OrderByDescending(o => o.Datum)
                .ToList();
        }

        public override List<Buchung> GetAllReadOnly()
        {
            return _dbSet.AsNoTracking()
                .Where(o => o.UserView == UnitOfWork.UserView && o.Typ == "Gutschrift")
                .OrderByDescending(o => o.Datum)
                .ToList();
        }



        /// <summary>
        /// Projects the same credit notes to BuchungDTO inside the query; no order is applied here,
        /// so rows come back in whatever order the database returns.
        /// </summary>
        public override object GetListView()
        {
            return _dbSet
                .Where(o => o.UserView == UnitOfWork.UserView && o.Typ == "Gutschrift")
                .ProjectTo<BuchungDTO>()
                .ToList();
        }
    }
}
