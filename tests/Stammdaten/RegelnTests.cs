using System;
using System.Linq;
using System.Windows.Forms;
using Core.Controls;
using Core.Fields;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using Domain.Domains;
using Xunit;

namespace Tests.Stammdaten
{
    /// <summary>
    /// The rules the contact and article jobs rest on: EditControl's field rules, the CSV class
    /// maps of import and export, and the sums of the revenue statistics.
    /// </summary>
    public class RegelnTests
    {
        private static EditControl Maske(Form form, FieldFactory.FieldList liste, object datensatz)
        {
            var maske = new EditControl { Dock = DockStyle.Fill };
            form.Controls.Add(maske);
            form.Show();
            maske.LoadFields(FieldFactory.GetFieldList(liste));
            maske.Data = datensatz;
            return maske;
        }

        [Fact]
        public void EditControl_Pflichtfelder_Auswahl_und_Laenge()
        {
            var uow = Datenbank.Programmstart();
            using (var form = new Form())
            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                var kontakt = Maske(form, FieldFactory.FieldList.Admin_Kontakt, new Kontakt());
                Dialoge.Eingabe(kontakt, "textboxName").Text = new string('x', 151);
                Dialoge.Eingabe(kontakt, "textboxAdresse").Text = "Weg 1";
                // EditForm writes the inputs into the record whenever an input is left.
                kontakt.ReloadData();
                Assert.False(kontakt.ValidateFields());
                Assert.Equal(System.Drawing.Color.Red, Dialoge.Eingabe(kontakt, "labelPlz").ForeColor);
                Assert.Equal(System.Drawing.Color.Black, Dialoge.Eingabe(kontakt, "labelAdresse").ForeColor);

                Dialoge.Eingabe(kontakt, "textboxName").Text = "Meier";
                Dialoge.Eingabe(kontakt, "textboxPlz").Text = "3000";
                Dialoge.Eingabe(kontakt, "textboxOrt").Text = "Bern";
                kontakt.ReloadData();
                Assert.True(kontakt.ValidateFields());

                // A combo box counts as filled only with an item chosen: here the units have no entries.
                FieldFactory.UpdateFieldListData(FieldFactory.FieldList.Admin_Artikel, "Einheit_OID", new System.Collections.Generic.List<EinheitDTO>());
                FieldFactory.UpdateFieldListData(FieldFactory.FieldList.Admin_Artikel, "Mwst_OID", new MwstRepository(uow).GetComboView());
                FieldFactory.UpdateFieldListData(FieldFactory.FieldList.Admin_Artikel, "Waehrung_OID", new WaehrungRepository(uow).GetComboView());
                var artikel = Maske(new Form(), FieldFactory.FieldList.Admin_Artikel, new Artikel { ArtikelNr = "A1", Name = "Teil", Menge = 1 });
                foreach (var name in new[] { "comboboxMwst_OID", "comboboxWaehrung_OID" })
                    ((ComboBox)Dialoge.Eingabe(artikel, name)).SelectedIndex = 0;
                Assert.False(artikel.ValidateFields());

                Assert.Equal(new[]
                {
                    "Das Feld 'Name' enthält zu viele Zeichen (151 von 150). Das Feld 'PLZ' ist nicht ausgefüllt. Das Feld 'Ort' ist nicht ausgefüllt.",
                    "Das Feld 'Einheit' ist nicht ausgefüllt.",
                }, meldungen.Texte);
            }
        }

        [Fact]
        public void EditControl_schreibt_Zahlen_Datum_Haken_und_Auswahl_umgewandelt_in_den_Datensatz()
        {
            var uow = Datenbank.Programmstart();
            using (var form = new Form())
            {
                var maske = Maske(form, FieldFactory.FieldList.Admin_Kontakt, new Kontakt { KundenNr = 12 });
                Assert.Equal(12L, ((PrimeIntegerTextBox)Dialoge.Eingabe(maske, "integertextboxKundenNr")).Value);
                ((PrimeIntegerTextBox)Dialoge.Eingabe(maske, "integertextboxKundenNr")).Value = 4711;
                ((PrimeDecimalTextBox)Dialoge.Eingabe(maske, "decimaltextboxRabatt")).Value = 7.25;
                ((CheckBox)Dialoge.Eingabe(maske, "checkboxLieferant")).Checked = true;
                var anrede = (ComboBox)Dialoge.Eingabe(maske, "comboboxAnrede");
                anrede.SelectedIndex = anrede.FindStringExact("Frau");
                Kontakt kontakt = maske.Data;
                Assert.Equal(new object[] { 4711L, 7.25m, true, "Frau" }, new object[] { kontakt.KundenNr, kontakt.Rabatt, kontakt.Lieferant, kontakt.Anrede });

                FieldFactory.UpdateFieldListData(FieldFactory.FieldList.Admin_Artikel, "Einheit_OID", new EinheitRepository(uow).GetComboView());
                var artikelMaske = Maske(new Form(), FieldFactory.FieldList.Admin_Artikel, new Artikel());
                var einheit = (ComboBox)Dialoge.Eingabe(artikelMaske, "comboboxEinheit_OID");
                einheit.SelectedIndex = einheit.FindStringExact("kg");
                Artikel artikel = artikelMaske.Data;
                Assert.Equal(new EinheitRepository(uow).GetFirst(e => e.Name == "kg").OID, artikel.Einheit_OID);

                var dokument = Maske(new Form(), FieldFactory.FieldList.Dokument, new Document());
                ((PrimeDateTimePicker)Dialoge.Eingabe(dokument, "datetimepickerDatum")).Value = new DateTime(2003, 4, 5);
                Document d = dokument.Data;
                Assert.Equal(new DateTime(2003, 4, 5), d.Datum.Date);
            }
        }

        [Fact]
        public void CsvMaps_lesen_deutsche_Titel_mit_Vorgaben_und_nachsichtigen_Zahlen()
        {
            Datenbank.Programmstart();
            var csv = new CsvFactory(";");
            csv.InitRead(null, null,
                "KundenNr;Firma;FirmaZusatz;Anrede;Vorname;Name;Abteilung;Co;Adresse;Postfach;Plz;Ort;Land;Email;Telefon;Fax;Mobile;Webseite;Kundenrabatt;Notiz\r\n" +
                "K-1'234;Alpha AG;;;;Meier;;;Weg 1;;3000;Bern;;;;;;;12,5%;\r\n;;;;;\r\n");
            var kontakt = Assert.Single(csv.ReadAll<KontaktExportDTO>());
            Assert.Equal(new object[] { 1234L, "Alpha AG", 12.5m }, new object[] { kontakt.KundenNr, kontakt.Firmenname, kontakt.Rabatt });

            csv = new CsvFactory(";");
            csv.InitRead(null, null,
                "ArtikelNr;Artikel;Beschreibung;Menge;Einheit;Preis;Währung;Mwst;Kategorie;Lagerbestand;MinimumLagerbestand;EinkaufsPreis;Lieferant;LieferantArtikelNr\r\n" +
                "A1;Schraube;;;Stk.;1'234,50;;;;abc;;;;\r\n");
            var artikel = Assert.Single(csv.ReadAll<ArtikelExportDTO>());
            Assert.Equal(new object[] { 1m, 1234.50m, "CHF", MwstFactory.GetMwstNormal(), 0m },
                new object[] { artikel.Menge, artikel.Preis, artikel.Waehrung, artikel.Mwst, artikel.Lagerbestand });

            csv = new CsvFactory(";");
            csv.InitRead(null, null, "KundenNr;Firma;Name;Adresse;Plz\r\n1;A;B;C;3000\r\n");
            var fehler = Assert.Throws<MsgException>(() => csv.ReadAll<KontaktExportDTO>());
            Assert.StartsWith("Die Spalte mit dem Titel 'FirmaZusatz' fehlt in Ihrem CSV-File.", fehler.Message);
        }

        [Fact]
        public void Statistik_summiert_bezahlte_und_Teilzahlungen_ohne_Stornos_nach_Zeitraum_und_Kunde()
        {
            var uow = Datenbank.Programmstart();
            var x = Statistik.Kontakt(uow, "K9 Stat X AG", "Xaver");
            var y = Statistik.Kontakt(uow, "K9 Stat Y AG", "Yvonne");
            Statistik.Rechnung(uow, 200, new DateTime(2001, 2, 10, 9, 0, 0), 100.00m, 0, x);
            Statistik.Rechnung(uow, 400, new DateTime(2001, 3, 10, 9, 0, 0), 300.00m, 120.00m, y);
            Statistik.Rechnung(uow, 300, new DateTime(2001, 3, 15, 9, 0, 0), 999.00m, 0, y);
            Statistik.Rechnung(uow, 200, new DateTime(2001, 5, 2, 9, 0, 0), 50.00m, 0, x);
            var chf = new WaehrungRepository(uow).GetComboView().First(w => w.Name == "CHF").OID;
            var status = new[] { 200, 1000, 400, 1100, 300 };
            var repository = new RechnungRepository(uow);

            var quartale = repository.GetStatistikGesamt(new DateTime(2001, 1, 1), new DateTime(2001, 12, 31), "pro Quartal", chf, status, "Rechnungsdatum");
            Assert.Equal(new[] { "Q1 2001: 220.00", "Q2 2001: 50.00" }, quartale.Select(d => d.Name + ": " + d.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));

            var monate = repository.GetStatistikGesamt(new DateTime(2001, 3, 1), new DateTime(2001, 5, 2), "pro Monat", chf, status, "Rechnungsdatum");
            Assert.Equal(new[] { "03.2001", "05.2001" }, monate.Select(d => d.Name));

            var kunden = repository.GetStatistikKunde(new DateTime(2001, 1, 1), new DateTime(2001, 12, 31), "pro Kunde", chf, status, "Rechnungsdatum");
            Assert.Equal(new[] { "K9 Stat X AG; Xaver Muster: 150.00", "K9 Stat Y AG; Yvonne Muster: 120.00" },
                kunden.Select(d => d.Name + ": " + d.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)).OrderBy(s => s));
        }
    }

    /// <summary>
    /// Invoices with a status code, date and amounts, stored as the initial data stores its sample
    /// invoice, for the statistics tests.
    /// </summary>
    public static class Statistik
    {
        private static long _nummer = 98000;

        public static Guid Kontakt(IUnitOfWork uow, string firma, string vorname)
        {
            var kontakt = new Kontakt { Firmenname = firma, Vorname = vorname, Name = "Muster", Adresse = "Weg 1", Plz = "3000", Ort = "Bern" };
            var repository = new KontaktRepository(uow);
            repository.Insert(kontakt);
            repository.Save();
            return kontakt.OID;
        }

        public static void Rechnung(IUnitOfWork uow, int code, DateTime datum, decimal betrag, decimal erhalten = 0, Guid? kontakt = null)
        {
            var rechnung = new Rechnung
            {
                RechnungsNr = ++_nummer,
                Datum = datum,
                Valuta = datum,
                Frist = datum.AddDays(30),
                ZahlungsTage = 30,
                Sprache = "DE",
                Waehrung = "CHF",
                Betrag = betrag,
                ErhalteneZahlungen = erhalten,
                Kontakt_OID = kontakt ?? uow.Repository<Kontakt>().GetFirst(k => k.KundenNr == 5000).OID,
                RechnungStatus_OID = new RechnungStatusRepository(uow).GetFirst(s => s.Code == code).OID,
            };
            uow.Repository<Rechnung>().Insert(rechnung);
            uow.Save();
        }
    }
}
