/*
 * Parses one V11 payment record by fixed 1-based column ranges into text fields and converts them
 * on demand: amounts and fees become decimals, dates become DateTime, and the amount takes its
 * sign from the transaction type. Each property parses its field on every read, so a malformed
 * field only fails when that property is used; V11FileFactory uses Betrag and Einzahlungstaxe
 * while loading, so amount and fee errors surface there.
 */
using Core.Utilities;
using System;
using System.Linq;

namespace Core.ESR
{
    public class V11LineFactory
    {
        /// <summary>
        /// Trimmed record text; all columns are counted from its first non-blank character.
        /// </summary>
        string _line;
        private string _transaktionsart;
        private string _teilnehmernummer;
        private string _referenznummer;
        private string _betrag;
        private string _aufgabereferenz;
        private string _aufgabedatum;
        private string _gutschriftsdatum1;
        private string _gutschriftsdatum2;
        private string _mikrofilmnummer;
        private string _rejectcode;
        private string _valutadatum;
        private string _einzahlungstaxe;

        public V11LineFactory(string line)
        {
            Load(line);
        }

        /// <summary>
        /// Can be called again to reparse another record into the same instance; every field is
        /// replaced.
        /// </summary>
        public void Load(string line)
        {
            _line = line.Trim();
            _transaktionsart = _split(1, 3);
            _teilnehmernummer = _split(4, 12);
            // 27 characters: 26 reference digits followed by the check digit, the layout
            // EsrFactory produces.
            _referenznummer = _split(13, 39);
            // A 10-digit field of 8 franc and 2 Rappen digits; the total record's amount field is
            // wider.
            _betrag = _split(40, 49);
            _aufgabereferenz = _split(50, 59);
            _aufgabedatum = _split(60, 65);
            _gutschriftsdatum1 = _split(66, 71);
            _gutschriftsdatum2 = _split(72, 77);
            _mikrofilmnummer = _split(78, 86);
            _rejectcode = _split(87, 87);
            // Nine characters are taken, but _getDate tests the whole field for zero and uses only
            // its first six digits for the date.
            _valutadatum = _split(88, 96);
            _einzahlungstaxe = _split(97, 100);
        }

        public string Transaktionsart
        {
            get { return _transaktionsart; }
        }

        public string Teilnehmernummer
        {
            get { return _teilnehmernummer; }
        }

        public string Referenznummer
        {
            get { return _referenznummer; }
        }

        /// <summary>
        /// Same extraction as in ZahlungenFactory: skip the first 14 characters, drop the check
        /// digit and parse the rest as the invoice number.
        /// </summary>
        public long Rechnungsnummer
        {
            get
            {
                string value = _referenznummer.Substring(14);
                return long.Parse(value.Substring(0, value.Length - 1));
            }
        }

        public decimal Betrag
        {
            get
            {
                // url is the unsigned amount; the switch compares the three-character zero-padded
                // type, so code 5 in the list below appears as "005".
                decimal url = _getBetrag(_betrag);
                //2 Einzahlung am Postschalter durch Einzahler
                //12 Einzahlung am Postschalter durch Dritteinzahler
                //22 Einzahlung via E-Finance durch Einzahler
                //32 Einzahlung via E-Finance durch Dritteinzahler
                //102 Einzahlung am Schalter (LSV+)
                //112 Einzahlung am Schalter (IPI)
                //132 Einzahlung via E-Finance (IPI)
                //202 Inkasso erfolgreich

                //5 Korrektur der Einzahlung am Postschalter durch Einzahler
                //15 Korrektur bei Einzahlung am Postschalter durch Dritteinzahler
                //25 Korrektur bei Einzahlung via E-Finance durch Einzahler
                //35 Korrektur bei Einzahlung via E-Finance durch Dritteinzahler
                //105 Korrektur bei Einzahlungen am Schalter (LSV+)
                //115 Korrektur bei Einzahlungen am Schalter (IPI)
                //135 Korrektur bei Einzahlung via E-Finance (IPI)
                //205 Korrektur bei Inkasso erfolgreich

                //8 Einzahlung durch Postkunde via Internetbanking
                //18 Einzahlung durch Dritteinzahler via Internetbanking
                //28 Einzahlung via E-Finance durch Einzahler
                //38 Einzahlung via E-Finance durch Dritteinzahler
                //108 Einzahlung via LSV+ Internetbanking
                //118 Einzahlung via IPI Internetbanking
                //138 Einzahlung via E-Finance (IPI)

                switch (_transaktionsart)
                {
                    // plus
                    case "002":
                    case "012":
                    case "022":
                    case "032":
                    case "102":
                    case "112":
                    case "132":
                    case "202":
                        return url;

                    // minus
                    case "005":
                    case "015":
                    case "025":
                    case "035":
                    case "105":
                    case "115":
                    case "135":
                    case "205":
                        return url * -1;

                    // plus
                    case "008":
                    case "018":
                    case "028":
                    case "038":
                    case "108":
                    case "118":
                    case "138":
                        return url;

                    // Unknown types are treated as positive, like the plain payment types.
                    default:
                        return url;
                }
            }
        }

        public string Aufgabereferenz
        {
            get { return _aufgabereferenz; }
        }

        public DateTime Aufgabedatum
        {
            get { return _getDate(_aufgabedatum); }
        }

        public DateTime Gutschriftsdatum1
        {
            get
            {
                return _getDate(_gutschriftsdatum1);
            }
        }

        public DateTime Gutschriftsdatum2
        {
            get
            {
                return _getDate(_gutschriftsdatum2);
            }
        }

        public string Mikrofilmnummer
        {
            get { return _mikrofilmnummer; }
        }

        public string Rejectcode
        {
            get { return _rejectcode; }
        }

        public DateTime Valutadatum
        {
            get { return _getDate(_valutadatum); }
        }

        public decimal Einzahlungstaxe
        {
            get
            {
                return _getBetrag(_einzahlungstaxe);
            }
        }

        /// <summary>
        /// Returns an empty string instead of throwing when the record is too short, so the failure
        /// appears later in the date or amount parser that receives the empty text.
        /// </summary>
        private string _split(int from, int to)
        {
            try
            {
                return _line.Trim().Substring(from - 1, to - from + 1);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// An all-zero date field is replaced by Aufgabedatum; an empty field makes int.Parse throw
        /// FormatException.
        /// </summary>
        private DateTime _getDate(string data)
        {
            if (int.Parse(data)==0)
            {
                if (int.Parse(_aufgabedatum)==0)
                {
                    throw new MsgException("Das V11 File-Format ist nicht korrket.", "Fehler");
                }
                return this.Aufgabedatum;
            }
            return DateTime.Parse("20" + data.Substring(0, 2) + "-" + data.Substring(2, 2) + "-" + data.Substring(4, 2));
        }

        /// <summary>
        /// Same rule as the total record: the last two digits are Rappen, so a fee field 0120 gives
        /// 1.20.
        /// </summary>
        private decimal _getBetrag(string data)
        {
            try
            {
                decimal fr= decimal.Parse(data.Substring(0, data.Length - 2));
                decimal rp = decimal.Parse(data.Substring(data.Length - 2, 2));
                return fr + rp/100;
            }
            catch
            {
                throw new MsgException("Das V11 File-Format ist nicht korrket.", "Fehler");
            }
        }
    }
}
