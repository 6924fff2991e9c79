/*
 * Reads, writes and deletes registry values under the current user, local machine or classes root,
 * and looks up install folders, autorun entries, fonts and the programs registered for mail and
 * PDF. Get, Set, Del and DelPath all normalise the path with _checkPath and open it with
 * _openOrCreate. Reads return the caller's default when the key is missing, while writes create
 * the key. Default-program lookups try the current user, then the classes root, then the local
 * machine, and stop at the first non-empty answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Core.Utilities
{
    public static class RegistryFactory
    {
        public enum Key
        {
            CurrentUser,
            LocalMachine,
            ClassesRoot
        }

        #region Get
        public static string GetCU(string path, string key, string defaultvalue = "")
        {
            return Get(Key.CurrentUser, path, key, defaultvalue);
        }

        public static string GetLM(string path, string key, string defaultvalue)
        {
            return Get(Key.LocalMachine, path, key, defaultvalue);
        }

        public static string GetCR(string path, string key, string defaultvalue)
        {
            return Get(Key.ClassesRoot, path, key, defaultvalue);
        }

        /// <summary>
        /// The key is opened read-only, so a missing path returns the default without creating
        /// anything. GetValue's default covers a missing value name. ToString turns a DWORD into
        /// its decimal text but a multi-string into its type name.
        /// </summary>
        public static string Get(Key root, string path, string key, string defaultvalue)
        {
            path = _checkPath(path);
            var sub = _openOrCreate(root, path, false);
            if (sub == null)
            {
                return defaultvalue;
            }
            var retval = sub.GetValue(key, defaultvalue).ToString();
            sub.Close();
            return retval;
        }

        /// <summary>
        /// Searches the 64-bit view of the machine's uninstall entries for the first DisplayName
        /// that starts, case-sensitively, with displayname, and returns its InstallLocation. An
        /// empty location, a missing key or no match all give the trimmed default. Entries written
        /// only to the 32-bit view are not seen.
        /// </summary>
        public static string GetInstallDir(string displayname, string definstallpath)
        {


            var path = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
            var environment = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            var key = environment.OpenSubKey(path, false);
            if (key == null)
            {
                return definstallpath.Trim();
            }
            var SubKeyNames = key.GetSubKeyNames();
            foreach (var subkeyname in SubKeyNames)
            {
                var k = environment.OpenSubKey(path + @"\" + subkeyname, false);
                var installer_programm = k?.GetValue("DisplayName", "").ToString().Trim();
                if (installer_programm != null && installer_programm.StartsWith(displayname.Trim()))
                {
                    var foundpath = k.GetValue("InstallLocation", "").ToString().Trim();
                    k.Close();
                    key.Close();
                    environment.Close();
                    if (foundpath == "")
                    {
                        foundpath = definstallpath.Trim();
                    }
                    return foundpath;
                }
                k?.Close();
            }

            key.Close();
            environment.Close();
            return definstallpath.Trim();
        }

        /// <summary>
        /// Writes the executable path under the product name in the user's Run key, but only if
        /// that key already exists. Removing the entry tolerates a missing value.
        /// </summary>
        public static void SetAutorun(bool active)
        {
            string path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            RegistryKey key = Registry.CurrentUser.OpenSubKey(path, true);
            if (active)
            {
                if (key != null)
                {
                    key.SetValue(Application.ProductName, Application.ExecutablePath);
                }
            }
            else
            {
                key?.DeleteValue(Application.ProductName, false);
            }
            key?.Close();
        }

        /// <summary>
        /// Checks only that the value exists, not that it points to this executable.
        /// </summary>
        public static bool IsAutorun()
        {
            var path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            var key = Registry.CurrentUser.OpenSubKey(path, false);
            var retval = key?.GetValue(Application.ProductName) != null;
            key?.Close();
            return retval;
        }

        /// <summary>
        /// Builds font-name-to-file pairs from the machine's font list. It keeps only .ttf entries
        /// whose file exists in the Fonts folder and strips "(TrueType)" from the name. Sorting the
        /// names first makes the alphabetically first entry win when a name or file repeats. A full
        /// path stays whole, because Path.Combine returns a rooted second argument. Any exception
        /// yields just Arial.
        /// </summary>
        public static Dictionary<string, string> GetFontList()
        {
            try
            {
                var retval = new Dictionary<string, string>();
                var pathname = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
                var path = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts";
                var key = Registry.LocalMachine.OpenSubKey(path, false);
                if (key != null)
                {
                    var values = key.GetValueNames();
                    Array.Sort(values);
                    foreach (var name in values)
                    {
                        var filename = key.GetValue(name).ToString().ToLower().Trim();
                        var file = Path.Combine(pathname, filename);
                        if (Path.GetExtension(filename).ToLower() == ".ttf" && File.Exists(file))
                        {
                            var keyname = name.Replace("(TrueType)", "").Trim();
                            if (!retval.ContainsKey(keyname) && !retval.ContainsValue(filename))
                            {
                                retval.Add(keyname, filename);
                            }
                        }
                    }
                }
                key?.Close();
                return retval;
            }
            catch
            {
                return new Dictionary<string, string>() { { "Arial", "arial.ttf" } };
            }
        }

        /// <summary>
        /// Returns null, not the default, when the CurrentVersion key can't be opened.
        /// </summary>
        public static string GetWindowsCurrentVersion(string key, string defaultvalue = "")
        {
            var path = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
            var environment = Registry.LocalMachine.OpenSubKey(path, false);
            // Mono has no such key (Windows always has): then the default, as for a missing value.
            var retval = environment?.GetValue(key, defaultvalue).ToString() ?? defaultvalue;
            environment?.Close();
            return retval;
        }

        /// <summary>
        /// Takes the user's chosen mailto ProgId, first under the current user and then under the
        /// machine, and returns that ProgId's open command. If that gives nothing, the open command
        /// of the mailto class itself is used.
        /// </summary>
        public static string GetDefaultMailClient()
        {
            var cmdtype = "mailto";
            var path = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\" + cmdtype + @"\UserChoice";
            var progid = GetCU(path, "Progid", "");
            if (progid == "")
            {
                progid = GetLM(path, "Progid", "");
            }
            var cmd = RegistryFactory.GetClassesOpenCommand(progid);
            if (cmd == "")
            {
                cmd = RegistryFactory.GetClassesOpenCommand(cmdtype);
            }
            return cmd;
        }

        /// <summary>
        /// Returns "" when no ProgId or open command is registered for .pdf.
        /// </summary>
        public static string GetDefaultPdfClient()
        {
            var progid = RegistryFactory.GetClassesProgId(".pdf");
            return RegistryFactory.GetClassesOpenCommand(progid);
        }

        /// <summary>
        /// Strips all quotes and cuts after the first ".exe", ignoring case, so "C:\Apps\mail.exe"
        /// /m "%1" becomes C:\Apps\mail.exe. Without ".exe" the index is -1, so only the first
        /// three characters remain.
        /// </summary>
        public static string GetExeAndPathFromCommand(string command)
        {
            command = command.Replace("\"", "" + string.Empty);
            command = command.Substring(0, command.ToLower().IndexOf(".exe", StringComparison.Ordinal) + 4);
            return command;
        }

        /// <summary>
        /// Looks for the extension's ProgId in four places, in order: Explorer's per-user choice,
        /// the extension's default value under the classes root, then under the user's
        /// Software\Classes, then under the machine's. It returns the first non-empty one, or "".
        /// </summary>
        public static string GetClassesProgId(string fileendung)
        {
            var path = @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + fileendung + @"\UserChoice";
            var end = fileendung ?? "";
            var progid = GetCU(path, "Progid", "");
            if (progid == "")
            {
                progid = GetCR(end, "", "");
                if (progid == "")
                {
                    progid = GetCU("SOFTWARE\\Classes\\" + end, "", "");
                    if (progid == "")
                    {
                        progid = GetLM("SOFTWARE\\Classes\\" + end, "", "");
                        if (progid == "")
                        {
                            return "";
                        }
                    }
                }
            }
            return progid;
        }

        /// <summary>
        /// Reads the default value of progid\shell\open\command from the user's classes first, then
        /// the classes root, then the machine's classes.
        /// </summary>
        public static string GetClassesOpenCommand(string progid)
        {
            var path = progid + @"\shell\open\command";
            var retval = GetCU("SOFTWARE\\Classes\\" + path, "", "");
            if (retval == "")
            {
                retval = GetCR(path, "", "");
                if (retval == "")
                {
                    retval = GetLM("SOFTWARE\\Classes\\" + path, "", "");
                    if (retval == "")
                    {
                        return "";
                    }
                }
            }
            return retval;
        }
        #endregion

        #region Set
        public static void SetCU(string path, string key, string value)
        {
            Set(Key.CurrentUser, path, key, value);
        }

        public static void SetLM(string path, string key, string value)
        {
            Set(Key.LocalMachine, path, key, value);
        }

        /// <summary>
        /// Creates the key if needed and stores the value as a string.
        /// </summary>
        public static void Set(Key root, string path, string key, string value)
        {
            path = _checkPath(path);
            var sub = _openOrCreate(root, path, true);
            sub.SetValue(key, value);
            sub.Close();
        }
        #endregion

        #region Del
        public static void DelCU(string path, string key)
        {
            Del(Key.CurrentUser, path, key);
        }

        public static void DelLM(string path, string key)
        {
            Del(Key.LocalMachine, path, key);
        }

        /// <summary>
        /// Opening writable creates the path when it is missing, so deleting from an absent path
        /// leaves an empty key behind. A missing value raises no error.
        /// </summary>
        public static void Del(Key root, string path, string key)
        {
            path = _checkPath(path);
            var sub = _openOrCreate(root, path, true);
            sub.DeleteValue(key, false);
            sub.Close();
        }

        /// <summary>
        /// Deletes the subkey key, with everything below it, under path. A missing subkey raises no
        /// error.
        /// </summary>
        public static void DelPath(Key root, string path, string key)
        {
            path = _checkPath(path);
            key = _checkPath(key);
            var sub = _openOrCreate(root, path, true);
            sub.DeleteSubKeyTree(key, false);
            sub.Close();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Built from the application's company and product names.
        /// </summary>
        public static string GetDefaultPath()
        {
            return "Software\\" + Application.CompanyName + "\\" + Application.ProductName;
        }

        /// <summary>
        /// Opens the key under the chosen hive. Only when writable is requested and the key is
        /// missing is it created, so reads never create keys and can return null.
        /// </summary>
        private static RegistryKey _openOrCreate(Key root, string path, bool writable)
        {
            RegistryKey retval = null;
            if (root == Key.LocalMachine)
            {
                retval = Registry.LocalMachine.OpenSubKey(path, writable);
            }
            if (root == Key.CurrentUser)
            {
                retval = Registry.CurrentUser.OpenSubKey(path, writable);
            }
            if (root == Key.ClassesRoot)
            {
                retval = Registry.ClassesRoot.OpenSubKey(path, writable);
            }
            if (retval == null & writable)
            {
                if (root == Key.LocalMachine)
                {
                    retval = Registry.LocalMachine.CreateSubKey(path);
                }
                if (root == Key.CurrentUser)
                {
                    retval = Registry.CurrentUser.CreateSubKey(path);
                }
                if (root == Key.ClassesRoot)
                {
                    retval = Registry.ClassesRoot.CreateSubKey(path);
                }
            }
            return retval;
        }

        /// <summary>
        /// Turns forward slashes into backslashes and removes one leading and one trailing
        /// backslash, so "/Software/App/" becomes "Software\App".
        /// </summary>
        private static string _checkPath(string path)
        {
            path = path.Replace("/", "" + @"\");
            if (path.StartsWith(@"\"))
            {
                path = path.Substring(1);
            }
            if (path.EndsWith(@"\"))
            {
                path = path.Substring(0, path.Length - 1);
            }
            return path;
        }
        #endregion
    }
}
