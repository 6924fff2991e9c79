/*
 * Parses a V11 payment file: every line except the last is handed to V11LineFactory as one payment
 * record, and the last line is read as the total record. After parsing, the record count, the sum
 * of signed amounts and the sum of fees must equal the figures in the total record, otherwise
 * loading fails. GetZahlungsList then turns the records into the common payment structure used by
 * the import.
 */
using Core.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Core.ESR
{
    public class V11FileFactory
    {
        /// <summary>
        /// Filled by LoadData; Lines is null and GetZahlungsList throws until a load has run.
        /// </summary>
        private List<V11LineFactory> _lines;
        private string _totalline;
        private string _transaktionsart;
        private string _teilnehmernummer;
        private string _sortierschluessel;
        private decimal _betrag;
        private int _transaktionen;
        private DateTime _erstellungsdatum;
        private decimal _einzahlungstaxen;

        public V11FileFactory()
        {
        }

        public void Load(string file)
        {
            string data = File.ReadAllText(file);
            LoadData(data);
        }

        public void LoadData(string data)
        {
            int checklines = 0;
            decimal checkbetrag = 0;
            decimal checktaxe = 0;
            _lines = new List<V11LineFactory>();
            // The text is trimmed and split on "\n"; a remaining "\r" at each line end is removed
            // by the Trim in both parsers. Empty input yields one empty line, so no records and a
            // total record that fails in _split with the format message.
            string[] lines = data.Trim().Split(new string[] { "\n" }, StringSplitOptions.None);
            for (int i = 0; i < lines.Length - 1; i++)
            {
                V11LineFactory vline = new V11LineFactory(lines[i]);
                _lines.Add(vline);
                checklines++;
                checkbetrag += vline.Betrag;
                checktaxe += vline.Einzahlungstaxe;
            }
            // The total record is always the last line, which is why the loop stops one line
            // short.
            _totalline = lines[lines.Length - 1];

            _transaktionsart = _split(1, 3);
            _teilnehmernummer = _split(4, 12);
            _sortierschluessel = _split(13, 39);
            // A 12-digit field whose last two digits are Rappen.
            _betrag = _getBetrag(_split(40, 51));
            // Type 995 flips the sign so the total can equal a sum of negative record amounts; 999
            // leaves the value unchanged.
            if (_transaktionsart == "999")
                _betrag = _betrag * 1;
            if (_transaktionsart == "995")
                _betrag = _betrag * -1;
            // A non-numeric count throws FormatException here, not the format message.
            _transaktionen = int.Parse(_split(52, 63));
            _erstellungsdatum = _getDate(_split(64, 69));
            _einzahlungstaxen = _getBetrag(_split(70, 78));

            // These checks throw plain Exception, which the import shows through its generic error
            // form.
            if (checklines != _transaktionen)
                throw new Exception("Transaktionen entsprechen nicht " + _transaktionen.ToString() + "!");

            if (checkbetrag != _betrag)
                throw new Exception("Beträge entsprechen nicht " + _betrag.ToString() + "!");

            if (checktaxe != _einzahlungstaxen)
                throw new Exception("Taxen entsprechen nicht " + _einzahlungstaxen.ToString() + "!");
        }

        public List<ZahlungenFactory.Zahlung> GetZahlungsList()
        {
            var zahlungen = new List<ZahlungenFactory.Zahlung>();
            foreach (var l in _lines)
            {
                zahlungen.Add(new ZahlungenFactory.Zahlung { Valuta = l.Valutadatum, Betrag = l.Betrag, Referenznummer = l.Referenznummer });
            }
            return zahlungen;
        }

        public List<V11LineFactory> Lines
        {
            get { return _lines; }
        }

        public string Transaktionsart
        {
            get { return _transaktionsart; }
        }

        public string Teilnehmernummer
        {
            get { return _teilnehmernummer; }
        }

        public string Sortierschluessel
        {
            get { return _sortierschluessel; }
        }

        public decimal Betrag
        {
            get { return _betrag; }
        }

        public int Transaktionen
        {
            get { return _transaktionen; }
        }

        public DateTime Erstellungsdatum
        {
            get { return _erstellungsdatum; }
        }

        public decimal Einzahlungstaxen
        {
            get { return _einzahlungstaxen; }
        }

        /// <summary>
        /// Positions are 1-based and inclusive and counted in the trimmed total record, so (4, 12)
        /// yields 9 characters starting at index 3. A record too short for the range throws the
        /// format message.
        /// </summary>
        private string _split(int from, int to)
        {
            try
            {
                return _totalline.Trim().Substring(from - 1, to - from + 1);
            }
            catch
            {
                throw new MsgException("Das V11 File-Format ist nicht korrket.", "Fehler");
            }
        }

        /// <summary>
        /// YYMMDD is read as 20YY-MM-DD, so only years 2000 to 2099 can result.
        /// </summary>
        private DateTime _getDate(string data)
        {
            return DateTime.Parse("20" + data.Substring(0, 2) + "-" + data.Substring(2, 2) + "-" + data.Substring(4, 2));
        }

        /// <summary>
        /// The last two digits are Rappen: 000000012345 gives 123 + 45/100 = 123.45. Fields shorter
        /// than three characters or with non-digits end in the format message.
        /// </summary>
        private decimal _getBetrag(string data)
        {
            try
            {
                decimal fr = decimal.Parse(data.Substring(0, data.Length - 2));
                decimal rp = decimal.Parse(data.Substring(data.Length - 2, 2));
                return fr + rp / 100;
            }
            catch
            {
                throw new MsgException("Das V11 File-Format ist nicht korrket.", "Fehler");
            }
        }

    }
}
