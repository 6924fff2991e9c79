using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Core.Controls;
using ListControl = Core.Controls.ListControl;
using Core.Fields;
using Core.Forms;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.Models;
using Domain.Domains;
using Domain.Forms;
using Domain.Utilities;
using OfficeOpenXml;
using Xunit;

namespace Tests.Stammdaten
{
    /// <summary>
    /// The jobs of contacts, articles and lookup tables as their buttons and menu entries start
    /// them: MenuFactory's handlers open ListEditForm and EditForm, the Datei menu's lists, import
    /// and export, and the statistics dialog.
    /// </summary>
    public class StammdatenTests
    {
        private static IUnitOfWork Start()
        {
            var uow = Datenbank.Programmstart();
            MenuFactory.SetMenuStyles(uow, new BaseForm(), new MenuStrip());
            return uow;
        }

        private static void Setze(Form form, string name, string text)
        {
            Dialoge.Eingabe(form, name).Text = text;
        }

        [Fact]
        public void Kontakte_Neu_Pflichtfelder_Aendern_Kopieren_Loeschen()
        {
            var uow = Start();
            int vorher = 0, nachNeu = 0, nachKopie = 0, nachLoeschen = 0;
            Guid neu = Guid.Empty, kopie = Guid.Empty;
            using (var meldungen = new Meldungen(DialogResult.Yes))
            {
                Dialoge.Bei<ListEditForm>(liste =>
                {
                    var grid = Dialoge.Feld<ListControl>(liste, "listControl");
                    vorher = grid.CountOfRows();
                    Dialoge.Bei<EditForm>(f =>
                    {
                        Dialoge.Knopf(f, "buttonSaveExit");
                        Setze(f, "textboxName", "K9Kontakt");
                        Setze(f, "textboxAdresse", "Gasse 1");
                        Setze(f, "textboxPlz", "3600");
                        Setze(f, "textboxOrt", "Thun");
                        Dialoge.Knopf(f, "buttonSaveExit");
                    });
                    Dialoge.Knopf(liste, "buttonAdd");
                    nachNeu = grid.CountOfRows();
                    neu = grid.GetSelectedOID() ?? Guid.Empty;

                    Dialoge.Bei<EditForm>(f =>
                    {
                        Setze(f, "textboxOrt", "Spiez");
                        Dialoge.Knopf(f, "buttonSaveExit");
                    });
                    Dialoge.Knopf(liste, "buttonEdit");

                    Dialoge.Bei<EditForm>(f => Dialoge.Knopf(f, "buttonCancel"));
                    Dialoge.Knopf(liste, "buttonCopy");
                    nachKopie = grid.CountOfRows();
                    kopie = grid.GetSelectedOID() ?? Guid.Empty;

                    Dialoge.Knopf(liste, "buttonDel");
                    nachLoeschen = grid.CountOfRows();
                    Dialoge.Knopf(liste, "buttonClose");
                });
                MenuFactory.KontakteClick(null, null);

                Assert.Equal(new[] { "Das Feld 'Adresse' ist nicht ausgefüllt. Das Feld 'PLZ' ist nicht ausgefüllt. Das Feld 'Ort' ist nicht ausgefüllt.", "Wollen Sie wirklich löschen?" },
                    meldungen.Texte);
            }
            Assert.Equal(new[] { vorher + 1, vorher + 2, vorher + 1 }, new[] { nachNeu, nachKopie, nachLoeschen });
            var kontakte = new KontaktRepository(new UnitOfWork()).GetAllReadOnly().Where(k => k.Name == "K9Kontakt").ToList();
            var kontakt = Assert.Single(kontakte);
            Assert.Equal(neu, kontakt.OID);
            Assert.Equal("Spiez", kontakt.Ort);
            Assert.True(kontakt.KundenNr > 0);
            Assert.NotEqual(neu, kopie);
        }

        [Fact]
        public void Kontakt_aus_CSV_fuellen_und_mit_dem_Fenster_schliessen_verwerfen()
        {
            Start();
            var datei = Path.Combine(Path.GetTempPath(), "k9-kontakt.csv");
            File.WriteAllText(datei, "Name;Ort\nBACH;Thun\n");
            int vorher = new KontaktRepository(new UnitOfWork()).GetAllReadOnly().Count();
            string[] werte = null;
            using (var meldungen = new Meldungen(DialogResult.No))
            {
                Dialoge.Bei<ListEditForm>(liste =>
                {
                    Dialoge.Bei<EditForm>(f =>
                    {
                        // F5 opens the drop window; the file is dropped on it
                        Dialoge.Bei<FileDragAndDropForm>(d => d.GetType().GetMethod("labelFile_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(d,
                            new object[] { null, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { datei }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) }));
                        f.GetType().GetMethod("EditForm_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, new KeyEventArgs(Keys.F5) });
                        werte = new[] { Dialoge.Eingabe(f, "textboxName").Text, Dialoge.Eingabe(f, "textboxOrt").Text };
                        f.Close();
                    });
                    Dialoge.Knopf(liste, "buttonAdd");
                    Dialoge.Knopf(liste, "buttonClose");
                });
                MenuFactory.KontakteClick(null, null);
                Assert.Equal(new[] { "Möchten Sie die Daten speichern?" }, meldungen.Texte);
            }
            Assert.Equal(new[] { "BACH", "Thun" }, werte);
            Assert.Equal(vorher, new KontaktRepository(new UnitOfWork()).GetAllReadOnly().Count());
        }

        [Fact]
        public void Artikel_Neu_mit_Einheit_MWST_und_Preis()
        {
            var uow = Start();
            using (var meldungen = new Meldungen(DialogResult.Yes))
            {
                Dialoge.Bei<ListEditForm>(liste =>
                {
                    Dialoge.Bei<EditForm>(f =>
                    {
                        Setze(f, "textboxName", "K9Artikel");
                        var einheit = (ComboBox)Dialoge.Eingabe(f, "comboboxEinheit_OID");
                        einheit.SelectedIndex = einheit.FindStringExact("kg");
                        var mwst = (ComboBox)Dialoge.Eingabe(f, "comboboxMwst_OID");
                        mwst.SelectedIndex = mwst.FindStringExact("2.6%");
                        ((PrimeDecimalTextBox)Dialoge.Eingabe(f, "decimaltextboxPreis")).Value = 12.5;
                        ((PrimeDecimalTextBox)Dialoge.Eingabe(f, "decimaltextboxMenge")).Value = 1;
                        Dialoge.Knopf(f, "buttonSaveExit");
                    });
                    Dialoge.Knopf(liste, "buttonAdd");
                    Dialoge.Knopf(liste, "buttonClose");
                });
                MenuFactory.ArtikelClick(null, null);
                Assert.Empty(meldungen.Texte);
            }
            var artikel = new ArtikelRepository(new UnitOfWork()).Get(a => a.Name == "K9Artikel", null, "Einheit,Mwst").Single();
            Assert.Equal("kg", artikel.Einheit.Name);
            Assert.Equal(2.6m, artikel.Mwst.Prozent);
            Assert.Equal(12.5m, artikel.Preis);
        }

        [Fact]
        public void Verwaltungstabellen_zeigen_ihre_Zeilen_und_nur_Einheiten_lassen_sich_loeschen()
        {
            Start();
            var handler = new Dictionary<string, EventHandler>
            {
                { "Einheiten", MenuFactory.EinheitClick }, { "Offertenstatus", MenuFactory.OffertenStatusClick },
                { "Lieferstatus", MenuFactory.LieferStatusClick }, { "Rechnungsstatus", MenuFactory.RechnungStatusClick },
                { "Zahlungsarten", MenuFactory.ZahlungsArtClick }, { "Lieferarten", MenuFactory.LieferArtClick },
                { "Währungen", MenuFactory.WaehrungClick }, { "MWST", MenuFactory.MwstClick },
            };
            var gesehen = new List<string>();
            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                foreach (var h in handler)
                {
                    Dialoge.Bei<ListEditForm>(liste =>
                    {
                        var zeilen = Dialoge.Feld<ListControl>(liste, "listControl").CountOfRows();
                        gesehen.Add(h.Key + (zeilen > 0 ? " Zeilen" : " leer") + (Dialoge.Feld<Button>(liste, "buttonDel").Enabled ? " löschbar" : ""));
                        Dialoge.Knopf(liste, "buttonClose");
                    });
                    h.Value(null, null);
                }
                Assert.Empty(meldungen.Texte);
            }
            Assert.Equal(new[] { "Einheiten Zeilen löschbar", "Offertenstatus Zeilen", "Lieferstatus Zeilen", "Rechnungsstatus Zeilen",
                "Zahlungsarten Zeilen", "Lieferarten Zeilen", "Währungen Zeilen", "MWST Zeilen" }, gesehen);
        }

        [Fact]
        public void Listen_als_PDF_enthalten_ihre_Zeilen()
        {
            var uow = Start();
            var kontakt = new KontaktRepository(uow);
            kontakt.Insert(new Kontakt { Firmenname = "K9Lieferant AG", Name = "Huber", Adresse = "Weg 2", Plz = "6000", Ort = "Luzern", Lieferant = true });
            kontakt.Save();
            var artikel = new ArtikelRepository(uow);
            artikel.Insert(new Artikel { Name = "K9Mutter", Preis = 0.4m, Menge = 1, Lagerbestand = 2, MinimumLagerbestand = 5, Lieferant = "K9Lieferant AG" });
            artikel.Save();
            var seit = DateTime.Now;
            // The program runs in its own culture (Program.Main); the list's file name holds the date.
            var kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
            StyleFactory.SetCultureInfo();
            try
            {
                using (var meldungen = new Meldungen(DialogResult.OK))
                {
                    MenuFactory.KundenListeClick(null, null);
                    MenuFactory.LiferantenListeClick(null, null);
                    MenuFactory.ArtikelListeClick(null, null);
                    MenuFactory.BestellListeClick(null, null);
                    Assert.DoesNotContain(meldungen.Texte, t => t.StartsWith("Fehler"));
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
                System.Threading.Thread.CurrentThread.CurrentUICulture = kultur;
            }
            var programm = Application.StartupPath;
            var temp = Path.Combine(Path.GetTempPath(), Application.ProductName);
            Assert.Contains("K9Lieferant AG", PdfText(Dialoge.NeusteDatei(Path.Combine(programm, "Adressen"), "Kunden_*.pdf", seit)));
            Assert.Contains("K9Lieferant AG", PdfText(Dialoge.NeusteDatei(Path.Combine(programm, "Adressen"), "Lieferanten_*.pdf", seit)));
            Assert.Contains("K9Mutter", PdfText(Dialoge.NeusteDatei(Path.Combine(programm, "Artikel"), "Artikel_*.pdf", seit)));
            Assert.Contains("K9Mutter", PdfText(Dialoge.NeusteDatei(temp, "Bestellliste.pdf", seit)));
        }

        private static string PdfText(string datei)
        {
            Assert.NotNull(datei);
            var reader = new iTextSharp.text.pdf.PdfReader(datei);
            var text = new StringBuilder();
            for (int seite = 1; seite <= reader.NumberOfPages; seite++)
                text.Append(Encoding.GetEncoding(1252).GetString(reader.GetPageContent(seite)));
            reader.Close();
            return text.ToString();
        }

        [Fact]
        public void Kontakte_aus_der_Vorlage_importieren_und_gleich_wieder_exportieren()
        {
            Start();
            var ordner = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "k9-csv-" + Guid.NewGuid().ToString("N"))).FullName;
            var vorlage = Path.Combine(ordner, "Vorlage.csv");
            var export = Path.Combine(ordner, "Export.csv");
            var zeilen = new[]
            {
                "97001;K9 Gamma AG;Einkauf;Herr;Peter;Müller;Technik;;Hauptstrasse 5;Postfach 12;8400;Winterthur;Schweiz;peter@gamma.example;052 123 45 67;052 123 45 68;079 111 22 33;www.gamma.example;2.5000;Guter Kunde",
                "97002;;;Frau;Erika;Zürcher;;Hans Zürcher;Dorfweg 3;;3000;Bern;Schweiz;erika@bern.example;031 987 65 43;;;;0.0000;",
                "97003;K9 Delta GmbH;;;;;;;Industriestrasse 77;;4051;Basel;Schweiz;info@delta.example;061 555 66 77;;;www.delta.example;10.0000;Lieferant für Schrauben",
            };
            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                Dialoge.Bei<ImportForm>(f =>
                {
                    Dialoge.DateiWaehlen(vorlage);
                    Dialoge.Knopf(f, "buttonVorlageOpen");
                    File.AppendAllLines(vorlage, zeilen);
                    Dialoge.DateiWaehlen(vorlage);
                    Dialoge.Knopf(f, "buttonImport");
                    Dialoge.Knopf(f, "buttonClose");
                });
                MenuFactory.ImportKontakteClick(null, null);
                Assert.Contains("Der Import wurde erfolgreich durchgeführt.", meldungen.Texte);

                Dialoge.Bei<ExportForm>(f =>
                {
                    Dialoge.DateiWaehlen(export);
                    Dialoge.Knopf(f, "buttonExport");
                    Dialoge.Knopf(f, "buttonClose");
                });
                MenuFactory.ExportKontakteClick(null, null);
                Assert.DoesNotContain(meldungen.Texte, t => t.StartsWith("Fehler"));
            }
            var kopf = File.ReadLines(vorlage).First();
            Assert.Equal("KundenNr;Firma;FirmaZusatz;Anrede;Vorname;Name;Abteilung;Co;Adresse;Postfach;Plz;Ort;Land;Email;Telefon;Fax;Mobile;Webseite;Kundenrabatt;Notiz", kopf.TrimStart('\uFEFF'));
            var exportiert = File.ReadAllLines(export);
            Assert.Equal(kopf, exportiert[0]);
            Assert.Equal(zeilen.OrderBy(z => z), exportiert.Where(z => z.StartsWith("9700")).OrderBy(z => z));
        }

        [Fact]
        public void Statistik_zweier_Rechnungen_zeigt_ihre_Summe_im_xlsx()
        {
            var uow = Start();
            Statistik.Rechnung(uow, 200, new DateTime(2002, 6, 3, 10, 0, 0), 150.00m);
            Statistik.Rechnung(uow, 200, new DateTime(2002, 6, 17, 10, 0, 0), 250.50m);
            var seit = DateTime.Now;
            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                Dialoge.Bei<StatistikForm>(f =>
                {
                    var art = Dialoge.Feld<ComboBox>(f, "comboBoxStatistikArt");
                    art.SelectedIndex = art.FindStringExact("Umsatz Gesamt");
                    Dialoge.Feld<ComboBox>(f, "comboBoxSkalierung").SelectedIndex = 0;
                    Dialoge.Feld<ComboBox>(f, "comboBoxDateType").SelectedIndex = 0;
                    var waehrung = Dialoge.Feld<ComboBox>(f, "comboBoxWaehrung");
                    waehrung.SelectedIndex = waehrung.FindStringExact("CHF");
                    Dialoge.Feld<PrimeDateTimePicker>(f, "primeDateTimePickerStart").Value = new DateTime(2002, 6, 1);
                    Dialoge.Feld<PrimeDateTimePicker>(f, "primeDateTimePickerEnd").Value = new DateTime(2002, 6, 30);
                    Dialoge.Feld<CheckBox>(f, "checkBoxBezahlt").Checked = true;
                    Dialoge.Knopf(f, "buttonExport");
                });
                MenuFactory.StatistikClick(null, null);
                Assert.DoesNotContain(meldungen.Texte, t => t.StartsWith("Fehler"));
            }
            var datei = Dialoge.NeusteDatei(Path.Combine(Path.GetTempPath(), Application.ProductName), "Statistik.xlsx", seit);
            Assert.NotNull(datei);
            using (var xlsx = new ExcelPackage(new FileInfo(datei)))
            {
                var blatt = xlsx.Workbook.Worksheets["Statistik"];
                Assert.Equal(new object[] { "Monat", "Umsatz in CHF" }, new[] { blatt.Cells[4, 1].Value, blatt.Cells[4, 2].Value });
                Assert.Equal("06.2002", blatt.Cells[5, 1].Value);
                Assert.Equal(400.50, Convert.ToDouble(blatt.Cells[5, 2].Value), 2);
                Assert.Null(blatt.Cells[6, 1].Value);
            }
        }
    }
}
