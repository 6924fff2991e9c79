/*
 * Folder helpers: the program's temp folders, the user's document folder for the program, paths
 * relative to the program folder, and the start check that the program folder is writable.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Core.Utilities
{
    public static class DirectoryFactory
    {
        private static readonly LogFactory _log = new LogFactory(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// A new, empty folder under the program's temp folder, without a trailing separator, so
        /// callers can fill it, zip it or delete it as a whole.
        /// </summary>
        public static string GetTempPath()
        {
            var path = Path.Combine(GetProductTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The program's own folder in the user's temp folder, e.g. %TEMP%\PrimeOffertenRechnungen.
        /// </summary>
        internal static string GetProductTempPath()
        {
            var path = Path.Combine(Path.GetTempPath(), Application.ProductName);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The user's documents folder for the program, with a trailing separator, created when
        /// missing, e.g. Documents\PrimeOffertenRechnungen\.
        /// </summary>
        public static string GetUserDocumentsWithProductNamePath()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Application.ProductName);
            Directory.CreateDirectory(path);
            return path + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Cuts the program folder off the start of file, so StartupPath\Offerten\A.pdf is stored as
        /// \Offerten\A.pdf; a file elsewhere is returned as it is.
        /// </summary>
        public static string RemoveStartupPath(string file)
        {
            var startup = Application.StartupPath;
            if (file.StartsWith(startup, StringComparison.OrdinalIgnoreCase))
            {
                return file.Substring(startup.Length);
            }
            return file;
        }

        /// <summary>
        /// The last levels parts of a path, led by a backslash: levels 2 turns
        /// C:\Programme\Prime\Offerten\A.pdf into \Offerten\A.pdf.
        /// </summary>
        public static string GetRelativPath(string file, int levels)
        {
            var teile = file.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            var start = Math.Max(0, teile.Length - levels);
            var relativ = "";
            for (int i = start; i < teile.Length; i++)
            {
                relativ += "\\" + teile[i];
            }
            return relativ;
        }

        /// <summary>
        /// The program writes its database backups, documents and settings files into its own
        /// folder. When that folder is not writable, EvdaNo.exe access is started with admin rights,
        /// which gives the users full control of the folder.
        /// </summary>
        public static void CheckApplicationDirPermissions()
        {
            var testfile = Path.Combine(Application.StartupPath, "access_" + Guid.NewGuid().ToString("N") + ".tmp");
            try
            {
                File.WriteAllText(testfile, "");
                File.Delete(testfile);
            }
            catch (UnauthorizedAccessException ex)
            {
                _log.Warn("Keine Schreibrechte auf " + Application.StartupPath, ex);
                var evdano = Path.Combine(Application.StartupPath, "EvdaNo.exe");
                if (!File.Exists(evdano)) return;

                try
                {
                    var info = new ProcessStartInfo(evdano, "access")
                    {
                        UseShellExecute = true,
                        Verb = "runas"
                    };
                    Process.Start(info)?.WaitForExit();
                }
                catch (Win32Exception ex2)
                {
                    // The user refused the admin rights.
                    _log.Error("EvdaNo access", ex2);
                }
            }
        }
    }
}
