using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Controls;
using Core.ESR;
using Core.Fields;
using Core.Forms;
using Core.Settings;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using Domain.Domains;
using Domain.Forms;
using Domain.Utilities;
using Xunit;
using ListControl = Core.Controls.ListControl;

namespace Tests.Rechnungen
{
    /// <summary>
    /// The invoice jobs as the program runs them: the invoice editor, its documents with the QR
    /// bill, the first reminder, the open-invoices list, the collective invoice and the
    /// subscription invoices. Each test makes its own contact and invoices.
    /// </summary>
    public class RechnungenTests : IDisposable
    {
        private readonly System.Globalization.CultureInfo _kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
        private readonly System.Globalization.CultureInfo _uiKultur = System.Threading.Thread.CurrentThread.CurrentUICulture;

        /// <summary>
        /// As the program's start does (dates in file names and texts); put back after each test.
        /// </summary>
        public RechnungenTests()
        {
            StyleFactory.SetCultureInfo();
        }

        public void Dispose()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = _kultur;
            System.Threading.Thread.CurrentThread.CurrentUICulture = _uiKultur;
        }

        private const string QrIban = "CH44 3199 9123 0008 8901 2";
        private const string QrId = "210000";
        private static bool _eingerichtet;

        private static UnitOfWork Einrichten()
        {
            var uow = Datenbank.Init();
            if (!_eingerichtet)
            {
                SprachFactory.Load();
                new InitialPrimeOffertenRechnungen(uow).InitSettings();
                SettingsFactory.Reload();
                InitFieldLists.Load();
                // What the user enters under Einstellungen › Einzahlungsschein.
                SettingsFactory.Set(SettingsFactory.Tops.Esr, SettingsFactory.Keys.QrIBAN, QrIban);
                SettingsFactory.Set(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Bankreferenz, QrId);
                // No logo: the sample logo the default names (Musterlogo.jpg beside the program)
                // is not in the program folder.
                SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Logo, "");
                // two articles of these tests, 110.00 and 79.00 at the normal rate (other tests change the samples)
                var artikel = new ArtikelRepository(uow);
                foreach (var (nr, preis) in new[] { (ArtikelNummern[0], 110m), (ArtikelNummern[1], 79m) })
                {
                    var a = artikel.Create();
                    a.ArtikelNr = nr;
                    a.Name = "Artikel " + nr;
                    a.Preis = preis;
                    a.Menge = 1;
                    a.Waehrung_OID = new WaehrungRepository(uow).GetFirst(w => w.Name == "CHF").OID;
                    artikel.Insert(a);
                    a.Mwst_OID = new MwstRepository(uow).GetFirst(m => m.Prozent == 8.1m).OID;
                    artikel.Save();
                }
                _eingerichtet = true;
            }
            return uow;
        }

        private static readonly string[] ArtikelNummern = { "R7-110", "R7-79" };

        private static Kontakt NeuerKontakt(string name)
        {
            var uow = new UnitOfWork();
            var kontakt = new Kontakt { Firmenname = name + " AG", Vorname = "Anna", Name = name, Anrede = "Frau", Adresse = "Seeweg 7", Plz = "6003", Ort = "Luzern", Land = "Schweiz", Email = "anna@" + name.ToLower() + ".example" };
            new KontaktRepository(uow).Insert(kontakt);
            uow.Save();
            return kontakt;
        }

        /// <summary>
        /// An invoice with the two articles of these tests (110.00 and 79.00), made as the
        /// editor makes it: Create, Insert and Save, then lines and Update.
        /// </summary>
        private static Rechnung NeueRechnung(Kontakt kontakt)
        {
            var uow = new UnitOfWork();
            var rep = new RechnungRepository(uow);
            var r = rep.Create();
            r.Kontakt_OID = kontakt.OID;
            rep.Insert(r);
            uow.Save();
            var ra = new RechnungArtikelRepository(uow);
            foreach (var nr in ArtikelNummern)
                ra.Insert(ra.CopyFromArtikel(r.OID, new ArtikelRepository(uow).GetFirst(a => a.ArtikelNr == nr), 0));
            rep.Update(r);
            uow.Save();
            return r;
        }

        /// <summary>
        /// The invoice set to the status of the code and saved, as the editor saves it.
        /// </summary>
        private static (RechnungRepository, Rechnung) MitStatus(Guid oid, int code)
        {
            var uow = new UnitOfWork();
            var rep = new RechnungRepository(uow);
            var rechnung = rep.GetByID(oid);
            rechnung.RechnungStatus = new InitialPrimeOffertenRechnungen(uow).GetRechnungStatus(code);
            rechnung.RechnungStatus_OID = rechnung.RechnungStatus.OID;
            rep.Update(rechnung);
            uow.Save();
            return (rep, rechnung);
        }

        private static Rechnung Lesen(Guid oid)
        {
            return new RechnungRepository(new UnitOfWork()).GetByID(oid);
        }

        /// <summary>
        /// 110.00 + 79.00 plus 8.1 % VAT is 204.309, rounded to 5 Rappen.
        /// </summary>
        private const decimal Betrag = 204.30m;

        [Fact]
        public void Rechnungsformular_NeueRechnungMitZweiArtikeln_WirdGespeichert()
        {
            Einrichten();
            var kontakt = NeuerKontakt("Formular");
            var uow = new UnitOfWork();
            var artikel = new ArtikelRepository(uow);

            var form = new RechnungenForm(false, Guid.Empty);
            form.Show();
            Application.DoEvents();
            var oid = Stammdaten.Dialoge.Feld<Guid>(form, "_oid");
            // The blank invoice is stored at once; the main window's list still loads meanwhile.
            Assert.Contains(new RechnungRepository(new UnitOfWork()).GetListView("all"), x => x.OID == oid && x.KundenNr == null);
            Stammdaten.Dialoge.Feld<EditControl>(form, "editControl").SetDataValueMultiComboBox("Kontakt_OID", kontakt.OID);
            var combo = Stammdaten.Dialoge.Feld<PrimeMultiColumnComboBox>(form, "primeMultiColumnComboBoxArtikel");
            foreach (var nr in ArtikelNummern)
            {
                combo.SelectedValue = artikel.GetFirst(a => a.ArtikelNr == nr).OID;
                Stammdaten.Dialoge.Klick(form, "buttonArtikelAdd_Click");
                Application.DoEvents();
            }
            Stammdaten.Dialoge.Klick(form, "buttonSaveExit_Click");

            var r = Lesen(oid);
            Assert.False(form.Visible);
            Assert.Equal(kontakt.OID, r.Kontakt_OID);
            Assert.True(r.RechnungsNr > 0);
            Assert.Equal(Betrag, r.Betrag);
            Assert.Equal(2, new RechnungArtikelRepository(new UnitOfWork()).Get(a => a.Rechnung_OID == oid, null, "").Count());
            Assert.Contains(new BuchungRepository(new UnitOfWork()).GetAll(), b => b.RechnungNr == r.RechnungsNr && b.Betrag == Betrag);
        }

        /// <summary>
        /// The main window's invoice list and buttons: the period filter, Kopieren (the copy opens
        /// in the editor and is saved), Neu left with Abbrechen (no question, no invoice left),
        /// Löschen (answered "Ja").
        /// </summary>
        [Fact]
        public void Rechnungsliste_Zeitraum_Kopieren_NeuAbbrechen_Loeschen()
        {
            Einrichten();
            var r = NeueRechnung(NeuerKontakt("Kopie"));
            var uow = new UnitOfWork();
            var alt = new RechnungRepository(uow).GetByID(NeueRechnung(NeuerKontakt("Alt")).OID);
            alt.Datum = DateTime.Today.AddDays(-40);
            uow.Save();
            var fenster = Stammdaten.Dialoge.Hauptfenster();
            var liste = Stammdaten.Dialoge.Feld<ListControl>(fenster, "lstControlRechnungen");
            var zeitraum = Stammdaten.Dialoge.Feld<ComboBox>(fenster, "cbRechnungZeitraum");
            Func<Guid, bool> gelistet = oid => { Stammdaten.Dialoge.Klick(fenster, "InitDataList"); return ((List<RechnungDTO>)liste.Data).Any(x => x.OID == oid); };
            zeitraum.SelectedValue = "30";
            Assert.False(gelistet(alt.OID));
            zeitraum.SelectedValue = "all";
            Assert.True(gelistet(alt.OID));

            Func<int> anzahl = () => new RechnungRepository(new UnitOfWork()).GetAll().Count;
            using (var dialoge = new Dialoge())
            {
                liste.SetSelectedOID(r.OID);
                Stammdaten.Dialoge.Klick(fenster, "btnRechCopy_Click");
                var kopie = Lesen(liste.GetSelectedOID().Value);
                Assert.NotEqual(r.RechnungsNr, kopie.RechnungsNr);
                Assert.Equal(r.Betrag, kopie.Betrag);

                var vorher = anzahl();
                dialoge.Abbrechen = true;
                Stammdaten.Dialoge.Klick(fenster, "btnRechNeu_Click");
                Assert.Equal(vorher, anzahl());

                liste.SetSelectedOID(kopie.OID);
                Stammdaten.Dialoge.Klick(fenster, "btnRechDel_Click");
                Assert.Null(Lesen(kopie.OID));
                Assert.Single(dialoge.Meldungen);
                Assert.True(dialoge.Fehler.Count == 0, string.Join(" | ", dialoge.Fehler));
            }
            fenster.Dispose();
        }

        /// <summary>
        /// The invoice PDF and the QR bill: both are stored as documents, the QR code drawn into
        /// the bill's PDF carries a Swiss QR-bill payload with the amount, QR-IBAN, creditor and
        /// a QR reference made of the QR-ID, the invoice number and its check digit.
        /// </summary>
        [Fact]
        public void RechnungUndQrEinzahlungsschein_ImPdf_MitBetragReferenzUndEmpfaenger()
        {
            Einrichten();
            var r = NeueRechnung(NeuerKontakt("Qr"));
            var vorher = QrBilder();
            ImFormular(r.OID, "buttonRechnungCreate_Click");

            var namen = new DocumentRepository(new UnitOfWork()).GetAll().Where(d => d.Nummer == r.RechnungsNr).Select(d => d.Name).ToList();
            var pdf = Path.Combine(Application.StartupPath, "Rechnungen", namen.Single(n => n.StartsWith("Rechnung_")));
            var esr = Path.Combine(Application.StartupPath, "ESR", namen.Single(n => n.StartsWith("ESR_")));
            Assert.True(BilderImPdf(esr) > 0);
            // Shown, the invoice holds its payment slip (merged into one file).
            Assert.Equal(BilderImPdf(esr), BilderImPdf(pdf));

            var qr = QrBilder().Except(vorher).Single();
            var zeilen = QrLesen(qr).Split(new[] { "\r\n" }, StringSplitOptions.None);
            Assert.Equal(new[] { "SPC", "0200", "1", QrIban.Replace(" ", ""), "S", SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Firma) }, zeilen.Take(6));
            Assert.Equal("204.30", zeilen[18]);
            Assert.Equal("CHF", zeilen[19]);
            Assert.Equal("Qr AG", zeilen[21]);
            Assert.Equal("QRR", zeilen[27]);
            var ohnePruefziffer = (System.Numerics.BigInteger.Parse(QrId.PadRight(26, '0')) + r.RechnungsNr).ToString("D26");
            Assert.Equal(ohnePruefziffer + Pruefziffer(ohnePruefziffer), zeilen[28]);
            Assert.Equal("EPD", zeilen[30]);
        }

        /// <summary>
        /// The reference rule: QR-ID padded to 26 digits plus the invoice number, then the
        /// recursive modulo-10 check digit; a reference with a wrong check digit is refused.
        /// </summary>
        [Theory]
        [InlineData("210000", "4003", "21 00000 00000 00000 00000 40033")]
        [InlineData("0", "4000", "00 00000 00000 00000 00000 40003")]
        public void QrReferenz_PruefzifferModulo10(string qrId, string rechnungsNr, string referenz)
        {
            var esr = new EsrFactory();
            esr.AddData(EsrFactory.BelegArt.Rechnung, "01-200027-2", Betrag, rechnungsNr, qrId);
            Assert.Equal(referenz, esr.ReferenzBig.Trim());

            var falsch = referenz.Replace(" ", "").Substring(0, 26) + ((referenz.Last() - '0' + 1) % 10);
            Assert.Throws<SwissQrCode.Reference.SwissQrCodeReferenceException>(() =>
                new SwissQrCode.Reference(SwissQrCode.Reference.ReferenceType.QRR, falsch, SwissQrCode.Reference.ReferenceTextType.QrReference));
        }

        /// <summary>
        /// A first reminder is dated today and due after the days of the "Erste Mahnung"
        /// settings; with status "Mahnung 1 verschickt" that is the invoice's due date too.
        /// </summary>
        [Fact]
        public void ErsteMahnung_HeuteDatiert_FaelligNachDenTagenDerMahnung()
        {
            Einrichten();
            var r = NeueRechnung(NeuerKontakt("Mahnung"));
            var (rep, rechnung) = MitStatus(r.OID, 500);

            ImFormular(r.OID, "toolStripMenuItemErsteMahnung_Click");
            var mahnung = Directory.GetFiles(Path.Combine(Application.StartupPath, "Mahnungen"), "*_Nr_" + r.RechnungsNr + "_" + DateTime.Today.ToString("ddMMyyyy") + ".pdf").Single();
            Assert.Contains(new DocumentRepository(new UnitOfWork()).GetAll(), d => d.Name == Path.GetFileName(mahnung));
            var tage = int.Parse(SettingsFactory.Get(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.ZahlbarBis));
            Assert.Equal(DateTime.Today.AddDays(tage), rep.GetFrist(rechnung));
            Assert.Equal(DateTime.Today.AddDays(tage).ToShortDateString(), rep.GetZahlbarBis(RechnungRepository.RechnungTyp.ErsteMahnung, rechnung));
        }

        [Fact]
        public void OffeneRechnungen_ListeMitSummen_und_Drucken()
        {
            Einrichten();
            var offen = NeueRechnung(NeuerKontakt("Offen"));
            var bezahlt = NeueRechnung(NeuerKontakt("Bezahlt"));
            MitStatus(bezahlt.OID, 200);

            var form = new OffeneRechnungenForm();
            form.Show();
            Application.DoEvents();
            var liste = (List<RechnungOffenePostenDTO>)Stammdaten.Dialoge.Feld<ListControl>(form, "listControlRechnungen").Data;
            Assert.Contains(liste, o => o.OID == offen.OID && o.OffenerBetrag == Betrag);
            Assert.DoesNotContain(liste, o => o.OID == bezahlt.OID);

            var vorher = Pdfs("Offene_Rechnungen.pdf");
            using (new Dialoge())
                Stammdaten.Dialoge.Klick(form, "buttonPrint_Click");
            form.Close();
            Assert.True(new FileInfo(Pdfs("Offene_Rechnungen.pdf").Except(vorher).Single()).Length > 0);
        }

        [Fact]
        public void Sammelrechnung_AusZweiLieferscheinen_EnthaeltBeide()
        {
            Einrichten();
            var kontakt = NeuerKontakt("Sammel");
            var eins = NeueRechnung(kontakt);
            var zwei = NeueRechnung(kontakt);

            // the tick runs only while the main window is the one open form: close what earlier tests left
            foreach (var f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            var haupt = new BaseForm();
            haupt.Show();
            var form = new SammelRechnungForm();
            form.Show(haupt);
            Application.DoEvents();
            Ankreuzen(Stammdaten.Dialoge.Feld<ListControl>(form, "listControlRechnungen"), eins.OID, zwei.OID);
            using (var dialoge = new Dialoge())
            {
                Stammdaten.Dialoge.Klick(form, "buttonCreate_Click");
                Assert.True(dialoge.Fehler.Count == 0, string.Join(" | ", dialoge.Fehler));
            }
            // The new invoice opens in its editor; the user saves it.
            Stammdaten.Dialoge.Klick(Application.OpenForms.OfType<RechnungenForm>().Single(), "buttonSaveExit_Click");
            haupt.Close();

            var uow = new UnitOfWork();
            var neu = new RechnungRepository(uow).Get(x => x.Kontakt_OID == kontakt.OID && x.OID != eins.OID && x.OID != zwei.OID, null, "").Single();
            var texte = new RechnungArtikelRepository(uow).Get(a => a.Rechnung_OID == neu.OID, null, "").Select(a => a.Text).ToList();
            Assert.Equal(4, texte.Count);
            Assert.Equal(2, texte.Count(t => t.Contains("Lieferschein-Nr. " + eins.RechnungsNr)));
            Assert.Equal(2, texte.Count(t => t.Contains("Lieferschein-Nr. " + zwei.RechnungsNr)));
            Assert.Equal(2 * Betrag, neu.Betrag);
            Assert.Equal(1200, Lesen(eins.OID).RechnungStatus.Code);
            Assert.Equal(1200, Lesen(zwei.OID).RechnungStatus.Code);
        }

        /// <summary>
        /// Behind the Professional licence (no key is made): a subscription entered as under
        /// Verwalten › Aborechnungen that is due today; the check that CheckAboRechnung runs
        /// at start and every 3 hours asks, copies the template invoice once, opens it and moves
        /// the due date on. A second check makes nothing.
        /// </summary>
        [Fact]
        public void Aborechnung_Faellig_ErzeugtIhreRechnungEinmal()
        {
            Einrichten();
            var vorlage = NeueRechnung(NeuerKontakt("Vorlage"));
            var kunde = NeuerKontakt("Abo");
            var uow = new UnitOfWork();
            var abos = new AboRechnungRepository(uow);
            var abo = abos.Create();
            abo.Kontakt_OID = kunde.OID;
            abo.Rechnung_OID = vorlage.OID;
            abo.RepeatType = "monthly";
            abos.Insert(abo);
            abos.Save();
            Assert.Equal(DateTime.Today, abo.NextDatum);

            var haupt = new BaseForm();
            haupt.Show();
            typeof(MenuFactory).GetField("_mainForm", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, haupt);
            var timer = typeof(AboRechnungRepository).GetField("_timer", BindingFlags.Static | BindingFlags.NonPublic);
            if (timer.GetValue(null) == null) timer.SetValue(null, new Timer());
            Func<int> rechnungen = () => new RechnungRepository(new UnitOfWork()).Get(x => x.Kontakt_OID == kunde.OID, null, "").Count();
            using (var dialoge = new Dialoge())
            {
                Stammdaten.Dialoge.Klick(new AboRechnungRepository(new UnitOfWork()), "AboTimer_Tick");
                Assert.Equal(1, rechnungen());
                Stammdaten.Dialoge.Klick(new AboRechnungRepository(new UnitOfWork()), "AboTimer_Tick");
                Assert.Equal(1, rechnungen());
                Assert.Single(dialoge.Meldungen);
                Assert.Equal(1, dialoge.RechnungenGespeichert);
                Assert.True(dialoge.Fehler.Count == 0, string.Join(" | ", dialoge.Fehler));
            }
            haupt.Close();
            var neu = new RechnungRepository(new UnitOfWork()).GetFirst(x => x.Kontakt_OID == kunde.OID);
            Assert.Equal(Betrag, neu.Betrag);
            Assert.Equal(DateTime.Today.AddMonths(1), new AboRechnungRepository(new UnitOfWork()).GetByID(abo.OID).NextDatum);
        }

        /// <summary>
        /// Opens the invoice in its editor, ticks "Mit Einzahlungsschein", clicks the document
        /// button; the PDF viewer's error box (no viewer under Mono) is answered, no error window
        /// may come. Then "Speichern".
        /// </summary>
        private static void ImFormular(Guid oid, string knopf)
        {
            var form = new RechnungenForm(true, oid);
            form.Show();
            Application.DoEvents();
            Stammdaten.Dialoge.Feld<CheckBox>(form, "checkBoxEsr").Checked = true;
            using (var dialoge = new Dialoge())
            {
                Stammdaten.Dialoge.Klick(form, knopf);
                Assert.True(dialoge.Fehler.Count == 0, string.Join(" | ", dialoge.Fehler));
            }
            Stammdaten.Dialoge.Klick(form, "buttonSaveExit_Click");
        }

        private static void Ankreuzen(ListControl liste, params Guid[] oids)
        {
            var grid = Stammdaten.Dialoge.Feld<Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl>(liste, "gridGroupingControl");
            var werte = Stammdaten.Dialoge.Feld<Dictionary<int, bool>>(liste, "_checkboxvalues");
            foreach (var rec in grid.TableControl.Table.Records)
                if (oids.Contains((Guid)rec.GetValue("OID"))) werte[rec.Id] = true;
        }

        private static string[] QrBilder()
        {
            return Directory.GetFiles(Path.Combine(Path.GetTempPath(), Application.ProductName), "qr.png", SearchOption.AllDirectories);
        }

        private static string[] Pdfs(string name)
        {
            return Directory.GetFiles(Path.Combine(Path.GetTempPath(), Application.ProductName), name, SearchOption.AllDirectories);
        }

        private static string QrLesen(string png)
        {
            using (var bild = new Bitmap(png))
            {
                var leser = new ZXing.BarcodeReader { Options = { PossibleFormats = new[] { ZXing.BarcodeFormat.QR_CODE }, TryHarder = true } };
                var text = leser.Decode(bild)?.Text;
                Assert.NotNull(text);
                return text;
            }
        }

        private static int BilderImPdf(string pdf)
        {
            var reader = new iTextSharp.text.pdf.PdfReader(pdf);
            int n = 0;
            for (int i = 1; i <= reader.NumberOfPages; i++)
            {
                var xobj = (iTextSharp.text.pdf.PdfDictionary)iTextSharp.text.pdf.PdfReader.GetPdfObject(reader.GetPageN(i).GetAsDict(iTextSharp.text.pdf.PdfName.Resources).Get(iTextSharp.text.pdf.PdfName.Xobject));
                if (xobj == null) continue;
                foreach (iTextSharp.text.pdf.PdfName key in xobj.Keys)
                {
                    var obj = (iTextSharp.text.pdf.PdfDictionary)iTextSharp.text.pdf.PdfReader.GetPdfObject(xobj.Get(key));
                    if (iTextSharp.text.pdf.PdfName.Image.Equals(obj.Get(iTextSharp.text.pdf.PdfName.Subtype))) n++;
                }
            }
            reader.Close();
            return n;
        }

        private static int Pruefziffer(string ziffern)
        {
            var tabelle = new[] { 0, 9, 4, 6, 8, 2, 7, 1, 3, 5 };
            int uebertrag = 0;
            foreach (var z in ziffern) uebertrag = tabelle[(uebertrag + z - '0') % 10];
            return (10 - uebertrag) % 10;
        }
    }
}
