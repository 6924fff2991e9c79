// The menu "Hilfe" (MenuFactory/HelpFactory), the update check, the licence key entry and the error
// report, as the menu items and buttons call them, against the stand-ins that .ci/services starts:
// the web service on 127.0.0.1:8099 and the FTP server on 127.0.0.1:2121, whose folder it serves.
// Web addresses go through xdg-open to the browser that BROWSER names: here a script that writes
// them down. Dialogs the code opens modally are read and answered by a timer of the test thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Core.Forms;
using Core.License;
using Core.Settings;
using Core.Update;
using Core.Utilities;
using Domain.Utilities;
using Xunit;
using WebClient = Core.IO.WebClient;

namespace Tests.Hilfe
{
    public class HilfeTests : IDisposable
    {
        private readonly string _browserLog = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N") + ".txt");
        private readonly string _browser = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N") + ".sh");

        public HilfeTests()
        {
            var uow = Datenbank.Init();
            SprachFactory.Load();
            new InitialPrimeOffertenRechnungen(uow).InitSettings();
            SettingsFactory.Reload();
            File.WriteAllText(_browser, "#!/bin/sh\necho \"$1\" >> '" + _browserLog + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + _browser).WaitForExit();
            Environment.SetEnvironmentVariable("BROWSER", _browser);
        }

        public void Dispose()
        {
            File.Delete(_browser);
            File.Delete(_browserLog);
        }

        [Fact]
        public void Webseite_Versionsinfos_und_Anleitung_oeffnen_ihre_Seite_im_Browser()
        {
            var dialoge = MitDialogen(DialogResult.OK, () =>
            {
                MenuFactory.WebseiteClick(null, EventArgs.Empty);
                MenuFactory.ReleaseNotesClick(null, EventArgs.Empty);
                MenuFactory.AnleitungClick(null, EventArgs.Empty);
            });

            Assert.Empty(dialoge);

            // each opener runs on its own, so the pages may arrive in any order
            Assert.Equal(new[]
            {
                SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.Webseite),
                SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlReleaseNotes),
                SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlAnleitung)
            }.OrderBy(s => s), BrowserSeiten(3).OrderBy(s => s));
        }

        [Fact]
        public void Support_Fernwartung_oeffnen_laedt_das_Programm_herunter_und_startet_es()
        {
            var datei = FileFactory.GetTempPathWithFile("Fernwartung.exe", false);
            var dialoge = MitDialogen(DialogResult.OK, () =>
            {
                using (var form = new SupportForm())
                    Aufrufen(form, "linkLabelOpenRemote_LinkClicked", null, null);
            });

            Assert.Empty(dialoge);
            Assert.Equal(new System.Net.WebClient().DownloadData("http://127.0.0.1:8099/Fernwartung.exe"), File.ReadAllBytes(datei));
            // mono runs the downloaded program: its process names the file
            int pid = 0;
            for (int i = 0; i < 50 && pid == 0; i++, Thread.Sleep(200))
                pid = Directory.GetDirectories("/proc").Select(d => int.TryParse(Path.GetFileName(d), out var p) ? p : 0)
                    .FirstOrDefault(p => p != 0 && Befehlszeile(p).Contains(datei));
            Assert.NotEqual(0, pid);
            System.Diagnostics.Process.GetProcessById(pid).Kill();
        }

        [Fact]
        public void Updates_suchen_findet_die_neuere_Version_die_der_Updateserver_anbietet()
        {
            var jetzt = Version.Parse(Application.ProductVersion);
            var neu = new Version(jetzt.Major, jetzt.Minor, Math.Max(jetzt.Build, 0) + 1).ToString();
            var vorher = HoleVersionsdatei();
            try { Ftp("www", WebRequestMethods.Ftp.MakeDirectory, null); } catch (WebException) { } // there already
            try
            {
                Ftp("www/version.txt", WebRequestMethods.Ftp.UploadFile, neu + "\nMelnoVik.zip\n1\n00000000\n");
                var version = UpdateFactory.GetCurrentWebVersion();
                Assert.Equal(neu, version);
                Assert.True(UpdateFactory.IsUpdateAviable(version));
            }
            finally
            {
                if (vorher != null) Ftp("www/version.txt", WebRequestMethods.Ftp.UploadFile, vorher);
                else Ftp("www/version.txt", WebRequestMethods.Ftp.DeleteFile, null);
            }
        }

        [Theory]
        [InlineData(1, 0, 0, true)]
        [InlineData(0, 1, 0, true)]
        [InlineData(0, 0, 1, true)]
        [InlineData(0, 0, 0, false)]
        [InlineData(-1, 9, 9, false)]
        public void Versionsvergleich_Major_Minor_Build(int major, int minor, int build, bool neuer)
        {
            var jetzt = Version.Parse(Application.ProductVersion);
            var web = new Version(jetzt.Major + major, Math.Max(jetzt.Minor + minor, 0), Math.Max(jetzt.Build, 0) + build, 7);
            Assert.Equal(neuer, UpdateFactory.IsUpdateAviable(web.ToString()));
            Assert.False(UpdateFactory.IsUpdateAviable(""));
        }

        [Fact]
        public void Lizenzschluessel_ein_falscher_Schluessel_wird_abgelehnt_und_die_Demo_bleibt()
        {
            // The stored licence before the try (another test may have made a new trial since
            // the program's licence instance was read).
            var vorher = new License();
            var keyId = vorher.LicenseKey.KeyID;
            var typ = vorher.LicenseKey.Typ;
            var ende = vorher.LicenseKey.End;

            var dialoge = MitDialogen(DialogResult.OK, () =>
            {
                using (var form = new Lizenz())
                {
                    Aufrufen(form, "Lizenz_Load", null, EventArgs.Empty);
                    Feld<TextBox>(form, "textBoxLizenzKey").Text = "PRIME-1234-ABCD-5678-EFGH";
                    Aufrufen(form, "buttonAktivieren_Click", null, EventArgs.Empty);
                    Assert.Equal(DialogResult.Cancel, form.DialogResult);
                }
            });

            Assert.Contains(dialoge, d => d.Contains("Dieser Lizenzschlüssel ist nicht gültig."));
            var gespeichert = new License();
            Assert.Equal(keyId, gespeichert.LicenseKey.KeyID);
            Assert.Equal(typ, gespeichert.LicenseKey.Typ);
            Assert.Equal(ende, gespeichert.LicenseKey.End);
        }

        [Fact]
        public void Weiterempfehlen_Ja_oeffnet_die_Facebook_Empfehlung_der_Produktseite()
        {
            var dialoge = MitDialogen(DialogResult.Yes, () => MenuFactory.WeiterempfehlenClick(null, EventArgs.Empty));

            Assert.Single(dialoge);
            var produktseite = HttpUtility.UrlEncode(SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.ProduktSeite));
            Assert.StartsWith("https://www.addtoany.com/add_to/facebook?linkurl=" + produktseite + "&linkname=", BrowserSeiten(1)[0]);
        }

        [Fact]
        public void Info_zeigt_Version_und_Lizenzbedingungen()
        {
            var dialoge = MitDialogen(DialogResult.OK, () => MenuFactory.InfoClick(null, EventArgs.Empty));

            var info = Assert.Single(dialoge);
            Assert.Contains("Version " + Application.ProductVersion, info);
            Assert.Contains("Lizenzvereinbarung für " + Application.ProductName, info);
            Assert.DoesNotContain("{PRODUKTNAME}", info);
        }

        [Fact]
        public void Fehlerbericht_erreicht_den_Fehlerdienst_der_Einstellung_UrlError()
        {
            var vorher = SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlError);
            var frei = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            frei.Start();
            var adresse = "http://127.0.0.1:" + ((IPEndPoint)frei.LocalEndpoint).Port + "/";
            frei.Stop();
            using (var http = new HttpListener())
            {
                http.Prefixes.Add(adresse);
                http.Start();
                var empfangen = Task.Run(() =>
                {
                    var c = http.GetContext();
                    var body = new StreamReader(c.Request.InputStream).ReadToEnd();
                    c.Response.Close();
                    return c.Request.Url.AbsolutePath + "?" + body;
                });
                try
                {
                    SettingsFactory.Set(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlError, adresse + "errorsend.php");
                    using (var form = new ExceptionForm(new InvalidOperationException("Testfehler h12"), "beim Test"))
                        Aufrufen(form, "buttonNext_Click", null, EventArgs.Empty);
                }
                finally
                {
                    SettingsFactory.Set(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlError, vorher);
                }

                Assert.True(empfangen.Wait(10000));
                var teile = empfangen.Result.Split(new[] { '?' }, 2);
                Assert.Equal("/errorsend.php", teile[0]);
                var felder = HttpUtility.ParseQueryString(teile[1]);
                Assert.Equal("0", felder["key"]); // the Demo sends no key
                Assert.Equal(Application.ProductName, felder["app"]);
                Assert.Equal(Application.ProductVersion, felder["version"]);
                Assert.Contains("Testfehler h12", Encoding.UTF8.GetString(Convert.FromBase64String(felder["data"])));
            }
        }

        /// <summary>
        /// Runs the action; each window it opens modally is read (title and the texts of its
        /// controls) and closed with the given answer.
        /// </summary>
        private static List<string> MitDialogen(DialogResult antwort, Action aktion)
        {
            var texte = new List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToList())
                    {
                        texte.Add(form.Text + ": " + Texte(form));
                        form.DialogResult = antwort;
                    }
                };
                timer.Start();
                aktion();
            }
            return texte;
        }

        private static string Texte(Control control)
        {
            return string.Join(" ", control.Controls.Cast<Control>().Select(c => c.Text + " " + Texte(c)));
        }

        private List<string> BrowserSeiten(int anzahl)
        {
            for (int i = 0; i < 50 && (!File.Exists(_browserLog) || File.ReadAllLines(_browserLog).Length < anzahl); i++)
                Thread.Sleep(200);
            return File.Exists(_browserLog) ? File.ReadAllLines(_browserLog).ToList() : new List<string>();
        }

        private static void Aufrufen(object ziel, string methode, params object[] argumente)
        {
            ziel.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ziel, argumente);
        }

        private static T Feld<T>(object ziel, string name)
        {
            return (T)ziel.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ziel);
        }

        private static string Befehlszeile(int pid)
        {
            try { return File.ReadAllText("/proc/" + pid + "/cmdline").Replace('\0', ' '); }
            catch (IOException) { return ""; }
            catch (UnauthorizedAccessException) { return ""; }
        }

        private static string HoleVersionsdatei()
        {
            try { return new System.Net.WebClient().DownloadString("http://127.0.0.1:8099/download/www/version.txt"); }
            catch (WebException) { return null; }
        }

        /// <summary>
        /// The vendor's publishing: into the FTP folder that the update server serves, as EvdaNo
        /// upload logs in.
        /// </summary>
        private static void Ftp(string pfad, string methode, string inhalt)
        {
            var request = (FtpWebRequest)WebRequest.Create("ftp://127.0.0.1:2121/" + pfad);
            request.Method = methode;
            request.Credentials = new NetworkCredential("updater", "<FTP_PASSWORD>");
            if (inhalt != null)
                using (var s = request.GetRequestStream())
                {
                    var bytes = Encoding.ASCII.GetBytes(inhalt);
                    s.Write(bytes, 0, bytes.Length);
                }
            request.GetResponse().Close();
        }
    }
}
