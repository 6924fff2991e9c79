using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Controls;
using Core.Document;
using Core.Forms;
using DataAccess.DAL;
using DataAccess.Models;
using Domain.Domains;
using Domain.Forms;
using PrimeOffertenRechnungen;
using Tests.Stammdaten;
using Xunit;
using ListControl = Core.Controls.ListControl;

namespace Tests.Offerten
{
    /// <summary>
    /// The quote jobs as the main window and OffertenForm start them: the list with its period,
    /// Neu (with the required recipient), Kopieren / Neue Version / Löschen, the quote PDF mailed
    /// to the stand-in mail program, the invoice made from a quote; and the rules of the totals
    /// and of the version.
    /// </summary>
    public class OffertenTests
    {
        // Two articles of the test with different VAT rates; prices are net (PreisTyp exkl.)
        private static Artikel _arbeit, _brot;
        private static Kontakt _kunde;

        private static IUnitOfWork Start()
        {
            // as Program.Main does (dates and numbers of the documents)
            Core.Controls.StyleFactory.SetCultureInfo();
            var uow = Datenbank.Programmstart();
            if (_kunde != null) return uow;
            // the logo the settings name beside the exe; the test host's folder has none
            Core.Settings.SettingsFactory.Set(Core.Settings.SettingsFactory.Tops.Allgemein, Core.Settings.SettingsFactory.Keys.Logo,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Musterlogo.jpg"));
            var kontakte = new KontaktRepository(uow);
            _kunde = kontakte.Create();
            _kunde.Firmenname = "Q6 Bäckerei Sonne AG";
            _kunde.Vorname = "Anna";
            _kunde.Name = "Keller";
            _kunde.Adresse = "Hauptgasse 3";
            _kunde.Plz = "3000";
            _kunde.Ort = "Bern";
            _kunde.Email = "anna.keller@example.ch";
            kontakte.Insert(_kunde);
            kontakte.Save();
            _arbeit = Artikel(uow, "Q6 Arbeit", 110m, 8.1m);
            _brot = Artikel(uow, "Q6 Brot", 79m, 2.6m);
            return uow;
        }

        private static Artikel Artikel(IUnitOfWork uow, string name, decimal preis, decimal mwst)
        {
            var rep = new ArtikelRepository(uow);
            var a = rep.Create();
            a.Name = name;
            a.Preis = preis;
            a.Menge = 1;
            a.Waehrung_OID = new WaehrungRepository(uow).GetFirst(w => w.Name == "CHF").OID;
            rep.Insert(a);
            // Insert takes the default rate; the rate is chosen afterwards, as in the editor
            a.Mwst_OID = new MwstRepository(uow).GetFirst(m => m.Prozent == mwst).OID;
            rep.Save();
            return a;
        }

        /// <summary>
        /// A stored quote for the test customer with the two articles (quantities as given), saved
        /// as OffertenForm saves it (Update, then the unit of work).
        /// </summary>
        private static Offerte Offerte(IUnitOfWork uow, decimal mengeArbeit, decimal mengeBrot, decimal rabatt = 0, decimal skonto = 0)
        {
            var rep = new OfferteRepository(uow);
            var o = rep.Create();
            rep.Insert(o);
            rep.Save();
            o.Kontakt_OID = _kunde.OID;
            o.Rabatt = rabatt;
            o.Skonto = skonto;
            var zeilen = new OffertArtikelRepository(uow);
            foreach (var (artikel, menge) in new[] { (_arbeit, mengeArbeit), (_brot, mengeBrot) })
            {
                var zeile = zeilen.CopyFromArtikel(o.OID, new ArtikelRepository(uow).GetByID(artikel.OID), 0);
                zeile.Menge = menge;
                zeilen.Insert(zeile);
            }
            rep.Update(o);
            uow.Save();
            return o;
        }

        [Fact]
        public void Liste_zeigt_die_Offerten_des_gewaehlten_Zeitraums()
        {
            var uow = Start();
            var neu = Offerte(uow, 1, 1);
            var alt = Offerte(uow, 1, 1);
            alt.Datum = DateTime.Now.AddDays(-45);
            // a new quote is stored before its recipient is chosen (OffertenForm's Load)
            var rep = new OfferteRepository(uow);
            var entwurf = rep.Create();
            rep.Insert(entwurf);
            uow.Save();

            try
            {
                using (var fenster = Dialoge.Hauptfenster())
                {
                    var liste = Dialoge.Feld<ListControl>(fenster, "lstControlOffers");
                    var zeitraum = Dialoge.Feld<ComboBox>(fenster, "cbOffertenZeitraum");
                    zeitraum.SelectedValue = "30";
                    var oids = ((IEnumerable<global::DataAccess.DTO.OfferteDTO>)liste.Data).Select(d => d.OID).ToList();
                    Assert.Contains(neu.OID, oids);
                    Assert.Contains(entwurf.OID, oids);
                    Assert.DoesNotContain(alt.OID, oids);

                    zeitraum.SelectedValue = "60";
                    oids = ((IEnumerable<global::DataAccess.DTO.OfferteDTO>)liste.Data).Select(d => d.OID).ToList();
                    Assert.Contains(alt.OID, oids);
                }
            }
            finally
            {
                // as the editor's Abbrechen does
                rep.Delete(entwurf);
                uow.Save();
            }
        }

        [Fact]
        public void Neu_mit_zwei_Artikeln_verlangt_den_Empfaenger_und_speichert_den_Betrag()
        {
            var uow = Start();
            var form = new OffertenForm(false, Guid.Empty);
            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                form.Show();
                Application.DoEvents();
                var artikel = Dialoge.Feld<PrimeMultiColumnComboBox>(form, "primeMultiColumnComboBoxArtikel");
                foreach (var a in new[] { _arbeit, _brot })
                {
                    artikel.SelectedValue = a.OID;
                    Dialoge.Knopf(form, "buttonArtikelAdd");
                }

                Dialoge.Knopf(form, "buttonSaveExit");
                Assert.True(form.Visible);
                Assert.Contains(meldungen.Texte, t => t.Contains("Das Feld 'Empfänger' ist nicht ausgefüllt"));

                Dialoge.Feld<EditControl>(form, "editControl").SetDataValueMultiComboBox("Kontakt_OID", _kunde.OID);
                Dialoge.Knopf(form, "buttonSaveExit");
                Assert.False(form.Visible);
                Assert.DoesNotContain(meldungen.Texte, t => t.StartsWith("Fehler"));
            }
            var oid = Dialoge.Feld<Guid>(form, "_oid");
            form.Dispose();

            // 110 at 8.1% and 79 at 2.6%: 189 + 8.91 + 2.05 = 199.96, rounded to 5 Rappen
            var gespeichert = new OfferteRepository(new UnitOfWork()).GetByID(oid);
            Assert.Equal(_kunde.OID, gespeichert.Kontakt_OID);
            Assert.Equal(2, Zeilen(gespeichert).Length);
            Assert.Equal(199.95m, gespeichert.Betrag);
            Assert.Contains(new OfferteRepository(uow).GetListView("all"), d => d.OID == oid && d.Betrag == 199.95m && d.KundenNr == _kunde.KundenNr);

            // closing with Ja while the recipient is missing keeps the form open, as Speichern does
            var offen = new OffertenForm(false, Guid.Empty);
            using (var meldungen = new Meldungen(DialogResult.Yes))
            {
                offen.Show();
                Application.DoEvents();
                Dialoge.Feld<PrimeMultiColumnComboBox>(offen, "primeMultiColumnComboBoxArtikel").SelectedValue = _arbeit.OID;
                Dialoge.Knopf(offen, "buttonArtikelAdd");
                offen.Close();
                Assert.True(offen.Visible);
                Assert.Contains(meldungen.Texte, t => t.Contains("Das Feld 'Empfänger' ist nicht ausgefüllt"));
                Dialoge.Knopf(offen, "buttonCancel");
            }
            offen.Dispose();

            // Abbrechen on a new quote from the main window: no save question, no error, no quote left
            var abgebrochen = Guid.Empty;
            using (var fenster = Dialoge.Hauptfenster())
            using (var meldungen = new Meldungen(DialogResult.No))
            {
                Dialoge.Bei<OffertenForm>(f =>
                {
                    abgebrochen = Dialoge.Feld<Guid>(f, "_oid");
                    Dialoge.Feld<PrimeMultiColumnComboBox>(f, "primeMultiColumnComboBoxArtikel").SelectedValue = _arbeit.OID;
                    Dialoge.Knopf(f, "buttonArtikelAdd");
                    Dialoge.Knopf(f, "buttonCancel");
                });
                Dialoge.Klick(fenster, "btnOffersNeu_Click");
                Assert.Empty(meldungen.Texte);
            }
            Assert.NotEqual(Guid.Empty, abgebrochen);
            Assert.Null(new OfferteRepository(new UnitOfWork()).GetByID(abgebrochen));
        }

        [Fact]
        public void Kopieren_NeueVersion_Loeschen_aus_dem_Hauptfenster()
        {
            var uow = Start();
            var original = Offerte(uow, 1, 3);
            using (var fenster = Dialoge.Hauptfenster())
            using (new Meldungen(DialogResult.Yes))
            {
                // Kopieren: a new number, version 1.0, the same lines; the copy opens in the editor
                var vorher = Offerten(original.OffertenNr).Count;
                var kopie = ImHauptfenster(fenster, "btnOffersCopy", original.OID);
                Assert.NotEqual(original.OffertenNr, kopie.OffertenNr);
                Assert.Equal(1.0m, kopie.Version);
                Assert.Equal(Zeilen(original), Zeilen(kopie));

                // Neue Version: same number, version 1.1, same lines
                var version = ImHauptfenster(fenster, "btnOffersVersion", original.OID);
                Assert.Equal(original.OffertenNr, version.OffertenNr);
                Assert.Equal(1.1m, version.Version);
                Assert.Equal(Zeilen(original), Zeilen(version));
                Assert.Equal(vorher + 1, Offerten(original.OffertenNr).Count);

                // Löschen removes the selected quote
                ImHauptfenster(fenster, "btnOffersDel", kopie.OID, false);
                Assert.Null(new OfferteRepository(new UnitOfWork()).GetByID(kopie.OID));
            }
        }

        [Fact]
        public void Offerte_erstellen_per_Mail_gibt_dem_Mailprogramm_das_PDF()
        {
            var uow = Start();
            var offerte = Offerte(uow, 1, 3);
            var form = new OffertenForm(true, offerte.OID);
            using (var mail = new MailProgramm())
            using (var meldungen = new Meldungen(DialogResult.Yes))
            {
                form.Show();
                Application.DoEvents();
                Dialoge.Feld<CheckBox>(form, "checkBoxSendMail").Checked = true;
                // Texte bearbeiten: the quote's own intro, changed there, is on its PDF
                Dialoge.Bei<EditForm>(f =>
                {
                    ((PrimeHtmlTextboxControl)Dialoge.Eingabe(f, "textboxhtmlEinleitungsText")).Value = "Q18 nur für diese Offerte";
                    Dialoge.Knopf(f, "buttonSaveExit");
                });
                Dialoge.Knopf(form, "buttonEditTexte");
                Dialoge.Knopf(form, "buttonOfferteCreate");
                Assert.DoesNotContain(meldungen.Texte, t => t.StartsWith("Fehler"));

                // what the PDF shows: recipient, both lines, VAT per rate, total
                var ds = PdfFactory.Data;
                Assert.Equal("Keller", ds.Empfänger[0].Name);
                Assert.Equal("Q6 Bäckerei Sonne AG", ds.Empfänger[0].Firma);
                Assert.Equal(new[] { "Q6 Arbeit", "Q6 Brot" }, ds.Artikel.Rows.Cast<ReportingDataSet.ArtikelRow>().Select(r => r.Text).ToArray());
                Assert.Equal(new[] { "110.00", "237.00" }, ds.Artikel.Rows.Cast<ReportingDataSet.ArtikelRow>().Select(r => r.Betrag).ToArray());
                Assert.Equal(new[] { "8.1% MWST von|110.00|8.91", "2.6% MWST von|237.00|6.16" },
                    ds.Mwst.Rows.Cast<ReportingDataSet.MwstRow>().Select(r => r.Mwst + "|" + r.Total + "|" + r.Betrag).ToArray());
                Assert.Equal("362.05", ds.Dokument[0].TotalInklMwst);
                Assert.Contains("Q18 nur für diese Offerte", ds.Dokument[0].TextStart);

                var entwurf = mail.WarteAufEntwurf();
                var text = File.ReadAllText(Path.Combine(entwurf, "Entwurf.txt"));
                var titel = "Offerte Nr. " + offerte.OffertenNr;
                Assert.Contains("An: anna.keller@example.ch", text);
                Assert.Contains("Betreff: " + titel, text);
                Assert.Contains("Anhang: " + titel + ".pdf", text);
                Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(entwurf, titel + ".pdf")));

                // closing asks to save: Yes keeps the PDF as a document of the quote
                form.Close();
            }
            form.Dispose();
            var datei = "Offerte_Nr_" + offerte.OffertenNr + "_V1_0_" + DateTime.Now.ToString("ddMMyyyy") + ".pdf";
            using (var lesen = new UnitOfWork())
                Assert.True(lesen.Repository<Document>().Any(d => d.Nummer == offerte.OffertenNr && d.Name == datei));
            // another quote keeps the texts of the settings
            new OfferteRepository(uow).CreateOffertenReport(Offerte(uow, 1, 1).OID, OfferteRepository.OffertTyp.Offerte, false, false);
            Assert.DoesNotContain("Q18", PdfFactory.Data.Dokument[0].TextStart);
        }

        [Fact]
        public void Neue_Rechnung_erstellen_uebernimmt_die_Zeilen()
        {
            var uow = Start();
            var offerte = Offerte(uow, 2, 3);
            Rechnung rechnung;
            // the invoice editor is owned by the first open form, in the program the main window
            using (var haupt = new Form())
            using (var meldungen = new Meldungen(DialogResult.Yes))
            {
                haupt.Show();
                var form = new OffertenForm(true, offerte.OID);
                form.Show();
                Application.DoEvents();
                Dialoge.Knopf(form, "buttonRechnungCreate");
                Assert.True(form.IsDisposed);

                var rechnungForm = Application.OpenForms.OfType<RechnungenForm>().Single();
                rechnungForm.Close();
                rechnungForm.Dispose();
                Assert.DoesNotContain(meldungen.Texte, t => t.StartsWith("Fehler"));
                rechnung = new RechnungRepository(new UnitOfWork()).GetByID(Dialoge.Feld<Guid>(rechnungForm, "_oid"));
            }

            Assert.Equal(offerte.Kontakt_OID, rechnung.Kontakt_OID);
            Assert.Equal(Zeilen(offerte), new RechnungArtikelRepository(new UnitOfWork()).Get(z => z.Rechnung_OID == rechnung.OID, z => z.OrderBy(x => x.Sort), "")
                .Select(z => z.Text + "|" + z.Menge.ToString("0.00") + "|" + z.Preis.ToString("0.00") + "|" + z.Mwst_OID).ToArray());
            Assert.Equal(offerte.Betrag, rechnung.Betrag);
        }

        /// <summary>
        /// The total of a quote (stored as its amount and printed in its PDF): the quote discount
        /// and then Skonto come off each line, VAT per rate on what is left, the sum is rounded to
        /// 5 Rappen.
        /// </summary>
        [Theory]
        // 110 + 237 = 347; VAT 8.91 + 6.16; 362.07 -> 362.05
        [InlineData(0, 0, "362.05", "110.00|8.91", "237.00|6.16", new string[0])]
        // 10% off 110 and 237 gives 99 and 213.30, 2% Skonto 97.02 and 209.03; VAT 7.86 + 5.43;
        // 104.88 + 214.46 = 319.34 -> 319.35. The discount rows are taken off the net total 347.
        [InlineData(10, 2, "319.35", "97.02|7.86", "209.03|5.43", new[] { "10.0% Rabatt|-34.70", "2.0% Skonto|-6.25" })]
        public void Total_mit_Rabatt_Skonto_MWST_je_Satz_und_Rundung(decimal rabatt, decimal skonto, string total, string mwst81, string mwst26, string[] abzuege)
        {
            var uow = Start();
            var offerte = Offerte(uow, 1, 3, rabatt, skonto);
            Assert.Equal(decimal.Parse(total), offerte.Betrag);

            new OfferteRepository(uow).CreateOffertenReport(offerte.OID, OfferteRepository.OffertTyp.Offerte, false, false);
            var ds = PdfFactory.Data;
            Assert.Equal(total, ds.Dokument[0].TotalInklMwst);
            Assert.Equal("347.00", ds.Dokument[0].TotalOhneMwst);
            Assert.Equal(abzuege.Concat(new[] { "8.1% MWST von|" + mwst81, "2.6% MWST von|" + mwst26 }).ToArray(),
                ds.Mwst.Rows.Cast<ReportingDataSet.MwstRow>().Select(r => r.Mwst + "|" + (r.Total == "" ? "" : r.Total + "|") + r.Betrag).ToArray());
        }

        [Fact]
        public void Neue_Version_zaehlt_um_0_1_weiter_und_eine_bestehende_Version_entsteht_nicht_zweimal()
        {
            var uow = Start();
            var v10 = Offerte(uow, 1, 1);
            var zaehler = Zaehler();
            using (var fenster = Dialoge.Hauptfenster())
            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                var v11 = ImHauptfenster(fenster, "btnOffersVersion", v10.OID);
                var v12 = ImHauptfenster(fenster, "btnOffersVersion", v11.OID);
                Assert.Equal(new[] { 1.0m, 1.1m, 1.2m }, Offerten(v10.OffertenNr).Select(o => o.Version).OrderBy(v => v).ToArray());

                // 1.0 again would give 1.1, which exists: the message, no new quote
                meldungen.Texte.Clear();
                ImHauptfenster(fenster, "btnOffersVersion", v10.OID, false);
                Assert.Contains(meldungen.Texte, t => t.Contains("Diese Version der Offerte existiert bereits"));
                Assert.Equal(3, Offerten(v10.OffertenNr).Count);
            }
            // the number counter is where it was: a version draws no number
            Assert.Equal(zaehler, Zaehler());
        }

        // ---- helpers --------------------------------------------------------------------------

        private static long Zaehler()
        {
            // held until the query ends: the finalizer of an unreachable UnitOfWork disposes its context
            using (var uow = new UnitOfWork())
                return uow.Repository<Counter>().GetFirst(c => c.Key == "Offerten").Value;
        }

        private static List<Offerte> Offerten(long nummer)
        {
            return new OfferteRepository(new UnitOfWork()).GetAll().Where(o => o.OffertenNr == nummer).ToList();
        }

        private static string[] Zeilen(Offerte offerte)
        {
            return new OffertArtikelRepository(new UnitOfWork()).Get(z => z.Offerte_OID == offerte.OID, z => z.OrderBy(x => x.Sort), "")
                .Select(z => z.Text + "|" + z.Menge.ToString("0.00") + "|" + z.Preis.ToString("0.00") + "|" + z.Mwst_OID).ToArray();
        }

        /// <summary>
        /// Selects the quote in the main window's list and presses the button; the editor it opens
        /// is closed with Abbrechen. Returns the quote then selected (the new one).
        /// </summary>
        private static Offerte ImHauptfenster(FormMain fenster, string knopf, Guid oid, bool editor = true)
        {
            var liste = Dialoge.Feld<ListControl>(fenster, "lstControlOffers");
            liste.SetSelectedOID(oid);
            if (editor) Dialoge.Bei<OffertenForm>(f => Dialoge.Knopf(f, "buttonCancel"));
            typeof(FormMain).GetMethod(knopf + "_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fenster, new object[] { fenster, EventArgs.Empty });
            var neu = liste.GetSelectedOID();
            return neu == null ? null : new OfferteRepository(new UnitOfWork()).GetByID(neu.Value);
        }
    }
}
