/*
 * Provides generic, per-entity-type data access over an Entity Framework DbContext: every
 * multi-row read, Any and filtered Exists is narrowed to rows whose UserView equals
 * UnitOfWork.UserView. Each read comes in two forms: one queries the database, and the Local form
 * searches only the entities the context already tracks. Insert, Update, Delete and Copy only
 * change tracking state, and nothing reaches the database until Save, which retries after
 * concurrency conflicts and rolls back entries that fail. The GetSql methods build INSERT, UPDATE
 * and DELETE text through SqlFactory instead of the change tracker. That text uses a table name
 * that is worked out once per entity type and kept in a static field. Insert, Update and Delete
 * write an Info line to a log4net logger named after T.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using DataAccess.Utilities;
using log4net;

namespace DataAccess.DAL
{
    public class Repository<T> : IRepository<T> where T : class, IEntity
    {
        protected IUnitOfWork _unitOfWork;
        protected DbContext _context;
        protected DbSet<T> _dbSet;

        /// <summary>
        /// A null context leaves _context and _dbSet null, so SetUnitOfWork must be called before
        /// any other member is used.
        /// </summary>
        public Repository(DbContext context)
        {
            if (context != null)
            {
                _context = context;
                _dbSet = context.Set<T>();
            }
        }

        /// <summary>
        /// Replaces the context and set taken in the constructor with those of the unit of work, so
        /// later reads and saves run against its context.
        /// </summary>
        public void SetUnitOfWork(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _context = _unitOfWork.Context;
            _dbSet = _unitOfWork.Context.Set<T>();
        }

        public virtual IEnumerable<T> Get(
            Expression<Func<T, bool>> filter = null,
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
            string includeProperties = "")
        {
            IQueryable<T> query = _dbSet;
            // The view filter is applied before the caller's filter, and Where clauses are ANDed,
            // so a caller filter can only narrow the user's rows, never widen them.
            query = query.Where(o => o.UserView == UnitOfWork.UserView);

            if (filter != null)
            {
                query = query.Where(filter);
            }

            // includeProperties is a comma-separated list of navigation paths; "A,B" gives two
            // Include calls, empty parts are dropped, and names are not trimmed.
            foreach (var includeProperty in includeProperties.Split
                (new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                query = query.Include(includeProperty);
            }

            if (orderBy != null)
            {
                return orderBy(query).ToList();
            }
            else
            {
                return query.ToList();
            }
        }

        public virtual IEnumerable<T> GetLocal(
            Expression<Func<T, bool>> filter = null,
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
            string includeProperties = "")
        {
            // Local holds the tracked entities that are not Deleted, including Added ones not yet
            // saved, so this runs in memory and sends no query to the database.
            IQueryable<T> query = _dbSet.Local.AsQueryable();
            query = query.Where(o => o.UserView == UnitOfWork.UserView);
           
            if (filter != null)
            {
                query = query.Where(filter);
            }

            foreach (var includeProperty in includeProperties.Split
                (new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                query = query.Include(includeProperty);
            }

            if (orderBy != null)
            {
                return orderBy(query).ToList();
            }
            else
            {
                return query.ToList();
            }
        }

        public virtual T GetFirst(
            Expression<Func<T, bool>> filter = null,
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
            string includeProperties = "")
        {
            IQueryable<T> query = _dbSet;
            query = query.Where(o => o.UserView == UnitOfWork.UserView);

            if (filter != null)
            {
                query = query.Where(filter);
            }

            foreach (var includeProperty in includeProperties.Split
                (new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                query = query.Include(includeProperty);

            }

            // Without orderBy, which matching row comes back first depends on the store; null is
            // returned when nothing matches.
            if (orderBy != null)
            {
                return orderBy(query).FirstOrDefault();
            }
            else
            {
                return query.FirstOrDefault();
            }
        }

        public virtual T GetFirstLocal(
            Expression<Func<T, bool>> filter = null,
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
            string includeProperties = "")
        {
            IQueryable<T> query = _dbSet.Local.AsQueryable();
            query = query.Where(o => o.UserView == UnitOfWork.UserView);
          
            if (filter != null)
            {
                query = query.Where(filter);
            }

            foreach (var includeProperty in includeProperties.Split
                (new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                query = query.Include(includeProperty);
            }

            if (orderBy != null)
            {
                return orderBy(query).FirstOrDefault();
            }
            else
            {
                return query.FirstOrDefault();
            }
        }

        public DbSet<T> GetInstance()
        {
            return _dbSet;
        }

        /// <summary>
        /// Find looks in the context first and queries the database only on a miss; unlike Get, no
        /// UserView filter is applied.
        /// </summary>
        public virtual T GetByID(object id)
        {
            return _dbSet.Find(id);
        }
        
        public virtual T CloneByID(Guid id)
        {
            // The result is not tracked, so edits to it are not saved unless it is attached;
            // SingleOrDefault throws if more than one row has this OID.
            return _dbSet.AsNoTracking().SingleOrDefault(e => e.OID == id);
        }

        public virtual T GetByIndex(int index)
        {
            // Loads every row of the table, with no UserView filter, and then picks by position;
            // an index of 5 on three rows gives null.
            return _dbSet.ToList().ElementAtOrDefault(index);
        }

        public virtual bool Any(Expression<Func<T, bool>> filter = null)
        {
            IQueryable<T> query = _dbSet;
            if (filter == null)
            {
                return query.Any(o => o.UserView == UnitOfWork.UserView);
            }
            return query.Where(o => o.UserView == UnitOfWork.UserView).Any(filter);
        }

        public virtual bool AnyLocal(Expression<Func<T, bool>> filter = null)
        {
            IQueryable<T> query = _dbSet.Local.AsQueryable();
            if (filter == null)
            {
                return query.Any(o => o.UserView == UnitOfWork.UserView); ;
            }
            return query.Where(o => o.UserView == UnitOfWork.UserView).Any(filter);
        }

        public virtual List<T> GetAll()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).ToList();
        }

        public virtual List<T> GetLocalAll()
        {
            return _dbSet.Local.Where(o => o.UserView == UnitOfWork.UserView).ToList();
        }

        public virtual T GetLocalByID(Guid id)
        {
            // Searches tracked entities by OID only; the UserView filter is not applied here.
            return _dbSet.Local.FirstOrDefault(i => i.OID == id);
        }

        public virtual List<T> GetAllReadOnly()
        {
            // The entities are not tracked, so changes made to them are not picked up by Save.
            return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView).ToList();
        }

        public virtual object GetListView()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).ToList();
        }

        public virtual object GetLocalListView()
        {
            return _dbSet.Local.Where(o => o.UserView == UnitOfWork.UserView).ToList();
        }

        /// <summary>
        /// Static fields in a generic class exist once per closed type, so each T has its own
        /// cached table name, shared by all of its repositories.
        /// </summary>
        protected static String _tablename = "";

        /// <summary>
        /// One logger per entity type, named after T.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(T));

        /// <summary>
        /// Get Insert Sql String
        /// </summary>
        /// <param name="entity">Class thats inherits IEntity Interface</param>
        /// <returns>A string with Insert Sql Query</returns>
        public virtual string GetSqlInsert(T entity)
        {
            if (_tablename == "")
            {
                _tablename = GetTableName();
            }

            // SqlFactory.UpdateBaseEntity gets true here and false in GetSqlUpdate, and its result
            // replaces the entity used for the property list.
            entity = (T)SqlFactory.UpdateBaseEntity(entity, true);

            Dictionary<string, string> criteria = SqlFactory.GetProperties(entity);

            String keys = SqlFactory.GetSqlStringKeys(criteria);
            String values = SqlFactory.GetSqlStringValues(criteria);
            return SqlFactory.GetInsertSql(_tablename, keys, values);
        }

        /// <summary>
        /// Get Update Sql String
        /// </summary>
        /// <param name="entity">Class thats inherits IEntity Interface</param>
        /// <returns>A string with UpdateSql Query</returns>
        public virtual string GetSqlUpdate(T entity)
        {
            if (_tablename == "")
            {
                _tablename = GetTableName();
            }

            entity = (T)SqlFactory.UpdateBaseEntity(entity, false);

            // DateCreated and UserCreated are excluded from the properties, so an update built
            // here leaves those columns as they are; the row is picked by its OID.
            var excludedProperties = new List<String> { "DateCreated", "UserCreated" };
            Dictionary<string, string> criteria = SqlFactory.GetProperties(entity, exclude: excludedProperties);

            string values = SqlFactory.GetSqlStringUpdateValues(criteria);
            return SqlFactory.GetUpdateSql(_tablename, values, entity.OID, "OID");
        }

        /// <summary>
        /// Get Delete Sql String
        /// </summary>
        /// <param name="entity">Class thats inherits IEntity Interface</param>
        /// <returns>A string with DeleteSql Query</returns>
        public virtual string GetSqlDelete(T entity)
        {
            if (_tablename == "")
            {
                _tablename = GetTableName();
            }
            return SqlFactory.GetDeleteSql(_tablename, entity.OID, "OID");
        }

        public virtual string GetSqlDeleteAll(List<String> where = null)
        {
            if (_tablename == "")
            {
                _tablename = GetTableName();
            }
            return SqlFactory.GetDeleteAllSql(_tablename, where);
        }

        public void RefreshContext()
        {
            // Added entries are left out because they have no stored row to refresh from.
            var objectList = _context
                .ChangeTracker
                .Entries()
                .Where(s => s.State != EntityState.Added)
                .Select(c => (object)c.Entity).ToList();

            ((IObjectContextAdapter)_context)
                .ObjectContext.Refresh(RefreshMode.StoreWins, objectList);
        }

        public void Load()
        {
            RefreshContext();
            // The result is thrown away; the query is run so that the user's rows are loaded into
            // the context and appear in Local.
            GetAll();
        }

        /// <summary>
        /// Reload one entity from the database
        /// </summary>
        /// <param name="entity"></param>
        public void Reload(T entity)
        {
            if (entity == null)
                return;
            // Detached entities are not tracked and Added ones have no stored row, so only the
            // other states are reloaded; a reload drops unsaved edits.
            if (_context.Entry(entity).State != EntityState.Detached && _context.Entry(entity).State != EntityState.Added)
                _context.Entry(entity).Reload();
        }

        public  DbEntityEntry<T> GetEntry(T entity)
        {
            return _context.Entry(entity);
        }

        /// <summary>
        /// Returns if item exists in the database
        /// </summary>
        /// <param name="id"></param>
        /// <returns>bool</returns>
        public virtual bool Exists(object id)
        {
            return (_dbSet.Find(id) != null);
        }

        /// <summary>
        /// Returns if item exists in the database
        /// </summary>
        /// <param name="filter"></param>
        /// <returns>bool</returns>
        public bool Exists(Expression<Func<T, bool>> filter)
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).Any(filter);
        }

        /// <summary>
        /// Prüft ob Abhängigkeiten zu anderen Tabellen existieren.
        /// </summary>
        public virtual bool IsReferenced(T entity, out String error)
        {
            // The base repository always reports no references and always sets this fixed message;
            // derived repositories can override it.
            error =
                "Sie können diese Daten nicht löschen, diese sind bereits verlink. Löschen Sie vorher die Daten in denen diese verlink werden.";
            return false;
        }

        /// <summary>
        /// Insert List of entitys to database
        /// </summary>
        /// <param name="entitys">List Of Entitys</param>
        public virtual void Insert(IEnumerable<T> entitys)
        {
            foreach (T entity in entitys)
                Insert(entity);
        }

        /// <summary>
        /// Insert a single entity to database
        /// </summary>
        /// <param name="entity">Entity of T</param>
        public virtual void Insert(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException(typeof(T).Name);
            // Logging happens before Add, so the log shows the entity's values as passed in.
            _doLog("Insert", entity);
            _dbSet.Add(entity);
            _context.Entry(entity).State = EntityState.Added;
            // UserView is set after the entity is added, so it always lands in the current user's
            // view, whatever it held before.
            entity.UserView = UnitOfWork.UserView;
        }

        /// <summary>
        /// Delete entity with an id
        /// </summary>
        /// <param name="id"></param>
        public virtual void Delete(object id)
        {
            if (id == null)
                return;
            var entitytoDelete = _dbSet.Find(id);
            // Find returns null for an unknown id, and Delete(T) ignores null, so an unknown id
            // changes nothing.
            Delete(entitytoDelete);
        }

        /// <summary>
        /// Delete entity from database
        /// </summary>
        /// <param name="entitys"></param>
        public virtual void Delete(IEnumerable<T> entitys)
        {
            if (entitys == null)
                return;
            foreach (T entity in entitys)
                Delete(entity);
        }


        /// <summary>
        /// Delete entity from database
        /// </summary>
        /// <param name="entity"></param>
        public virtual void Delete(T entity)
        {
            if (entity == null)
                return;
            _doLog("Delete", entity);

            // Remove works only on tracked entities, so a detached one is attached first.
            if (_context.Entry(entity).State == EntityState.Detached)
                _dbSet.Attach(entity);

            _dbSet.Remove(entity);
            if (_context.Entry(entity).State != EntityState.Detached)
                _context.Entry(entity).State = EntityState.Deleted;
        }


        /// <summary>
        /// Update entity to database
        /// </summary>
        /// <param name="entity"></param>
        public virtual void Update(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException(typeof(T).Name);
            _doLog("Update", entity);

            // Attach followed by Modified marks every property as changed, so Save writes all
            // columns. Entity Framework throws if a different instance with the same key is
            // already tracked.
            if (_context.Entry(entity).State != EntityState.Added)
            {
                _dbSet.Attach(entity);
                _context.Entry(entity).State = EntityState.Modified;
            }
            entity.UserView = UnitOfWork.UserView;
        }

        /// <summary>
        /// Create entity
        /// </summary>
        /// <returns></returns>
        public virtual T Create()
        {
            // The new entity is not added to the context; Insert must be called for Save to store
            // it.
            var newEntity = _dbSet.Create();
            newEntity.OID = Guid.NewGuid();
            newEntity.UserView = UnitOfWork.UserView;
            newEntity = (T)UnitOfWork.EntityNotNull(newEntity);
            return newEntity;
        }

        /// <summary>
        /// Get first of DB or create new
        /// </summary>
        /// <returns></returns>
        public T GetOrCreate(Expression<Func<T, bool>> filter = null)
        {
            T getFirst = GetFirst(filter);
            // The result of Create is not added to the context either, so the caller still has to
            // Insert it.
            return getFirst ?? Create();
        }


        public DbContextTransaction BeginTransaction()
        {
            return UnitOfWork.BeginTransaction(_context);
        }

        public void RollbackTransaction(DbContextTransaction transaction)
        {
            UnitOfWork.Rollback(transaction);
        }
        public void CommitTransaction(DbContextTransaction transaction)
        {
            UnitOfWork.Commit(transaction);
        }

        /// <summary>
        /// Reject all db changes 
        /// </summary>
        public void RejectChanges()
        {
            UnitOfWork.RejectChanges(_context.ChangeTracker.Entries());
        }

        /// <summary>
        /// Repository save changes
        /// </summary>
        public void Save()
        {
            // The loop repeats only after a concurrency conflict; it ends when SaveChanges
            // succeeds or when one of the other exceptions is rethrown.
            bool saveFailed;
            do
            {
                saveFailed = false;
                try
                {
                    _context.SaveChanges();
                }
                catch (DbUpdateConcurrencyException ex)
                {
                    saveFailed = true;
                    UnitOfWork.FixUpdateConcurrency(ex.Entries, _context);
                }
                catch (DbEntityValidationException ex)
                {
                    // Changes to each entry that failed validation are rejected, the remaining
                    // changes are saved, and then the validation exception is rethrown. If that
                    // second SaveChanges throws, its exception is the one that propagates.
                    foreach (var entityValidationResult in ex.EntityValidationErrors)
                    {
                        UnitOfWork.RejectChanges(new List<DbEntityEntry>() { entityValidationResult.Entry });
                    }
                    _context.SaveChanges();
                    throw;

                }
                catch (DbUpdateException ex2)
                {
                    // The entries named by the exception are rejected and the rest are saved
                    // before the original exception is rethrown.
                    UnitOfWork.RejectChanges(ex2.Entries);
                    _context.SaveChanges();
                    throw;
                }
            }
            while (saveFailed);
        }


        public virtual T Copy(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException(typeof(T).Name);
            String[] validGuid = { "Id", "ID", "OID" };
            // Create gives the copy a new OID and the current UserView. Any Guid property named
            // Id, ID or OID then gets a further fresh Guid in the loop.
            T newEntity = Create();
            var properties = entity.GetType().GetProperties();
            foreach (PropertyInfo p in properties)
            {
                if (p.PropertyType == typeof(Guid) && validGuid.Contains(p.Name))
                {
                    //new Guid instead of old
                    newEntity.GetType().GetProperty(p.Name)?.SetValue(newEntity, Guid.NewGuid());
                }
                else
                {
                    // Row version, audit fields and the listed business numbers are not copied, so
                    // they keep the values Create gave them. Every other property is copied as is,
                    // so navigation properties share the source's referenced objects. The copy is
                    // not added to the context.
                    if (!new[] { "RowVersion", "DateCreated", "UserCreated", "DateModified", "UserModified", "KundenNr", "ArtikelNr", "OffertenNr", "RechnungsNr" }.Contains(p.Name))
                        newEntity.GetType().GetProperty(p.Name)?.SetValue(newEntity, p.GetValue(entity));
                }
            }
            return newEntity;
        }

        public virtual bool IsChanged(T entity, String propertyname)
        {
            try
            {
                // Any exception counts as changed. This includes an unknown property name and a
                // null original value, because calling Equals on null throws, so a null original
                // is reported as changed even when the current value is also null.
                var dbEntry = _context.Entry(entity).Property(propertyname);

                if (dbEntry.OriginalValue.Equals(dbEntry.CurrentValue))
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return true;
            }
        }

        public virtual object GetOriginalValue(T entity, String propertyname)
        {
            try
            {
                var dbEntry = _context.Entry(entity).Property(propertyname);
                // A null original value is stored back into the entry as "" and returned as "". If
                // that assignment or the lookup throws, for example on a non-string property, the
                // catch also returns "".
                if (dbEntry.OriginalValue == null)
                    dbEntry.OriginalValue = "";

                return dbEntry.OriginalValue;
            }
            catch
            {
                return "";
            }
        }

        public virtual Dictionary<string, object> GetUndoList(T entity)
        {
            Dictionary<string, object> list = new Dictionary<string, object>();
            if (entity != null)
            {
                var properties = entity.GetType().GetProperties();

                foreach (PropertyInfo p in properties)
                {
                    // The snapshot holds property values by name; reference-type values are the
                    // same objects, not copies.
                    list.Add(p.Name, entity.GetType().GetProperty(p.Name)?.GetValue(entity));
                }
            }

            return list;
        }

        public virtual void SetUndoList(T entity, Dictionary<string, object> list)
        {
            if (entity != null)
            {
                var properties = entity.GetType().GetProperties();

                foreach (PropertyInfo p in properties)
                {
                    var target = entity.GetType().GetProperty(p.Name);
                    // The list must hold every public property name of the entity, as GetUndoList
                    // produces it, or the indexer throws KeyNotFoundException.
                    target?.SetValue(entity, list[p.Name]);
                }
            }
        }


        /// <summary>
        /// Set a new GUID to THE MODEL ID
        /// NOT TO THE ENTITY ID
        /// Use it if you don't want the id from the database but a new GUID
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public T SetNewGuid(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException(typeof(T).Name);
            // Property lookup is case-sensitive, so Id and ID are checked separately. Only
            // properties whose current value is a Guid are replaced; a null Guid? value is left
            // alone.
            foreach (String key in new String[] { "Id", "ID", "OID" })
            {
                if (entity.GetType().GetProperty(key) != null)
                {
                    // check if the value of the property is a GUID
                    if (entity.GetType().GetProperty(key)?.GetValue(entity) is Guid)
                    {
                        //set GUID
                        entity.GetType().GetProperty(key)?.SetValue(entity, Guid.NewGuid());
                    }
                }
            }

            return entity;
        }

        public virtual IEnumerable<T> GetWithRawSql(string query, params object[] parameters)
        {
            // The SQL runs as given, with no UserView filter, and the returned entities are
            // tracked by the context.
            return _dbSet.SqlQuery(query, parameters).ToList();
        }

        public string GetTableName()
        {
            if (_tablename == "")
            {
                // The trace string of a plain entity set query looks like "SELECT ... FROM
                // [dbo].[Orders] AS [Extent1]". The group then captures "[dbo].[Orders]", which
                // becomes "Orders" once the schema prefix and brackets are removed. Only the dbo
                // schema is stripped, so "[sales].[Orders]" becomes "sales.Orders". MariaDB quotes
                // the name with backticks instead, which are removed too.
                var s = ((IObjectContextAdapter)_context).ObjectContext.CreateObjectSet<T>();
                var sql = ((ObjectQuery)s).ToTraceString();
                var r = new Regex("FROM (?<table>.*) AS");
                var match = r.Match(sql);
                _tablename = match.Groups["table"].Value.Replace("[dbo].", "").Replace("[", "").Replace("]", "").Replace("`", "");
            }
            return _tablename;
        }
        private void _doLog(string msg, T entity)
        {
            var type = entity.GetType();
            // Each listed property the entity has is added as " Key:value;". For an entity with
            // OID and Name, Insert logs "Insert OID:<guid>; Name:Foo;", and null values show as
            // empty.
            var keys = new List<string> { "OID", "Name", "Vorname", "Key", "Value", "Datum", "Lagerbestand", "ArtikelNr", "RechnungsNr", "OffertenNr", "KundenNr", "Version", "Preis", "Menge", "Betrag" };
            foreach (var key in keys)
            {
                if (type.GetProperty(key) != null)
                {
                    msg += " " + key + ":" + type?.GetProperty(key)?.GetValue(entity) + ";";
                }
            }
            _log.Info(msg);
        }
    }
}
