// The bank payment import ("Einzahlungen importieren", Datei › Import › Bankeinzahlungen
// importieren) and the Zahlungseingänge list, as MenuFactory's handlers start them. The invoices are
// made by RechnungRepository as "Neu" stores them, the references are those their payment slip
// prints (EsrFactory), and the bank files are written here in the layouts the readers parse
// (camt.054 XML, V11 records with their total record, a zip of camt.054 files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Core.ESR;
using Core.Forms;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using Domain.Domains;
using Domain.Utilities;
using Xunit;
using ListControl = Core.Controls.ListControl;

namespace Tests.Zahlungen
{
    public class ZahlungenTests
    {
        private static readonly string Ordner = Path.Combine(Path.GetTempPath(), "Zahlungen_" + Guid.NewGuid().ToString("N"));
        private const string Unbekannt = "987654000000000000999999992";

        private static IUnitOfWork Start()
        {
            var uow = Datenbank.Programmstart();
            MenuFactory.SetMenuStyles(uow, new BaseForm(), new MenuStrip());
            Directory.CreateDirectory(Ordner);
            return uow;
        }

        /// <summary>
        /// An open invoice as "Neu" stores it: RechnungRepository.Create gives number, status and
        /// booking, the editor the summed amount.
        /// </summary>
        private static Rechnung Rechnung(IUnitOfWork uow, decimal betrag)
        {
            var repo = new RechnungRepository(uow);
            var r = repo.Create();
            r.Betrag = betrag;
            r.Waehrung = "CHF";
            // the editor requires a recipient: the demo contact
            r.Kontakt_OID = uow.Repository<Kontakt>().GetFirst(k => k.KundenNr == 5000).OID;
            repo.Insert(r);
            repo.Save();
            return r;
        }

        /// <summary>
        /// The reference of the invoice's payment slip (CreateEsrReport: EsrFactory.AddData, then
        /// ReferenzBig), without the spaces, as the QR code and the bank carry it.
        /// </summary>
        private static string Referenz(Rechnung r)
        {
            var esr = new EsrFactory();
            esr.AddData(EsrFactory.BelegArt.Rechnung, r.Betrag, r.RechnungsNr.ToString(), "");
            return esr.ReferenzBig.Replace(" ", "");
        }

        private static string Camt054(string name, params (string referenz, decimal betrag)[] zahlungen)
        {
            var details = string.Concat(zahlungen.Select(z =>
                "<TxDtls><Amt Ccy=\"CHF\">" + z.betrag.ToString("0.00", CultureInfo.InvariantCulture) + "</Amt><CdtDbtInd>CRDT</CdtDbtInd>" +
                "<RmtInf><Strd><CdtrRefInf><Tp><CdOrPrtry><Prtry>QRR</Prtry></CdOrPrtry></Tp><Ref>" + z.referenz + "</Ref></CdtrRefInf></Strd></RmtInf></TxDtls>"));
            var datei = Path.Combine(Ordner, name);
            File.WriteAllText(datei,
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:camt.054.001.04\">" +
                "<BkToCstmrDbtCdtNtfctn><GrpHdr><MsgId>" + name + "</MsgId><CreDtTm>2026-03-02T08:00:00</CreDtTm></GrpHdr><Ntfctn><Id>1</Id>" +
                "<Ntry><Amt Ccy=\"CHF\">" + zahlungen.Sum(z => z.betrag).ToString("0.00", CultureInfo.InvariantCulture) + "</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts>" +
                "<BookgDt><Dt>2026-03-02</Dt></BookgDt><ValDt><Dt>2026-03-02</Dt></ValDt>" +
                "<BkTxCd><Domn><Cd>PMNT</Cd><Fmly><Cd>RCDT</Cd><SubFmlyCd>VCOM</SubFmlyCd></Fmly></Domn></BkTxCd>" +
                "<NtryDtls>" + details + "</NtryDtls></Ntry></Ntfctn></BkToCstmrDbtCdtNtfctn></Document>\n");
            return datei;
        }

        /// <summary>
        /// V11 (ESR) records of 100 characters, type 002 (payment at the counter), for participant
        /// 01-200027-2, dated 2026-03-02, and the total record 999 with sum and count.
        /// </summary>
        private static string V11(string name, decimal? total, params (string referenz, decimal betrag)[] zahlungen)
        {
            var zeilen = zahlungen.Select(z => "002010200272" + z.referenz + ((long)(z.betrag * 100)).ToString("D10")
                + new string('0', 10) + "260302260302260302" + new string('0', 23)).ToList();
            zeilen.Add("999010200272" + new string('9', 27) + ((long)((total ?? zahlungen.Sum(z => z.betrag)) * 100)).ToString("D12")
                + zahlungen.Length.ToString("D12") + "260302" + new string('0', 31));
            var datei = Path.Combine(Ordner, name);
            File.WriteAllText(datei, string.Join("\r\n", zeilen) + "\r\n");
            return datei;
        }

        /// <summary>
        /// Runs the import as the menu entry does, answers its file dialog with the file and returns
        /// the text of each box it shows (summary, message or error form), closing it.
        /// </summary>
        private static List<string> Importieren(string datei)
        {
            var texte = new List<string>();
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (f.GetType().FullName.StartsWith("System.Windows.Forms.") && f.AcceptButton != null)
                    {
                        Alle(f).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = datei;
                        ((Button)f.AcceptButton).PerformClick();
                    }
                    else if (f is PrimeTextBox || f is PrimeMsgBox || f is ExceptionForm)
                    {
                        texte.Add(string.Join(" ", Alle(f).OfType<TextBoxBase>().Select(c => c.Text).Concat(Alle(f).OfType<Label>().Select(c => c.Text))));
                        f.Close();
                    }
                }
            };
            timer.Start();
            MenuFactory.ImportBankeinzahlungenClick(null, null);
            timer.Dispose();
            return texte;
        }

        private static IEnumerable<Control> Alle(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var k in Alle(c)) yield return k;
            }
        }

        /// <summary>
        /// The invoice as stored: status code, received payments, its credit bookings.
        /// </summary>
        private static (int status, decimal erhalten, List<Buchung> gutschriften) Stand(Rechnung r)
        {
            using (var u = new UnitOfWork())
            {
                var gespeichert = u.Repository<Rechnung>().GetFirst(o => o.OID == r.OID);
                return (gespeichert.RechnungStatus.Code, gespeichert.ErhalteneZahlungen,
                    u.Repository<Buchung>().Get(b => b.Rechnung_OID == r.OID && b.Typ == "Gutschrift").ToList());
            }
        }

        [Fact]
        public void Camt054_bezahlt_die_Rechnung_und_uebergeht_die_unbekannte_Referenz()
        {
            var uow = Start();
            var r = Rechnung(uow, 150.00m);

            var texte = Importieren(Camt054("camt054_bezahlt.xml", (Referenz(r), 150.00m), (Unbekannt, 40.00m)));

            var meldung = "1 Zahlungen wurden erfolgreich importiert. Total " + 150.00m.ToString("N2");
            Assert.StartsWith(meldung, Assert.Single(texte));
            Assert.Contains("Rechnungs-Nr. " + r.RechnungsNr + " mit dem Betrag " + 150.00m.ToString("N2"), texte[0]);
            var (status, erhalten, gutschriften) = Stand(r);
            Assert.Equal(200, status);
            Assert.Equal(150.00m, erhalten);
            Assert.Equal(Referenz(r), Assert.Single(gutschriften).Referenznummer);
            Assert.Equal(new DateTime(2026, 3, 2), gutschriften[0].Datum);
            Assert.Contains(meldung, File.ReadAllText(Path.Combine(Application.StartupPath, "Gutschriften.txt")));
        }

        [Fact]
        public void V11_Teilzahlung_laesst_die_Rechnung_mit_dem_Rest_offen()
        {
            var uow = Start();
            var r = Rechnung(uow, 300.00m);

            var texte = Importieren(V11("esr_teil.v11", null, (Referenz(r), 120.00m), (Unbekannt, 15.50m)));

            Assert.StartsWith("1 Zahlungen wurden erfolgreich importiert. Total " + 120.00m.ToString("N2"), Assert.Single(texte));
            var (status, erhalten, gutschriften) = Stand(r);
            Assert.Equal(400, status);
            Assert.Equal(180.00m, r.Betrag - erhalten);
            Assert.Equal(120.00m, Assert.Single(gutschriften).Betrag);
        }

        [Fact]
        public void Zip_mit_camt054_Dateien_bucht_die_Zahlungen_jeder_Datei()
        {
            var uow = Start();
            var a = Rechnung(uow, 80.00m);
            var b = Rechnung(uow, 90.00m);
            var zip = Path.Combine(Ordner, "camt054.zip");
            using (var archiv = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                archiv.CreateEntryFromFile(Camt054("camt054_a.xml", (Referenz(a), 80.00m)), "camt054_a.xml");
                archiv.CreateEntryFromFile(Camt054("camt054_b.xml", (Referenz(b), 90.00m)), "camt054_b.xml");
            }

            var texte = Importieren(zip);

            Assert.StartsWith("2 Zahlungen wurden erfolgreich importiert.", Assert.Single(texte));
            Assert.Equal(200, Stand(a).status);
            Assert.Equal(200, Stand(b).status);
        }

        [Fact]
        public void Zahlungseingaenge_listet_die_importierte_Gutschrift()
        {
            var uow = Start();
            var r = Rechnung(uow, 64.00m);
            Importieren(Camt054("camt054_liste.xml", (Referenz(r), 64.00m)));

            List<BuchungDTO> zeilen = null;
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                var liste = Application.OpenForms.OfType<ListEditForm>().FirstOrDefault(f => f.Visible);
                if (liste == null) return;
                timer.Stop();
                zeilen = (List<BuchungDTO>)Alle(liste).OfType<ListControl>().Single().Data;
                liste.Close();
            };
            timer.Start();
            MenuFactory.GutschriftenClick(null, null);
            timer.Dispose();

            var zeile = Assert.Single(zeilen, z => z.Referenznummer == Referenz(r));
            Assert.Equal((r.RechnungsNr, 64.00m), (zeile.RechnungNr, zeile.Betrag));
        }

        /// <summary>
        /// The invoice is found by the number in the reference's last digits before the check
        /// digit, whatever the order of the payments; a payment imported again (same invoice, date
        /// and amount) overwrites its credit instead of adding one.
        /// </summary>
        [Fact]
        public void Referenz_findet_die_Rechnung_und_dieselbe_Zahlung_wird_nicht_doppelt_gebucht()
        {
            var uow = Start();
            var a = Rechnung(uow, 210.00m);
            var b = Rechnung(uow, 75.25m);
            var datei = Camt054("camt054_zweimal.xml", (Referenz(b), 75.25m), (Referenz(a), 210.00m));

            Importieren(datei);
            Importieren(datei);

            Assert.Equal((200, 210.00m, 1), (Stand(a).status, Stand(a).erhalten, Stand(a).gutschriften.Count));
            Assert.Equal((200, 75.25m, 1), (Stand(b).status, Stand(b).erhalten, Stand(b).gutschriften.Count));
        }

        /// <summary>
        /// The invoice's received payments are the sum of all its credits: parts that reach the
        /// amount make it paid (200), less leaves a part paid (400), more is overpaid (1000).
        /// </summary>
        [Fact]
        public void Teilzahlungen_werden_summiert_und_bestimmen_den_Status()
        {
            var uow = Start();
            var genau = Rechnung(uow, 200.00m);
            var zuviel = Rechnung(uow, 100.00m);

            Importieren(V11("esr_teile.v11", null, (Referenz(genau), 50.00m), (Referenz(genau), 150.00m), (Referenz(zuviel), 130.00m)));

            Assert.Equal((200, 200.00m, 2), (Stand(genau).status, Stand(genau).erhalten, Stand(genau).gutschriften.Count));
            Assert.Equal((1000, 130.00m), (Stand(zuviel).status, Stand(zuviel).erhalten));
        }

        /// <summary>
        /// An XML file that is not camt.054 is refused with the reader's message, a V11 file whose
        /// total record does not match its records ends in the error form, one without dates in the
        /// format message; none books anything.
        /// </summary>
        [Fact]
        public void Abgelehnte_Dateien_buchen_nichts()
        {
            var uow = Start();
            var r = Rechnung(uow, 55.00m);
            var camt053 = Path.Combine(Ordner, "camt053.xml");
            File.WriteAllText(camt053, File.ReadAllText(Camt054("camt053_vorlage.xml", (Referenz(r), 55.00m))).Replace("camt.054", "camt.053"));

            var ohneDatum = V11("esr_ohne_datum.v11", null, (Referenz(r), 55.00m));
            File.WriteAllText(ohneDatum, File.ReadAllText(ohneDatum).Replace("260302260302260302", new string('0', 18)));

            var texte = Importieren(camt053).Concat(Importieren(V11("esr_falsch.v11", 99.00m, (Referenz(r), 55.00m)))).Concat(Importieren(ohneDatum)).ToList();

            Assert.Equal(3, texte.Count);
            Assert.Contains("Bitte verwenden Sie die Camt.054 Datei aus der Onlinebank.", texte[0]);
            Assert.Contains("Beträge entsprechen nicht 99", texte[1]);
            Assert.Contains("Das V11 File-Format ist nicht korrket.", texte[2]);
            Assert.Equal((100, 0m, 0), (Stand(r).status, Stand(r).erhalten, Stand(r).gutschriften.Count));
        }
    }
}
