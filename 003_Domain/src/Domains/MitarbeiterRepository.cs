/*
 * Lists employees of the current UserView and guards inserts, updates and deletes against null.
 * The list methods filter by UnitOfWork.UserView, except the local list view, and sort by Name,
 * then Vorname, Adresse, Plz and Ort, so grids and combo boxes show the same order. They differ in
 * whether entities are tracked, read from the already-loaded local set, or projected to a DTO.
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
    public class MitarbeiterRepository : Repository<Mitarbeiter>
    {


        /// <summary>
        /// Passes the unit of work's context to the base repository and keeps the unit of work
        /// itself in _unitOfWork.
        /// </summary>
        public MitarbeiterRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }


        public override List<Mitarbeiter> GetAll()
        {
            return _dbSet
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Name)
                .ThenBy(o => o.Vorname)
                .ThenBy(o => o.Adresse)
                .ThenBy(o => o.Plz)
                .ThenBy(o => o.Ort)
                .ToList();
        }

        /// <summary>
        /// AsNoTracking returns entities the context does not track, so edits made to them are not
        /// saved through the context.
        /// </summary>
        public override List<Mitarbeiter> GetAllReadOnly()
        {
            return _dbSet
                .AsNoTracking()
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Name)
                .ThenBy(o => o.Vorname)
                .ThenBy(o => o.Adresse)
                .ThenBy(o => o.Plz)
                .ThenBy(o => o.Ort)
                .ToList();
        }

        /// <summary>
        /// Reads only entities already loaded into the context's Local set; no database query runs,
        /// so rows that were never loaded are absent.
        /// </summary>
        public override List<Mitarbeiter> GetLocalAll()
        {
            return _dbSet.Local
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Name)
                .ThenBy(o => o.Vorname)
                .ThenBy(o => o.Adresse)
                .ThenBy(o => o.Plz)
                .ThenBy(o => o.Ort)
                .ToList();
        }

        /// <summary>
        /// ProjectTo makes the KontaktListDTO mapping part of the query, so only the mapped columns
        /// are read from the database.
        /// </summary>
        public override object GetListView()
        {
            return _dbSet
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Name)
                .ThenBy(o => o.Vorname)
                .ThenBy(o => o.Adresse)
                .ThenBy(o => o.Plz)
                .ThenBy(o => o.Ort)
                .ProjectTo<KontaktListDTO>()
                .ToList();
        }

        /// <summary>
        /// Orders every entity in the Local set, with no UserView filter, then projects the
        /// in-memory result to KontaktListDTO.
        /// </summary>
        public override object GetLocalListView()
        {
            return _dbSet.Local.AsQueryable()
                .OrderBy(o => o.Name)
                .ThenBy(o => o.Vorname)
                .ThenBy(o => o.Adresse)
                .ThenBy(o => o.Plz)
                .ThenBy(o => o.Ort)
                .ProjectTo<KontaktListDTO>()
                .ToList();
        }

        public List<MitarbeiterSmallDTO> GetComboView()
        {
            return _dbSet
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Name)
                .ThenBy(o => o.Vorname)
                .ThenBy(o => o.Adresse)
                .ThenBy(o => o.Plz)
                .ThenBy(o => o.Ort)
                .ProjectTo<MitarbeiterSmallDTO>()
                .ToList();
        }





        // Overrides Methods


        public override void Update(Mitarbeiter entity)
        {
            // A null entity throws ArgumentNullException with the type name as parameter name,
            // whereas Delete silently ignores null.
            if (entity == null)
                throw new ArgumentNullException(typeof(Mitarbeiter).Name);

            base.Update(entity);
        }

        public override void Insert(Mitarbeiter entity)
        {
            if (entity == null)
                throw new ArgumentNullException(typeof(Mitarbeiter).Name);

            base.Insert(entity);
        }

        public override void Delete(Mitarbeiter entity)
        {
            if (entity == null) return;

            base.Delete(entity);
        }

        /// <summary>
        /// Always returns false with an empty error, whatever entity is passed.
        /// </summary>
        public override bool IsReferenced(Mitarbeiter entity, out string error)
        {
            bool result = false;
            error = "";

            return result;
        }
    }
}
