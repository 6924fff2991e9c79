/*
 * Moves records between delimited text files and export DTOs through CsvHelper, using class maps
 * that set the German column titles, the defaults and lenient converters. A CsvFactory is built
 * with a delimiter and a list of map types, then prepared by InitWrite or InitRead. Each Init
 * opens the stream and registers every map on the new writer or reader. Only after that do
 * ReadAll, WriteHeader, WriteAll and WriteLine work. While reading, the converters turn malformed
 * numbers and dates into fallback values instead of failing, and ReadAll turns CsvHelper's header
 * and format errors into user-facing import messages. Dispose releases whichever reader, writer
 * and streams were opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using DataAccess.Models;
using Encoding = System.Text.Encoding;

namespace Core.Utilities
{
    #region Factory

    /// <summary>
    /// The reader and writer fields stay null until the matching Init method runs, so a read or
    /// write call made before it throws NullReferenceException.
    /// </summary>
    public class CsvFactory
    {
        private string _file;
        private readonly string _delimiter;
        /// <summary>
        /// A map only takes effect when its record type is read or written, so registering all of
        /// them lets one instance handle any of these types.
        /// </summary>
        private readonly List<Type> _datamaps;
        private CsvWriter _csvw;
        private CsvReader _csvr;
        private StreamWriter _sw;
        private StreamReader _sr;

        /// <summary>
        /// With sprachtexte true only SprachTexteMap is registered, so the other maps are never
        /// built for this instance and any other type is auto-mapped from its property names.
        /// </summary>
        public CsvFactory(string delimiter = ";", bool sprachtexte = false)
        {
            if (sprachtexte)
            {
                _delimiter = delimiter;
                _datamaps = new List<Type>()
                {
                    typeof(SprachTexteMap)
                };
            }
            else
            {
                _delimiter = delimiter;
                _datamaps = new List<Type>()
                {
                    typeof(RegisterDataMap),
                    typeof(SettingsMap),
                    typeof(SettingMenusMap),
                    typeof(KontaktMap),
                    typeof(ArtikelMap),
                    typeof(OfferteMap),
                    typeof(RechnungsMap),
                    typeof(SprachTexteMap)
                };
            }

        }

        /// <summary>
        /// With append true the file's existing content is kept and rows are added after it, so
        /// calling WriteHeader then adds a second header row.
        /// </summary>
        public void InitWrite(string file, bool append = false, Encoding encoding = null)
        {
            _file = file;
            if (encoding == null) encoding = Encoding.Default;
            // InvariantCulture sets how values without a custom converter are formatted, for
            // example a '.' decimal separator; only the delimiter is overridden.
            var config = new CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture)
            {
                Delimiter = _delimiter
            };
            _sw = new StreamWriter(_file, append, encoding);
            // leaveOpen is false, so disposing the CsvWriter also disposes _sw.
            _csvw = new CsvWriter(_sw, config, false);

            // RegisterClassMap(Type) creates each map, so constructor work such as KontaktMap's
            // settings lookups runs here. A user-field title changed later only takes effect on
            // the next Init call.
            foreach (var datamap in _datamaps)
            {
                _csvw.Context.RegisterClassMap(datamap);
            }
        }

        /// <summary>
        /// When csvtext is given, the text is parsed from memory and the file path and encoding are
        /// not used to open anything.
        /// </summary>
        public void InitRead(string file, Encoding encoding = null, string csvtext = null)
        {
            _file = file;
            // ShouldSkipRecord drops rows whose cells are all empty or whitespace, such as ";;;"
            // rows left by a spreadsheet. IgnoreBlankLines alone does not catch these, because
            // such a line is not empty.
            var config = new CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture)
            {
                Delimiter = _delimiter,
                IgnoreBlankLines = true,
                ShouldSkipRecord = args => args.Row.Parser.Record.All(string.IsNullOrWhiteSpace)
            };
            if (encoding == null) encoding = Encoding.Default;
            if (csvtext == null)
            {
                _sr = new StreamReader(_file, encoding);
                _csvr = new CsvReader(_sr, config, false);
            }
            else
            {
                _csvr = new CsvReader(new StringReader(csvtext), config, false);
            }

            foreach (var datamap in _datamaps)
            {
                _csvr.Context.RegisterClassMap(datamap);
            }
        }

        /// <summary>
        /// ToList enumerates every record inside the try, so header validation and parse errors,
        /// which only arise while records are read, are caught and translated here.
        /// </summary>
        public List<T> ReadAll<T>() where T : class
        {
            try
            {
                return _csvr.GetRecords<T>().ToList();
            }
            catch (ValidationException e)
            {
                // Takes the text between the first pair of single quotes in the validation
                // message. For example, a message containing 'Plz' yields Plz. A message with no
                // quote leaves the name empty.
                var fieldname = e.Message.Split('\'');
                var namee = "";
                if (fieldname.Length >= 2) namee = fieldname[1];
                throw new MsgException(
                    $"Die Spalte mit dem Titel '{namee}' fehlt in Ihrem CSV-File.[nl]Bitte fügen Sie diese Spalte dem File hinzu und importieren Sie dann nochmals.[nl]Die Inhalte dieser Spalte können auch leer sein.",
                    "Import-Fehler");
            }
            catch (ReaderException e)
            {
                // Only a missing header gets its own message. Any other reader error is rethrown
                // as a plain Exception with the original as the inner exception.
                if (e.Message.Trim() == "No header record was found.")
                {
                    throw new MsgException(
                        "Bitte verwenden Sie die Vorlage und fügen Sie dort Ihre Daten hinzu.",
                        "Import-Fehler");
                }
                throw new Exception(e.Message, e);
            }
            catch (BadDataException)
            {
                throw new MsgException(
                    "Leider sind die Daten nicht im korrekten Format, bitte verwenden Sie ein CSV Format mit '" +
                    _delimiter + "' als Trennzeichen.",
                    "Import-Fehler");
            }
        }

        /// <summary>
        /// Header names come from the registered map for T, or from the property names when none is
        /// registered. NextRecord ends the header row.
        /// </summary>
        public void WriteHeader<T>() where T : class
        {
            _csvw.WriteHeader(typeof(T));
            _csvw.NextRecord();
        }

        /// <summary>
        /// Each record is followed by NextRecord, and an empty sequence writes nothing.
        /// </summary>
        public void WriteAll<T>(IEnumerable<T> data) where T : class
        {
            foreach (var row in data)
            {
                _csvw.WriteRecord(row);
                _csvw.NextRecord();
            }
        }

        public void WriteLine<T>(T data) where T : class
        {
            _csvw.WriteRecord(data);
            _csvw.NextRecord();
        }

        /// <summary>
        /// Writes raw fields without any class map. The writer still quotes a field that contains
        /// the delimiter, so a value like "a;b" stays one cell.
        /// </summary>
        public void WriteLine(string[] data)
        {
            foreach (var obj in data)
            {
                _csvw.WriteField(obj);
            }
            _csvw.NextRecord();
        }

        /// <summary>
        /// The CSV reader and writer are disposed first so that buffered output reaches the stream.
        /// Because both were created with leaveOpen false, the later Close and Dispose calls repeat
        /// work already done and have no further effect.
        /// </summary>
        public void Dispose()
        {
            _csvr?.Dispose();
            _csvw?.Dispose();
            _sr?.Close();
            _sw?.Close();
            _sr?.Dispose();
            _sw?.Dispose();
        }
    }

    #endregion Factory

    #region TypeConverter

    /// <summary>
    /// Removes percent signs and apostrophe thousands separators and turns a comma into a point, so
    /// "1'234,50" becomes "1234.50" and "12%" becomes "12". TryParse then uses the current thread
    /// culture. Null or unparseable text gives 0.
    /// </summary>
    public class PrimeDecimalConverter : DefaultTypeConverter
    {
        public override object ConvertFromString(
            string text, IReaderRow row, MemberMapData memberMapData)
        {
            var value = text?.Replace("%", "").Replace("'", "").Replace(",", ".").Trim();
            return decimal.TryParse(value, out var d) ? d : decimal.Zero;
        }
    }

    /// <summary>
    /// After the same cleanup, only the digits are kept, so the sign and any decimal part are lost.
    /// For example, "-1'234,5" becomes "-1234.5" and then "12345". Null text becomes an empty
    /// string, and both that and a value too large for long give 0.
    /// </summary>
    public class PrimeLongConverter : DefaultTypeConverter
    {
        public override object ConvertFromString(
            string text, IReaderRow row, MemberMapData memberMapData)
        {
            text = text?.Replace("%", "").Replace("'", "").Replace(",", ".").Trim();
            var value = new string(text?.ToCharArray().Where(char.IsDigit).ToArray());
            return long.TryParse(value, out var d) ? d : 0L;
        }
    }

    /// <summary>
    /// Works like the long converter. A digit run beyond int's range, for example eleven digits,
    /// fails TryParse and gives 0.
    /// </summary>
    public class PrimeIntegerConverter : DefaultTypeConverter
    {
        public override object ConvertFromString(
            string text, IReaderRow row, MemberMapData memberMapData)
        {
            text = text?.Replace("%", "").Replace("'", "").Replace(",", ".").Trim();
            var value = new string(text?.ToCharArray().Where(char.IsDigit).ToArray());
            return int.TryParse(value, out var d) ? d : 0;
        }
    }

    /// <summary>
    /// Parses with the current culture. An empty or unreadable date becomes the moment of import
    /// rather than an error.
    /// </summary>
    public class PrimeDateTimeConverter : DefaultTypeConverter
    {
        public override object ConvertFromString(
            string text, IReaderRow row, MemberMapData memberMapData)
        {
            return DateTime.TryParse(text, out var result) ? result : DateTime.Now;
        }
    }

    /// <summary>
    /// The value's ToString output is parsed back before formatting. A null or unparseable value is
    /// written as the current time.
    /// </summary>
    public class PrimeDateToStringConverter : DefaultTypeConverter
    {
        public override object ConvertFromString(
            string text, IReaderRow row, MemberMapData memberMapData)
        {
            if (DateTime.TryParseExact(text?.Trim(), "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None, out var exact))
                return exact;
            return DateTime.TryParse(text, out var result) ? result : DateTime.Now;
        }

        public override string ConvertToString(object value, IWriterRow row, MemberMapData memberMapData)
        {
            if (DateTime.TryParse(value?.ToString(), out var result))
                return result.ToString("dd.MM.yyyy HH:mm:ss");
            return DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
        }
    }

    #endregion TypeConverter

    #region ClassMaps

    /// <summary>
    /// No Name calls are made here, so the column titles equal the property names.
    /// </summary>
    public sealed class RegisterDataMap : ClassMap<RegisterData>
    {
        public RegisterDataMap()
        {
            Map(m => m.Publikation);
            // The Default value is fixed when the map is constructed, which happens in Init. The
            // converter separately falls back to the current time for unreadable dates.
            Map(m => m.Datum).Default(DateTime.Now).TypeConverter<PrimeDateTimeConverter>();
            Map(m => m.Meldungsnr);
            Map(m => m.CHNR);
            Map(m => m.Firma);
            Map(m => m.Rechtsform);
            Map(m => m.FirmaCo);
            Map(m => m.Anrede);
            Map(m => m.Vorname);
            Map(m => m.Name);
            Map(m => m.Adresse);
            Map(m => m.Plz);
            Map(m => m.Ort);
            Map(m => m.Kanton);
            Map(m => m.Zweck);
        }
    }

    /// <summary>
    /// References writes and reads SettingMenu's MenuKey column in the same row as the setting. An
    /// empty UserOid cell becomes Guid.Empty.
    /// </summary>
    public sealed class SettingsMap : ClassMap<Setting>
    {
        public SettingsMap()
        {
            References<SettingMenusMap>(m => m.SettingMenu);
            Map(m => m.Key).Name("Key");
            Map(m => m.Value).Name("Value");
            Map(m => m.User_OID).Name("UserOid").Default(Guid.Empty);
        }
    }

    public sealed class SettingMenusMap : ClassMap<SettingMenu>
    {
        public SettingMenusMap()
        {
            Map(m => m.Key).Name("MenuKey");
        }
    }

    public sealed class ArtikelMap : ClassMap<DataAccess.DTO.ArtikelExportDTO>
    {
        public ArtikelMap()
        {
            // The normal VAT rate is read once per map construction and is used as the default for
            // empty Mwst cells.
            var mwst = MwstFactory.GetMwstNormal();

            Map(m => m.ArtikelNr).Name("ArtikelNr").Default("");
            Map(m => m.Name).Name("Artikel").Default("");
            Map(m => m.Beschreibung).Name("Beschreibung").Default("");
            // The default of 1 lets a row with an empty quantity count as one unit.
            Map(m => m.Menge).Name("Menge").Default(decimal.One).TypeConverter<PrimeDecimalConverter>();
            Map(m => m.Einheit).Name("Einheit").Default(" ");
            Map(m => m.Preis).Name("Preis").Default(decimal.Zero).TypeConverter<PrimeDecimalConverter>();
            Map(m => m.Waehrung).Name("Währung").Default("CHF");
            Map(m => m.Mwst).Name("Mwst").Default(mwst).TypeConverter<PrimeDecimalConverter>();
            Map(m => m.Kategorie).Name("Kategorie").Default("");
            Map(m => m.Lagerbestand).Name("Lagerbestand").Default(decimal.Zero).TypeConverter<PrimeDecimalConverter>();
            Map(m => m.MinimumLagerbestand).Name("MinimumLagerbestand").Default(decimal.Zero).TypeConverter<PrimeDecimalConverter>();
            Map(m => m.EinkauftsPreis).Name("EinkaufsPreis").Default(decimal.Zero).TypeConverter<PrimeDecimalConverter>();
            Map(m => m.Lieferant).Name("Lieferant").Default("");
            Map(m => m.LieferantArtikelNr).Name("LieferantArtikelNr").Default("");
        }
    }

    public sealed class KontaktMap : ClassMap<DataAccess.DTO.KontaktExportDTO>
    {
        public KontaktMap()
        {
            // Index sets the column order when writing, from KundenNr at 1 through Notiz at 20.
            // The user fields follow at 21 to 28.
            Map(m => m.KundenNr).Name("KundenNr").Default(0L).Index(1, -1).TypeConverter<PrimeLongConverter>();
            Map(m => m.Firmenname).Name("Firma").Index(2, -1);
            Map(m => m.FirmaAdressZusatz).Name("FirmaZusatz").Index(3, -1);
            Map(m => m.Anrede).Name("Anrede").Default(" ").Index(4, -1);
            Map(m => m.Vorname).Name("Vorname").Index(5, -1);
            Map(m => m.Name).Name("Name").Index(6, -1);
            Map(m => m.Abteilung).Name("Abteilung").Index(7, -1);
            Map(m => m.Co).Name("Co").Index(8, -1);
            Map(m => m.Adresse).Name("Adresse").Index(9, -1);
            Map(m => m.Postfach).Name("Postfach").Index(10, -1);
            Map(m => m.Plz).Name("Plz").Index(11, -1);
            Map(m => m.Ort).Name("Ort").Index(12, -1);
            Map(m => m.Land).Name("Land").Index(13, -1);
            Map(m => m.Email).Name("Email").Index(14, -1);
            Map(m => m.Telefon).Name("Telefon").Index(15, -1);
            Map(m => m.Fax).Name("Fax").Index(16, -1);
            Map(m => m.Mobile).Name("Mobile").Index(17, -1);
            Map(m => m.Webseite).Name("Webseite").Index(18, -1);
            Map(m => m.Rabatt).Name("Kundenrabatt").Default(decimal.Zero).Index(19, -1).TypeConverter<PrimeDecimalConverter>();
            Map(m => m.Notiz).Name("Notiz").Index(20, -1);

            // Eight settings provide titles for user-defined contact columns, each with an empty
            // string as the fallback.
            var userField1 = Settings.SettingsFactory.Get(Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt1, "");
            var userField2 = Settings.SettingsFactory.Get(Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt2, "");
            var userField3 = Settings.SettingsFactory.Get(Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt3, "");
            var userField4 = Settings.SettingsFactory.Get(Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt4, "");
            var userField5 = Settings.SettingsFactory.Get(Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt5, "");
            var userField6 = Settings.SettingsFactory.Get(Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt6, "");
            var userField7 = Settings.SettingsFactory.Get(Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt7, "");
            var userField8 = Settings.SettingsFactory.Get(Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt8, "");

            // A field is mapped only when its title is not blank. An unset field is then neither
            // exported nor expected on import, while a set title must appear as a header or
            // ReadAll reports that column as missing. Skipped fields leave gaps in the indexes,
            // but the order stays the same.
            if (!string.IsNullOrWhiteSpace(userField1)) Map(m => m.UserField1).Name(userField1).Index(21, -1);
            if (!string.IsNullOrWhiteSpace(userField2)) Map(m => m.UserField2).Name(userField2).Index(22, -1);
            if (!string.IsNullOrWhiteSpace(userField3)) Map(m => m.UserField3).Name(userField3).Index(23, -1);
            if (!string.IsNullOrWhiteSpace(userField4)) Map(m => m.UserField4).Name(userField4).Index(24, -1);
            if (!string.IsNullOrWhiteSpace(userField5)) Map(m => m.UserField5).Name(userField5).Index(25, -1);
            if (!string.IsNullOrWhiteSpace(userField6)) Map(m => m.UserField6).Name(userField6).Index(26, -1);
            if (!string.IsNullOrWhiteSpace(userField7)) Map(m => m.UserField7).Name(userField7).Index(27, -1);
            if (!string.IsNullOrWhiteSpace(userField8)) Map(m => m.UserField8).Name(userField8).Index(28, -1);
        }
    }

    /// <summary>
    /// These titles include spaces and a percent sign, so an imported header must match them
    /// exactly.
    /// </summary>
    public sealed class OfferteMap : ClassMap<DataAccess.DTO.OfferteExportDTO>
    {
        public OfferteMap()
        {
            Map(m => m.OffertenNr).Name("OffertenNr").Default(0L).TypeConverter<PrimeLongConverter>();
            Map(m => m.Version).Name("Version").Default(decimal.Zero);
            // This converter exports the date as dd.MM.yyyy HH:mm:ss and reads that format back,
            // falling back to the current culture and then to the current time.
            Map(m => m.Datum).Name("Datum").TypeConverter<PrimeDateToStringConverter>();
            Map(m => m.OffertenStatusD).Name("Offertenstatus");
            Map(m => m.Betrag).Name("Betrag inkl MWST");
            Map(m => m.Waehrung).Name("Währung");
            Map(m => m.KundenNr).Name("KundenNr").Default(0L).TypeConverter<PrimeLongConverter>();
            Map(m => m.Firmenname).Name("Firma");
            Map(m => m.Anrede).Name("Anrede");
            Map(m => m.Vorname).Name("Vorname");
            Map(m => m.Name).Name("Name");
            Map(m => m.Adresse).Name("Adresse");
            Map(m => m.Postfach).Name("Postfach");
            Map(m => m.Plz).Name("Plz");
            Map(m => m.Ort).Name("Ort");
            Map(m => m.Land).Name("Land");
            Map(m => m.Objekt).Name("Objekt");
            Map(m => m.IhreReferenz).Name("Ihre Referenz");
            Map(m => m.UnsereReferenz).Name("Unsere Referenz");
            Map(m => m.LieferDatum).Name("Lieferdatum");
            Map(m => m.Wahrscheinlichkeit).Name("Abschlusswahrscheinlichkeit [%]");
            Map(m => m.Notiz).Name("Offerten Notiz");
        }
    }

    #endregion ClassMaps
}
