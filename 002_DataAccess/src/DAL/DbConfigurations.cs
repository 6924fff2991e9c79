/*
 * Code-based Entity Framework configuration named by every context: the database is MariaDB,
 * reached through MySql.Data.Entity 6.9.5 (MySql.Data 6.9.5). Besides the provider it sets the
 * migration SQL generator, the execution strategy (suspended inside user transactions) and two
 * interceptors that adapt the provider's SQL and connections to this model and to the T-SQL the
 * code writes (sql_mode MSSQL).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Text.RegularExpressions;
using MySql.Data.Entity;
using MySql.Data.MySqlClient;

namespace DataAccess.DAL
{
    public class DbConfigurations : DbConfiguration
    {
        public const string MySqlInvariant = "MySql.Data.MySqlClient";

        /// <summary>sql_mode set on every connection EF opens. MSSQL lets [bracket] identifiers
        /// through; no STRICT_TRANS_TABLES so that 'false' literals still load as 0.
        /// Never add NO_BACKSLASH_ESCAPES: MySql.Data 6.9 escapes parameter values with
        /// backslashes and would then send broken SQL.</summary>
        public static string SessionSqlMode = "MSSQL";

        static DbConfigurations()
        {
            MySqlCompat.AddUtf8Mb3Alias();
        }

        public DbConfigurations()
        {
            SetProviderFactory(MySqlInvariant, new MySqlClientFactory());
            SetProviderServices(MySqlInvariant, new MySqlProviderServices());
            // DbContext(UnitOfWork.ConnectionString) turns the string into a connection here.
            SetDefaultConnectionFactory(new MySqlConnectionFactory());
            // Needed at this level (not only in the migrations configuration), because
            // UnitOfWork calls CreateIfNotExists() before Initialize().
            SetMigrationSqlGenerator(MySqlInvariant, () => new PrimeMySqlMigrationSqlGenerator());
            // PrimeExecutionStrategy only knows SqlException numbers; under MySQL it retries
            // nothing but TimeoutException. Kept for the same contract as before.
            SetExecutionStrategy(MySqlInvariant, () => SuspendExecutionStrategy
                ? (IDbExecutionStrategy)new DefaultExecutionStrategy()
                : new PrimeExecutionStrategy(3, TimeSpan.FromSeconds(5)));
            AddInterceptor(new MySqlEfSqlFix());
            AddInterceptor(new MySqlConnectionFix());
        }

        public static bool SuspendExecutionStrategy
        {
            get { return (bool?)CallContext.LogicalGetData("SuspendExecutionStrategy") ?? false; }
            set { CallContext.LogicalSetData("SuspendExecutionStrategy", value); }
        }
    }

    /// <summary>MySql.Data 6.9 maps server charset names to .NET encodings with a fixed table that
    /// lacks "utf8mb3", the name MariaDB >= 10.6 reports for utf8 (SHOW WARNINGS,
    /// information_schema). Without the alias any statement that raises a warning throws and
    /// kills its connection.</summary>
    public static class MySqlCompat
    {
        public static void AddUtf8Mb3Alias()
        {
            var t = typeof(MySqlConnection).Assembly.GetType("MySql.Data.MySqlClient.CharSetMap");
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            var map = (System.Collections.IDictionary)t.GetField("mapping",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            lock (map) if (!map.Contains("utf8mb3")) map["utf8mb3"] = map["utf8"];
        }
    }

    /// <summary>Rewrites two pieces of SQL that MySql.Data.Entity 6.9.5 generates for SaveChanges
    /// (and quotes the reserved word MaxValue in the code's own statements):
    /// 1. INSERTs that read values back start with SET SESSION sql_mode='ANSI'; which replaces
    ///    the session's sql_mode for the rest of the pooled connection's life. Removed.
    /// 2. After an UPDATE, computed columns are read back with the old concurrency token in the
    ///    WHERE; after the trigger changed RowVersion that finds no row and EF reports a false
    ///    conflict. The token predicate is dropped from that read-back SELECT only.</summary>
    public class MySqlEfSqlFix : IDbCommandInterceptor
    {
        const string AnsiPrefix = "SET SESSION sql_mode='ANSI';";
        static readonly Regex TokenPredicate = new Regex(@"\s+AND\s+\(`RowVersion`\s*=\s*@\w+\)", RegexOptions.IgnoreCase);
        // The code's T-SQL names the column MaxValue unquoted (CounterFactory), a reserved word
        // in MariaDB: it is quoted as [MaxValue], which sql_mode MSSQL reads as an identifier.
        static readonly Regex ReservedMaxValue = new Regex(@"(?<![\[`'\w])MaxValue(?![\]`'\w])");

        public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> ctx)
        {
            if (command.CommandText != null && command.CommandText.IndexOf("MaxValue", StringComparison.Ordinal) >= 0)
                command.CommandText = ReservedMaxValue.Replace(command.CommandText, "[MaxValue]");
        }

        public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> ctx)
        {
            var sql = command.CommandText;
            if (sql == null) return;
            if (sql.StartsWith(AnsiPrefix, StringComparison.Ordinal))
                sql = command.CommandText = sql.Substring(AnsiPrefix.Length);
            if (!sql.StartsWith("UPDATE", StringComparison.OrdinalIgnoreCase)) return;
            int i = sql.IndexOf("row_count() > 0", StringComparison.OrdinalIgnoreCase);
            if (i >= 0) command.CommandText = sql.Substring(0, i) + TokenPredicate.Replace(sql.Substring(i), "");
        }
        public void ReaderExecuted(DbCommand c, DbCommandInterceptionContext<DbDataReader> x) { }
        public void NonQueryExecuted(DbCommand c, DbCommandInterceptionContext<int> x) { }
        public void ScalarExecuting(DbCommand c, DbCommandInterceptionContext<object> x) { }
        public void ScalarExecuted(DbCommand c, DbCommandInterceptionContext<object> x) { }
    }

    /// <summary>(a) Sets DbConfigurations.SessionSqlMode on every connection EF opens.
    /// (b) After a failed command inside a transaction EF begun (SaveChanges, ExecuteSqlCommand
    /// with EnsureTransaction), MySql.Data 6.9 returns the connection to the pool without a
    /// rollback (the error clears its cached "in transaction" flag, and its rollback-on-dispose is
    /// not reachable through DbTransaction.Dispose). The next user then gets "Nested transactions
    /// are not supported", or runs autocommit statements inside the stale transaction, which are
    /// later rolled back. This sends ROLLBACK when EF closes a connection whose transaction was
    /// neither committed nor rolled back.</summary>
    public class MySqlConnectionFix : IDbConnectionInterceptor, IDbTransactionInterceptor
    {
        static readonly ConditionalWeakTable<DbConnection, DbTransaction> Pending = new ConditionalWeakTable<DbConnection, DbTransaction>();

        public void Opened(DbConnection c, DbConnectionInterceptionContext x)
        {
            if (x.Exception != null || c.State != ConnectionState.Open || string.IsNullOrEmpty(DbConfigurations.SessionSqlMode)) return;
            using (var cmd = c.CreateCommand()) { cmd.CommandText = "SET SESSION sql_mode = '" + DbConfigurations.SessionSqlMode + "'"; cmd.ExecuteNonQuery(); }
        }
        public void BeganTransaction(DbConnection c, BeginTransactionInterceptionContext x)
        {
            if (x.Result != null) { Pending.Remove(c); Pending.Add(c, x.Result); }
        }
        public void Committed(DbTransaction t, DbTransactionInterceptionContext x) { Forget(x.Connection ?? t.Connection); }
        public void RolledBack(DbTransaction t, DbTransactionInterceptionContext x) { Forget(x.Connection ?? t.Connection); }
        static void Forget(DbConnection c) { if (c != null) Pending.Remove(c); }
        public void Closing(DbConnection c, DbConnectionInterceptionContext x)
        {
            DbTransaction t;
            if (!Pending.TryGetValue(c, out t)) return;
            Pending.Remove(c);
            if (c.State != ConnectionState.Open) return;
            try { using (var cmd = c.CreateCommand()) { cmd.CommandText = "ROLLBACK"; cmd.ExecuteNonQuery(); } }
            catch (DbException) { }
        }
        public void Disposing(DbConnection c, DbConnectionInterceptionContext x) { Closing(c, x); }

        public void BeginningTransaction(DbConnection c, BeginTransactionInterceptionContext x) { }
        public void Closed(DbConnection c, DbConnectionInterceptionContext x) { }
        public void ConnectionStringGetting(DbConnection c, DbConnectionInterceptionContext<string> x) { }
        public void ConnectionStringGot(DbConnection c, DbConnectionInterceptionContext<string> x) { }
        public void ConnectionStringSetting(DbConnection c, DbConnectionPropertyInterceptionContext<string> x) { }
        public void ConnectionStringSet(DbConnection c, DbConnectionPropertyInterceptionContext<string> x) { }
        public void ConnectionTimeoutGetting(DbConnection c, DbConnectionInterceptionContext<int> x) { }
        public void ConnectionTimeoutGot(DbConnection c, DbConnectionInterceptionContext<int> x) { }
        public void DatabaseGetting(DbConnection c, DbConnectionInterceptionContext<string> x) { }
        public void DatabaseGot(DbConnection c, DbConnectionInterceptionContext<string> x) { }
        public void DataSourceGetting(DbConnection c, DbConnectionInterceptionContext<string> x) { }
        public void DataSourceGot(DbConnection c, DbConnectionInterceptionContext<string> x) { }
        public void Disposed(DbConnection c, DbConnectionInterceptionContext x) { }
        public void EnlistingTransaction(DbConnection c, EnlistTransactionInterceptionContext x) { }
        public void EnlistedTransaction(DbConnection c, EnlistTransactionInterceptionContext x) { }
        public void Opening(DbConnection c, DbConnectionInterceptionContext x) { }
        public void ServerVersionGetting(DbConnection c, DbConnectionInterceptionContext<string> x) { }
        public void ServerVersionGot(DbConnection c, DbConnectionInterceptionContext<string> x) { }
        public void StateGetting(DbConnection c, DbConnectionInterceptionContext<ConnectionState> x) { }
        public void StateGot(DbConnection c, DbConnectionInterceptionContext<ConnectionState> x) { }
        public void ConnectionGetting(DbTransaction t, DbTransactionInterceptionContext<DbConnection> x) { }
        public void ConnectionGot(DbTransaction t, DbTransactionInterceptionContext<DbConnection> x) { }
        public void IsolationLevelGetting(DbTransaction t, DbTransactionInterceptionContext<IsolationLevel> x) { }
        public void IsolationLevelGot(DbTransaction t, DbTransactionInterceptionContext<IsolationLevel> x) { }
        public void Committing(DbTransaction t, DbTransactionInterceptionContext x) { }
        public void Disposing(DbTransaction t, DbTransactionInterceptionContext x) { }
        public void Disposed(DbTransaction t, DbTransactionInterceptionContext x) { }
        public void RollingBack(DbTransaction t, DbTransactionInterceptionContext x) { }
    }

    /// <summary>MySqlMigrationSqlGenerator 6.9.5 plus the column mapping this model needs:
    /// RowVersion -> binary(8) kept current by triggers (UUID_SHORT(): server-wide, increasing,
    /// like SQL Server's rowversion); strings: utf8mb4 VARCHAR(n) when n &lt;= 255 or indexed,
    /// else TEXT (nvarchar is utf8mb3 in MariaDB, and 3 bytes/char break the 65,535-byte row
    /// limit in Offerten, Rechnungen and Settings); DateTime -> datetime(3); the Guid-identity
    /// trigger keeps an OID that an INSERT supplies (raw SQL, SQL import).</summary>
    public class PrimeMySqlMigrationSqlGenerator : MySqlMigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            var ops = migrationOperations.ToList();
            var keyed = new HashSet<string>();
            foreach (var ix in ops.OfType<CreateIndexOperation>()) foreach (var col in ix.Columns) keyed.Add(Trim(ix.Table) + "." + col);
            foreach (var ct in ops.OfType<CreateTableOperation>()) if (ct.PrimaryKey != null) foreach (var col in ct.PrimaryKey.Columns) keyed.Add(Trim(ct.Name) + "." + col);
            foreach (var pk in ops.OfType<AddPrimaryKeyOperation>()) foreach (var col in pk.Columns) keyed.Add(Trim(pk.Table) + "." + col);

            var rowVersion = new List<Tuple<string, string>>();
            foreach (var op in ops)
            {
                var ct = op as CreateTableOperation;
                if (ct != null) foreach (var c in ct.Columns) Map(Trim(ct.Name), c, keyed, rowVersion);
                var ac = op as AddColumnOperation;
                if (ac != null) Map(Trim(ac.Table), ac.Column, keyed, rowVersion);
                var alt = op as AlterColumnOperation;
                if (alt != null) Map(Trim(alt.Table), alt.Column, keyed, null);
            }

            var result = new List<MigrationStatement>();
            foreach (var st in base.Generate(ops, providerManifestToken))
            {
                if (st.Sql != null && st.Sql.Contains("_IdentityTgr"))
                    st.Sql = Regex.Replace(st.Sql, @"SET NEW\.(\w+) = UUID\(\);", m =>
                        "IF NEW." + m.Groups[1].Value + " IS NULL OR NEW." + m.Groups[1].Value + " = '' OR NEW." + m.Groups[1].Value
                        + " = '00000000-0000-0000-0000-000000000000' THEN SET NEW." + m.Groups[1].Value + " = UUID(); END IF;");
                result.Add(st);
            }
            const string next = "UNHEX(LPAD(HEX(UUID_SHORT()), 16, '0'))";
            foreach (var t in rowVersion)
            {
                result.Add(new MigrationStatement { Sql = "DROP TRIGGER IF EXISTS `" + t.Item1 + "_RowVersionIns`" });
                result.Add(new MigrationStatement { Sql = "CREATE TRIGGER `" + t.Item1 + "_RowVersionIns` BEFORE INSERT ON `" + t.Item1 + "` FOR EACH ROW SET NEW.`" + t.Item2 + "` = " + next });
                result.Add(new MigrationStatement { Sql = "DROP TRIGGER IF EXISTS `" + t.Item1 + "_RowVersionUpd`" });
                result.Add(new MigrationStatement { Sql = "CREATE TRIGGER `" + t.Item1 + "_RowVersionUpd` BEFORE UPDATE ON `" + t.Item1 + "` FOR EACH ROW SET NEW.`" + t.Item2 + "` = " + next });
            }
            return result;
        }

        static void Map(string table, ColumnModel c, HashSet<string> keyed, List<Tuple<string, string>> rowVersion)
        {
            if (c.Type == PrimitiveTypeKind.Binary && (c.IsTimestamp || c.Name == "RowVersion"))
            {
                c.StoreType = "binary(8)";
                c.DefaultValueSql = "0x0000000000000000";
                if (rowVersion != null) rowVersion.Add(Tuple.Create(table, c.Name));
            }
            else if (c.Type == PrimitiveTypeKind.String && (c.StoreType == null || c.StoreType == "nvarchar" || c.StoreType == "varchar"))
            {
                int n = c.MaxLength ?? int.MaxValue;
                if (n <= 255 || keyed.Contains(table + "." + c.Name)) c.StoreType = "varchar";
                else if (n <= 16383) c.StoreType = "text";
                else { c.StoreType = "longtext"; c.MaxLength = null; }
            }
            else if (c.Type == PrimitiveTypeKind.DateTime && (c.StoreType == null || c.StoreType == "datetime"))
                c.StoreType = "datetime(3)";
        }

        static string Trim(string name)
        {
            int i = name.IndexOf('.');
            return i >= 0 ? name.Substring(i + 1) : name;
        }
    }
}
