/*
 * Manages a product license key: the properties of a LicenseKey object are serialized into a
 * "Name¦Value|Name¦Value" string, encrypted, Base64-wrapped and stored both in a current-user
 * registry value and in a file next to the executable. The constructor derives the registry value
 * name from the product name, then LoadFromRegistry picks up a dropped-in license text file,
 * reconciles the two stored copies and falls back to a fresh trial key when neither exists.
 * Validity checks compare the key's dates with today's date at midnight and its AppName with the
 * running product. CheckLizenzOnline sends the key ID and machine ID to a web service and,
 * depending on the JSON reply, replaces, disables or moves the license, switches cloud mode, or
 * ends the application. The Show methods open reminder dialogs once expiry or maintenance
 * thresholds are reached.
 */
using System;
using System.Data.Entity;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Web;
using System.Reflection;

namespace Core.License
{
    #region License
    public class License : ILicense
    {
        #region Vars

        /// <summary>
        /// In-memory key read by every check; Load, InitTrial and Disable overwrite its properties
        /// in place, and Create refreshes its Key.
        /// </summary>
        private LicenseKey _licensekey;
        /// <summary>
        /// Used at two levels: inside Encrypt/Decrypt for the serialized content, and again around
        /// the whole key text whenever it is persisted or read back in Save, Import and
        /// LoadFromRegistry.
        /// </summary>
        private readonly DataAccess.Utilities.CryptFactory _crypt;

        /// <summary>
        /// File name resolved against Application.StartupPath; the file holds the same encrypted
        /// text as the registry value.
        /// </summary>
        private readonly string _lizfile = "liz.cry";
        private readonly string _regname = "iWindowPosZ";
        private readonly string _regpath = @"Software\Microsoft\Notepad";
        private readonly string _checklizurl = "http://127.0.0.1:8099/checklizenz.php";

        /// <summary>
        /// Stays empty until SetRegKey runs, so the constructor must call SetRegKey before any
        /// registry read or write.
        /// </summary>
        private string _regkey = "";

        #endregion

        #region Constructor & Init

        public License()
        {
            // Order matters: SetRegKey needs _crypt to encrypt the product name, and
            // LoadFromRegistry needs _licensekey to exist before it imports or loads into it.
            _crypt = new DataAccess.Utilities.CryptFactory();
            string appname = Application.ProductName;
            SetRegKey(appname);
            _licensekey = new LicenseKey();
            LoadFromRegistry();
        }
        #endregion

        #region ShowMagic

        /// <summary>
        /// Returns true only when the dialog was actually shown.
        /// </summary>
        public bool ShowDemoForm()
        {
            if (LicenseKey.Typ == LicenseTyp.LicTyp.Demo)
            {
                LizenzDemo f = new LizenzDemo();
                f.ShowDialog();
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Demo and cloud installations never get this dialog.
        /// </summary>
        public bool ShowExpireForm()
        {

            if (LicenseKey.Typ == LicenseTyp.LicTyp.Demo)
            {
                return false;
            }

            if (DataAccess.DAL.UnitOfWork.IsCloud())
            {
                return false;
            }

            // _getDateDiff counts today, so End = today + 59 gives 60 and shows the dialog; an
            // already expired key gives 0 or less and is caught here too. The IsValid branch
            // covers keys with later end dates that still fail the date or app name check.
            if (this.GetLicenseEndDays() <= 60)
            {
                LizenzExpire f = new LizenzExpire();
                f.ShowDialog();
                return true;
            }
            else if (this.IsValid() == false)
            {
                LizenzExpire f = new LizenzExpire();
                f.ShowDialog();
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool ShowWartungForm()
        {
            if (LicenseKey.Typ == LicenseTyp.LicTyp.Demo)
            {
                return false;
            }

            if (DataAccess.DAL.UnitOfWork.IsCloud())
            {
                return false;
            }
            Console.WriteLine(this.GetSupportEndDays());
            // Shown only when support ends within 45 days (today counted) and ShowLastWartung
            // allows it based on the last reminder date and the reminder count.
            if (this.GetSupportEndDays() <= 45 && this.ShowLastWartung())
            {
                WartungExpire f = new WartungExpire();
                f.ShowDialog();
                return true;
            }

            return false;
        }


        #endregion

        #region Online Checks

        /// <summary>
        /// Returns true when the program may continue. Demo keys skip the server entirely and force
        /// cloud mode off; an exit already in progress returns false.
        /// </summary>
        public bool CheckLizenzOnline()
        {
            if (LicenseKey.Typ == LicenseTyp.LicTyp.Demo)
            {
                if(DataAccess.DAL.UnitOfWork.IsCloud())
                {
                    DataAccess.DAL.UnitOfWork.SetCloudConfig(false);
                }
                return true;
            }

            if(Core.Utilities.AppExitFactory.IsExit())
            {
                return false;
            }

            // The key ID and computer SID are appended as they are, while app name, version and
            // machine name are URL-encoded; the same url is reused later with "&reset=1".
            string url = _checklizurl + "?key="+this._licensekey.KeyID + "&id=" + DataAccess.DAL.UnitOfWork.GetComputerSid() + "&app=" + HttpUtility.UrlEncode(Application.ProductName)+ "&version=" + HttpUtility.UrlEncode(Application.ProductVersion)+ "&pc=" + HttpUtility.UrlEncode(Environment.MachineName);
            // An empty reply counts as no answer: every server-driven step is skipped and only the
            // cloud flag and the age check at the end decide.
            string s = Core.IO.WebClient.Get(url, 5000);

            if (s != "")
            {
                dynamic json = Core.IO.Json.Decode(s);

                // Checked in this order: unknown key, blocked key, newer key available. The first
                // two disable the local key before exiting, so the next start sees an expired demo
                // key.
                if (!json.IsExist.Value)
                {
                    Disable();

                    Core.Forms.PrimeMsgBox.Show("Diese Lizenz ist nicht in unserem System vorhanden.{nl}Das Programm wird nun beendet.", "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Core.Utilities.AppExitFactory.ApplicationExit(true);
                    return false;
                }
                else if (json.IsGesperrt.Value)
                {
                    Disable();

                    Core.Forms.PrimeMsgBox.Show("Diese Lizenz ist gesperrt worden.{nl}Grund: " + json.GesperrtGrund.Value + "{nl}Das Programm wird nun beendet.", "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Core.Utilities.AppExitFactory.ApplicationExit(true);
                    return false;
                }
                else if (!json.IsLastLizenz.Value)
                {
                    // The server-supplied key replaces the in-memory values. Only a valid key is
                    // saved and followed by a restart; otherwise the method goes on to the cloud
                    // and machine checks.
                    string lic2 = json.NewLizenz.Value.ToString();
                    Load(lic2);
                    if (IsValid())
                    {
                        Save();

                        Core.Forms.PrimeMsgBox.Show("Ihr Lizenzschlüssel wurde auf die neuste Lizenz aktualisiert.{nl}Das Programm wird neu gestartet.", "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Core.Utilities.AppExitFactory.ApplicationRestart(true);
                        return false;
                    }
                }

                // The cloud decision is made only when the reply carries an IsCloud value; a
                // NoCloud file beside the executable overrides a true flag.
                if (!String.IsNullOrWhiteSpace(json.IsCloud.Value.ToString()))
                {
                    //cloud
                    var cloud = json.IsCloud.Value && !this.IsNoCloudFile();

                    if ((bool)cloud)
                    {
                        // Export runs only while the server reports no export yet. An update
                        // offered first takes precedence (ShowUpdate returning true ends with
                        // false); otherwise the exported archive is copied to Import.zip in the
                        // startup folder, overwriting an existing one.
                        if (json.IsExport.Value == false)
                        {
                            if (Core.Update.UpdateFactory.ShowUpdate(true, true, true))
                            {
                                return false;
                            }

                            Core.Forms.PrimeMsgBox.Show("Ihre Daten werden nun für die{nl}Migration in die Cloud exportiert.", "Migration", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            var file = Core.Settings.Settings.ExportData(false);

                            System.IO.File.Copy(file, Application.StartupPath + "\\Import.zip", true);
                        }

                        DataAccess.DAL.UnitOfWork.SetCloudConfig(true);

                        //if datamigration to server is not correct
                        if (json.IsMigriert.Value == false)
                        {
                            Core.Forms.PrimeMsgBox.Show("ACHTUNG:{nl}Ihre Daten wurden noch nicht migriert.{nl}Bitte noch KEINE neuen Daten erfassen!", "Migration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        DataAccess.DAL.UnitOfWork.SetCloudConfig(false);
                    }
                }

                // Cloud installations return here, skipping the age and machine checks.
                if (DataAccess.DAL.UnitOfWork.IsCloud())
                {
                    return true;
                }

                if (!CheckOneYearLizenz())
                {
                    return false;
                }

                // On a machine mismatch with moves left, the user can move the license (a second
                // request with reset=1), enter a new one (disable and restart) or quit; with no
                // moves left the key is disabled and the program exits.
                if (!json.ValidMaschine.Value)
                {
                    if (json.LizChangeCount.Value > 0)
                    {
                        if (Core.Forms.PrimeMsgBox.Show("Möchten Sie die Lizenz auf diesen Computer verschieben?{nl}Sie können noch " + json.LizChangeCount.Value + " mal verschieben.", "Lizenz", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
                        {
                            if (Core.Forms.PrimeMsgBox.Show("Möchten Sie eine neue Lizenz eingeben?", "Lizenz", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Disable();
                                Core.Utilities.AppExitFactory.ApplicationRestart(true);
                            }
                            else
                            {
                                Core.Utilities.AppExitFactory.ApplicationExit(true);
                            }
                            return false;
                        }
                        else
                        {

                            // An empty reply to the reset request is not treated as failure;
                            // control falls through to the final cloud and age checks.
                            string s2 = Core.IO.WebClient.Get(url + "&reset=1", 5000);
                            
                            if (s2 != "")
                            {
                                dynamic json2 = Core.IO.Json.Decode(s2);

                                if (!json2.ValidMaschine.Value)
                                {
                                    Disable();

                                    Core.Forms.PrimeMsgBox.Show("Die Lizenz konnte nicht auf diesen Computer verschoben werden.", "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    Core.Utilities.AppExitFactory.ApplicationExit(true);
                                    return false;
                                }
                            }
                        }

                    }
                    else
                    {
                        Disable();
                        Core.Forms.PrimeMsgBox.Show("Bitte benützen Sie Ihre Lizenz auf dem '" + json.LastPC.Value + "'{nl}Computer oder kaufen Sie eine weitere Lizenz.", "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Error);                  
                        Core.Utilities.AppExitFactory.ApplicationExit(true);
                        return false;
                    }
                }
            }

            // Reached after a positive server reply or when the server gave no answer.
            if (DataAccess.DAL.UnitOfWork.IsCloud())
            {
                return true;
            }

            if (!CheckOneYearLizenz())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keys created more than 450 days ago are disabled and the app exits, unless a NoCloud
        /// file exists. Example: CreateDate = today − 451 gives 451 &gt; 450, so the key is
        /// disabled.
        /// </summary>
        public bool CheckOneYearLizenz()
        {
            if (this.IsNoCloudFile())
            {
                return true;
            }

            if(this.GetCreateDays() > 450)
            {
                //mehr als ein Jahr
                Disable();
                Core.Forms.PrimeMsgBox.Show("Ihre Lizenz ist zu alt für diese Version,{nl}bitte kaufen Sie eine neue Lizenz.", "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Error, Core.Settings.SettingsFactory.Keys.UrlKauf);
                Core.Utilities.AppExitFactory.ApplicationExit(true);
                return false;

            }

            return true;
        }

        /// <summary>
        /// Also accepts the name with a second ".txt" extension.
        /// </summary>
        public bool IsNoCloudFile()
        {
            var path = Application.StartupPath + "\\NoCloud.txt";

            if (File.Exists(path))
            {
                return true;
            }

            path = Application.StartupPath + "\\NoCloud.txt.txt";

            if (File.Exists(path))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Reads license text from Lizenz.txt or Lizenz.txt.txt and deletes each file after
        /// reading; when both exist the second one wins. The text is validated through a separate
        /// License instance, so this instance's key is untouched. That instance's constructor calls
        /// LoadFromRegistry and therefore this method again, but the files are already deleted, so
        /// the nested call finds nothing. A valid key is only imported (persisted), not loaded; any
        /// exception yields false.
        /// </summary>
        public bool IsLizenzImportFile()
        {
            var path = "";
            var lic = "";
            
            path = Application.StartupPath + "\\Lizenz.txt";
            if (File.Exists(path))
            {
                lic = File.ReadAllText(path);
                File.Delete(path);
            }

            path = Application.StartupPath + "\\Lizenz.txt.txt";
            if (File.Exists(path))
            {
                lic = File.ReadAllText(path);
                File.Delete(path);
            }

            if(lic.Trim()!=String.Empty)
            {
                try
                {
                    Core.License.License l = new Core.License.License();
                    l.Load(lic.Trim());

                    if (l.IsValid())
                    {
                        this.Import(lic.Trim());
                        return true;
                    }

                    return false;
                }catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Decides whether the maintenance reminder may appear. A missing LastWartung defaults to
        /// 100 days ago, so the first check passes. After more than 200 reminders it always returns
        /// false. Parse or registry errors also return false.
        /// </summary>
        public bool ShowLastWartung()
        {

            try
            {
                var path = Core.Utilities.RegistryFactory.GetDefaultPath();
                var key = "LastWartung";

                DateTime date = DateTime.Now.AddDays(-100);
                var last = Core.Utilities.RegistryFactory.GetCU(path, key, date.ToShortDateString());

                DateTime max = DateTime.Parse(last);
                var count = Core.Utilities.RegistryFactory.GetCU(Core.Utilities.RegistryFactory.GetDefaultPath(), "CountWartung", "0");
                var cmax = int.Parse(count);
                Console.WriteLine(cmax);
                if(cmax > 200)
                {
                    return false;
                }

                // Days since the last reminder: with the last reminder 12 days ago, _getDateDiff
                // gives −12 + 1 = −11, so i = 11.
                int i = _getDateDiff(max) * -1;
                Console.WriteLine(i);

                // After support has ended the reminder repeats every 30 days at most; while it is
                // still running, every 10 days.
                if (this.GetSupportEndDays() < 0)
                {
                    if(i >= 30)
                    {
                        return true;
                    }

                }
                else
                {

                    if(i >= 10)
                    {
                        return true;
                    }
                }


                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Records today as the last reminder and increments the counter. setMaxCount writes 1000,
        /// which exceeds the limit of 200 in ShowLastWartung, so reminders stop for good. Errors
        /// are ignored.
        /// </summary>
        public void SetLastWartung(bool setMaxCount = false)
        {
            try
            {
                if (!setMaxCount)
                {
                    Core.Utilities.RegistryFactory.SetCU(Core.Utilities.RegistryFactory.GetDefaultPath(), "LastWartung", DateTime.Now.ToShortDateString());
                    var count = Core.Utilities.RegistryFactory.GetCU(Core.Utilities.RegistryFactory.GetDefaultPath(), "CountWartung", "0");
                    var c = int.Parse(count);
                    c = c + 1;
                    Core.Utilities.RegistryFactory.SetCU(Core.Utilities.RegistryFactory.GetDefaultPath(), "CountWartung", c.ToString());
                }
                else
                {
                    Core.Utilities.RegistryFactory.SetCU(Core.Utilities.RegistryFactory.GetDefaultPath(), "CountWartung", "1000");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends a copy of the key with Key blanked, so only the property values go out. The JSON
        /// is Base64-encoded into the POST body, and "?data=" is stripped from the configured URL
        /// because the data travels in the body.
        /// </summary>
        public void SendActivationData()
        {

            var l = this._licensekey.Clone();
            l.Key = "";

            var jsondata = Core.IO.Json.Encode(l);

            var url = Core.Settings.SettingsFactory.Get(Core.Settings.SettingsFactory.Tops.SuperAdmin, Core.Settings.SettingsFactory.Keys.UrlAktivierung, "");

            var parameter = "data=" + Core.IO.Base64.Encode(jsondata) + "&version=" + System.Web.HttpUtility.UrlEncode(System.Windows.Forms.Application.ProductVersion);

            Core.IO.WebClient.Post(url.Replace("?data=",""), parameter, 5000);
        }

        #endregion

        #region New Way

        public void SetRegKey(string appName)
        {
            // Each product name gets its own registry value, named after the fixed prefix plus the
            // encrypted product name.
            _regkey = _regname + "_" + _crypt.Encrypt(appName);
        }

        public LicenseKey LicenseKey
        {
            get
            {
                return _licensekey;
            }
            set
            {
                _licensekey = value;
            }
        }

        /// <summary>
        /// Reconciles the registry copy and the file copy. Registry empty and file present: the
        /// file is imported, restoring the registry. Registry present and file empty: the registry
        /// is imported, restoring the file. If both exist and differ, the registry wins and
        /// overwrites the file. The surviving text is then decrypted and loaded; with no copy at
        /// all a trial is created and saved. Any decrypt, import or load failure disables the
        /// license.
        /// </summary>
        public void LoadFromRegistry()
        {
            // Runs first so that a freshly dropped license text is already in the registry when it
            // is read below.
            IsLizenzImportFile();

            var key = Core.Utilities.RegistryFactory.GetCU(_regpath, _regkey, "");
            var lic2 = this._getLizFile();

            if (key == "" && lic2 != "")
            {
                try
                {
                    this.Import(_crypt.Decrypt(lic2));
                }
                catch
                {
                    this.Disable();
                }
            }

            if (key != "" && lic2 == "")
            {
                try
                {
                    this.Import(_crypt.Decrypt(key));
                }
                catch
                {
                    this.Disable();
                }
            }

            if (key == "")
            {
                key = lic2;
            }

            if (key != lic2)
            {
                try
                {
                    this.Import(_crypt.Decrypt(key));
                }
                catch
                {
                    this.Disable();
                }
            }

            if (key != String.Empty)
            {
                try
                {
                    this.Load(_crypt.Decrypt(key));
                }
                catch
                {
                    this.Disable();
                }
            }
            else
            {
                this.InitTrial();
                this.Save();
            }
        }

        /// <summary>
        /// Replaces the key with a Demo whose End is yesterday, so IsValidDatum fails from now on.
        /// New GUIDs are generated, and Create and Save persist the result to both copies.
        /// </summary>
        public void Disable()
        {
            DateTime now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            _licensekey.Typ = LicenseTyp.LicTyp.Demo;
            _licensekey.Anzahl = 1;
            _licensekey.Upgrade = true;
            _licensekey.Firma = "-";
            _licensekey.Name = "-";
            
            _licensekey.CreateDate = now;
            _licensekey.Beginn = now.AddYears(-50);
            _licensekey.End = now.AddDays(-1);
            _licensekey.SubscriptionEnd = now.AddYears(50);
            _licensekey.SupportEnd = now.AddYears(50);
            _licensekey.SupportID = Guid.NewGuid().ToString();
            _licensekey.MaschineID = DataAccess.DAL.UnitOfWork.GetComputerSid().ToString();
            _licensekey.KeyID = Guid.NewGuid().ToString();
            _licensekey.AppName = Application.ProductName;
            _licensekey.AppVersion = System.Version.Parse(Application.ProductVersion);

            _licensekey.Key = Create();

            Save();
        }

        /// <summary>
        /// Stores the raw key, decrypts it and, for each public property of LicenseKey, looks for
        /// the pair with that name and parses the value according to the property type. Example:
        /// "Anzahl¦3" sets Anzahl to 3. Properties without a pair keep their current value, and
        /// other property types are ignored. Parse errors propagate to the caller; LoadFromRegistry
        /// catches them and disables the key.
        /// </summary>
        public void Load(string key)
        {
            //load the key!
            _licensekey.Key = key;

            //get the decrypted String
            var content = Decrypt(key);

            //convert the string to values
            var pairs = content.Split('|');
            foreach (PropertyInfo info in _licensekey.GetType().GetProperties())
            {
                foreach (var pair in pairs)
                {
                    var vals = pair.Split('¦');
                    if (vals[0].Equals(info.Name))
                    {
                        // Set value
                        if (info.PropertyType == typeof(DateTime))
                            info.SetValue(_licensekey, DateTime.Parse(vals[1]));
                        if (info.PropertyType == typeof(Version))
                            info.SetValue(_licensekey, Version.Parse(vals[1]));
                        if (info.PropertyType == typeof(LicenseTyp.LicTyp))
                            info.SetValue(_licensekey, (LicenseTyp.LicTyp)Enum.Parse(typeof(LicenseTyp.LicTyp), vals[1]));
                        if (info.PropertyType == typeof(String))
                            info.SetValue(_licensekey, vals[1]);
                        if (info.PropertyType == typeof(int))
                            info.SetValue(_licensekey, int.Parse(vals[1]));
                        if (info.PropertyType == typeof(bool))
                            info.SetValue(_licensekey, bool.Parse(vals[1]));

                    }
                }
            }
        }

        /// <summary>
        /// Builds a 15-day demo in memory without saving it; the caller saves. On the first day
        /// GetLicenseEndDays returns 16, because End − today = 15 and _getDateDiff adds 1.
        /// </summary>
        public void InitTrial()
        {
            DateTime now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            _licensekey.Typ = LicenseTyp.LicTyp.Demo;
            _licensekey.Anzahl = 1;
            _licensekey.Upgrade = true;
            _licensekey.Firma = "-";
            _licensekey.Name = "-";
        
            _licensekey.CreateDate = now;
            _licensekey.Beginn = now.AddYears(-50);
            _licensekey.End = now.AddDays(15);
            _licensekey.SubscriptionEnd = now.AddYears(50);
            _licensekey.SupportEnd = now.AddYears(50);
            _licensekey.SupportID = Guid.NewGuid().ToString();
            _licensekey.MaschineID = DataAccess.DAL.UnitOfWork.GetComputerSid().ToString();
            _licensekey.KeyID = Guid.NewGuid().ToString();
            _licensekey.AppName = Application.ProductName;
            _licensekey.AppVersion = GetVersion();

            _licensekey.Key = Create();
        }

        /// <summary>
        /// A valid demo gets the remaining days, singular "Tag" for 1; any invalid key gets the
        /// expiry date instead, overriding that text. A valid non-demo key returns an empty string.
        /// </summary>
        public string GetDemoText()
        {
            string info = "";

            if (LicenseKey.Typ == LicenseTyp.LicTyp.Demo && IsValid())
            {
                string days = GetLicenseEndDays().ToString() + " Tage";
                if (GetLicenseEndDays() == 1)
                {
                    days = GetLicenseEndDays().ToString() + " Tag";
                }
                info = "Die " + LicenseKey.Typ.ToString() + " Lizenz ist noch " + days + " gültig.";
            }

            if (IsValid() == false)
            {
                info = "Die " + LicenseKey.Typ.ToString() + " Lizenz ist am " + LicenseKey.End.ToShortDateString() + " abgelaufen.";
            }

            return info;
        }

        public string GetLizenzText()
        {
            string info = "";

            if (IsValid())
            {
                int days = GetLicenseEndDays();
                string s = days.ToString() + " Tage";
                if (days == 1)
                {
                    s = days.ToString() + " Tag";
                }
                // The "{0}" markers become Environment.NewLine, splitting the message into lines.
                info = string.Format("Ihre " + LicenseKey.Typ.ToString() + " Lizenz ist nur noch " + s + " gültig." + "{0}" + "Bitte verlängern Sie die Lizenz um die Software" + "{0}" + "auch in Zukunft verwenden zu können.", Environment.NewLine);
            }
            else
            {
                info = string.Format("Ihre " + LicenseKey.Typ.ToString() + " Lizenz ist am " + LicenseKey.End.ToShortDateString() + " abgelaufen." + "{0}" + "Bitte verlängern Sie die Lizenz um die Software wieder verwenden zu können.", Environment.NewLine);
            }

            return info;
        }

        /// <summary>
        /// days &gt; 0 means support ends today or later (today gives 1); otherwise the expiry date
        /// is shown.
        /// </summary>
        public string GetWartungText()
        {
            string info = "";

            int days = GetSupportEndDays();
            if (days > 0)
            {
                string s = days.ToString() + " Tagen";
                if (days == 1)
                {
                    s = days.ToString() + " Tag";
                }
                info = string.Format("Ihre Wartung (Support + Updates) wird in " + s + " ablaufen," + "{0}" + "daher verlängern Sie bitte Ihre Wartung um auch in Zukunft" + "{0}" + "unsere Updates und unseren Support zu geniessen.", Environment.NewLine);
            }
            else
            {
                info = string.Format("Ihre Wartung (Support + Updates) ist am " + LicenseKey.SupportEnd.ToShortDateString() + " abgelaufen." + "{0}" + "Bitte verlängern Sie die Wartung um wieder Updates und Support zu haben.", Environment.NewLine);
            }

            return info;
        }

        public bool IsDemo()
        {
            if (LicenseKey.Typ == LicenseTyp.LicTyp.Demo)
            {
                return true;
            }
            return false;
        }

        public bool IsValid()
        {
            if (IsValidDatum() && IsValidVersion())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compared against today at midnight, End is inclusive: a key ending today is still valid.
        /// CreateDate and Beginn must not lie in the future.
        /// </summary>
        public bool IsValidDatum()
        {
            DateTime now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

            if (_licensekey.CreateDate <= now && _licensekey.Beginn <= now && _licensekey.End >= now)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The products "PrimeLizenzen" and "Microsoft.TestHost" accept any key; all others require
        /// the key's AppName to match the product name exactly.
        /// </summary>
        public bool IsValidVersion()
        {
            string appname = Application.ProductName;
            Version version = GetVersion();

            if (appname == "PrimeLizenzen")
            {
                return true;
            }

            if(appname == "Microsoft.TestHost")
            {
                return true;
            }

            if (_licensekey.AppName == appname)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs SupportEnd on or after today and a valid license.
        /// </summary>
        public bool IsSupportValid()
        {
            DateTime now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            if (_licensekey.SupportEnd >= now && this.IsValid())
            {
                return true;
            }

            return false;
        }

        public bool IsProfessional()
        {
            if (_licensekey.Typ == LicenseTyp.LicTyp.Professional)
            {
                return true;
            }
            return false;
        }

        public bool IsSuperAdmin()
        {
            if (_licensekey.Typ == LicenseTyp.LicTyp.SuperAdmin)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Strips "-", "preview" and "release" from the product version, e.g. "2.1.0-preview"
        /// becomes "2.1.0"; falls back to 1.0.0 when parsing fails.
        /// </summary>
        public Version GetVersion()
        {
            Version v = Version.Parse("1.0.0");

            try
            {
                v = new Version(Application.ProductVersion.Replace("-", "").Replace("preview", "").Replace("release", ""));
            }
            catch { }

            return v;
        }

        public int GetLicenseEndDays()
        {
            return _getDateDiff(_licensekey.End);
        }

        public int GetSubscriptionEndDays()
        {
            return _getDateDiff(_licensekey.SubscriptionEnd);
        }

        public int GetSupportEndDays()
        {
            return _getDateDiff(_licensekey.SupportEnd);
        }

        /// <summary>
        /// Days elapsed since creation; a key created today gives 0.
        /// </summary>
        public int GetCreateDays()
        {
            return _getDateSince(_licensekey.CreateDate);
        }

        /// <summary>
        /// Key already holds encrypted Base64 text; it is encrypted once more for storage, and
        /// LoadFromRegistry removes this outer layer before Load.
        /// </summary>
        public void Save()
        {
            Core.Utilities.RegistryFactory.SetCU(_regpath, _regkey, _crypt.Encrypt(_licensekey.Key));
            this._setLizFile(_crypt.Encrypt(_licensekey.Key));
        }

        /// <summary>
        /// Persists the given key to both copies without loading it into memory.
        /// </summary>
        public void Import(string key)
        {
            Core.Utilities.RegistryFactory.SetCU(_regpath, _regkey, _crypt.Encrypt(key));
            this._setLizFile(_crypt.Encrypt(key));
        }

        public void Delete()
        {
            Core.Utilities.RegistryFactory.DelCU(_regpath, _regkey);
            this._delLizFile();
        }

        /// <summary>
        /// Reverses Encrypt: removes the line breaks added every 60 characters, Base64-decodes,
        /// then decrypts.
        /// </summary>
        public string Decrypt(string key)
        {
            //Remove Linebreaks
            key = key.Replace(Environment.NewLine, "");
            //Decode Base64 > string
            key = Core.IO.Base64.Decode(key);
            //Decrypt
            key = _crypt.Decrypt(key);
            return key;
        }

        public string Encrypt(string key)
        {
            //Encrypt
            key = _crypt.Encrypt(key);
            //Encode Base64 > string
            key = Core.IO.Base64.Encode(key);
            //Split for 60 chars
            string lizstring = "";
            // The Base64 text is cut into 60-character lines, each followed by a newline, the last
            // one included; 130 characters become lines of 60, 60 and 10.
            const int intervall = 60;
            int limit = key.Length;
            for (int i = 0; i < limit; i += intervall)
            {
                if (i + intervall > limit)
                {
                    lizstring += key.Substring(i, limit - i);
                }
                else
                {
                    lizstring += key.Substring(i, intervall);
                }
                lizstring += Environment.NewLine;
            }

            return lizstring;
        }

        /// <summary>
        /// Serializes every public property except Key as Name¦Value joined by "|", encrypts the
        /// result, stores it in Key and returns it. Dates are written with ToShortDateString (time
        /// dropped, current culture), matching the DateTime.Parse used in Load.
        /// </summary>
        public string Create()
        {

            string content = "";
            foreach (PropertyInfo info in _licensekey.GetType().GetProperties())
            {
                if (info.Name != "Key")
                {
                    // Set value
                    if (info.PropertyType == typeof(DateTime))
                        content += info.Name + "¦" + ((DateTime)info.GetValue(_licensekey)).ToShortDateString() + "|";
                    if (info.PropertyType == typeof(Version))
                        content += info.Name + "¦" + ((Version)info.GetValue(_licensekey))?.ToString() + "|";
                    if (info.PropertyType == typeof(LicenseTyp.LicTyp))
                        content += info.Name + "¦" + ((LicenseTyp.LicTyp)info.GetValue(_licensekey)).ToString() + "|";
                    if (info.PropertyType == typeof(String))
                        content += info.Name + "¦" + ((String)info.GetValue(_licensekey)) + "|";
                    if (info.PropertyType == typeof(int))
                        content += info.Name + "¦" + ((int)info.GetValue(_licensekey)).ToString() + "|";
                    if (info.PropertyType == typeof(bool))
                        content += info.Name + "¦" + ((bool)info.GetValue(_licensekey)).ToString() + "|";
                }
            }

            // Drops the trailing "|" left by the last pair.
            content = content.Substring(0, content.Length - 1);
            _licensekey.Key = Encrypt(content);
            return _licensekey.Key;
        }
        #endregion

        #region PrivateMethods
        
        /// <summary>
        /// Whole days from today's midnight to endtime, plus one: an end date of today gives 1,
        /// yesterday 0, tomorrow 2.
        /// </summary>
        private int _getDateDiff(DateTime endtime)
        {
            DateTime now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            TimeSpan diff = endtime - now;
            return diff.Days + 1;
        }

        /// <summary>
        /// No plus one here: a start date of today gives 0.
        /// </summary>
        private int _getDateSince(DateTime starttime)
        {
            DateTime now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            TimeSpan diff = now - starttime;
            return diff.Days;
        }

        /// <summary>
        /// Write errors are swallowed, so the registry value may end up as the only copy.
        /// </summary>
        private void _setLizFile(string key)
        {
            try
            {
                string lizpath = Path.Combine(Application.StartupPath, _lizfile);
                File.WriteAllText(lizpath, key);
            }
            catch
            {
            }
            
        }

        /// <summary>
        /// A missing or unreadable file returns "", which LoadFromRegistry treats as no stored
        /// copy.
        /// </summary>
        private string _getLizFile()
        {
            try
            {
                string key = "";
                string lizpath = Path.Combine(Application.StartupPath, _lizfile);
                if (File.Exists(lizpath))
                {
                    key = File.ReadAllText(lizpath);
                }
                return key;
            }
            catch
            {
                return "";
            }

        }

        /// <summary>
        /// Removes the file if present; errors are ignored.
        /// </summary>
        private void _delLizFile()
        {
            try
            {
                string lizpath = Path.Combine(Application.StartupPath, _lizfile);
                if (File.Exists(lizpath))
                {
                    File.Delete(lizpath);
                }
            }
            catch
            {
            }
        }
        #endregion
    }
    #endregion
}
