using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Core.Controls;
using Core.Settings;
using DataAccess.DAL;
using DataAccess.Models;
using Domain.Domains;
using Domain.Forms;
using Tests.Stammdaten;
using Xunit;

namespace Tests.Buchhaltung
{
    /// <summary>
    /// Buchhaltungsdaten exportieren: BuchhaltungForm hands the bookings of the chosen days to
    /// BuchungRepository.ExportBanana, which writes buchungen.txt and starts the accounting program
    /// of the settings with its import command; the stand-in stubs/Buchhaltung records what it read.
    /// </summary>
    public class BuchhaltungTests
    {
        private static void Einstellen(bool vereinnahmt)
        {
            var buchhaltungsfile = Path.Combine(Path.GetTempPath(), "d10-Buchhaltung.ac2");
            File.WriteAllText(buchhaltungsfile, "");
            SettingsFactory.Set(SettingsFactory.Tops.Buchhaltung, SettingsFactory.Keys.Programm, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Buchhaltung.exe"));
            SettingsFactory.Set(SettingsFactory.Tops.Buchhaltung, SettingsFactory.Keys.File, buchhaltungsfile);
            SettingsFactory.Set(SettingsFactory.Tops.Buchhaltung, SettingsFactory.Keys.Vereinnahmt, vereinnahmt.ToString());
        }

        [Fact]
        public void Export_ZweiRechnungen_ErreichtDasBuchhaltungsprogramm()
        {
            Datenbank.Programmstart();
            Einstellen(false);
            var nummern = new List<long>();
            using (var uow = new UnitOfWork())
            {
                var repo = new RechnungRepository(uow);
                for (var i = 0; i < 2; i++)
                {
                    var rechnung = repo.Create();
                    repo.Insert(rechnung);
                    uow.Save();
                    nummern.Add(rechnung.RechnungsNr);
                }
            }

            var beginn = DateTime.Now.AddSeconds(-1);
            using (var form = new BuchhaltungForm())
            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                form.Show();
                Dialoge.Feld<PrimeDateTimePicker>(form, "primeDateTimePickerStart").Value = DateTime.Today;
                Dialoge.Feld<PrimeDateTimePicker>(form, "primeDateTimePickerEnd").Value = DateTime.Today;
                Dialoge.Knopf(form, "buttonExport");
                Assert.Empty(meldungen.Texte);
            }

            string import = null;
            var ordner = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Importe");
            for (var i = 0; i < 100 && import == null; i++, Thread.Sleep(200))
            {
                var datei = Directory.Exists(ordner) ? Dialoge.NeusteDatei(ordner, "Import.txt", beginn) : null;
                if (datei != null) import = File.ReadAllText(datei);
            }
            Assert.Contains("Befehl: import", import);
            Assert.Contains("Tabelle: Transactions", import);
            foreach (var nummer in nummern)
                Assert.Contains("Rechnung mit Rechnung-Nr. " + nummer + " | Soll 1100 | Haben 3000 |", import);
        }

        /// <summary>
        /// One booking per invoice and type, also when the invoice is staged twice before it is
        /// saved (Rüstschein and then Speichern in the editor both stage it).
        /// </summary>
        [Fact]
        public void Stornierte_Rechnung_zweimal_vor_dem_Speichern_gestaged_hat_je_Typ_eine_Buchung()
        {
            Datenbank.Programmstart();
            using (var uow = new UnitOfWork())
            {
                var repo = new RechnungRepository(uow);
                var rechnung = repo.Create();
                repo.Insert(rechnung);
                uow.Save();
                rechnung.RechnungStatus = new RechnungStatusRepository(uow).GetFirst(s => s.Code == 300, null);
                repo.Update(rechnung);
                repo.Update(rechnung);
                uow.Save();
                Assert.Equal(new[] { "Rechnung", "Storno" }, new BuchungRepository(new UnitOfWork()).Get(b => b.Rechnung_OID == rechnung.OID).Select(b => b.Typ).OrderBy(t => t));
            }
        }

        /// <summary>
        /// The accounts of each booking type (seeded settings: bank 1020, debtors 1100, revenue
        /// 3000, losses 3805, VAT code F1), and with "Vereinnahmte Buchungen" only the payments,
        /// booked from the bank to revenue.
        /// </summary>
        [Fact]
        public void Buchungszeilen_KontenJeTyp_und_NurZahlungenWennVereinnahmt()
        {
            var uow = Datenbank.Programmstart();
            var datum = new DateTime(2019, 6, 3);
            var buchungen = new[] { "Rechnung", "Gutschrift", "Storno", "Abschreibung" }
                .Select(typ => new Buchung { Typ = typ, Text = typ.Substring(0, 1), Datum = datum, Betrag = 100.50m }).ToList();
            var datei = Application.StartupPath + "\\buchungen.txt";

            Einstellen(false);
            new BuchungRepository(uow).ExportBanana(buchungen);
            Assert.Equal(new[]
            {
                "Date\tDoc\tDocLink\tDescription\tAccountDebit\tAccountCredit\tAmount\tVatCode",
                "2019-06-03\t\t\tR\t1100\t3000\t100.50\t",
                "2019-06-03\t\t\tG\t1020\t1100\t100.50\tF1",
                "2019-06-03\t\t\tS\t3000\t1100\t100.50\t",
                "2019-06-03\t\t\tA\t3805\t1100\t100.50\t",
            }, File.ReadAllLines(datei));

            Einstellen(true);
            new BuchungRepository(uow).ExportBanana(buchungen);
            Assert.Equal("2019-06-03\t\t\tG\t1020\t3000\t100.50\tF1", File.ReadAllLines(datei).Skip(1).Single());
            Einstellen(false);
        }
    }
}
