using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Core.Controls;
using Core.Document;
using DataAccess.DAL;
using DataAccess.Models;
using Domain.Domains;
using Domain.Forms;
using Tests.Stammdaten;
using Xunit;

namespace Tests.Treuhaender
{
    /// <summary>
    /// Treuhänderdokumente exportieren (TreuhanderExportForm): the zip holds the list of the
    /// invoices paid in the chosen days and the latest stored document of each, payment slips
    /// (ESR) left out.
    /// </summary>
    public class TreuhaenderTests
    {
        [Fact]
        public void Export_Zeitraum_ZipMitRechnungslisteUndPdf()
        {
            var uow = Datenbank.Programmstart();
            var bezahlt = new DateTime(2019, 5, 10, 9, 30, 0);
            long nummer;
            using (var u = new UnitOfWork())
            {
                var repo = new RechnungRepository(u);
                var rechnung = repo.Create();
                rechnung.Kontakt = new Kontakt { KundenNr = 83001, Firmenname = "Treuhand Kunde AG" };
                rechnung.Valuta = bezahlt;
                repo.Insert(rechnung);
                u.Save();
                nummer = rechnung.RechnungsNr;
            }
            var dokumente = new DocumentFactory(uow);
            foreach (var typ in new[] { "Rechnungen", "ESR" })
            {
                Directory.CreateDirectory(Application.StartupPath + "\\" + typ);
                File.WriteAllText(Application.StartupPath + "\\" + typ + "\\" + typ + "_" + nummer + "_d10.pdf", "%PDF-1.4 " + typ);
                dokumente.Add(typ == "ESR" ? "ESR" : "Rechnung", nummer, "", "", Application.StartupPath + "\\" + typ + "\\" + typ + "_" + nummer + "_d10.pdf");
            }
            uow.Save();

            var zip = Path.Combine(Path.GetTempPath(), "d10-Treuhaender-" + Guid.NewGuid().ToString("N") + ".zip");
            using (var form = new TreuhanderExportForm())
            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                form.Show();
                Dialoge.Feld<PrimeDateTimePicker>(form, "primeDateTimePickerStart").Value = bezahlt.Date;
                Dialoge.Feld<PrimeDateTimePicker>(form, "primeDateTimePickerEnd").Value = bezahlt.Date;
                Dialoge.DateiWaehlen(zip);
                Dialoge.Knopf(form, "buttonExport");
                Assert.Empty(meldungen.Texte);
            }

            using (var archiv = ZipFile.OpenRead(zip))
            {
                Assert.Equal(new[] { "Rechnungen_" + nummer + "_d10.pdf", "Rechnungsliste.csv" }, archiv.Entries.Select(e => e.Name).OrderBy(n => n));
                using (var liste = new StreamReader(archiv.GetEntry("Rechnungsliste.csv").Open()))
                    Assert.Contains("\n" + nummer + ";", liste.ReadToEnd());
            }
            File.Delete(zip);
        }
    }
}
