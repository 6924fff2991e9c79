/*
 * Builds the printed values and the machine code line of an orange payment slip from an amount, an
 * account number and a reference made of a bank prefix plus the invoice number. AddData stores the
 * inputs and splits the amount into francs and Rappen; each property validates what it needs on
 * every read and throws MsgException with a settings hint when the amount, account or prefix is
 * unusable. Amount, account and reference check digits all come from the same recursive modulo-10
 * routine. SetEsrDataSet copies the formatted values into one row of the report data set, so
 * AddData must run before it.
 */
using Core.Document;
using Core.Settings;
using Core.Utilities;
using System;
using System.Numerics;

namespace Core.ESR
{
    public class EsrFactory
    {
        /// <summary>
        /// The value is written as two digits at the start of the code line and also enters the
        /// amount check digit.
        /// </summary>
        public enum BelegArt
        {
            EsrInChf = 1,
            EsrInEur = 21,
            // Rechnungen werden als ESR in CHF ausgegeben
            Rechnung = EsrInChf,
        }

        private string _kontoNr;
        private decimal _betrag;
        /// <summary>
        /// Whole francs of _betrag; together with _betragRp it must add back up to _betrag, as
        /// _testBetrag checks.
        /// </summary>
        private int _betragFr;
        private int _betragRp;
        /// <summary>
        /// Bank prefix padded to 26 digits plus the invoice number; the check digit is appended
        /// only when the reference is read.
        /// </summary>
        private BigInteger _referenzNr;
        private int _belegArt;

        public EsrFactory()
        {
        }

        /// <summary>
        /// Pads to 27 digits and groups in fives from the right, so a 27-digit value becomes a
        /// 2-digit group followed by five groups of 5. Non-numeric text throws.
        /// </summary>
        public static string GetStringSpaceReferenzFormat(string biginteger)
        {
            var r = BigInteger.Parse(biginteger).ToString("D27");
            return _groupString(r);
        }

        public static string GetStringSpaceBetragFormat(string betrag)
        {
            return betrag.Trim();
        }

        public string Bank { get; private set; }

        public string Absender { get; private set; }

        public string Empfaenger { get; private set; }

        public string KontoNr
        {
            get
            {
                int[] kontoNr = _testKonto();
                // The display form keeps at least three middle digits, so 01-000123-x is shown as
                // 01-123-x.
                return kontoNr[1].ToString("D2") + "-" + kontoNr[2].ToString("D3") + "-" + kontoNr[3].ToString("D1");
            }
        }

        public string KontoNrCode
        {
            get
            {
                int[] kontoNr = _testKonto();
                // The code-line form pads the middle part to six digits and ends with the ">"
                // separator.
                return kontoNr[1].ToString("D2") + kontoNr[2].ToString("D6") + kontoNr[3].ToString("D1") + ">";
            }
        }

        public int BetragFr
        {
            get
            {
                _testBetrag();
                return _betragFr;
            }
        }

        public string BetragFrFormat
        {
            get
            {
                _testBetrag();
                // A zero amount, including any negative input reset in AddData, prints as
                // asterisks instead of digits.
                if (_betrag == 0)
                {
                    return "********";
                }
                return GetStringSpaceBetragFormat(_betragFr.ToString());
            }
        }

        public int BetragRp
        {
            get
            {
                _testBetrag();
                return _betragRp;
            }
        }

        public string BetragRpFormat
        {
            get
            {
                _testBetrag();
                if (_betrag == 0)
                {
                    return "**";
                }
                return GetStringSpaceBetragFormat(_betragRp.ToString("D2"));
            }
        }

        public string BelegArtCode
        {
            get
            {
                return _belegArt.ToString("D2");
            }
        }

        public string BetragCode
        {
            get
            {
                _testBetrag();
                string bt = _betragFr.ToString("D8") + _betragRp.ToString("D2");
                // The check digit also covers the slip type: for type 01 and 123.45 it is computed
                // over "01" + "00000123" + "45".
                int prc = _modulo10(_belegArt.ToString("D2") + _betragFr.ToString("D8") + _betragRp.ToString("D2"));
                return bt + prc.ToString() + ">";
            }
        }

        public string Code
        {
            get
            {
                // Layout: 2-digit type, 10-digit amount with check digit and ">", 27-digit
                // reference with "+", a space, then the 9-digit account with ">".
                return BelegArtCode + BetragCode + ReferenzCode + " " + KontoNrCode;
            }
        }

        public string ReferenzBig
        {
            get
            {
                return GetStringSpaceReferenzFormat(_testReferenzNr());
            }
        }

        /// <summary>
        /// Yields exactly the same text as ReferenzBig.
        /// </summary>
        public string ReferenzSmall
        {
            get
            {
                return GetStringSpaceReferenzFormat(_testReferenzNr());
            }
        }

        public string ReferenzCode
        {
            get
            {
                return _testReferenzNr() + "+";
            }
        }

        public void SetEsrDataSet(ReportingDataSet ds)
        {
            var dsr = ds.Esr.NewEsrRow();
            dsr.BankBlock = Bank;
            dsr.AbsenderBlock = Absender;
            dsr.EmpfangerBlock = Empfaenger;
            dsr.BetragFr = BetragFrFormat;
            dsr.BetragRp = BetragRpFormat;
            dsr.KontoNr = KontoNr;
            dsr.ReferenzNr = ReferenzBig;
            dsr.CodeZeile = Code;
            ds.Esr.AddEsrRow(dsr);
        }

        /// <summary>
        /// Fills in the fixed account text, the bank prefix from settings, empty when unset, and
        /// the bank and sender blocks from settings.
        /// </summary>
        public void AddData(BelegArt belegart, decimal betrag, string rechnungsNr, string empfaenger)
        {
            string kontoNr = "01-200027-2";
            string bankreferenz = SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Bankreferenz, "");
            AddData(belegart, kontoNr, betrag, rechnungsNr, bankreferenz, SettingsFactory.GetEsrBankBlock(), SettingsFactory.GetEsrAbsenderBlock(), empfaenger);
        }

        public void AddData(BelegArt belegart, string kontoNr, decimal betrag, string rechnungsNr, string bankreferenz = "0", string bank = "", string absender = "", string empfaenger = "")
        {
            _belegArt = (int)belegart;
            _kontoNr = kontoNr;
            _betrag = betrag;
            Bank = bank;
            Absender = absender;
            Empfaenger = empfaenger;

            // Floor, then truncated cents: 123.45 gives 123 and 45; 123.456 also gives 45 Rappen,
            // so _testBetrag later rejects it because 123.45 differs from 123.456.
            _betragFr = (int)Math.Round(Math.Floor(betrag), 0);
            _betragRp = (int)((betrag - _betragFr) * 100);

            // Negative amounts are turned into zero rather than rejected.
            if (_betrag < 0)
            {
                _betrag = 0;
                _betragFr = 0;
                _betragRp = 0;
            }

            // An account made only of dashes or blanks becomes 00-000000-0, which passes
            // _testKonto because all-zero digits keep the carry at 0 and give check digit 0.
            if (string.IsNullOrWhiteSpace(_kontoNr.Replace("-", "").Trim()))
            {
                _kontoNr = "00-000000-0";
            }

            var br = BigInteger.Parse("0");

            try
            {
                // The prefix is padded on the right to 26 digits, so "123" becomes 123 followed by
                // 23 zeros; adding the invoice number then fills the lowest digits, where
                // _getRechnungsnummer reads it back.
                br = BigInteger.Parse(bankreferenz.PadRight(26, '0'));
            }
            catch
            {
                throw new MsgException("Bitte prüfen Sie die QR-ID in den Einstellungen." + "{nl}Die QR-ID muss aus Zahlen bestehen.", "QR-ID Fehler");
            }

            // Spaces are removed from the invoice number first; any other non-digit character
            // makes BigInteger.Parse throw.
            _referenzNr = br + BigInteger.Parse(rechnungsNr.Trim().Replace(" ", ""));
        }

        /// <summary>
        /// Each character becomes its digit by subtracting the code of '0', is added to the running
        /// carry and mapped through the table; the result is (10 - carry) % 10. Parsing the whole
        /// string first makes text that is not a number throw before the loop.
        /// </summary>
        private int _modulo10(string nummer)
        {
            var top = BigInteger.Parse(nummer);
            var tab = new int[] { 0, 9, 4, 6, 8, 2, 7, 1, 3, 5 };
            int prc = 0;
            foreach (char z in nummer)
            {
                prc = tab[(prc + (((short)z) - 48)) % 10];
            }
            return (10 - prc) % 10;
        }

        /// <summary>
        /// Walks backwards from the last character and puts a space in front of each complete group
        /// of five, so a length that is a multiple of five gets a leading space.
        /// </summary>
        private static string _groupString(string nummer)
        {
            int zg = 0;
            string zifges = "";
            for (int i = nummer.Length - 1; i >= 0; i--)
            {
                zg++;
                zifges = nummer.Substring(i, 1) + zifges;

                if (zg % 5 == 0)
                {
                    zifges = " " + zifges;
                }
            }
            return zifges;
        }

        /// <summary>
        /// Called by every amount getter, so a bad amount surfaces when the slip is formatted
        /// rather than in AddData. The upper limit fits the eight-digit francs field of the code
        /// line.
        /// </summary>
        private void _testBetrag()
        {
            decimal sumBetrag = _betragFr + (decimal)_betragRp / 100;
            if (_betrag != sumBetrag)
            {
                throw new MsgException("Betrag entspricht nicht " + _betrag.ToString() + "!", "Betragfehler");
            }
            if (_betrag > new decimal(99999999.99))
            {
                throw new MsgException("Betrag darf nicht grösser 99'999'999 sein! (" + _betrag.ToString() + ")", "Betragfehler");
            }
        }

        private int[] _testKonto()
        {
            int prc = 0;
            // Index 0 stays unused; the three parts of XX-XXXXXX-X go to indices 1, 2 and 3.
            int[] kontoNr = new int[4];
            try
            {
                string[] data = _kontoNr.Replace(" ", "").Split(new char[] { '-' });
                kontoNr[1] = int.Parse(data[0]);
                kontoNr[2] = int.Parse(data[1]);
                kontoNr[3] = int.Parse(data[2]);
                // The check digit is computed over the first part padded to two digits followed by
                // the middle part padded to six.
                prc = _modulo10(kontoNr[1].ToString("D2") + kontoNr[2].ToString("D6"));
            }
            catch
            {
                // Any parse error, including fewer than three parts or no AddData call yet, resets
                // the stored account to zeros before throwing, so later reads use 00-000000-0.
                _kontoNr = "00-000000-0";
                throw new MsgException("Bitte prüfen Sie die ESR Konto-Nummer in den Einstellungen."                 +"{nl}Die ESR Konto-Nummer muss aus Zahlen bestehen und im Format XX-XXXXXX-X sein."                 + "{nl}Sollten Ihnen im mittleren Teil Zahlen fehlen, dann füllen Sie bitte nach dem ersten Strich mit Nullen auf."                 + "{nl}Haben Sie diese ESR Kontonummer von der Bank noch nicht erhalten, dann lassen Sie das Feld leer oder tragen Sie 00-000000-0 ein.", "KontoNr Fehler");
            }
            if (prc != kontoNr[3])
            {
                throw new MsgException("KontoNr-Prüfziffer entspricht nicht " + prc.ToString() + "!"+ "{nl}Bitte prüfen Sie die ESR Konto-Nummer in den Einstellungen." 
                    + "{nl}Haben Sie diese ESR Kontonummer von der Bank noch nicht erhalten, dann lassen Sie das Feld leer oder tragen Sie 00-000000-0 ein.", "KontoNr Fehler");
            }
            return kontoNr;
        }

        private string _testReferenzNr()
        {
            // 26 zero-padded digits plus the check digit give the 27-character reference used in
            // the code line and split apart again by the payment import.
            string rfn = _referenzNr.ToString("D26");
            int prc = _modulo10(rfn);
            return rfn + prc.ToString();
        }
    }
}
