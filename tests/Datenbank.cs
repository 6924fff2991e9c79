// Test set-up shared by all tests: a new, empty MariaDB database per test run, and PrimeConfig.dat
// next to the test host pointing at it, written with CryptFactory as the program reads it. The
// first UnitOfWork of the run then creates the schema on its first-instance path.
using System;
using System.IO;
using System.Windows.Forms;
using DataAccess.DAL;
using DataAccess.Utilities;
using MySql.Data.MySqlClient;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Datenbank
    {
        public const string Server = "server=127.0.0.1;port=3306;uid=prime;pwd=prime;Character Set=utf8mb4;SslMode=None;Allow User Variables=true";
        public static readonly string Name = Environment.GetEnvironmentVariable("PRIME_TEST_DB") ?? "prime_test";
        public static string ConnectionString => Server + ";database=" + Name;
        public static string ConfigFile => Path.Combine(Application.StartupPath, "PrimeConfig.dat");

        private static UnitOfWork _first;

        /// <summary>
        /// Runs once per test process; later calls return the same first UnitOfWork.
        /// </summary>
        public static UnitOfWork Init()
        {
            // The program's culture, as Program.Main sets it (dates such as the licence's are
            // written and read in it), on whichever thread the test runs.
            Core.Controls.StyleFactory.SetCultureInfo();
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CurrentCulture;
            if (_first != null) return _first;
            MySqlCompat.AddUtf8Mb3Alias();
            using (var conn = new MySqlConnection(Server))
            {
                conn.Open();
                new MySqlCommand("DROP DATABASE IF EXISTS `" + Name + "`; CREATE DATABASE `" + Name + "` CHARACTER SET utf8mb4", conn).ExecuteNonQuery();
            }
            WriteConfig(false, ConnectionString);
            _first = new UnitOfWork();
            return _first;
        }

        private static bool _gestartet;

        /// <summary>
        /// What FormMain_Load does before the main window shows (once per run): the first
        /// UnitOfWork, SprachFactory.Load (which gives SettingsFactory its unit of work), the
        /// initial settings and demo data, the field lists.
        /// </summary>
        public static UnitOfWork Programmstart()
        {
            var uow = Init();
            if (_gestartet) return uow;
            Core.Utilities.SprachFactory.Load();
            new Core.Settings.InitialPrimeOffertenRechnungen(uow).InitSettings();
            Core.Settings.SettingsFactory.Reload();
            Core.Fields.InitFieldLists.Load();
            _gestartet = true;
            return uow;
        }

        /// <summary>
        /// Removes a stored licence (the registry value and the liz.cry file License writes), as on
        /// a new machine.
        /// </summary>
        public static void LizenzLoeschen()
        {
            File.Delete(Path.Combine(Application.StartupPath, "liz.cry"));
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Notepad", true))
                if (key != null)
                    foreach (var name in key.GetValueNames())
                        if (name.StartsWith("iWindowPosZ_")) key.DeleteValue(name);
        }

        public static void WriteConfig(bool cloud, string connectionString, string storageUser = "", string storageKey = "")
        {
            File.WriteAllText(ConfigFile, new CryptFactory().Encrypt(string.Join(Environment.NewLine, cloud.ToString(), connectionString, storageUser, storageKey)));
        }
    }
}
