/*
 * Lets the user pick a bank payment file, reads its payments through the camt.054 or V11 readers,
 * and credits each one to the invoice whose number is embedded in the payment reference. For every
 * matched payment a credit booking is inserted or updated and saved at once. The invoice's
 * received amount is then recomputed as the sum of all its credit bookings, and its status is
 * chosen by comparing that sum with the invoice amount. Invoice changes are saved together at the
 * end, and a summary is copied to the clipboard, appended to a log file beside the executable and
 * shown to the user. A file whose whole content is DEMO switches to a branch that marks a fixed
 * range of invoices as fully paid instead.
 */
using Core.Document;
using Core.Forms;
using Core.Settings;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Core.ESR
{
    public class ZahlungenFactory
    {
        /// <summary>
        /// Shared by all instances; receives the booking messages from _addBuchung and every
        /// exception caught in OpenFileDialoag.
        /// </summary>
        private static readonly LogFactory _log = new LogFactory(MethodBase.GetCurrentMethod()?.DeclaringType);
        /// <summary>
        /// Supplies both the Rechnung and the Buchung repositories, so bookings saved in
        /// _addBuchung are visible to the sum query in _getGutschriftenBuchungenBetrag.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Set by CheckIsDemo; when true, OpenFileDialoag ignores the parsed payments and runs the
        /// demo branch.
        /// </summary>
        private bool _isdemo;

        public ZahlungenFactory(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Common shape returned by every reader: value date, the full reference as text, and a
        /// signed amount. It is a struct, so list items are copies.
        /// </summary>
        public struct Zahlung
        {
            public DateTime Valuta;
            public string Referenznummer;
            public decimal Betrag;
        }

        /// <summary>
        /// Payments of the current import; each import replaces the list, and only the zip branch
        /// accumulates several files into a fresh list.
        /// </summary>
        List<Zahlung> _zahlungen = new List<Zahlung>();

        /// <summary>
        /// Runs one complete import from file choice to summary; every exception is caught here and
        /// shown, so callers never receive one.
        /// </summary>
        public void OpenFileDialoag()
        {
            try
            {
                string titel = "Bankeinzahlungen importiert";
                using OpenFileDialog myDialog = new OpenFileDialog();
                myDialog.RestoreDirectory = true;
                // With CheckFileExists off, a typed name that does not exist passes the dialog and
                // reaches the hint message further down.
                myDialog.CheckFileExists = false;
                myDialog.CheckPathExists = true;
                myDialog.Multiselect = false;
                myDialog.Title = titel;
                myDialog.FileName = "";
                myDialog.Filter = "CAMT054, V11, Zip (*.xml, *.v11, *.zip)|*.xml;*.v11;*.zip";
                if (myDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (File.Exists(myDialog.FileName))
                    {
                        string meldungen = "";
                        int i = 0;
                        decimal betragtotal = 0;
                        var repository = _unitOfWork.Repository<Rechnung>();
                        // Statuses are looked up once by code; which one an invoice gets depends
                        // only on its booking sum compared with its amount.
                        var rechungstatusGenug = new InitialPrimeOffertenRechnungen(_unitOfWork).GetRechnungStatus(200);
                        var rechungstatusZuwenigZahlung = new InitialPrimeOffertenRechnungen(_unitOfWork).GetRechnungStatus(400);
                        var rechungstatusMehrZahlung = new InitialPrimeOffertenRechnungen(_unitOfWork).GetRechnungStatus(1000);

                        repository.RefreshContext();

                        var file = myDialog.FileName;
                        // check DEMOS
                        CheckIsDemo(file);

                        // Dispatch is by extension alone, ignoring case: .XML is one camt.054
                        // file, .ZIP an archive of them, and any other extension is read as V11.
                        if (Path.GetExtension(file)?.ToUpper().Trim() == ".XML")
                        {
                            var caminput = new Camt054Factory();
                            caminput.Load(file);
                            _zahlungen = caminput.GetZahlungsList();
                        }
                        else if (Path.GetExtension(file)?.ToUpper().Trim() == ".ZIP")
                        {
                            _zahlungen = new List<Zahlung>();
                            var tempdir = DirectoryFactory.GetTempPath();
                            ZipFactory.Extract(file, tempdir);
                            // Only *.xml files directly inside the temp folder are read, so V11
                            // files in an archive are ignored; the payments of every XML file are
                            // appended.
                            var files = Directory.GetFiles(tempdir, "*.xml");
                            foreach (var fx in files)
                            {
                                var caminput = new Camt054Factory();
                                caminput.Load(fx);
                                _zahlungen.AddRange(caminput.GetZahlungsList());
                            }
                        }
                        else
                        {
                            var v11 = new V11FileFactory();
                            v11.Load(file);
                            _zahlungen = v11.GetZahlungsList();
                        }

                        if (_isdemo)
                        {
                            // Invoices 4014 through 4029 that exist are set fully paid with
                            // today's value date; no bookings are written in this branch.
                            for (int rnr = 4014; rnr < 4030; rnr++)
                            {
                                Rechnung demoRechnung = repository.GetFirst(r => r.RechnungsNr == rnr);
                                if (demoRechnung != null)
                                {
                                    demoRechnung.RechnungStatus = rechungstatusGenug;
                                    demoRechnung.ErhalteneZahlungen = demoRechnung.Betrag;
                                    demoRechnung.Valuta = DateTime.Now;
                                    repository.Update(demoRechnung);
                                    betragtotal += demoRechnung.Betrag;
                                    i++;
                                }
                            }
                        }
                        else
                        {
                            foreach (var zahlung in _zahlungen)
                            {
                                // A payment whose invoice number has no matching invoice is
                                // skipped silently and counts neither in i nor in the total.
                                var rechnungsnummer = _getRechnungsnummer(zahlung.Referenznummer);
                                var rechnung = repository.GetFirst(r => r.RechnungsNr == rechnungsnummer);
                                if (rechnung != null)
                                {
                                    // The booking is saved inside _addBuchung before the sum is
                                    // taken, so the sum already includes this payment.
                                    _addBuchung(rechnung, zahlung);
                                    // Sum over all credit bookings of the invoice: an invoice of
                                    // 100.00 with an earlier credit of 60.00 and this one of 40.00
                                    // gets 100.00 and the exact status; a payment of 30.00 instead
                                    // leaves 90.00 and the underpaid status.
                                    var rechbetrag = _getGutschriftenBuchungenBetrag(rechnung);

                                    // The three comparisons exclude each other, so exactly one
                                    // status is assigned.
                                    if (rechnung.Betrag == rechbetrag)
                                    {
                                        rechnung.RechnungStatus = rechungstatusGenug;
                                    }
                                    if (rechnung.Betrag > rechbetrag)
                                    {
                                        rechnung.RechnungStatus = rechungstatusZuwenigZahlung;
                                    }
                                    if (rechnung.Betrag < rechbetrag)
                                    {
                                        rechnung.RechnungStatus = rechungstatusMehrZahlung;
                                    }

                                    rechnung.ErhalteneZahlungen = rechbetrag;
                                    rechnung.Valuta = zahlung.Valuta;
                                    repository.Update(rechnung);
                                    // Counter and total take only this payment's amount, while
                                    // ErhalteneZahlungen holds the cumulative sum; a negative
                                    // correction amount lowers both.
                                    betragtotal += zahlung.Betrag;
                                    i++;
                                    string kontaktname = "";

                                    // The company name is preferred; an empty or "-" name falls
                                    // back to first name plus surname, and without a contact the
                                    // name stays empty.
                                    if (rechnung.Kontakt != null)
                                    {
                                        kontaktname = rechnung.Kontakt.Firmenname.Trim();
                                        if (kontaktname == "" || kontaktname == "-")
                                        {
                                            kontaktname = rechnung.Kontakt.Vorname.Trim() + " " + rechnung.Kontakt.Name.Trim();
                                        }
                                    }

                                    meldungen += "Gutschrift für Rechnungs-Nr. " + rechnungsnummer + " mit dem Betrag " + zahlung.Betrag.ToString("N2") + " von " + kontaktname.Trim() + " verbucht." + Environment.NewLine;
                                }
                            }
                        }

                        // Invoice updates are saved once here, whereas bookings were already saved
                        // one by one in _addBuchung.
                        repository.Save();
                        repository.RefreshContext();
                        // The count and total header is put in front of the per-payment lines
                        // before the text goes to clipboard, log file and dialog.
                        meldungen = (i.ToString() + " Zahlungen wurden erfolgreich importiert. Total " + betragtotal.ToString("N2") + Environment.NewLine + meldungen).Trim();
                        StringFactory.SetClipboard(meldungen);
                        var logfile = Application.StartupPath + @"\Gutschriften.txt";
                        // Appended rather than overwritten, so the log keeps every earlier import.
                        File.AppendAllText(logfile, "Zahlungsimport vom " + DateTime.Now.ToShortDateString() + ":" + Environment.NewLine + meldungen + Environment.NewLine);
                        PrimeTextBox.Show(meldungen, titel, true, "Verlauf", logfile);
                    }
                    else
                    {
                        // Reached when the chosen path does not exist.
                        string msg = "Bitte importieren Sie hier das ESR-File (Camt054*.xml oder *.v11) von der Online-Bank mit den erhaltenen ESR-Zahlungen.";
                        PrimeMsgBox.Show(msg, titel, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (MsgException ex)
            {
                // MsgException carries its own title and comes from the readers' format checks;
                // the box also offers the ESR setup help key.
                _log.Error(ex.ToString());
                PrimeMsgBox.Show(ex.Message, ex.Titel, MessageBoxButtons.OK, MessageBoxIcon.Hand, SettingsFactory.Keys.UrlEsrSetup);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a total mismatch in a V11 file or an unparsable
                // reference, ends the import here; bookings already saved by _addBuchung remain
                // saved.
                _log.Error(ex.ToString());
                ExceptionForm exc = new ExceptionForm(ex, "beim Bankeinzahlungsimport", "", false);
                exc.ShowDialog();
                exc.Dispose();
            }
        }

        /// <summary>
        /// Reads the whole file as text and sets the demo flag only when the trimmed content is
        /// exactly DEMO; a missing file leaves the flag unchanged.
        /// </summary>
        public void CheckIsDemo(string file)
        {
            if (File.Exists(file))
            {
                var text = File.ReadAllText(file);
                if (text.Trim() == "DEMO")
                {
                    _isdemo = true;
                    return;
                }
            }
        }

        /// <summary>
        /// A booking counts as the same payment when invoice, date and amount all match; it is then
        /// overwritten instead of inserted, so importing the same file twice adds no second credit.
        /// </summary>
        private void _addBuchung(Rechnung rech, Zahlung zahlung)
        {
            var repository = _unitOfWork.Repository<Buchung>();
            var rechnung = rech;
            var zahl = zahlung;
            var rechnungsnummer = _getRechnungsnummer(zahlung.Referenznummer);

            var bu = repository.GetFirst(r => r.Rechnung_OID == rechnung.OID && r.Datum == zahl.Valuta && r.Betrag == zahl.Betrag);
            if (bu == null)
            {
                Buchung buchung = repository.Create();
                buchung.Betrag = zahlung.Betrag;
                buchung.Datum = zahlung.Valuta;
                buchung.Referenznummer = zahlung.Referenznummer;
                // The type must be exactly "Gutschrift", because _getGutschriftenBuchungenBetrag
                // sums only bookings with that type.
                buchung.Typ = "Gutschrift";
                buchung.Text = "Gutschrift der Rechnung-Nr. " + rechnung.RechnungsNr.ToString();
                // New bookings start unexported; the update branch leaves Exportiert as it was.
                buchung.Exportiert = false;
                buchung.Rechnung = rechnung;
                repository.Insert(buchung);
                _log.Info("Neue Gutschrift der Rechnung-Nr. " + rechnungsnummer + " von " + zahlung.Betrag.ToString("N2") + " am " + zahl.Valuta.ToShortDateString() + " verbucht. (" + zahlung.Referenznummer + ")");
            }
            else
            {
                bu.Betrag = zahlung.Betrag;
                bu.Datum = zahlung.Valuta;
                bu.Referenznummer = zahlung.Referenznummer;
                bu.Typ = "Gutschrift";
                bu.Text = "Gutschrift der Rechnung-Nr. " + rechnung.RechnungsNr.ToString();
                bu.Rechnung = rechnung;
                repository.Update(bu);
                _log.Info("Update Gutschrift der Rechnung-Nr. " + rechnungsnummer + " von " + zahlung.Betrag.ToString("N2") + " am " + zahl.Valuta.ToShortDateString() + " verbucht. (" + zahlung.Referenznummer + ")");
            }
            // Saved immediately so the sum query that follows in OpenFileDialoag finds the
            // booking.
            repository.Save();
        }

        /// <summary>
        /// Returns the total of all credit bookings of the invoice, 0 when there are none; negative
        /// correction amounts reduce it.
        /// </summary>
        private decimal _getGutschriftenBuchungenBetrag(Rechnung rech)
        {
            decimal ret = 0;
            var repository = _unitOfWork.Repository<Buchung>();
            var erg1 = repository.Get(r => r.Rechnung_OID == rech.OID && r.Typ == "Gutschrift");
            foreach (var item1 in erg1)
            {
                ret += item1.Betrag;
            }
            return ret;
        }

        /// <summary>
        /// Drops the first 14 characters and the final check digit and parses the rest:
        /// 000000000000000000000012347 leaves 000000001234, which is 1234. This mirrors EsrFactory,
        /// which adds the invoice number to the low digits of a 26-digit reference. References of
        /// 15 characters or fewer, or with non-digits, throw.
        /// </summary>
        private long _getRechnungsnummer(string referenznummer)
        {
            string value = referenznummer.Substring(14);
            return long.Parse(value.Substring(0, value.Length - 1));
        }
    }
}
