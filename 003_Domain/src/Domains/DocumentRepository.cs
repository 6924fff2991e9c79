/*
 * Lists documents of the current user view, newest first, either as DTOs for a chosen time span or
 * as whole entities. Administrators get every document of the view, and all others get only those
 * whose UserCreated matches the logged-in user name. The span key becomes a start date before the
 * role check picks the query. The tracked and untracked list methods differ only in change
 * tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Login;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using AutoMapper.QueryableExtensions;

namespace Domain.Domains
{
    public class DocumentRepository : Repository<Document>
    {
        public DocumentRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }

        // Dokumenten für letzten

        public List<DocumentDTO> GetListView(String view)
        {
            // Keys other than the listed ones, such as null or "0", keep this lowest date, so
            // every document passes the date filter.
            DateTime seit = DateTime.MinValue;

            if (view == "7")
            {
                seit = DateTime.Now.AddDays(-7);
            }
            if (view == "14")
            {
                seit = DateTime.Now.AddDays(-14);
            }
            // From "30" on, spans count calendar months or years, not days: called on 31 March,
            // "30" gives the last day of February.
            if (view == "30")
            {
                seit = DateTime.Now.AddMonths(-1);
            }
            if (view == "60")
            {
                seit = DateTime.Now.AddMonths(-2);
            }
            if (view == "90")
            {
                seit = DateTime.Now.AddMonths(-3);
            }
            if (view == "180")
            {
                seit = DateTime.Now.AddMonths(-6);
            }
            if (view == "365")
            {
                seit = DateTime.Now.AddYears(-1);
            }
            if (view == "730")
            {
                seit = DateTime.Now.AddYears(-2);
            }

            if (LoginFactory.IsUserRole(LoginFactory.Roles.DokumenteAdmin))
            { 
                // ProjectTo builds the DTO shape into the query, so rows come back as DTOs instead
                // of whole entities.
                return _dbSet
                    .Where(o => o.UserView == UnitOfWork.UserView && o.Datum >= seit)
                    .OrderByDescending(o => o.Datum)
                    .ProjectTo<DocumentDTO>().ToList();
            }

            return _dbSet
                .Where(o => o.UserView == UnitOfWork.UserView && o.Datum >= seit && o.UserCreated == UnitOfWork.LoginUserName)
                .OrderByDescending(o => o.Datum)
                .ProjectTo<DocumentDTO>().ToList();
        }

        public override List<Document> GetAll()
        {
            if (LoginFactory.IsUserRole(LoginFactory.Roles.DokumenteAdmin))
            { 
                return _dbSet.Where(o => o.UserView == UnitOfWork.UserView)
                    .OrderByDescending(o => o.Datum)
                    .ToList();
            }

            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.UserCreated == UnitOfWork.LoginUserName)
                .OrderByDescending(o => o.Datum)
                .ToList();
        }

        /// <summary>
        /// Same filter and order as GetAll, but the entities are not tracked, so changes made to
        /// them are not saved by the context.
        /// </summary>
        public override List<Document> GetAllReadOnly()
        {
            if (LoginFactory.IsUserRole(LoginFactory.Roles.DokumenteAdmin))
            { 
                return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView)
                    .OrderByDescending(o => o.Datum)
                    .ToList();
            }

            return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView && o.UserCreated == UnitOfWork.LoginUserName)
                .OrderByDescending(o => o.Datum)
                .ToList(); 
        }
    }
}
