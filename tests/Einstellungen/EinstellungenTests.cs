using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Core.Settings;
using DataAccess.DAL;
using DataAccess.Models;
using Tests.Stammdaten;
using Xunit;
using SqlFactory = Core.Utilities.SqlFactory;

namespace Tests.Einstellungen
{
    /// <summary>
    /// Verwalten › Einstellungen (SettingsFactory.ShowForm → Core.Settings.Settings): a value
    /// changed and saved, the settings exported to a .cnf file, reset and imported again; the
    /// database export (F3, Settings.ExportData) and the SQL import the form offers (F12,
    /// SqlFactory.Import).
    /// </summary>
    public class EinstellungenTests
    {
        private const string Mobile = "+41 79 555 10 10";

        private static string Wert() => SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Mobile);

        /// <summary>Opens the settings form and works it once it shows.</summary>
        private static void Bedienen(Action<Settings> aktion)
        {
            Dialoge.Bei<Settings>(f => f.BeginInvoke(new Action(() => aktion(f))));
            using (var hauptfenster = new Form())
                SettingsFactory.ShowForm(hauptfenster);
        }

        [Fact]
        public void Einstellung_Geaendert_Exportiert_Zurueckgesetzt_Importiert_KommtZurueck()
        {
            Datenbank.Programmstart();
            var cnf = Path.Combine(Path.GetTempPath(), "d10-Einstellungen-" + Guid.NewGuid().ToString("N") + ".cnf");
            // a new logo of the same name as an earlier one replaces its copy beside the program
            var logo = Path.Combine(Directory.CreateDirectory(Path.ChangeExtension(cnf, null)).FullName, "d10-Logo.jpg");
            var kopie = Path.Combine(Application.StartupPath, "d10-Logo.jpg");
            var vorher = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Logo);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Musterlogo.jpg"), logo);
            File.WriteAllText(kopie, "alt");
            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                Bedienen(f =>
                {
                    Dialoge.Alle(f).OfType<TextBox>().Single(t => t.Name.EndsWith("Mobile")).Text = Mobile;
                    Dialoge.Alle(f).OfType<Core.Controls.PrimeBrowserFileControl>().Single(t => t.Name.EndsWith("Logo")).Value = logo;
                    Dialoge.Knopf(f, "buttonSave");
                });
                Assert.Equal(Mobile, Wert());
                Assert.Equal(File.ReadAllBytes(logo), File.ReadAllBytes(kopie));

                Bedienen(f =>
                {
                    Dialoge.DateiWaehlen(cnf);
                    Dialoge.Knopf(f, "buttonSettingsExport");
                    Dialoge.Knopf(f, "buttonCancel");
                });
                // Abbrechen closes without asking to save
                Assert.DoesNotContain(meldungen.Texte, t => t.Contains("Daten speichern?"));
                var zeilen = File.ReadAllLines(cnf);
                Assert.Equal("MenuKey;Key;Value;UserOid", zeilen[0].TrimStart('\uFEFF'));
                Assert.Contains("Allgemein;Mobile;" + Mobile + ";" + Guid.Empty, zeilen);

                SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Mobile, "");
                Bedienen(f =>
                {
                    Dialoge.DateiWaehlen(cnf);
                    Dialoge.Knopf(f, "buttonSettingsImport");
                });
                Assert.Equal(Mobile, Wert());
                Assert.DoesNotContain(meldungen.Texte, t => t.StartsWith("Fehler"));
            }
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Logo, vorher);
            File.Delete(kopie);
            Directory.Delete(Path.GetDirectoryName(logo), true);
            File.Delete(cnf);
        }

        /// <summary>
        /// What MariaDB would otherwise read wrongly in the export: booleans, backslashes, quotes
        /// and line breaks in texts; the file has the line ends of this system.
        /// </summary>
        [Fact]
        public void DatenbankExport_und_SqlImport_StellenDieDatenWiederHer()
        {
            Datenbank.Programmstart();
            const string notiz = "C:\\temp\\neu\\ 'zitiert'\nzweite Zeile";
            Guid oid;
            using (var uow = new UnitOfWork())
            {
                var kontakt = new Kontakt { KundenNr = 85001, Firmenname = "Export AG", Notiz = notiz, Lieferant = true };
                uow.Repository<Kontakt>().Insert(kontakt);
                uow.Save();
                oid = kontakt.OID;
            }

            string sql;
            using (var archiv = ZipFile.OpenRead(Settings.ExportData(false)))
            using (var leser = new StreamReader(archiv.GetEntry("export.sql").Open()))
                sql = leser.ReadToEnd();
            using (var uow = new UnitOfWork())
            {
                var kontakt = uow.Repository<Kontakt>().GetByID(oid);
                kontakt.Notiz = "geändert";
                kontakt.Lieferant = false;
                uow.Repository<Kontakt>().Update(kontakt);
                uow.Save();
            }

            Assert.True(SqlFactory.Import(sql) > 0);

            using (var uow = new UnitOfWork())
            {
                var kontakt = uow.Repository<Kontakt>().GetByID(oid);
                Assert.Equal(notiz, kontakt.Notiz);
                Assert.True(kontakt.Lieferant);
            }
        }
    }
}
