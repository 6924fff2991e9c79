/*
 * Sets up and runs the data layer for whichever desktop program is hosting it. The first instance
 * in a process does the one-time work: it runs a pending SQL import, builds the connection string
 * from the encrypted config file or a LocalDB file, picks a context type from the product name,
 * checks or creates the database, starts a delayed backup timer and, in cloud mode, a session
 * heartbeat, and configures AutoMapper. Static fields hold process-wide state that every instance
 * and the static helpers share: the connection string, the cloud flag, the session flags and the
 * login name. Each instance gives out cached repositories over its context, wraps transactions,
 * and saves with conflict retry or rejection. The session methods write and read the Users table
 * so that one user name is reported busy while another machine holds a fresh session.
 */
using AutoMapper;
using DataAccess.Models;
using DataAccess.Utilities;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;

namespace DataAccess.DAL
{
    /// <summary>
    /// One unit of work around a single context; the static members are shared by every instance in
    /// the process.
    /// </summary>
    public sealed class UnitOfWork : IUnitOfWork, IDisposable
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(UnitOfWork));
        /// <summary>
        /// The config file sits next to the executable, and whether it exists decides if
        /// connections come from it or from a local attached database file.
        /// </summary>
        private static readonly string _configfile = Application.StartupPath + "\\PrimeConfig.dat";
        /// <summary>
        /// The session methods do nothing while this is Guid.Empty.
        /// </summary>
        public static Guid UserView = Guid.Empty;
        /// <summary>
        /// EndUserSession sets this, which stops later heartbeat ticks from writing the session
        /// again.
        /// </summary>
        public static bool IsEndSession = false;
        /// <summary>
        /// Set only from the first config line in CreateConnectionString; it gates the session
        /// timer and the local-only operations.
        /// </summary>
        private static bool _isCloud = false;
        public static string ConnectionString;
        public static string CloudStorageUser;
        public static string CloudStorageKey;
        /// <summary>
        /// Defaults to the Windows user name and is the key that selects the Users row for session
        /// updates.
        /// </summary>
        public static string LoginUserName = Environment.UserName;
        /// <summary>
        /// Once true, the next backup timer tick runs the backup at once instead of waiting out the
        /// counter.
        /// </summary>
        public static bool IsSettingsLoaded = false;
        /// <summary>
        /// When true, a schema that no longer matches the model stops the first constructor after
        /// an error message.
        /// </summary>
        public static bool IsDbUpdate = false;
        /// <summary>
        /// Only the first instance in a process runs the import, database check, timers and
        /// AutoMapper setup.
        /// </summary>
        private static bool _isFirst = true;
        /// <summary>
        /// Counts 7-second backup ticks; see Baktimer_Tick for the resulting delay.
        /// </summary>
        private static int _bakcounter = 0;
        private bool _disposed;
        /// <summary>
        /// Repository cache keyed by the entity type's simple name, filled on demand by
        /// Repository&lt;T&gt;.
        /// </summary>
        private Hashtable _repositories;
        /// <summary>
        /// A Windows Forms timer, so its ticks run on the UI thread; only the first instance
        /// creates it.
        /// </summary>
        private readonly Timer _baktimer;
        private readonly Timer _session;

        public UnitOfWork()
        {
            // The flag is read and cleared before any other work, so later instances skip the
            // first-time setup even if this one throws.
            var first = _isFirst; _isFirst = false;
           
            // Clears the flag that BeginTransaction sets, so a new unit does not start with it
            // still raised from earlier work.
            DbConfigurations.SuspendExecutionStrategy = false;

            #region DbContext

            // When the config file exists, this call also sets the cloud flag and the cloud
            // storage user and key.
            ConnectionString = CreateConnectionString();
            if (first) ImportSql();

            // The context type follows the product name; test and Microsoft hosts (prefix match)
            // get the same model as the quotes-and-invoices program.
            if (Application.ProductName.StartsWith("testhost"))
                Context = new PrimeOffertenRechnungenModel();

            if (Application.ProductName.StartsWith("Microsoft"))
                Context = new PrimeOffertenRechnungenModel();

            if (Application.ProductName == "PrimeOffertenRechnungen")
                Context = new PrimeOffertenRechnungenModel();

            if (Application.ProductName == "EvdaNo")
                Context = new PrimeOffertenRechnungenModel();

            if (Application.ProductName == "PrimeLohnbuchhaltung")
                Context = new PrimeLohnbuchhaltungModel();

            // The licensing program leaves Context null and returns, skipping the database check,
            // timers and mapping setup.
            if (Application.ProductName == "PrimeLizenzen")
                return;

            if (Application.ProductName == "PrimeMarketing")
                Context = new PrimeMarketingModel();

            if (Application.ProductName == "PrimeBackup")
                Context = new PrimeBackupModel();

            #endregion DbContext

            // Any product name not matched above also leaves Context null, so all of the setup
            // below is skipped.
            if (Context != null)
            {
                // 900 seconds, or 15 minutes, for every command on this context, which covers the
                // backup and restore statements run through it.
                Context.Database.CommandTimeout = 900;

                if (first)
                {
                    // databaseinit
                    if (IsConfigFile() && !Context.Database.CompatibleWithModel(false))
                    {
                        // Returning here also skips the timers and the AutoMapper setup for the
                        // whole process.
                        if (IsDbUpdate)
                        {
                            string text = "Datenbank ist nicht auf dem aktuellen Stand.";
                            _log.Error(text);
                            MessageBox.Show(text, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        else
                        {
                            string text = "Datenbank ist nicht auf dem aktuellen Stand.";
                            _log.Error(text);
                        }
                    }
                    else
                    {
                        // Reached without a config file or with a matching schema: create the
                        // database if needed and force the initializer to run.
                        try
                        {
                            Context.Database.CreateIfNotExists();
                            Context.Database.Initialize(true);
                        }
                        catch (Exception ex)
                        {
                            // Logs the server's most recent statements before rethrowing, so the
                            // failed statement may appear in the log.
                            _log.Error("Database Initialize Error: " + ex);
                            LogLastDatabaseErrors();
                            throw;
                        }
                    }
                    // Backuptimer
                    _baktimer = new Timer
                    {
                        Interval = 7000
                    };
                    // Ticks every 7 seconds until Baktimer_Tick disables the timer and runs the
                    // single backup.
                    _baktimer.Tick += Baktimer_Tick;
                    _baktimer.Enabled = true;

                    // Sessiontimer
                    if (_isCloud)
                    {
                        // A 3-minute heartbeat, well inside the 10-minute window after which
                        // IsUserSession treats a session as stale, so a missed tick or two does
                        // not free the user name.
                        _session = new Timer
                        {
                            Interval = 180000
                        };
                        _session.Tick += UpdateUserSession;
                        _session.Enabled = true;
                    }

                    // AutoMapper
                    Mapper.Initialize(cfg =>
                    {
                        // The static Mapper is configured only once per process, here on the first
                        // instance.
                        cfg.AddProfile<MappingDTO>();
                    });
                }
            }
        }

        /// <summary>
        /// Waits for settings, with an upper bound: the counter reaches 12 on tick 12, so tick 13
        /// backs up without settings, about 91 seconds after start.
        /// </summary>
        private void Baktimer_Tick(object sender, EventArgs e)
        {
            if (IsSettingsLoaded || _bakcounter >= 12)
            {
                _baktimer.Enabled = false;
                BackupDatabase();
            }
            else
                _bakcounter++;
        }

        /// <summary>
        /// Heartbeat that stamps the login user's row with the server UTC time, the machine name
        /// and the machine SID; failures are only logged so the timer keeps going.
        /// </summary>
        public void UpdateUserSession(object sender, EventArgs e)
        {
            if (UserView != Guid.Empty && !IsEndSession)
                try
                {
                    string sql = "UPDATE Users SET Session = GETUTCDATE(), SessionPC = @p0, SessionID = @p1 WHERE Username = @p2";
                    Context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sql, Environment.MachineName, GetComputerSid().ToString(), LoginUserName);

                    Console.WriteLine("UpdateUserSession: " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                catch
                {
                    _log.Error("UpdateUserSession Failed");
                }
        }

        /// <summary>
        /// Clears the login user's session columns and repeats while IsUserSession still reports a
        /// foreign fresh session, 100 ms apart. The counter allows at most 11 passes (e from 0 to
        /// 10). Setting IsEndSession first keeps the heartbeat from writing the row back.
        /// </summary>
        public void EndUserSession()
        {
            if (UserView != Guid.Empty)
            {
                try
                {
                    string sessionPc = "";
                    IsEndSession = true;
                    int e = 0;
                    do
                    {
                        if (e > 10) break;
                        string sql = "UPDATE Users SET Session = NULL, SessionPC = NULL, SessionID = NULL WHERE Username = @p0";
                        Context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sql, LoginUserName);
                        Console.WriteLine("EndUserSession: NULL");
                        System.Threading.Thread.Sleep(100);
                        e++;
                    } while (IsUserSession(LoginUserName, out sessionPc));
                }
                catch
                {
                    _log.Error("EndUserSession Failed");
                }
            }
        }

        /// <summary>
        /// The server clock is used so that session age does not depend on the local clock.
        /// </summary>
        public DateTime GetDatabaseUtcDateTime()
        {
            return Context.Database.SqlQuery<DateTime>(string.Format("SELECT GETUTCDATE()")).FirstOrDefault();
        }

        /// <summary>
        /// Returns true only when the row has a session time, a PC and a SID, the SID differs from
        /// this machine's, and the session is under 10 minutes old. Example: session 12:00 and
        /// server time 12:08 returns true, because 12:10 is not earlier than 12:08; at 12:11 it
        /// returns false. Once Session and SessionPC are set, sessionPc carries that PC even when
        /// the result is false.
        /// </summary>
        public bool IsUserSession(string user, out string sessionPc)
        {
            string userName = user ?? "";
            DateTime? session = Context.Database.SqlQuery<DateTime?>("SELECT Session FROM Users WHERE Username = @p0", userName).FirstOrDefault();
            if (session != null)
            {
                string pc = Context.Database.SqlQuery<string>("SELECT SessionPC FROM Users WHERE Username = @p0", userName).FirstOrDefault();
                if (pc != null)
                {
                    sessionPc = pc;
                    string sid = Context.Database.SqlQuery<string>("SELECT SessionID FROM Users WHERE Username = @p0", userName).FirstOrDefault();
                    if (sid != null)
                    {
                        // A session written from this machine never blocks, whatever its age.
                        if (sid == GetComputerSid().ToString()) return false;

                        DateTime dateNow = GetDatabaseUtcDateTime();
                        Console.WriteLine("UserSessionDiff: " + (dateNow - session.Value).Minutes.ToString());

                        if (session.Value.AddMinutes(10) < dateNow)
                            return false;
                        return true;
                    }
                }
            }
            sessionPc = "";
            return false;
        }

        /// <summary>
        /// True with no entry assembly, at designer time, or when the process name contains
        /// "devenv"; BackupDatabase skips its work in these cases.
        /// </summary>
        public static bool IsInDesignMode
        {
            get
            {
                if (Assembly.GetEntryAssembly() == null)
                    return true;

                bool result;
                // The process is disposed right after its name is read.
                if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
                    using (Process proc = Process.GetCurrentProcess())
                        result = proc.ProcessName.ToLowerInvariant().Contains("devenv");
                else
                    return true;
                return result;
            }
        }

        /// <summary>
        /// Wraps a caller's context without any of the first-instance setup: no import, no
        /// connection string and no timers.
        /// </summary>
        public UnitOfWork(DbContext context)
        {
            Context = context;
        }

        public DbContext Context { get; set; }

        /// <summary>
        /// Each instance keeps one repository per entity type. It is built by reflection as
        /// Repository&lt;T&gt; with this instance's Context passed to its constructor, so all
        /// repositories share the same change tracker.
        /// </summary>
        public IRepository<T> Repository<T>() where T : class
        {
            if (_repositories == null) _repositories = new Hashtable();
            var type = typeof(T).Name;
            if (!_repositories.ContainsKey(type))
            {
                var repositoryType = typeof(Repository<>);
                var repositoryInstance = Activator.CreateInstance(repositoryType.MakeGenericType(typeof(T)), Context);
                _repositories.Add(type, repositoryInstance);
            }
            return (IRepository<T>)_repositories[type];
        }

        /// <summary>
        /// Config lines are used by position: 0 is the cloud flag and must parse as a bool, 1 is
        /// the connection string, and 2 and 3 are the storage user and key. Without the file, the
        /// result attaches &lt;product&gt;.mdf from GetPath on the LocalDB instance with Windows
        /// login, a 150-second connect timeout and MARS.
        /// </summary>
        public static string CreateConnectionString()
        {
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder();
            if (IsConfigFile())
            {
                string[] lines = DecryptConfigFile();
                _isCloud = bool.Parse(lines[0]);
                CloudStorageUser = lines[2];
                CloudStorageKey = lines[3];
                return lines[1];
            }
            else
            {
                string primeMdfFile = Path.Combine(GetPath(), Application.ProductName + ".mdf");
                sqlConnectionStringBuilder.DataSource = "(localdb)\\MSSQLLocalDB";
                sqlConnectionStringBuilder.AttachDBFilename = primeMdfFile;
                sqlConnectionStringBuilder.IntegratedSecurity = true;
                sqlConnectionStringBuilder.ConnectTimeout = 150;
                sqlConnectionStringBuilder.MultipleActiveResultSets = true;
                return sqlConnectionStringBuilder.ConnectionString;
            }
        }

        public static int CreateLocalDatabase(string name, string file)
        {
            // Appends the first 15 hex characters of a new GUID, so repeated calls with the same
            // name get distinct databases, for example "Demo" becomes "Demo_" followed by 15 hex
            // characters.
            name += "_" + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 15);
            return ExecOnLocalDB("CREATE DATABASE [" + name + "] on (name='" + name + "', filename='" + file + "')");
        }

        /// <summary>
        /// Runs one statement on a new LocalDB connection; when a file is given it is attached, so
        /// the statement runs against that database. The ExecuteNonQuery result is returned, which
        /// is -1 for statements that affect no rows.
        /// </summary>
        public static int ExecOnLocalDB(string sql, string file = "")
        {
            string conn = @"server=(localdb)\MSSQLLocalDB; Connect Timeout=300; Integrated Security=True; MultipleActiveResultSets=True";
            if (file != "")
                conn += @"; AttachDbFileName='" + file + "'";

            var connex = new SqlConnection(conn);
            using (connex)
            {
                connex.Open();
                return new SqlCommand(sql, connex).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The split keeps empty lines so that every value stays at its fixed position for
        /// CreateConnectionString.
        /// </summary>
        public static string[] DecryptConfigFile()
        {
            string text = File.ReadAllText(_configfile);
            text = new CryptFactory().Decrypt(text);
            return text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        }

        public static bool IsConfigFile()
        {
            if (File.Exists(_configfile)) return true;
            else return false;
        }

        /// <summary>
        /// Deep copy by JSON round trip, so only serializable members survive and the result is not
        /// tracked by the context.
        /// </summary>
        public T Copy<T>(T entity) where T : class
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(entity));
        }

        /// <summary>
        /// With cloud true, it writes the cloud config and restarts when the file is missing. When
        /// the file exists, it rewrites and restarts only if the file's hash differs from a fixed
        /// value and no AdminCloud.txt sits next to the executable. With cloud false, an existing
        /// file is deleted and the program restarts in local mode.
        /// </summary>
        public static void SetCloudConfig(bool cloud)
        {
            if (cloud)
            {
                string content = "<encrypted-cloud-config>";
                if (!File.Exists(_configfile))
                {
                    _log.Info("Cloud Config Start");
                    MessageBox.Show("Die Software wird für die Cloud neu konfiguriert.", "Konfiguration", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    File.WriteAllText(_configfile, content);
                    AppExitFactory.ApplicationRestart(true);
                }
                else
                {
                    if (GetMD5(_configfile) != "TTV3zAGeBoCpWXk7mb6NCw==" && !File.Exists(Application.StartupPath + "\\AdminCloud.txt"))
                    {
                        _log.Info("Cloud Admin Config Start");
                        MessageBox.Show("Die Software wird für die Cloud neu konfiguriert.", "Konfiguration", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        File.WriteAllText(_configfile, content);
                        AppExitFactory.ApplicationRestart(true);
                    }
                }

            }
            else
            {
                if (File.Exists(_configfile))
                {
                    _log.Info("Normal Config Start");
                    MessageBox.Show("Die Software wird nun neu konfiguriert.", "Konfiguration", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    File.Delete(_configfile);
                    AppExitFactory.ApplicationRestart(true);
                }
            }
        }

        public static bool IsCloud()
        {
            return _isCloud;
        }

        /// <summary>
        /// Returns the file's 16-byte MD5 hash as a 24-character Base64 string, the form that
        /// SetCloudConfig compares against.
        /// </summary>
        public static string GetMD5(string file)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(file))
                {
                    return Convert.ToBase64String(md5.ComputeHash(stream));
                }
            }
        }

        /// <summary>
        /// Local only; closing the connection first keeps this context's own open connection from
        /// holding the database during Delete.
        /// </summary>
        public void DeleteDatabase()
        {
            if (!IsCloud())
            {
                Context.Database.Connection.Close();
                Context.Database.Delete();
            }
        }

        /// <summary>
        /// Makes at most one backup per day, named &lt;product&gt;_yyyyMMdd.bak next to the .mdf,
        /// and copies it into Documents\&lt;product&gt;. It runs only when the context's data
        /// source is LocalDB.
        /// </summary>
        public void BackupDatabase()
        {
            if (Context == null || IsInDesignMode) return;
            try
            {
                string bakPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + Application.ProductName;
                string primeMdfFile = GetPath() + "\\" + Application.ProductName + ".mdf";

                if (Context.Database.Connection.DataSource != null && Context.Database.Connection.DataSource.StartsWith("(localdb)"))
                {
                    if (!Directory.Exists(bakPath))
                        Directory.CreateDirectory(bakPath);

                    // Old .bak files in both folders are pruned before today's file is made, so
                    // the new file is never pruned on the same run.
                    RemoveOldFiles(GetPath(), "*.bak");
                    RemoveOldFiles(bakPath, "*.bak");

                    if (File.Exists(primeMdfFile))
                    {
                        string primeBakFile = primeMdfFile.Replace(".mdf", "_" + DateTime.Now.ToString("yyyyMMdd") + ".bak");
                        // If today's file already exists, no new backup runs; INIT would otherwise
                        // overwrite it.
                        if (!File.Exists(primeBakFile))
                        {
                            string sql = "BACKUP DATABASE [" + GetDatabaseName() + "] TO DISK = N'" + primeBakFile + "' WITH NOFORMAT, INIT,  NAME = N'Full Database Backup', SKIP, NOREWIND, NOUNLOAD,  STATS = 10";
                            Context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sql);
                        }
                        // The copy overwrites, so the Documents copy always matches the day's file
                        // next to the .mdf.
                        if (File.Exists(primeBakFile))
                            File.Copy(primeBakFile, bakPath + "\\" + Path.GetFileName(primeBakFile), true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged because this runs from a timer tick, with no caller to
                // handle them.
                _log.Error("Error in BackupDatabase", ex);
            }
        }

        /// <summary>
        /// LocalDB only. Switching to master first means the statement itself does not hold the
        /// target database. It expects the logical file names &lt;product&gt;.mdf and
        /// &lt;product&gt;_log.ldf and moves them onto the program's data files. REPLACE overwrites
        /// the current database, and apostrophes in the path are doubled.
        /// </summary>
        public void RestoreDatabase(string file)
        {
            if (Context.Database.Connection.DataSource != null && Context.Database.Connection.DataSource.StartsWith("(localdb)"))
            {
                string primeMdfFile = GetPath() + "\\" + Application.ProductName + ".mdf";
                string sql = "USE [master];" + Environment.NewLine;
                sql += "RESTORE DATABASE [" + GetDatabaseName() + "] FROM DISK = N'" + (file ?? "").Replace("'", "''") + "' WITH MOVE '"
                     + Application.ProductName + ".mdf' TO N'" + primeMdfFile + "', MOVE '"
                     + Application.ProductName + "_log.ldf' TO N'" + primeMdfFile.Replace(".mdf", "_log.ldf") + "', REPLACE, STATS = 10";
                Context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sql);
            }
        }

        /// <summary>
        /// Runs import.sql once against the local .mdf. The file is deleted afterwards whether the
        /// run succeeded, failed, or was skipped in cloud mode, so it never runs twice.
        /// </summary>
        public void ImportSql()
        {
            string file = Application.StartupPath + "\\import.sql";
            if (File.Exists(file))
            {
                if (!IsCloud())
                {
                    try
                    {
                        string primeMdfFile = Path.Combine(GetPath(), Application.ProductName + ".mdf");
                        ExecOnLocalDB(File.ReadAllText(file), primeMdfFile);
                    }
                    catch (Exception ex)
                    {
                        _log.Error("ImportSqlError", ex);
                    }
                }
                File.Delete(file);
            }
        }

        /// <summary>
        /// Returns the name of the database that the context's connection is using, which the
        /// backup and restore statements target.
        /// </summary>
        public string GetDatabaseName()
        {
            return Context.Database.SqlQuery<string>("SELECT DB_NAME()").FirstOrDefault();
        }

        /// <summary>
        /// Logs the three most recently executed statements from the server-wide query stats, which
        /// can come from any session, not only this context.
        /// </summary>
        public void LogLastDatabaseErrors()
        {
            string sql = "SELECT TOP 3 dest.TEXT AS [Query] FROM sys.dm_exec_query_stats AS deqs CROSS APPLY sys.dm_exec_sql_text(deqs.sql_handle) AS dest ORDER BY deqs.last_execution_time DESC";
            foreach (var lastLog in Context.Database.SqlQuery<string>(sql))
            {
                _log.Error(lastLog);
            }
        }

        /// <summary>
        /// Collects the context's public properties typed as IDbSet&lt;&gt; or a generic type that
        /// implements it; DbSet&lt;T&gt; qualifies because it implements IDbSet&lt;T&gt;.
        /// </summary>
        public List<PropertyInfo> GetDbSetList()
        {
            List<PropertyInfo> dbsets = new List<PropertyInfo>();
            PropertyInfo[] properties = Context.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                Type propertyType = property.PropertyType;

                if (propertyType.IsGenericType && (typeof(IDbSet<>)
                  .IsAssignableFrom(propertyType.GetGenericTypeDefinition())
                  || (propertyType.GetInterface(typeof(IDbSet<>).FullName) != null)))
                {
                    dbsets.Add(property);
                }
            }
            return dbsets;
        }

        public DbContextTransaction BeginTransaction()
        {
            return BeginTransaction(Context);
        }

        /// <summary>
        /// Rolls back any transaction that still has a live connection before starting a new
        /// ReadCommitted one. The suspend flag stays raised until Commit or Rollback clears it, so
        /// each call must be paired with one of them.
        /// </summary>
        public static DbContextTransaction BeginTransaction(DbContext context)
        {
            if (context.Database?.CurrentTransaction?.UnderlyingTransaction?.Connection != null)
                context.Database.CurrentTransaction.UnderlyingTransaction.Rollback();

            DbConfigurations.SuspendExecutionStrategy = true;

            return context.Database?.BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public void RollbackTransaction(DbContextTransaction transaction)
        {
            Rollback(transaction);
        }

        /// <summary>
        /// A failed rollback is ignored only when its connection is already gone; otherwise it is
        /// rethrown. The suspend flag is cleared in every case.
        /// </summary>
        public static void Rollback(DbContextTransaction transaction)
        {
            try
            {
                transaction.Rollback();
            }
            catch (Exception)
            {
                if (transaction.UnderlyingTransaction.Connection != null)
                    throw;
            }
            finally
            {
                DbConfigurations.SuspendExecutionStrategy = false;
            }
        }

        public void CommitTransaction(DbContextTransaction transaction)
        {
            Commit(transaction);
        }

        /// <summary>
        /// A commit failure with a live connection is rethrown. When the connection is gone, the
        /// user is told the maximum editing time was exceeded, and the caller sees no exception.
        /// </summary>
        public static void Commit(DbContextTransaction transaction)
        {
            try
            {
                transaction.Commit();
            }
            catch (Exception exCommit)
            {
                if (transaction.UnderlyingTransaction.Connection != null)
                    throw;
                else
                {
                    _log.Info("TransactionCommit max Bearbeitungszeit", exCommit);
                    MessageBox.Show("Die maximale Bearbeitungszeit wurde überschritten, die Daten konnten nicht gespeichert werden.", "Speichern", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                DbConfigurations.SuspendExecutionStrategy = false;
            }
        }

        public bool HasChanges()
        {
            return Context.ChangeTracker.HasChanges();
        }

        /// <summary>
        /// Undoes every tracked change in this context, using the static RejectChanges rules.
        /// </summary>
        public void RejectChanges()
        {
            RejectChanges(Context.ChangeTracker.Entries());
        }

        /// <summary>
        /// Detaches every tracked entity through the ObjectContext. The list is materialized first
        /// because detaching changes the tracker while it is being enumerated. Any error is
        /// swallowed.
        /// </summary>
        public void ClearContext()
        {
            try
            {
                if (!_disposed && Context != null)
                {
                    var objContext = ((IObjectContextAdapter)Context).ObjectContext;
                    foreach (var entity in Context.ChangeTracker.Entries().Select(c => c.Entity).ToList())
                    {
                        if (entity != null && objContext != null)
                            objContext.Detach(entity);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Retries SaveChanges after every concurrency conflict until it succeeds. On validation or
        /// update errors, it undoes the failing entries, saves the rest and rethrows the original
        /// error; if that second save fails, its exception is thrown instead.
        /// </summary>
        public void Save()
        {
            bool saveFailed;
            do
            {
                saveFailed = false;
                try
                {
                    Context.SaveChanges();
                }
                catch (DbUpdateConcurrencyException ex)
                {
                    saveFailed = true;
                    FixUpdateConcurrency(ex.Entries, Context);
                }
                catch (DbEntityValidationException ex)
                {
                    foreach (var error in ex.EntityValidationErrors)
                    { RejectChanges(new List<DbEntityEntry>() { error.Entry }); }
                    Context.SaveChanges();
                    throw;
                }
                catch (DbUpdateException ex)
                {
                    RejectChanges(ex.Entries);
                    Context.SaveChanges();
                    throw;
                }
            } while (saveFailed);
        }

        /// <summary>
        /// Resolves conflicts so that the local side wins. A delete is retried if the row still
        /// exists, and an edit keeps the local values. If the edited row was deleted elsewhere, the
        /// entity is added back as new, and a pending insert is dropped. Each entry is logged with
        /// the chain of open forms.
        /// </summary>
        public static void FixUpdateConcurrency(IEnumerable<DbEntityEntry> entries, DbContext context)
        {
            foreach (var entry in entries)
            {
                string msg = "FixUpdateConcurrency: " + entry.Entity + OpenFormsToString();
                Console.WriteLine("!!!!!!!! " + msg);
                _log.Error(msg);
                switch (entry.State)
                {
                    case EntityState.Deleted:
                        // Reload detaches the entry when the row is gone, and then there is
                        // nothing left to delete.
                        entry.Reload();
                        if (entry.State != EntityState.Detached)
                            entry.State = EntityState.Deleted;
                        break;

                    case EntityState.Modified:
                        // this override the database and save the entity anyway
                        var values = entry.CurrentValues.Clone();
                        entry.Reload();
                        // if entity was deleted in the meantime, add it back
                        if (entry.State == EntityState.Detached)
                        {
                            // GetObjectType unwraps a proxy type so the entity is added to the set
                            // of its real type.
                            context.Set(ObjectContext.GetObjectType(entry.Entity.GetType())).Add(entry.Entity);
                        }
                        else
                        {
                            // resolve the concurrency conflict by refreshing the current entity
                            entry.Reload();
                            // After reloading, the original values match the database, so the
                            // retried save writes the local values over the other user's change.
                            entry.CurrentValues.SetValues(values);
                        }
                        break;

                    case EntityState.Added:
                        context.Entry(entry.Entity).State = EntityState.Detached;
                        break;

                    default:
                        entry.Reload();
                        break;
                }
            }
        }

        /// <summary>
        /// Puts entries back to their state at load time: added entries are detached, deleted ones
        /// become Unchanged, and modified ones get their original values back. Unchanged and
        /// detached entries are left alone.
        /// </summary>
        public static void RejectChanges(IEnumerable<DbEntityEntry> entries)
        {   // http://entityframework.codeplex.com/workitem/145
            foreach (var entry in entries)
            {
                switch (entry.State)
                {
                    case EntityState.Added:
                        entry.State = EntityState.Detached;
                        break;
                    case EntityState.Deleted:
                        entry.State = EntityState.Unchanged;
                        break;
                    case EntityState.Modified:
                        entry.CurrentValues.SetValues(entry.OriginalValues);
                        entry.State = EntityState.Unchanged;
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces every null public string property with an empty string and returns the same
        /// object; nested objects are not visited.
        /// </summary>
        public static dynamic EntityNotNull(dynamic entity)
        {   // Eigentumsrecht: entity.Firma = UnitOfWork.EntityNotNull(entity.Firma);
            foreach (var p in entity.GetType().GetProperties())
            {
                if (p.PropertyType == typeof(string) && p.GetValue(entity) == null)
                    entity.GetType().GetProperty(p.Name).SetValue(entity, "");
            }
            return entity;
        }

        /// <summary>
        /// A blank query returns 0 without touching the database. With transaction true, EF wraps
        /// the command in a transaction when none is active.
        /// </summary>
        public int ExecuteSqlCommand(string query, bool transaction = true, params object[] parameters)
        {
            if (string.IsNullOrWhiteSpace(query))
                return 0;
            else
            {
                if (transaction)
                    return Context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, query, parameters);
                else
                    return Context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, query, parameters);
            }
        }

        /// <summary>
        /// Uses the executable's folder, or the temp folder under test or Microsoft hosts; the
        /// folder is created if missing.
        /// </summary>
        public static string GetPath()
        {
            string path = Application.StartupPath;
            if (Application.ProductName.Contains("Microsoft"))
                path = Path.GetTempPath();
            if (Application.ProductName.Contains("testhost"))
                path = Path.GetTempPath();

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Deletes matching files last accessed more than a month ago. Example: a file read 40 days
        /// ago is deleted and one read 20 days ago is kept. Reading a file counts as access, so it
        /// resets the file's age.
        /// </summary>
        public static void RemoveOldFiles(string path, string filter)
        {
            if (!Directory.Exists(path)) return;
            string[] files = Directory.GetFiles(path, filter);
            foreach (string file in files)
            {
                FileInfo fi = new FileInfo(file);
                if (fi.LastAccessTime < DateTime.Now.AddMonths(-1))// delete older then
                    fi.Delete();
            }
        }

        public static SecurityIdentifier GetComputerSid()
        {
            // Without a Windows account database (Mono on Linux) the SID is made from the
            // machine name: S-1-5-21 and three numbers from its MD5 hash.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                using (var md5 = MD5.Create())
                {
                    byte[] h = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
                    return new SecurityIdentifier("S-1-5-21-" + BitConverter.ToUInt32(h, 0) + "-" + BitConverter.ToUInt32(h, 4) + "-" + BitConverter.ToUInt32(h, 8));
                }
            // Reads the SID of the first local account on this computer and returns its
            // account-domain part, which identifies the machine in the session columns.
            using (var computer = new DirectoryEntry(string.Format("WinNT://{0},Computer", Environment.MachineName)))
            using (var account = computer.Children.Cast<DirectoryEntry>().First())
                return new SecurityIdentifier((byte[])account.InvokeGet("objectSID"), 0).AccountDomainSid;
        }

        /// <summary>
        /// Builds a trail such as " =&gt;MainForm=&gt;EditForm" from the open forms, for the
        /// conflict log.
        /// </summary>
        public static string OpenFormsToString()
        {
            string t = " ";
            foreach (Form o in Application.OpenForms)
            {
                t += "=>" + o.Name;
            }
            return t;
        }

        #region IDisposable Members

        ~UnitOfWork() { Dispose(false); }

        /// <summary>
        /// After disposing, it forces a full collection and waits for pending finalizers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// _disposed is set at the end, so later calls, including the finalizer, do nothing. It detaches
        /// the tracked entities, then disposes and clears Context, swallowing any error.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    try
                    {
                        _baktimer?.Dispose();
                        _session?.Dispose();
                        ClearContext();
                        if (Context != null)
                        {
                            Context.Dispose();
                            Context = null;
                        }
                    }
                    catch { }
                }
                _disposed = true;
            }
        }

        #endregion IDisposable Members
    }
}
