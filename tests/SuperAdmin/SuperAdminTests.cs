// The vendor's tools that only a SuperAdmin licence shows (Datei › Cloudverwaltung, Entwicklung,
// MakeLizenzen, MailParse): the licence check stays, so each test calls what the menu entry calls.
// Servers: the web stand-in on 127.0.0.1:8099 (licence web app of url.dat), dovecot IMAP on 127.0.0.1:1143 and
// postfix SMTP on 127.0.0.1:2525 (mail.dat), all started by .ci/services. Web addresses go through
// xdg-open to the browser BROWSER names: here a script that fetches them with curl.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.Controls;
using Core.Forms;
using Core.Login;
using DataAccess.DAL;
using DataAccess.Models;
using DataAccess.Utilities;
using Domain.Domains;
using Domain.Utilities;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using Tests.Stammdaten;
using Xunit;

namespace Tests.SuperAdmin
{
    public class SuperAdminTests : IDisposable
    {
        private static readonly string Ordner = Path.Combine(Path.GetTempPath(), "s13-" + Guid.NewGuid().ToString("N"));
        private static readonly string Empfangen = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/WebService/data/received/lizenz");
        // one mailbox per run, as MailFactory reads mail.dat once per process
        private static readonly string Box = "s13-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@beispiel.example";
        private static readonly string Bild = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Musterlogo.jpg");
        private readonly List<string> _dateien = new List<string>();
        private readonly IUnitOfWork _uow;

        public SuperAdminTests()
        {
            _uow = Datenbank.Programmstart();
            MenuFactory.SetMenuStyles(_uow, new BaseForm(), new MenuStrip());
            Directory.CreateDirectory(Ordner);
            // the logo the settings name beside the exe; the test host's folder has none
            Core.Settings.SettingsFactory.Set(Core.Settings.SettingsFactory.Tops.Allgemein, Core.Settings.SettingsFactory.Keys.Logo, Bild);
            var browser = Path.Combine(Ordner, "browser.sh");
            File.WriteAllText(browser, "#!/bin/sh\ncase \"$1\" in http*) curl -s -o /dev/null \"$1\";; esac\n");
            System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
            Environment.SetEnvironmentVariable("BROWSER", browser);
            Datei("mail.dat", "ImapHost|127.0.0.1\nImapPort|1143\nImapUser|" + Box + "\nImapPass|prime\nSmtpHost|127.0.0.1\nSmtpPort|2525\nSmtpUser|" + Box + "\nSmtpPass|prime", true);
        }

        public void Dispose()
        {
            foreach (var d in _dateien) File.Delete(d);
        }

        private static string Kurz() => Guid.NewGuid().ToString("N").Substring(0, 8);

        private void Datei(string name, string text, bool verschluesselt = false)
        {
            var pfad = Path.Combine(Application.StartupPath, name);
            File.WriteAllText(pfad, verschluesselt ? new CryptFactory().Encrypt(text) : text);
            _dateien.Add(pfad);
        }

        /// <summary>
        /// Answers each InputForm the code opens with the next of the values.
        /// </summary>
        private static Timer Eingaben(params string[] werte)
        {
            var rest = new Queue<string>(werte);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var f = Application.OpenForms.OfType<InputForm>().FirstOrDefault(o => o.Visible && o.DialogResult == DialogResult.None);
                if (f == null || rest.Count == 0) return;
                Dialoge.Feld<TextBox>(f, "textBoxInput").Text = rest.Dequeue();
                f.DialogResult = DialogResult.OK;
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void Cloudverwaltung_Firma_und_User_erfasst_der_User_meldet_sich_im_Cloud_Modus_an()
        {
            var firma = "Wolke " + Kurz();
            var email = "s13-" + Kurz() + "@wolke.example";
            using (var meldungen = new Meldungen(DialogResult.OK))
            using (Eingaben(firma, "Bern", "2", email, "Anna", "Wolke", "Chefin", "DE"))
            {
                Dialoge.Bei<CloudForm>(f =>
                {
                    Dialoge.Klick(f, "buttonAddFirma_Click");
                    var kunden = Dialoge.Feld<PrimeMultiColumnComboBox>(f, "primeMultiColumnKunden");
                    kunden.SelectedIndex = ((List<UserGroup>)kunden.DataSource).FindIndex(g => g.Firma == firma);
                    Dialoge.Klick(f, "buttonAddUser_Click");
                    f.Close();
                });
                MenuFactory.CloudClick(null, EventArgs.Empty);
                Assert.Empty(meldungen.Texte);
            }

            Datenbank.WriteConfig(true, Datenbank.ConnectionString, "devstoreaccount1",
                "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==");
            try
            {
                new UnitOfWork().Dispose();
                Core.Login.Login.AutoLoginUser = email;
                Core.Login.Login.AutoLoginPass = "DEFAULT_PASSWORD_PLACEHOLDER";
                using (var meldungen = new Meldungen(DialogResult.OK))
                {
                    Dialoge.Bei<Password>(f => f.Close());
                    Assert.True(LoginFactory.CheckLogin());
                }
                Assert.Equal(email, LoginFactory.GetUser().Username);
                Assert.True(LoginFactory.IsUserRole(LoginFactory.Roles.FirmaAdmin));
                using (var uow = new UnitOfWork())
                    Assert.Equal(firma, uow.Context.Set<UserGroup>().Single(g => g.OID == UnitOfWork.UserView).Firma);
            }
            finally
            {
                Datenbank.LokalerModus();
            }
        }

        /// <summary>
        /// CloudForm's Disable/Enable of a user and of its group (Firma) and Del User: a blocked user or a user of a blocked
        /// group is refused at the login, after Enable accepted; a deleted user leaves the form's user list.
        /// </summary>
        [Fact]
        public void Cloudverwaltung_gesperrter_User_oder_Firma_meldet_sich_nicht_an_freigeschaltet_wieder_geloeschter_User_ist_weg()
        {
            var gruppe = new UserGroup { Name = "Sperre " + Kurz(), Firma = "Sperre", Ort = "Bern" };
            _uow.Repository<UserGroup>().Insert(gruppe);
            var namen = new[] { "s13-a-" + Kurz() + "@sperre.example", "s13-b-" + Kurz() + "@sperre.example" };
            foreach (var n in namen)
                _uow.Repository<User>().Insert(new User { Username = n, Email = n, Vorname = "A", Name = "B", Funktion = "F", UserGroup_OID = gruppe.OID,
                    Password = new CryptFactory().Encrypt("Sperre1!x") });
            _uow.Save();
            Func<bool> anmelden = () => new LoginFactory(new UnitOfWork()).IsUserPassword(namen[0], "Sperre1!x");
            var angemeldet = new List<bool>();
            string anzahl = null;
            Exception fehler = null;
            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                Dialoge.Bei<CloudForm>(f =>
                {
                    try
                    {
                        var kunden = Dialoge.Feld<PrimeMultiColumnComboBox>(f, "primeMultiColumnKunden");
                        kunden.SelectedIndex = ((List<UserGroup>)kunden.DataSource).FindIndex(g => g.OID == gruppe.OID);
                        var user = Dialoge.Feld<PrimeMultiColumnComboBox>(f, "primeMultiColumnUser");
                        foreach (var handler in new[] { "buttonUserDisable_Click", "buttonUserEnable_Click", "buttonFirmaDisable_Click", "buttonFirmaEnable_Click" })
                        {
                            Dialoge.Klick(f, handler);
                            angemeldet.Add(anmelden());
                        }
                        user.SelectedIndex = 1;
                        Dialoge.Klick(f, "buttonDelUser_Click");
                        anzahl = Dialoge.Feld<Label>(f, "labelAnzahlUser").Text;
                    }
                    catch (Exception ex) { fehler = ex; }
                    f.Close();
                });
                MenuFactory.CloudClick(null, EventArgs.Empty);
                Assert.Null(fehler);
                Assert.Equal(new[] { "User '" + namen[0] + "' wurde blockiert.", "User '" + namen[0] + "' wurde freigeschaltet.", "Kunde 'Sperre' wurde blockiert.",
                    "Kunde 'Sperre' wurde freigeschaltet.", "User '" + namen[1] + "' wurde gelöscht." }, meldungen.Texte);
            }
            try
            {
                Assert.Equal(new[] { false, true, false, true }, angemeldet);
                Assert.Equal("1", anzahl);
                var geloescht = namen[1];
                Assert.False(_uow.Context.Set<User>().Any(u => u.Username == geloescht));
            }
            finally
            {
                Datenbank.LokalerModus();
            }
        }

        private Rechnung BezahlteLizenz(string email, int anzahl)
        {
            var kontakt = new Kontakt { Anrede = "Herr", Vorname = "Beat", Name = "Lizenz", Firmenname = "Lizenz AG", Adresse = "Weg 1",
                Plz = "3000", Ort = "Bern", Land = "Schweiz", Telefon = "031 000 00 00", Email = email };
            new KontaktRepository(_uow).Insert(kontakt);
            var repo = new RechnungRepository(_uow);
            var r = repo.Create();
            r.Kontakt = kontakt;
            r.Valuta = DateTime.Today;
            r.Betrag = 390 * anzahl;
            r.RechnungStatus = new RechnungStatusRepository(_uow).GetFirst(o => o.Code == 200, null);
            repo.Insert(r);
            var satz = Core.Utilities.MwstFactory.GetMwstNormal();
            new RechnungArtikelRepository(_uow).Insert(new RechnungArtikel { Rechnung = r, Sort = 1, Menge = anzahl, Preis = 390, Text = "Prime Offerten Rechnungen Lizenz",
                Einheit = new EinheitRepository(_uow).GetFirst(k => k.Name == "Stk.", null), Waehrung = new WaehrungRepository(_uow).GetFirst(k => k.Name == "CHF", null),
                Mwst = new MwstRepository(_uow).GetFirst(k => k.Prozent == satz, null) });
            repo.Save();
            return r;
        }

        [Fact]
        public void MakeLizenzen_bucht_zwei_bezahlte_Lizenzen_und_bestellt_sie_bei_der_Lizenz_Webapp()
        {
            var emails = new[] { "s13-" + Kurz() + "@lizenz.example", "s13-" + Kurz() + "@lizenz.example" };
            var r1 = BezahlteLizenz(emails[0], 1);
            var r2 = BezahlteLizenz(emails[1], 3);
            var aufruf = Path.Combine(Ordner, "buchhaltung.txt");
            var exe = Path.Combine(Ordner, "buchhaltung.sh");
            File.WriteAllText(exe, "#!/bin/sh\necho \"$@\" > '" + aufruf + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + exe).WaitForExit();
            Datei("buchhaltung.dat", "Belege|" + Ordner + "\nExe|" + exe + "\nBuchhaltung|" + Ordner + "/Buchhaltung{Year}.ac2\n");
            Datei("url.dat", "CreateLizenz|http://127.0.0.1:8099/createlizenz.php?app=PrimeOffertenRechnungen\nWartungsKey|http://127.0.0.1:8099/wartungskey.php", true);
            _dateien.Add(Path.Combine(Application.StartupPath, "cloudlog.txt"));

            MenuFactory.LizenzCreateClick(null, EventArgs.Empty);

            var buchungen = File.ReadAllText(Path.Combine(Ordner, "buchungen.txt"));
            // every paid invoice of the database is booked; these two each with their receipt
            foreach (var r in new[] { r1, r2 })
            {
                Assert.Contains("\tDienstleistungserlös Lizenz Nr " + r.RechnungsNr + " in Bankkonto\t1020\t3400\t" + r.Betrag + "\tF1", buchungen);
                Assert.Single(Directory.GetFiles(Ordner, "*_Lizenz_Nr_" + r.RechnungsNr + "_in_Bankkonto.pdf"));
            }
            List<string> anfragen = null;
            for (int i = 0; i < 50 && (anfragen == null || anfragen.Count < 2); i++, System.Threading.Thread.Sleep(200))
                anfragen = (Directory.Exists(Empfangen) ? Directory.GetFiles(Empfangen) : new string[0]).Select(File.ReadAllText).Where(t => emails.Any(e => t.Contains(Uri.EscapeDataString(e)))).ToList();
            Assert.Equal(2, anfragen.Count);
            Assert.Contains(anfragen, t => t.StartsWith("GET /createlizenz.php?app=PrimeOffertenRechnungen&firma=Lizenz+AG") && t.Contains("&anzahl=3&"));
            Assert.Contains("-cmd=import -cmd_file=" + Ordner + "/Buchhaltung" + DateTime.Now.Year + ".ac2 -cmd_table=Buchungen", File.ReadAllText(aufruf));
        }

        [Fact]
        public void MailParse_macht_aus_einer_Bestellmail_Kontakt_und_Rechnung_mailt_sie_und_legt_die_Mail_ab()
        {
            var kunde = "s13-" + Kurz() + "@kunde.example";
            Datei("ProduktTextePreise.txt", "RechnungEinleitungstext|Vielen Dank für Ihre Bestellung.\nRechnungAbschlusstext|Freundliche Grüsse\n" +
                "EinzelplatzLizenz|S13-LIZ#390.00#Prime Offerten Rechnungen Lizenz\nRechnungEmailtext|{AnredeKontakt}{nl}Ihre Rechnung liegt bei.\n");
            Datei("GutscheinCodes.txt", "");
            Core.Settings.SettingsFactory.Set(Core.Settings.SettingsFactory.Tops.Rechnungen, Core.Settings.SettingsFactory.Keys.AbsenderUnterschrift, Bild);
            var artikel = new ArtikelRepository(_uow);
            if (artikel.GetFirst(a => a.ArtikelNr == "S13-LIZ", null) == null)
            {
                var a = artikel.Create();
                a.ArtikelNr = "S13-LIZ";
                a.Name = "Lizenz";
                artikel.Insert(a);
                artikel.Save();
            }
            var felder = new[] { "Anrede:", "Herr", "Vorname:", "hans", "Name:", "muster", "Firma:", "Muster GmbH", "Adresse:", "Hauptstrasse 5",
                "PLZ:", "8000", "Ort:", "Zürich", "Land:", "CH", "E-Mail:", kunde, "Telefon:", "044 000 00 00", "Lizenzen:", "2",
                "Produkt:", "Einzelplatz-Lizenz", "Gutscheincode:", "" };
            var bestellung = new MimeMessage();
            bestellung.From.Add(MailboxAddress.Parse("shop@beispiel.example"));
            bestellung.To.Add(MailboxAddress.Parse(Box));
            bestellung.Subject = "Rechnungsbestellung";
            bestellung.Body = new TextPart("html") { Text = "<html><body>\n" + string.Join("<br>\n", felder) + "\n</body></html>" };
            using (var smtp = new SmtpClient())
            {
                smtp.Connect("127.0.0.1", 2525, SecureSocketOptions.None);
                smtp.Authenticate(Box, "prime");
                smtp.Send(bestellung);
            }
            using (var imap = Imap(Box))
                for (int i = 0; i < 50 && imap.Inbox.Open(FolderAccess.ReadOnly) >= 0 && imap.Inbox.Count == 0; i++)
                    System.Threading.Thread.Sleep(200);

            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                MenuFactory.MailParseClick(null, EventArgs.Empty);
                // only the hint that the test database's payment slip has the demo bank reference
                Assert.All(meldungen.Texte, m => Assert.StartsWith("Bitte konfigurieren Sie den Einzahlungsschein", m));
            }

            using (var uow = new UnitOfWork())
            {
                var rechnung = uow.Context.Set<Rechnung>().Single(r => r.Kontakt.Email == kunde);
                Assert.Equal(("Muster GmbH", "Hans Muster"), (rechnung.Kontakt.Firmenname, rechnung.IhreReferenz));
                var zeile = uow.Context.Set<RechnungArtikel>().Single(z => z.Rechnung_OID == rechnung.OID);
                Assert.Equal(("S13-LIZ", 2m, 390m), (zeile.ArtikelNr, zeile.Menge, zeile.Preis));
            }
            using (var imap = Imap(Box))
            {
                var archiv = imap.GetFolder("Archiv").GetSubfolder("Bestellungen");
                archiv.Open(FolderAccess.ReadOnly);
                Assert.Equal(new[] { "Rechnungsbestellung" }, archiv.Fetch(0, -1, MessageSummaryItems.Envelope).Select(m => m.Envelope.Subject));
                imap.Inbox.Open(FolderAccess.ReadOnly);
                Assert.Equal(new[] { "Rechnung verarbeitet (1)" }, imap.Inbox.Fetch(0, -1, MessageSummaryItems.Envelope).Select(m => m.Envelope.Subject));
            }
            using (var imap = Imap(kunde))
            {
                imap.Inbox.Open(FolderAccess.ReadOnly);
                var rechnungsmail = imap.Inbox.GetMessage(0);
                Assert.StartsWith("Rechnung Nr. ", rechnungsmail.Subject);
                Assert.EndsWith(".pdf", rechnungsmail.Attachments.Single().ContentDisposition.FileName);
            }
        }

        [Fact]
        public void Entwicklung_MailCleaner_loescht_alte_Rechnungsmails_und_entfernt_alte_Anhaenge()
        {
            var rechnung = new MimeMessage { Subject = "Rechnung Nr. 7", Date = DateTimeOffset.Now.AddMonths(-6), Body = new TextPart("plain") { Text = "alt" } };
            rechnung.From.Add(MailboxAddress.Parse("info@beispiel.example"));
            var teile = new BodyBuilder { TextBody = "Vertrag" };
            teile.Attachments.Add("vertrag.pdf", new byte[] { 37, 80, 68, 70 });
            var archiviert = new MimeMessage { Subject = "Vertrag", Date = DateTimeOffset.Now.AddYears(-3), Body = teile.ToMessageBody() };
            archiviert.From.Add(MailboxAddress.Parse("kunde@kunde.example"));
            using (var imap = Imap(Box))
            {
                imap.GetFolder("Sent").Append(rechnung);
                imap.GetFolder("Archiv").GetSubfolder("Lizenzen").Append(archiviert);
            }

            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                Dialoge.Bei<DevForm>(f =>
                {
                    Dialoge.Klick(f, "buttonFtpTest_Click");
                    f.Close();
                });
                MenuFactory.EntwicklungClick(null, EventArgs.Empty);
                Assert.Equal(new[] { "Es wurden 2 Attachments entfernt." }, meldungen.Texte);
            }
            using (var imap = Imap(Box))
            {
                var sent = imap.GetFolder("Sent");
                sent.Open(FolderAccess.ReadOnly);
                Assert.DoesNotContain("Rechnung Nr. 7", sent.Fetch(0, -1, MessageSummaryItems.Envelope).Select(m => m.Envelope.Subject));
                var lizenzen = imap.GetFolder("Archiv").GetSubfolder("Lizenzen");
                lizenzen.Open(FolderAccess.ReadOnly);
                var ohne = lizenzen.GetMessage(0);
                Assert.Equal(("Vertrag", 0), (ohne.Subject, ohne.Attachments.Count()));
            }
        }

        /// <summary>
        /// Entwicklung › Sql Error 5 deletes all articles by SQL (DELETE FROM, as MariaDB needs it) under the article
        /// it then saves; an invoice line that uses an article stops the delete with the reference error, as on SQL
        /// Server, and nothing is deleted.
        /// </summary>
        [Fact]
        public void Entwicklung_SqlError5_scheitert_an_der_Referenz_einer_Rechnungszeile_auf_ihren_Artikel()
        {
            var r = BezahlteLizenz("s13-" + Kurz() + "@artikel.example", 1);
            var artikel = new ArtikelRepository(_uow);
            var a = artikel.Create();
            a.Name = "S13 Referenz";
            artikel.Insert(a);
            artikel.Save();
            var zeilen = new RechnungArtikelRepository(_uow);
            zeilen.Insert(zeilen.CopyFromArtikel(r.OID, a, 0));
            zeilen.Save();
            var anzahl = new UnitOfWork().Context.Set<Artikel>().Count();

            Exception fehler = null;
            Dialoge.Bei<DevForm>(f =>
            {
                Dialoge.Feld<NumericUpDown>(f, "numericUpDownSqlError").Value = 5;
                fehler = Record.Exception(() => Dialoge.Klick(f, "buttonSqlError_Click"));
                f.Close();
            });
            MenuFactory.EntwicklungClick(null, EventArgs.Empty);

            Assert.Equal(1451, Assert.IsType<MySql.Data.MySqlClient.MySqlException>(fehler.InnerException).Number);
            Assert.Equal(anzahl, new UnitOfWork().Context.Set<Artikel>().Count());
        }

        /// <summary>
        /// The main window's F10 (the logo splash), F11 (a mail draft to the selected invoice's contact) and F12 (the
        /// contact's address to the clipboard): FormMain_KeyDown runs them only with a SuperAdmin licence, so the test
        /// calls what each key calls, with the values FormMain gives.
        /// </summary>
        [Fact]
        public void Tasten_F10_Logo_F11_Mail_an_den_Kontakt_F12_Adresse_in_die_Zwischenablage()
        {
            var email = "s13-" + Kurz() + "@taste.example";
            var rechnung = new RechnungRepository(_uow).GetByID(BezahlteLizenz(email, 1).OID);
            using (var fenster = new PrimeOffertenRechnungen.FormMain())
            {
                var logo = new LogoForm();
                StyleFactory.SetWindowWidth(fenster, logo, 0);
                StyleFactory.SetWindowHeight(fenster, logo, -10);
                logo.Show(fenster);
                Assert.NotNull(Dialoge.Feld<PictureBox>(logo, "pictureBox").Image);
                logo.Close();
            }

            using (var mail = new MailProgramm())
            {
                var anrede = Core.Utilities.AdressFactory.GetAnrede(rechnung.Kontakt.Anrede, rechnung.Kontakt.Vorname, rechnung.Kontakt.Name, "DE");
                var mf = new Core.Utilities.MailFactory();
                mf.AddRecipientTo(rechnung.Kontakt.Email);
                mf.SendMailPopup("", String.Concat(anrede, "{nl}{nl}{nl}{nl}Freundliche Grüsse"));
                var text = File.ReadAllText(Path.Combine(mail.WarteAufEntwurf(), "Entwurf.txt"));
                Assert.Contains("An: " + email, text);
                Assert.Contains("Sehr geehrter Herr Lizenz" + Environment.NewLine, text);
                Assert.Contains("Freundliche Grüsse", text);
            }

            Assert.True(Core.Utilities.StringFactory.SetClipboard(rechnung.Kontakt.Email));
            Assert.Equal(email, Core.Utilities.StringFactory.GetClipboard());
        }

        private static ImapClient Imap(string user)
        {
            var imap = new ImapClient();
            imap.Connect("127.0.0.1", 1143, SecureSocketOptions.None);
            imap.Authenticate(user, "prime");
            return imap;
        }
    }
}
