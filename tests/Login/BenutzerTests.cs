// Cloud mode (PrimeConfig.dat line 0 "True", lines 2-3 azurite's account) on the test database:
// login, forced and voluntary password change, forgotten password, single-session lock, exit of a
// deactivated user, user and role administration with the menus the roles open, documents in
// azurite. Each test makes its own group and users; Dispose returns the run to local mode.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Document;
using Core.Forms;
using Core.Login;
using DataAccess.DAL;
using DataAccess.Models;
using DataAccess.Utilities;
using Domain.Domains;
using Domain.Utilities;
using PrimeOffertenRechnungen;
using Xunit;

namespace Tests.Login
{
    public class BenutzerTests : IDisposable
    {
        // azurite's default account (devstoreaccount1 and its published key)
        private const string AzuriteKey = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";
        private static readonly CryptFactory _crypt = new CryptFactory();
        private readonly UnitOfWork _uow;
        private readonly UserGroup _gruppe;
        private readonly List<string> _dialoge = new List<string>();
        private readonly Timer _schliesser = new Timer { Interval = 100 };

        public BenutzerTests()
        {
            Datenbank.Programmstart();
            Datenbank.WriteConfig(true, Datenbank.ConnectionString, "devstoreaccount1", AzuriteKey);
            _uow = new UnitOfWork();
            _gruppe = new UserGroup { Name = "Muster " + Kurz(), Ort = "Bern" };
            _gruppe.Firma = _gruppe.Name;
            _uow.Repository<UserGroup>().Insert(_gruppe);
            _uow.Save();
            // closes the message boxes and the password dialog as they appear (a login dialog only
            // if it hangs), noting their types
            var uhr = Stopwatch.StartNew();
            _schliesser.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>()
                             .Where(f => f is PrimeMsgBox || f is Password || (f is Core.Login.Login && uhr.Elapsed.TotalSeconds > 5)).ToList())
                {
                    _dialoge.Add(f.GetType().Name);
                    f.Close();
                }
            };
        }

        public void Dispose()
        {
            _schliesser.Dispose();
            _uow.Dispose();
            Datenbank.LokalerModus();
        }

        private static string Kurz() => Guid.NewGuid().ToString("N").Substring(0, 8);

        private User Benutzer(string pass, bool resetPass = false, params LoginFactory.Roles[] rollen)
        {
            var name = "u11-" + Kurz() + "@muster.example";
            var u = new User { Username = name, Email = name, Vorname = "Maria", Name = "Muster", Funktion = "Verkauf", Sprache = "DE",
                UserGroup_OID = _gruppe.OID, Password = _crypt.Encrypt(pass), ResetPass = resetPass };
            _uow.Repository<User>().Insert(u);
            foreach (var r in rollen)
                _uow.Repository<UserRole>().Insert(new UserRole { User = u, Role = _uow.Context.Set<Role>().Single(o => o.Name == r.ToString()) });
            _uow.Save();
            return u;
        }

        private User Neu(User u)
        {
            using (var uow = new UnitOfWork())
                return uow.Context.Set<User>().AsNoTracking().Single(o => o.OID == u.OID);
        }

        private static T Feld<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        [Fact]
        public void Start_LoginDialog_MeldetAn_und_VerlangtBeiResetPassEinNeuesPasswort()
        {
            var u = Benutzer("Start1!x", resetPass: true);
            Core.Login.Login.AutoLoginUser = u.Username;
            Core.Login.Login.AutoLoginPass = "Start1!x";
            FormFactory.ShowSplashScreen();
            System.Threading.Thread.Sleep(1000);
            _schliesser.Start();

            Assert.True(LoginFactory.CheckLogin());
            Assert.Equal(u.Username, LoginFactory.GetUser().Username);
            Assert.Equal(new[] { "Password" }, _dialoge);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is SplashScreenForm);
            var db = Neu(u);
            Assert.Equal(Environment.MachineName, db.SessionPC);
            Assert.Equal(UnitOfWork.GetComputerSid().ToString(), db.SessionID);
        }

        [Fact]
        public void Passwort_FalschesWirdAbgewiesen_RichtigesAngenommen_VerschluesseltVerglichen()
        {
            var u = Benutzer("Richtig1!x");
            var login = new LoginFactory(_uow);

            Assert.False(login.IsUserPassword(u.Username, "falsch"));
            Assert.False(LoginFactory.IsUserPass);
            Assert.Equal(1, Neu(u).CountFail);
            Assert.True(login.IsUserPassword(u.Username, "Richtig1!x"));
            Assert.NotEqual("Richtig1!x", Neu(u).Password);
            Assert.True(login.IsPassword("Richtig1!x"));
            Assert.False(login.IsPassword("richtig1!x"));
        }

        [Fact]
        public void PasswortAendern_SpeichertVerschluesselt_und_GiltGleichAlsAktuellesPasswort()
        {
            var u = Benutzer("Alt1!xyz");
            Assert.True(new LoginFactory(_uow).IsUserPassword(u.Username, "Alt1!xyz"));
            _schliesser.Start();
            foreach (var (alt, neu) in new[] { ("Alt1!xyz", "Neu2?xyz"), ("Neu2?xyz", "Neu3%xyz") })
            {
                var form = new Password();
                Feld<TextBox>(form, "textBoxOldPass").Text = alt;
                Feld<TextBox>(form, "textBoxNewPass").Text = Feld<TextBox>(form, "textBoxNewPass2").Text = neu;
                Stammdaten.Dialoge.Klick(form, "buttonSpeichern_Click");
                Assert.Equal(_crypt.Encrypt(neu), Neu(u).Password);
            }
            Assert.Equal(2, Neu(u).CountPassChange);
        }

        [Fact]
        public void PasswortVergessen_SetztEinNeuesPasswort_und_MailtEsUeberDenWebMailStandIn()
        {
            var u = Benutzer("Vergessen1!x");

            Assert.True(new LoginFactory(_uow).SendNewPassword(u.Email));
            var db = Neu(u);
            Assert.True(db.ResetPass);
            Assert.Equal(8, _crypt.Decrypt(db.Password).Length);
        }

        [Fact]
        public void Sitzung_EinesAnderenRechners_SperrtDieAnmeldungZehnMinuten()
        {
            var u = Benutzer("Sitzung1!x");
            var login = new LoginFactory(_uow);
            void Sitzung(int minutenAlt, string sid) => _uow.Context.Database.ExecuteSqlCommand(
                "UPDATE Users SET Session = @p0, SessionPC = 'anderer-pc', SessionID = @p1 WHERE Username = @p2",
                _uow.GetDatabaseUtcDateTime().AddMinutes(-minutenAlt), sid, u.Username);

            Sitzung(9, "S-1-5-21-1-2-3");
            Assert.False(login.IsUserPassword(u.Username, "Sitzung1!x"));
            Assert.True(LoginFactory.IsUserSession);
            Assert.Equal("anderer-pc", LoginFactory.UserSessionPC);
            Sitzung(1, UnitOfWork.GetComputerSid().ToString());
            Assert.False(_uow.IsUserSession(u.Username, out _));
            Sitzung(11, "S-1-5-21-1-2-3");
            Assert.True(login.IsUserPassword(u.Username, "Sitzung1!x"));
        }

        [Fact]
        public void Sitzung_HerzschlagErneuert_und_ProgrammendeLoescht()
        {
            var u = Benutzer("Herz1!x");
            Assert.True(new LoginFactory(_uow).IsUserPassword(u.Username, "Herz1!x"));
            _uow.Context.Database.ExecuteSqlCommand("UPDATE Users SET Session = @p0 WHERE Username = @p1",
                _uow.GetDatabaseUtcDateTime().AddMinutes(-30), u.Username);

            _uow.UpdateUserSession(null, EventArgs.Empty);
            Assert.True(Neu(u).Session > _uow.GetDatabaseUtcDateTime().AddMinutes(-1));
            _uow.EndUserSession();
            Assert.Null(Neu(u).Session);
        }

        [Fact]
        public void Deaktivierung_SiehtDerTimerAuchNachDemErstenLesen()
        {
            var u = Benutzer("Deakt1!x");
            var login = new LoginFactory(_uow);
            Assert.False(login.IsUserDeaktiviert(u.Username));

            using (var admin = new UnitOfWork())
            {
                var db = admin.Repository<User>().GetByID(u.OID);
                db.DeaktiviertKunde = true;
                admin.Repository<User>().Update(db);
                admin.Save();
            }
            Assert.True(login.IsUserDeaktiviert(u.Username));
        }

        [Fact]
        public void BenutzerVerwalten_ZeigtDieEigeneGruppe_NameFolgtDerEmail_SichSelbstDeaktivierenNicht()
        {
            var admin = Benutzer("Admin1!x", false, LoginFactory.Roles.FirmaAdmin);
            var maria = Benutzer("Maria1!x");
            var fremd = new UserGroup { Name = "Fremd " + Kurz(), Firma = "Fremd", Ort = "Bern" };
            _uow.Repository<UserGroup>().Insert(fremd);
            _uow.Repository<User>().Insert(new User { Username = "fremd-" + Kurz(), Email = "fremd@x.example", Vorname = "F", Name = "F", Funktion = "F", UserGroup_OID = fremd.OID });
            _uow.Save();
            Assert.True(new LoginFactory(_uow).IsUserPassword(admin.Username, "Admin1!x"));
            var rep = new UserRepository(_uow);
            _schliesser.Start();

            Assert.Equal(new[] { admin.OID, maria.OID }.OrderBy(o => o), rep.GetAll().Select(o => o.OID).OrderBy(o => o));
            maria.Email = "maria-" + Kurz() + "@muster.example";
            rep.Update(maria);
            admin.DeaktiviertKunde = true;
            rep.Update(admin);
            _uow.Save();
            Assert.Equal(maria.Email, Neu(maria).Username);
            Assert.False(Neu(admin).DeaktiviertKunde);
        }

        [Fact]
        public void Benutzerrollen_JedeRolleGibtIhrenKnopfUndIhrMenue()
        {
            var admin = Benutzer("Admin1!x", false, LoginFactory.Roles.FirmaAdmin);
            var maria = Benutzer("Maria1!x");
            Assert.True(new LoginFactory(_uow).IsUserPassword(admin.Username, "Admin1!x"));

            var form = new UserRoles();
            form.Show();
            Feld<ComboBox>(form, "comboBoxUser").SelectedValue = maria.OID;
            var liste = Feld<CheckedListBox>(form, "checkedListBoxUserRoles");
            foreach (var rolle in new[] { "Administrator der Kontakte-Verwaltung", "Administrator der Statistik Erstellung." })
                liste.SetItemChecked(liste.Items.IndexOf(rolle), true);
            Stammdaten.Dialoge.Klick(form, "buttonSpeichern_Click");

            // the main window as Maria starts it: Kontakte and Statistik as button and menu, Artikel neither
            Core.Login.Login.AutoLoginUser = maria.Username;
            Core.Login.Login.AutoLoginPass = "Maria1!x";
            using (var fenster = new FormMain())
            {
                // Load only: the licence, wizard and update dialogs of Shown are not this test's
                typeof(Form).GetEvent("Shown").RemoveEventHandler(fenster, Delegate.CreateDelegate(typeof(EventHandler), fenster, "FormMain_Shown"));
                fenster.Show();
                Assert.Equal(maria.Username, LoginFactory.GetUser().Username);
                var menu = Feld<MenuStrip>(fenster, "msMenu");
                string[] Eintraege(string titel) => menu.Items.Cast<ToolStripMenuItem>().Single(o => o.Text == titel)
                    .DropDownItems.Cast<ToolStripItem>().Select(o => o.Text).ToArray();
                Assert.Equal(new[] { "Kontakte", "Statistik" }, Eintraege("Verwalten"));
                Assert.Equal(new[] { true, false, true }, new[] { "tsButtonKontakte", "tsButtonArtikel", "btnStatistik" }.Select(k => Feld<Button>(fenster, k).Enabled));
                Assert.Equal(new[] { "Beenden" }, Eintraege("Datei"));
                Assert.Equal(new[] { "Passwort ändern" }, Eintraege("Benutzer"));
            }
        }

        [Fact]
        public void Rollen_FirmaAdminHatAlle_OhneRolleKeine()
        {
            var admin = Benutzer("Admin1!x", false, LoginFactory.Roles.FirmaAdmin);
            var ohne = Benutzer("Ohne1!x");

            Assert.True(new LoginFactory(_uow).IsUserPassword(admin.Username, "Admin1!x"));
            Assert.True(LoginFactory.IsUserRole(LoginFactory.Roles.UserAdmin));
            Assert.True(new LoginFactory(_uow).IsUserPassword(ohne.Username, "Ohne1!x"));
            Assert.False(LoginFactory.IsUserRole(LoginFactory.Roles.KontakteAdmin));
            Assert.False(LoginFactory.IsUserRole(LoginFactory.Roles.UserAdmin));
        }

        [Fact]
        public void Dokument_LandetInAzurite_und_KommtVonDortZurueck()
        {
            var u = Benutzer("Doku1!x");
            Assert.True(new LoginFactory(_uow).IsUserPassword(u.Username, "Doku1!x"));
            var name = "Rechnung_u11_" + Kurz() + ".pdf";
            var datei = Path.Combine(Application.StartupPath, "Rechnungen", name);
            Directory.CreateDirectory(Path.GetDirectoryName(datei));
            File.WriteAllText(datei, "%PDF-1.4 u11");
            var dokumente = new DocumentFactory(_uow);

            dokumente.Add("Rechnung", 4711, "", "ID: 1", datei);
            _uow.Save();
            File.Delete(datei);
            var ziel = Path.Combine(Path.GetTempPath(), "u11-" + Kurz());
            Directory.CreateDirectory(ziel);
            dokumente.ExportTo(_uow.Context.Set<Document>().Single(o => o.Name == name).OID, ziel);

            Assert.Equal("%PDF-1.4 u11", File.ReadAllText(Path.Combine(ziel, name)));
        }
    }
}
