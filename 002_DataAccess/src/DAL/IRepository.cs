/*
 * Declares the data-layer contracts: IEntity for records keyed by a Guid with audit stamps,
 * IRepository<T> for per-type storage over an Entity Framework DbSet<T>, and IUnitOfWork, which
 * exposes the DbContext and hands out repositories through Repository<T>. A repository is tied to
 * a unit of work through SetUnitOfWork. Both interfaces carry BeginTransaction, CommitTransaction
 * and RollbackTransaction, where the DbContextTransaction returned by the first is passed back
 * into the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Reflection;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DataAccess.DAL
{
    #region Interfaces

    /// <summary>
    /// The stamps are nullable, so a record can exist before it is stamped, while OID is a
    /// non-nullable Guid.
    /// </summary>
    public interface IEntity
    {
        Guid OID { get; set; }
        DateTime? DateCreated { get; set; }
        string UserCreated { get; set; }
        DateTime? DateModified { get; set; }
        string UserModified { get; set; }
        Guid UserView { get; set; }
    }

    /// <summary>
    /// The class constraint matches the one DbSet&lt;T&gt; needs, which lets GetInstance return
    /// DbSet&lt;T&gt;.
    /// </summary>
    public interface IRepository<T> where T : class
    {
        void SetUnitOfWork(IUnitOfWork unitOfWork);
        void Delete(object id);
        void Delete(IEnumerable<T> entitys);
        void Delete(T entityToDelete);
        /// <summary>
        /// Each query comes as a plain and a Local form with the same parameters, all optional.
        /// </summary>
        bool Any(Expression<Func<T, bool>> filter = null);
        bool AnyLocal(Expression<Func<T, bool>> filter = null);
        IEnumerable<T> Get(Expression<Func<T, bool>> filter = null, Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null, string includeProperties = "");
        IEnumerable<T> GetLocal(Expression<Func<T, bool>> filter = null, Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null, string includeProperties = "");
        T GetFirst(Expression<Func<T, bool>> filter = null, Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null, string includeProperties = "");
        T GetFirstLocal(Expression<Func<T, bool>> filter = null, Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null, string includeProperties = "");
        T GetByID(object id);
        /// <summary>
        /// Takes a Guid, while GetByID and Exists take object.
        /// </summary>
        T CloneByID(Guid id);
        T GetByIndex(int index);
        List<T> GetAll();
        List<T> GetLocalAll();
        Object GetListView();
        Object GetLocalListView();
        T GetLocalByID(Guid id);
        List<T> GetAllReadOnly();
        string GetSqlInsert(T entity);
        string GetSqlUpdate(T entity);
        string GetSqlDelete(T entity);
        string GetSqlDeleteAll(List<string> where = null);
        DbSet<T> GetInstance();
        void RefreshContext();
        void Load();
        void Reload(T entity);
        Dictionary<string, object> GetUndoList(T entity);
        void SetUndoList(T entity, Dictionary<string, object> list);
        DbEntityEntry<T> GetEntry(T entity);
        bool Exists(object id);
        bool Exists(Expression<Func<T, bool>> filter);
        /// <summary>
        /// C# requires implementers to assign error on every path, including when the result is
        /// false.
        /// </summary>
        bool IsReferenced(T entity, out string error);
        IEnumerable<T> GetWithRawSql(string query, params object[] parameters);
        void Insert(IEnumerable<T> entitys);
        void Insert(T entity);
        T Create();
        T GetOrCreate(Expression<Func<T, bool>> filter = null);
        DbContextTransaction BeginTransaction();
        void RollbackTransaction(DbContextTransaction transaction);
        void CommitTransaction(DbContextTransaction transaction);
        void RejectChanges();
        void Save();
        T Copy(T entity);
        bool IsChanged(T entity, string propertyname);
        object GetOriginalValue(T entity, string propertyname);
        T SetNewGuid(T entity);
        void Update(T entityToUpdate);
        string GetTableName();
    }

    public interface IUnitOfWork
    {

        DbContextTransaction BeginTransaction();
        void RollbackTransaction(DbContextTransaction transaction);
        void CommitTransaction(DbContextTransaction transaction);
        bool HasChanges();
        void RejectChanges();
        void ClearContext();
        DbContext Context { get; }
        void BackupDatabase();
        void RestoreDatabase(string file);
        void DeleteDatabase();
        void Dispose();
        /// <summary>
        /// Generic factory, so one unit of work serves every entity type.
        /// </summary>
        IRepository<T> Repository<T>() where T : class;
        void Save();
        List<PropertyInfo> GetDbSetList();
        /// <summary>
        /// The signature matches EventHandler, so it can be subscribed directly to any event of
        /// that type.
        /// </summary>
        void UpdateUserSession(object sender, EventArgs e);
        void EndUserSession();
        bool IsUserSession(string user, out string sessionid);
        T Copy<T>(T entity) where T : class;
        DateTime GetDatabaseUtcDateTime();
        /// <summary>
        /// Because params follows the optional transaction flag, a call with positional SQL
        /// parameters must give transaction explicitly, as in ExecuteSqlCommand(query, true, p1).
        /// </summary>
        int ExecuteSqlCommand(string query, bool transaction = true, params object[] parameters);
    }

    #endregion

}
