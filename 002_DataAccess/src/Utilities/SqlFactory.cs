/*
 * Builds the SQL text of the repositories' and settings' raw writes (insert, update, delete by
 * OID, delete of a whole user view) from an entity's mapped properties. Identifiers are written in
 * brackets, values as literals: strings and Guids quoted, with quotes and backslashes escaped,
 * booleans as 1/0, dates as 'yyyy-MM-dd HH:mm:ss.fff', numbers in invariant culture, null as NULL.
 * The caller runs the text through UnitOfWork.ExecuteSqlCommand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;
using DataAccess.DAL;
using DataAccess.Models;

namespace DataAccess.Utilities
{
    public static class SqlFactory
    {
        /// <summary>
        /// Stamps the audit fields as PrimeOffertenRechnungenModel.SaveChanges does, since a raw
        /// write bypasses it; an insert without OID gets a new one.
        /// </summary>
        public static object UpdateBaseEntity<T>(T entity, bool insert)
        {
            var baseEntity = entity as BaseEntity;
            if (baseEntity == null) return entity;
            if (insert)
            {
                baseEntity.DateCreated = DateTime.Now;
                baseEntity.UserCreated = UnitOfWork.LoginUserName;
                var oid = entity.GetType().GetProperty("OID");
                if (oid != null && (Guid)oid.GetValue(entity) == Guid.Empty) oid.SetValue(entity, Guid.NewGuid());
            }
            baseEntity.DateModified = DateTime.Now;
            baseEntity.UserModified = UnitOfWork.LoginUserName;
            baseEntity.UserView = UnitOfWork.UserView;
            return entity;
        }

        /// <summary>
        /// Column name to SQL literal of every mapped, stored property: navigation properties,
        /// [NotMapped] ones, RowVersion and the names in exclude are left out.
        /// </summary>
        public static Dictionary<string, string> GetProperties<T>(T entity, List<string> exclude = null)
        {
            var result = new Dictionary<string, string>();
            foreach (var p in entity.GetType().GetProperties())
            {
                if (!p.CanWrite || p.GetIndexParameters().Length > 0) continue;
                if (p.GetCustomAttributes(typeof(NotMappedAttribute), true).Length > 0) continue;
                if (p.PropertyType.IsClass && p.PropertyType != typeof(string)) continue;
                if (exclude != null && exclude.Contains(p.Name)) continue;
                result.Add(p.Name, GetSqlValue(p.GetValue(entity)));
            }
            return result;
        }

        public static string GetSqlValue(object value)
        {
            if (value == null) return "NULL";
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is DateTime) return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            if (value is Guid) return "'" + value.ToString().ToLowerInvariant() + "'";
            if (value is Enum) return Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
            if (value is IFormattable && !(value is string)) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return "'" + value.ToString().Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

        public static string GetSqlStringKeys(Dictionary<string, string> criteria)
        {
            return string.Join(", ", criteria.Keys.Select(k => "[" + k + "]"));
        }

        public static string GetSqlStringValues(Dictionary<string, string> criteria)
        {
            return string.Join(", ", criteria.Values);
        }

        public static string GetSqlStringUpdateValues(Dictionary<string, string> criteria)
        {
            return string.Join(", ", criteria.Select(c => "[" + c.Key + "] = " + c.Value));
        }

        public static string GetInsertSql(string tablename, string keys, string values)
        {
            return "INSERT INTO [" + tablename + "] (" + keys + ") VALUES (" + values + ");";
        }

        public static string GetUpdateSql(string tablename, string values, Guid oid, string keyfield)
        {
            return "UPDATE [" + tablename + "] SET " + values + " WHERE [" + keyfield + "] = " + GetSqlValue(oid) + ";";
        }

        public static string GetDeleteSql(string tablename, Guid oid, string keyfield)
        {
            return "DELETE FROM [" + tablename + "] WHERE [" + keyfield + "] = " + GetSqlValue(oid) + ";";
        }

        /// <summary>
        /// Deletes the rows of the current user view that meet every condition in where.
        /// </summary>
        public static string GetDeleteAllSql(string tablename, List<string> where)
        {
            string sql = "DELETE FROM [" + tablename + "] WHERE [UserView] = " + GetSqlValue(UnitOfWork.UserView);
            if (where != null)
                foreach (var condition in where)
                    sql += " AND " + condition;
            return sql + ";";
        }

        /// <summary>
        /// Sets a column on every row of the current user view, e.g. set "[Artikel_OID] = NULL".
        /// </summary>
        public static string GetUpdateAllSql(string tablename, string set)
        {
            return "UPDATE [" + tablename + "] SET " + set + " WHERE [UserView] = " + GetSqlValue(UnitOfWork.UserView) + ";";
        }

        /// <summary>
        /// Condition for GetDeleteAllSql: keyfield is not referenced by field of tablename.
        /// </summary>
        public static string GetNotInSql(string tablename, string field, string keyfield)
        {
            return "[" + keyfield + "] NOT IN (SELECT [" + field + "] FROM [" + tablename + "] WHERE [" + field + "] IS NOT NULL)";
        }

        public static string GetInsertSqlFromEntity<T>(T entity, string tablename)
        {
            var criteria = GetProperties(UpdateBaseEntity(entity, true));
            return GetInsertSql(tablename, GetSqlStringKeys(criteria), GetSqlStringValues(criteria));
        }

        public static string GetUpdateSqlFromEntity<T>(T entity, Guid oid, string tablename)
        {
            var criteria = GetProperties(UpdateBaseEntity(entity, false), new List<string> { "OID", "DateCreated", "UserCreated" });
            return GetUpdateSql(tablename, GetSqlStringUpdateValues(criteria), oid, "OID");
        }

        /// <summary>
        /// value is a SQL literal as the caller writes it (T-SQL quoting); its backslashes are
        /// doubled, as MariaDB reads them as escapes.
        /// </summary>
        public static string GetUpdateSqlFromVar(string field, string value, Guid oid, string tablename)
        {
            return GetUpdateSql(tablename, "[" + field + "] = " + value.Replace("\\", "\\\\"), oid, "OID");
        }
    }
}
