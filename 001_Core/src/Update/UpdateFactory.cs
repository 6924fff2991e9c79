/*
 * Checks a web endpoint for a newer version of the running application and, if one is found,
 * starts a separate updater executable and exits. ShowUpdate first promotes a pending "_new" copy
 * of the updater. It then fetches the web version string and compares it with the product version.
 * Config-file or forced cloud mode installs after an OK-only notice. Otherwise the user is asked
 * Yes/No, but only if the license reports valid support. The static fields _updating and _mainForm
 * are shared by all calls; _mainForm stays null, so dialogs have no owner, until SetMainForm is
 * called.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Core.Forms;
using Core.IO;
using Core.License;
using Core.Utilities;
using DataAccess.DAL;

namespace Core.Update
{
    public static class UpdateFactory
    {
        /// <summary>
        /// Set once an install path is entered and never reset; from then on, calls with
        /// isProgrammStart return early.
        /// </summary>
        private static bool _updating = false;
        private static BaseForm _mainForm = null;

        private static readonly LogFactory _log = new LogFactory(MethodBase.GetCurrentMethod()?.DeclaringType);
        private static readonly string _updateurl = "http://127.0.0.1:8099/checkupdate.php?id=";
        private static readonly string _updateapp = Application.StartupPath + "\\EvdaNo.exe";

        public static bool ShowUpdate(bool isProgrammStart = false, bool onlyCloudCheck = false, bool cloudForce = false)
        {
            CheckNewPrimeUpdateExe();

            if (AppExitFactory.IsExit())
            {
                return false;
            }

            if (_updating & isProgrammStart)
            {
                return false;
            }

            string version = GetCurrentWebVersion();

            // An empty or unparsable response counts as no update, because IsUpdateAviable returns
            // false for it.
            if (IsUpdateAviable(version))
            {
                // This cloud path gives no choice: the message only has an OK button, and
                // installation always follows.
                if (UnitOfWork.IsConfigFile() || cloudForce)
                {
                    _updating = true;
                    _log.Info("Cloud Update Start");
                    FormFactory.CloseSplashScreen();

                    string txt = string.Format("Es ist eine neue Version '{0}' verfügbar.{1}" +
                                                       "Die neue Version wird jetzt installiert.", 
                                                       version, Environment.NewLine);

                    MessageBox.Show(_mainForm, txt, "Software Update", 
                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // The updater gets the argument "update", and the application is told to exit
                    // right after it is launched.
                    FileStart.Start(_updateapp, "update");
                    AppExitFactory.ApplicationExit(true);

                    return true;

                }
                else if (!onlyCloudCheck)
                {
                    // Without valid support, an available update is silently skipped and the
                    // method returns false.
                    if (LicenseFactory.GetInstance().IsSupportValid())
                    {
                        _updating = true;
                        _log.Info("Normal Update Start");
                        FormFactory.CloseSplashScreen();

                        string txt = string.Format("Es ist eine neue Version '{0}' verfügbar.{1}"+
                                                           "Möchten Sie diese jetzt installieren?", 
                                                           version, Environment.NewLine);

                        DialogResult res = MessageBox.Show(_mainForm, txt, "Software Update", 
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        // On No, _updating stays true, so later startup checks return without
                        // contacting the server.
                        if (res == DialogResult.Yes)
                        {
                            FileStart.Start(_updateapp, "update");
                           
                            AppExitFactory.ApplicationExit(true);
                            return true;
                        }

                    }
                }

            }

            else if (!isProgrammStart)
            {
                string txt = "Es ist kein Update verfügbar.";
                MessageBox.Show(_mainForm, txt, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return false;
        }

        public static string GetUpdateExe()
        {
            return _updateapp;
        }

        /// <summary>
        /// Compares Major, then Minor, then Build, and ignores Revision. For example, web "2.3.5"
        /// against current "2.3.4" reaches Build and returns true, while "2.2.9" against "2.3.0"
        /// returns false at Minor. A two-part "2.3" has Build -1 and never beats "2.3.0".
        /// Version.Parse throws if ProductVersion itself is not a valid version.
        /// </summary>
        public static bool IsUpdateAviable(string data)
        {
            if (Version.TryParse(data, out var wVer))
            {
                var curVer = Version.Parse(Application.ProductVersion);

                if (wVer.Major > curVer.Major)
                {
                    return true;
                }

                if (wVer.Major < curVer.Major)
                {
                    return false;
                }

                if (wVer.Minor > curVer.Minor)
                {
                    return true;
                }

                if (wVer.Minor < curVer.Minor)
                {
                    return false;
                }
                if (wVer.Build > curVer.Build)
                {
                    return true;
                }
                return false;
            }
            
            _log.Error("Bei der Updateprüfung ist ein Fehler aufgetaucht! Version.TryParse == false");
            return false;

        }

        public static string GetCurrentWebVersion()
        {
            var guid = GetAssemblyGuid();
            // The query carries the entry assembly's GUID and the product name, so the server sees
            // which application is asking.
            var link = _updateurl + guid + "&app=" + Application.ProductName;

            return WebClient.Get(link, 5000);
        }

        public static Guid GetAssemblyGuid()
        {
            var assGuid = Assembly.GetEntryAssembly()?.GetCustomAttributes(typeof(GuidAttribute), false);
            // Returns Guid.Empty when there is no entry assembly or it has no GuidAttribute.
            return assGuid!=null && assGuid.Length > 0 ? new Guid(((GuidAttribute) assGuid[0]).Value) : Guid.Empty;
        }

        public static void CheckNewPrimeUpdateExe()
        {
            // For example, "...\EvdaNo.exe" becomes "...\EvdaNo_new.exe"; every ".exe" in the path
            // is replaced.
            var newExe = _updateapp.Replace(".exe", "_new.exe");

            if (File.Exists(newExe))
            {
                try
                {
                    // Copy with overwrite comes before delete, and any failure is swallowed. If
                    // the copy fails, the current updater and the _new file both stay, so the next
                    // call tries again.
                    File.Copy(newExe, _updateapp, true);
                    File.Delete(newExe);
                }
                catch { }
            }
        }

        public static void SetMainForm(BaseForm form)
        {
            _mainForm = form;
        }
    }
}
