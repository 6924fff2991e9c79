/*
 * Parses register publications into rows of a shared semicolon CSV writer, loads that CSV back
 * into RegisterData entities, prunes stored rows with keyword, canton and legal-form filters, and
 * writes what remains to a 20-column spreadsheet. XML notices go through ImportXml. Text listings
 * go through Import, which cuts the text into canton blocks, then new-entry blocks, then one
 * string per bullet, and parses each string with GetUnternehmen and its Get helpers. Both parsers
 * write to the _csv field, so it must be open for writing first, as ImportAllFiles arranges before
 * its loop. All filters read a snapshot list and delete rows one by one with raw SQL through
 * FastDelete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DataAccess.DAL;
using DataAccess.Models;
using Core.Forms;

namespace Core.Utilities
{
    public class ShabFactory
    {
        /// <summary>
        /// Source of the RegisterData repository and of the raw SQL command used for every delete.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Writer shared by ImportAllFiles, ImportXml and GetUnternehmen. It stays null until
        /// ImportAllFiles creates it, so calling either parser before that throws
        /// NullReferenceException. Import reaches it through GetUnternehmen and also needs it open
        /// for writing.
        /// </summary>
        private CsvFactory _csv = null;

        public ShabFactory(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Deletes every stored row, one SQL statement per row, by the OID of each record in a
        /// fetched list. The loop walks a List already materialised, so the deletes do not alter
        /// what it iterates.
        /// </summary>
        public void DeleteAll()
        {
            IRepository<RegisterData> pRepo = _unitOfWork.Repository<RegisterData>();
            List<RegisterData> pDatas = pRepo.GetAllReadOnly();
            foreach (RegisterData pData in pDatas)
            {
                FastDelete(pData.OID);
            }
        }

        /// <summary>
        /// Keeps only rows whose lowercased Firma or Zweck contains at least one term, deletes the
        /// rest, and returns the number deleted. A term counts as found when removing it shortens
        /// the text. Terms are compared with lowercased text, so they must be lowercase to match,
        /// and an empty term makes String.Replace throw ArgumentException. Example: with terms
        /// {"bau"}, a row with Zweck "Bauarbeiten" (lowered to "bauarbeiten") is kept, and a row
        /// with "bau" in neither field is deleted.
        /// </summary>
        public int FilterInclude(string[] includes)
        {
            int count = 0;
            IRepository<RegisterData> pRepo = _unitOfWork.Repository<RegisterData>();
            List<RegisterData> pDatas = pRepo.GetAllReadOnly();
            foreach (RegisterData pData in pDatas)
            {
                // firmaLength holds the length of Zweck and zweckLength that of Firma. Each one is
                // compared below with the lowercased text of the same field it came from.
                int firmaLength = pData.Zweck.Length;
                int zweckLength = pData.Firma.Length;
                string firma = pData.Firma.ToLower();
                string zweck = pData.Zweck.ToLower();
                // hit stays true only when no term occurs in either field, and only then is the
                // row deleted. An empty term list therefore deletes every row.
                bool hit = true;
                foreach (string filter in includes)
                {
                    if ((zweck.Replace(filter, "").Length != firmaLength) || (firma.Replace(filter, "").Length != zweckLength))
                    {
                        hit = false;
                        break;
                    }
                }

                if (hit)
                {
                    FastDelete(pData.OID);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Deletes each row whose lowercased Firma or Zweck contains any of the terms and returns
        /// the count. The break makes sure a row is deleted and counted once even when several
        /// terms match. The lowercase and non-empty term rules of FilterInclude apply here too, and
        /// an empty list deletes nothing.
        /// </summary>
        public int FilterExclude(string[] excludes)
        {
            int count = 0;
            IRepository<RegisterData> pRepo = _unitOfWork.Repository<RegisterData>();
            List<RegisterData> pDatas = pRepo.GetAllReadOnly();
            foreach (RegisterData pData in pDatas)
            {
                int firmaLength = pData.Zweck.Length;
                int zweckLength = pData.Firma.Length;
                string firma = pData.Firma.ToLower();
                string zweck = pData.Zweck.ToLower();
                foreach (string filter in excludes)
                {
                    if ((zweck.Replace(filter, "").Length != firmaLength) || (firma.Replace(filter, "").Length != zweckLength))
                    {
                        FastDelete(pData.OID);
                        count++;
                        break;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Deletes rows whose Zweck, after its first "tatbestände:" marker, mentions bilanz,
        /// inventar or einzelunternehmen. It writes the Firma of each deleted row, one per line, to
        /// umwandlung.txt in the current working directory, replacing any earlier file. Rows
        /// without the marker are never touched. Example: a Zweck of "... Tatbestände: Übernahme
        /// gemäss Bilanz ..." contains "bilanz" after the marker once lowered, so that row is
        /// deleted and listed.
        /// </summary>
        public int FilterUmwandlung()
        {
            string firms = "";
            List<string> filters = new List<string>(){ "bilanz", "inventar", "einzelunternehmen" };
            int count = 0;
            IRepository<RegisterData> pRepo = _unitOfWork.Repository<RegisterData>();
            List<RegisterData> pDatas = pRepo.GetAllReadOnly();
            foreach (RegisterData pData in pDatas)
            {
                int zweckLength = pData.Zweck.Length;
                string zweck = pData.Zweck.ToLower();
                // Split yields more than one part only when the marker occurs. results[1] is the
                // text between the first marker and any second one, so text after a later marker
                // is not examined.
                string[] results = zweck.Split(new string[] { "tatbestände:" }, StringSplitOptions.None);
                if (results.Length > 1)
                {
                    zweck = results[1];
                    zweckLength = zweck.Length;
                    foreach (string filter in filters)
                    {
                        if ((zweck.Replace(filter, "").Length != zweckLength))
                        {
                            FastDelete(pData.OID);
                            count++;
                            firms = firms + pData.Firma + Environment.NewLine;
                            break;
                        }
                    }
                }
            }

            // The file is written even when nothing matched, which leaves it empty.
            File.WriteAllText("umwandlung.txt", firms);

            return count;
        }

        /// <summary>
        /// Keeps only rows with Kanton "zh" and Rechtsform "gmbh", both compared case-insensitively
        /// through ToLower, and deletes everything else. The else makes sure each row is deleted
        /// and counted at most once. A null Kanton or Rechtsform throws NullReferenceException.
        /// </summary>
        public int FilterKantonRechtsform()
        {
            int count = 0;
            IRepository<RegisterData> pRepo = _unitOfWork.Repository<RegisterData>();
            List<RegisterData> pDatas = pRepo.GetAllReadOnly();
            foreach (RegisterData pData in pDatas)
            {
                if (pData.Kanton.ToLower() != "zh")
                {
                    FastDelete(pData.OID);
                    count++;
                }
                else 
                if (pData.Rechtsform.ToLower() != "gmbh")
                {
                    FastDelete(pData.OID);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Deletes rows whose Rechtsform is neither "gmbh" nor "einzelunternehmen"
        /// (case-insensitive), and rows with a blank Name. It returns the number of deletions
        /// issued.
        /// </summary>
        public int FilterNurAgGmbhEinzelFirma()
        {
            int count = 0;
            IRepository<RegisterData> pRepo = _unitOfWork.Repository<RegisterData>();
            List<RegisterData> pDatas = pRepo.GetAllReadOnly();
            foreach (RegisterData pData in pDatas)
            {
                if ((pData.Rechtsform.ToLower() != "gmbh") && (pData.Rechtsform.ToLower() != "einzelunternehmen"))
                {
                    FastDelete(pData.OID);
                    count++;
                }
                else if (string.IsNullOrWhiteSpace(pData.Name))
                {
                    FastDelete(pData.OID);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Runs a DELETE directly against the RegisterData table through the unit of work instead
        /// of the repository. The Guid is formatted into the quoted literal in its standard
        /// hyphenated form.
        /// </summary>
        public void FastDelete(Guid oid)
        {
            string sql = "DELETE FROM [RegisterData] WHERE OID = '" + oid + "';";
            _unitOfWork.ExecuteSqlCommand(sql, true);
        }

        /// <summary>
        /// Replaces the file with a new workbook. It bolds and sizes columns 1 to 20, writes the
        /// header in row 1, then writes one row per stored record starting at row 2. Columns with
        /// no source, such as Kundennummer, Titel and Funktion, get empty strings, so every record
        /// fills all 20 columns. Street and house number come from splitting Adresse with
        /// AdressFactory.
        /// </summary>
        public void ExportExcel(string file)
        {
            if (File.Exists(file))
            {
                File.Delete(file);
            }

            int row = 1;
            ExcelFactory excel = new ExcelFactory();
            excel.OpenFile(file);
            excel.OpenSheet("Sheet1");

            for (int i = 1; i <= 20; i++)
            {
                excel.SetCellFontBold(1, i);
            }

            excel.SetColumnWidth(1, 20);
            excel.SetColumnWidth(2, 25);
            excel.SetColumnWidth(3, 15);
            excel.SetColumnWidth(4, 15);
            excel.SetColumnWidth(5, 30);
            excel.SetColumnWidth(6, 30);
            excel.SetColumnWidth(7, 15);
            excel.SetColumnWidth(8, 45);
            excel.SetColumnWidth(9, 30);
            excel.SetColumnWidth(10, 20);
            excel.SetColumnWidth(11, 15);
            excel.SetColumnWidth(12, 30);
            excel.SetColumnWidth(13, 15);
            excel.SetColumnWidth(14, 15);
            excel.SetColumnWidth(15, 30);
            excel.SetColumnWidth(16, 20);
            excel.SetColumnWidth(17, 20);
            excel.SetColumnWidth(18, 20);
            excel.SetColumnWidth(19, 20);
            excel.SetColumnWidth(20, 20);

            excel.SetCellValue(row, 1, "Kundennummer");
            excel.SetCellValue(row, 2, "Persönliche Anrede");
            excel.SetCellValue(row, 3, "Anrede");
            excel.SetCellValue(row, 4, "Titel");
            excel.SetCellValue(row, 5, "Vorname");
            excel.SetCellValue(row, 6, "Nachname");
            excel.SetCellValue(row, 7, "Funktion");
            excel.SetCellValue(row, 8, "Firma");
            excel.SetCellValue(row, 9, "Firma (Zusatz)");
            excel.SetCellValue(row, 10, "Adresszusatz");
            excel.SetCellValue(row, 11, "Postfach");
            excel.SetCellValue(row, 12, "Strasse");
            excel.SetCellValue(row, 13, "Nr.");
            excel.SetCellValue(row, 14, "PLZ (*)");
            excel.SetCellValue(row, 15, "Ort (*)");
            excel.SetCellValue(row, 16, "Land (ohne Schweiz)");
            excel.SetCellValue(row, 17, "Aktionscode");
            excel.SetCellValue(row, 18, "Individueller Text 1");
            excel.SetCellValue(row, 19, "Individueller Text 2");
            excel.SetCellValue(row, 20, "Individueller Text 3");
            row++;

            IRepository<RegisterData> pRepo = _unitOfWork.Repository<RegisterData>();
            List<RegisterData> pDatas = pRepo.GetAllReadOnly();
            foreach (RegisterData pData in pDatas)
            {
                // Only an Anrede exactly equal to "Frau" gives the female greeting. Every other
                // value, empty included, gets "Sehr geehrter Herr".
                string persAnrede = "Sehr geehrter Herr";
                if (pData.Anrede == "Frau")
                {
                    persAnrede = "Sehr geehrte Frau";
                }

                excel.SetCellValue(row, 1, "");
                excel.SetCellValue(row, 2, persAnrede);
                excel.SetCellValue(row, 3, pData.Anrede);
                excel.SetCellValue(row, 4, "");
                excel.SetCellValue(row, 5, pData.Vorname);
                excel.SetCellValue(row, 6, pData.Name);
                excel.SetCellValue(row, 7, "");
                excel.SetCellValue(row, 8, pData.Firma);
                excel.SetCellValue(row, 9, pData.FirmaCo);
                excel.SetCellValue(row, 10, "");
                excel.SetCellValue(row, 11, pData.Postfach);
                excel.SetCellValue(row, 12, AdressFactory.GetStrasseOhneNummer(pData.Adresse));
                excel.SetCellValue(row, 13, AdressFactory.GetStrassenNummer(pData.Adresse));
                excel.SetCellValue(row, 14, pData.Plz);
                excel.SetCellValue(row, 15, pData.Ort);
                excel.SetCellValue(row, 16, "");
                excel.SetCellValue(row, 17, "");
                excel.SetCellValue(row, 18, "");
                excel.SetCellValue(row, 19, "");
                excel.SetCellValue(row, 20, "");

                row++;
            }
            excel.Save();
        }

        public void ImportTextFromPdf(string file)
        {

        }

        /// <summary>
        /// Imports in two passes. First, every *.xml file in dir is parsed into one semicolon CSV
        /// at fileout; dir is created if missing, so an empty folder imports nothing. Second, that
        /// CSV is read back as RegisterData and inserted through the repository with a single Save.
        /// The header comes from RegisterData, so each line ImportXml writes must list its values
        /// in that same column order. Stored rows are not compared with new ones, so importing the
        /// same files twice inserts them twice.
        /// </summary>
        public void ImportAllFiles(string dir, string fileout)
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            if (File.Exists(fileout))
            {
                File.Delete(fileout);
            }

            _csv = new CsvFactory(";", false);
            _csv.InitWrite(fileout, false);
            _csv.WriteHeader<RegisterData>();

            try
            {
                string[] files = Directory.GetFiles(dir, "*.xml");
                foreach (string file in files)
                {
                    ImportXml(file);
                }
            }
            finally
            {
                // The writer is disposed before the file is reopened for reading, so all written lines
                // are on disk before they are read.
                _csv.Dispose();
            }

            // _csv is reused as a reader here, so after this method it no longer holds a writer.
            _csv = new CsvFactory(";", false);
            List<RegisterData> datas;
            try
            {
                _csv.InitRead(fileout);
                datas = _csv.ReadAll<RegisterData>();
            }
            finally
            {
                _csv.Dispose();
            }
            IRepository<RegisterData> pRepo = _unitOfWork.Repository<RegisterData>();
            foreach (RegisterData data in datas)
            {
                // Each CSV record is copied into a fresh entity from Create rather than inserted
                // directly, so CopyEntity decides which fields are stored.
                pRepo.Insert(CopyEntity(pRepo.Create(),data));
            }
            pRepo.Save();
        }

        /// <summary>
        /// Copies the imported fields onto entity and returns it. Land is always set to "Schweiz".
        /// Properties not listed, such as Postfach and OID, keep whatever values entity already
        /// had.
        /// </summary>
        public RegisterData CopyEntity(RegisterData entity, RegisterData import)
        {
            entity.Adresse = import.Adresse;
            entity.Anrede = import.Anrede;
            entity.CHNR = import.CHNR;
            entity.Publikation = import.Publikation;
            entity.Datum = import.Datum;
            entity.Firma = import.Firma;
            entity.FirmaCo = import.FirmaCo;
            entity.Kanton = import.Kanton;
            entity.Name = import.Name;
            entity.Ort = import.Ort;
            entity.Plz = import.Plz;
            entity.Rechtsform = import.Rechtsform;
            entity.Vorname = import.Vorname;
            entity.Zweck = import.Zweck;
            entity.Meldungsnr = import.Meldungsnr;
            entity.Land = "Schweiz";
            return entity;
        }

        /// <summary>
        /// Reads one XML notice and appends one CSV line. Each section is the first element with
        /// that tag anywhere in the document. The null-conditional chains give null for a missing
        /// element, so most absent parts become null columns rather than errors. publicationText,
        /// publicationDate and journalDate are required, because splitting and DateTime.Parse throw
        /// on null.
        /// </summary>
        public void ImportXml(string file)
        {
            XmlDocument doc = new XmlDocument();

            doc.Load(file);

            XmlNode company = doc.GetElementsByTagName("company").Item(0);
            XmlNode address = doc.GetElementsByTagName("address").Item(0);
            XmlNode cantons = doc.GetElementsByTagName("cantons").Item(0);
            XmlNode purpose = doc.GetElementsByTagName("purpose").Item(0);
            XmlNode publicationDate = doc.GetElementsByTagName("publicationDate").Item(0);
            XmlNode journalDate = doc.GetElementsByTagName("journalDate").Item(0);
            XmlNode publicationText = doc.GetElementsByTagName("publicationText").Item(0);
            XmlNode meta = doc.GetElementsByTagName("meta").Item(0);

            string publikation = "";
            string chnr = "";
            string uid = "";
            string firma = "";
            string rechtsform = "";
            string firmaco = "";
            string adresse = "";
            string plz = "";
            string ort = "";
            string kanton = "";
            string zweck = "";
            string vorname = "";
            string personname = "";
            string anrede = "";
            string datum = "";


            chnr = meta?.SelectSingleNode("id")?.InnerText.Trim();
            firma = company?.SelectSingleNode("name")?.InnerText.Trim();
            uid = company?.SelectSingleNode("uid")?.InnerText.Trim();
            // Concatenation treats null as empty. Street "Bahnhofstrasse" with houseNumber "1"
            // gives "Bahnhofstrasse 1", a missing number gives "Bahnhofstrasse", and both missing
            // give an empty string after the outer Trim.
            adresse = (address?.SelectSingleNode("street")?.InnerText.Trim()
                       + " " + address?.SelectSingleNode("houseNumber")?.InnerText.Trim()).Trim();
            plz = address?.SelectSingleNode("swissZipCode")?.InnerText.Trim();
            ort = address?.SelectSingleNode("town")?.InnerText.Trim();
            firmaco = address?.SelectSingleNode("addressLine1")?.InnerText.Trim();
            // addressLine1 is kept only when it is a c/o line. Any other value becomes empty, and
            // a missing element stays null.
            if (firmaco != null && !firmaco.ToLower().StartsWith("c/o"))
            {
                firmaco = "";
            }

            // InnerText concatenates the text of all child nodes, so several cantons run together
            // without a separator.
            kanton = cantons?.InnerText.Trim();
            zweck = publicationText?.InnerText.Trim();
            // persons[1] is the text after the first "Eingetragene Personen:" and is read as
            // surname, then first name. Example: "Eingetragene Personen: Muster, Hans, von Bern,
            // ..." gives personname "Muster" and vorname "Hans". Text after the marker that has no
            // comma throws IndexOutOfRangeException at vpersons[1].
            string[] persons = SplitString(publicationText?.InnerText,
                "Eingetragene Personen:");
            if (persons.Length > 1)
            {
                string[] vpersons = SplitString(persons[1], ",");
                vorname = vpersons[1].Trim();
                personname = vpersons[0].Trim();
            }

            anrede = "Herr";

            // The gender check looks only at text before the first signature phrase, and the
            // InString match is case-sensitive.
            string[] testFrau = SplitString(publicationText?.InnerText,
                "Einzelunterschrift", "Kollektivunterschrift");

            if (InString(testFrau[0], "Inhaberin", "Gesellschafterin", "Präsidentin", "Geschäftsführerin"))
            {
                anrede = "Frau";
            }

            // A second comma field that starts with "in " names a place, as in "Muster AG, in
            // Bern", so all three person fields are cleared.
            if (vorname.StartsWith("in "))
            {
                anrede = "";
                vorname = "";
                personname = "";
            }

            // An unknown or missing legal-form code maps to an empty string.
            rechtsform = GetRechtsform(company?.SelectSingleNode("legalForm")?.InnerText).Trim();
            // Both dates are reformatted as yyyy-MM-dd. DateTime.Parse uses the current culture
            // and throws on a missing or unparseable value.
            publikation = DateTime.Parse(publicationDate?.InnerText).ToString("yyyy-MM-dd");
            datum = DateTime.Parse(journalDate?.InnerText).ToString("yyyy-MM-dd");

            // The column order here must match the RegisterData header written in ImportAllFiles.
            _csv.WriteLine(new string[] { datum, publikation, chnr, uid, firma, rechtsform, firmaco, anrede, vorname, personname, adresse, plz, ort, kanton, zweck });
        }

        /// <summary>
        /// Maps a four-character legal-form code to its German name by exact, case-sensitive match.
        /// Codes not listed, null included, give an empty string.
        /// </summary>
        public string GetRechtsform(string nummer)
        {
            if (nummer == "0106") return "Aktiengesellschaft";
            if (nummer == "0107") return "GmbH";
            if (nummer == "0110") return "Stiftung";
            if (nummer == "0103") return "Kollektivgesellschaft";
            if (nummer == "0101") return "Einzelunternehmen";
            if (nummer == "0108") return "Genossenschaft";
            if (nummer == "0105") return "Kommanditaktiengesellschaft";
            if (nummer == "0104") return "Kommanditgesellschaft";
            if (nummer == "0111") return "Ausländische Niederlassung";
            if (nummer == "0151") return "Schweizerische Zweigniederlassung";
            if (nummer == "0109") return "Verein";
            if (nummer == "0117") return "Institut des öffentichen Rechts";
            if (nummer == "0113") return "Besondere Rechtsform";
            if (nummer == "0220") return "Verwaltung";
            if (nummer == "0118") return "Nichtkaufmännische Prokuren";
            if (nummer == "0115") return "Investmentgesellschaft mit variablem Kapital";
            if (nummer == "0116") return "Investmentgesellschaft mit festem Kapital";
            if (nummer == "0234") return "Öffentliches Unternehmen einer Körperschaft";
            if (nummer == "0114") return "Kommanditgesellschaft für kollektive Kapitalanlagen";
            if (nummer == "0312") return "Ausländische Niederlassung nicht im Handelsregister";
            if (nummer == "0232") return "Öffentliches Unternehmen des Bezirks";
            if (nummer == "0233") return "Öffentliches Unternehmen der Gemeinde";
            if (nummer == "0119") return "Haupt von Gemeinschaften";
            if (nummer == "0230") return "Öffentliches Unternehmen des Bundes";
            if (nummer == "0231") return "Öffentliches Unternehmen des Kantons";
            if (nummer == "0223") return "Verwaltung Gemeinde";
            if (nummer == "0327") return "Ausländisches öffentliches Unternehmen";
            if (nummer == "0302") return "Einfache Gesellschaft";
            if (nummer == "0224") return "Öffentlich-rechtliche Körperschaft Verwaltung";
            if (nummer == "0221") return "Verwaltung Kanton";
            if (nummer == "0441") return "Ausländische Unternehmen";
            if (nummer == "0222") return "Verwaltung Bezirk";
            if (nummer == "0328") return "Ausländische öffentliche Verwaltung";
            if (nummer == "0329") return "Internationale Organisation";

            return "";
        }

        /// <summary>
        /// Parses one text listing. The file is read in the system's ANSI code page and blank lines
        /// are dropped. Page-header and weekday lines are removed by prefix, which also trims every
        /// remaining line. French and Italian section headings are removed by exact match, leaving
        /// German headings such as Neueintragungen as block markers. Each GetKanton call then
        /// handles one canton block.
        /// </summary>
        public void Import(string file)
        {
            List<string> lines = new List<string>();

            string[] data = File.ReadAllLines(file, System.Text.Encoding.Default);

            data = RemoveEmtyLines(data);

            data = GetFilterdStartWith(data, "Handelsregister - Registre du commerce - Registro di commercio");
            data = GetFilterdStartWith(data, "Montag - Lundi - Lunedì");
            data = GetFilterdStartWith(data, "Dienstag - Mardi - Martedì");
            data = GetFilterdStartWith(data, "Mittwoch - Mercredi - Mercoledì");
            data = GetFilterdStartWith(data, "Donnerstag - Jeudi - Giovedì");
            data = GetFilterdStartWith(data, "Freitag - Vendredi - Venerdì");
            data = GetFilterd(data, "Nouvelles inscriptions");
            data = GetFilterd(data, "Nuove iscrizioni");
            data = GetFilterd(data, "Mutations");
            data = GetFilterd(data, "Mutazioni");
            data = GetFilterd(data, "Radiations");
            data = GetFilterd(data, "Cancellazioni");

            // Each canton block runs from the line equal to its code to the next of the two
            // following codes. That way a canton whose successor has no section still ends at the
            // code after it. ZH ends at the "Konkurse" line. A code without an exact-match line
            // yields no block and writes nothing.
            GetKanton(file, data, "AG", "AR", "BE");
            GetKanton(file, data, "AR", "BE", "BL");
            GetKanton(file, data, "BE", "BL", "BS");
            GetKanton(file, data, "BL", "BS", "FR");
            GetKanton(file, data, "BS", "FR", "GE");
            GetKanton(file, data, "FR", "GE", "GL");
            GetKanton(file, data, "GE", "GL", "GR");
            GetKanton(file, data, "GL", "GR", "JU");
            GetKanton(file, data, "GR", "JU", "LU");
            GetKanton(file, data, "JU", "LU", "NE");
            GetKanton(file, data, "LU", "NE", "NW");
            GetKanton(file, data, "NE", "NW", "OW");
            GetKanton(file, data, "NW", "OW", "SG");
            GetKanton(file, data, "OW", "SG", "SH");
            GetKanton(file, data, "SG", "SH", "SO");
            GetKanton(file, data, "SH", "SO", "SZ");
            GetKanton(file, data, "SO", "SZ", "TG");
            GetKanton(file, data, "SZ", "TG", "TI");
            GetKanton(file, data, "TG", "TI", "UR");
            GetKanton(file, data, "TI", "UR", "VD");
            GetKanton(file, data, "UR", "VD", "VS");
            GetKanton(file, data, "VD", "VS", "ZG");
            GetKanton(file, data, "VS", "ZG", "ZH");
            GetKanton(file, data, "ZG", "ZH", "Konkurse");
            GetKanton(file, data, "ZH", "Konkurse", "Konkurse");
        }

        /// <summary>
        /// Narrows lines to the canton's block, then to its new-entry section up to Mutationen or
        /// Löschungen. It joins the remaining lines into one string per bullet and passes those to
        /// GetUnternehmen, with split1 as the canton. The lines parameter is reassigned locally, so
        /// the caller's array is not changed.
        /// </summary>
        public void GetKanton(string file, string[] lines, string split1,
        string split2, string split3)
        {
            lines = GetText(lines, split1, split2, split3);
            lines = GetText(lines, "Neueintragungen", "Mutationen", "Löschungen");
            lines = GetSplit(lines, "•");
            GetUnternehmen(file, lines, split1);
        }

        /// <summary>
        /// Parses each bullet entry into one CSV line. Every entry runs in its own try block: a
        /// malformed entry shows a modal ExceptionForm naming the file and the entry, and the loop
        /// continues with the next entry once the dialog closes. A Mutationen or Löschungen line
        /// ends the whole list.
        /// </summary>
        public void GetUnternehmen(string file, string[] lines, string kanton)
        {
            foreach (string lineOrig in lines)
            {
                try
                {
                    string line = lineOrig;

                    if (line.Trim() == "")
                    {
                        continue;
                    }

                    // A heading shows up as its own entry when GetText found no end marker and
                    // kept the heading line. GetSplit turns that leftover text into a separate
                    // string, which is skipped here.
                    if (line.Trim() == "Neueintragungen")
                    {
                        continue;
                    }

                    if (line.Trim() == "Mutationen")
                    {
                        break;
                    }

                    if (line.Trim() == "Löschungen")
                    {
                        break;
                    }

                    string firma = "";
                    string hrnrA = "";
                    string hrnrN = "";
                    string uid = "";
                    string form = "";
                    string adrcom = "";
                    string anrede = "";
                    string vorname = "";
                    string name = "";
                    string adresse = "";
                    string plz = "";
                    string ort = "";
                    string datum = "";
                    string zweck = "";

                    string[] data;
                    // Rewrites " CHE" followed by a digit as " CHE-" plus that digit. For example,
                    // " CHE123.456.789" becomes " CHE-123.456.789", so the split on " CHE-" below
                    // finds it.
                    for (int ab = 0; ab < 10; ab++)
                    {
                        line = line.Replace(" CHE" + ab, " CHE-" + ab);
                    }

                    // The date comes from the file name with underscores turned into hyphens, so
                    // the name must be a date that DateTime.Parse accepts. ToString() without a
                    // format uses the current culture's general date-time pattern.
                    datum = DateTime.Parse(Path.GetFileNameWithoutExtension(file).Replace("_", "-")).ToString();
                    firma = GetFirma(line);
                    form = GetForm(line);

                    data = SplitString(line,
                        " CHE-");
                    // Takes 12 characters after "CHE-" and removes spaces. A UID body such as
                    // "123.456.789" is 11 characters, so the twelfth is often the following comma
                    // or period, which is stripped below. Example: "CHE-123.456.789, Hauptstrasse
                    // 1" gives "123.456.789," and then "CHE-123.456.789". A missing " CHE-" or
                    // fewer than 12 following characters throws, and the entry is reported.
                    uid = "CHE-" + data[1].Substring(0, 12).Replace(" ", "").Trim();

                    if (uid.EndsWith("."))
                    {
                        uid = uid.Substring(0, uid.Length - 1);
                    }

                    if (uid.EndsWith(","))
                    {
                        uid = uid.Substring(0, uid.Length - 1);
                    }

                    // German and Italian entries, and French ones whose UID is followed by a
                    // comma, carry the address after the UID. The text after " CHE-" is split on
                    // commas and scanned by GetAdressePlzOrt, whose out value replaces the adresse
                    // set just before.
                    if (line.IndexOf("Tagesregister-Nr.", StringComparison.Ordinal) >= 0
                        || line.IndexOf("Registro giornaliero no", StringComparison.Ordinal) >= 0
                        || (line.IndexOf("Registre journalier no", StringComparison.Ordinal) >= 0
                            && line.Replace(" ", "").IndexOf(uid + ",", StringComparison.Ordinal) >= 0))
                    {
                        data = SplitString(data[1], ",");

                        adrcom = "";
                        adresse = data[1].Trim();

                        GetAdressePlzOrt(data, out adresse, out plz, out ort);

                        // A c/o line moves to adrcom, and the next comma field becomes the street.
                        if (adresse.StartsWith("c/o"))
                        {
                            adrcom = adresse;
                            adresse = data[2].Trim();
                        }
                    }

                    // French entries whose UID is followed by a period carry the address before
                    // it, so the text before " CHE-" is split instead. An address that starts with
                    // c/o, bei, Cà or Zweigniederlassung moves to adrcom, and the fourth-last
                    // comma field becomes the street.
                    if (line.IndexOf("Registre journalier no", StringComparison.Ordinal) >= 0
                        && line.Replace(" ", "").IndexOf(uid + ".", StringComparison.Ordinal) >= 0)
                    {
                        data = SplitString(data[0], ",");

                        adrcom = "";
                        adresse = data[data.Length - 3].Trim();

                        GetAdressePlzOrt(data, out adresse, out plz, out ort);

                        if (adresse.StartsWith("c/o") || adresse.StartsWith("bei ") || adresse.StartsWith("Cà ") ||
                            adresse.StartsWith("Zweigniederlassung"))
                        {
                            adrcom = adresse;
                            adresse = data[data.Length - 4].Trim();
                        }
                    }

                    // Inserts a space before a digit that directly follows a character other than
                    // a digit, space or hyphen. "Hauptstrasse12" becomes "Hauptstrasse 12", while
                    // "12a" and "A-12" stay as they are.
                    char[] chars = adresse.ToCharArray();
                    List<char> newChars = new List<char>();
                    for (int i = 0; i < chars.Length; i++)
                    {
                        if (i > 0 && Char.IsDigit(chars[i]) && !Char.IsDigit(chars[i - 1]) && chars[i - 1] != ' ' &&
                            chars[i - 1] != '-')
                        {
                            newChars.Add(' ');
                        }

                        newChars.Add(chars[i]);
                    }

                    adresse = String.Join("", newChars);

                    // The register numbers come from the text after the daily-register marker and
                    // the first "vom", "du" or "del" that follows it. That text is split on "/":
                    // the first field becomes hrnrA and the third hrnrN, so fewer than three
                    // fields throws and the entry is reported.
                    data = SplitString(line, "Tagesregister-Nr.", "Registro giornaliero no", "Registre journalier no");
                    data = SplitString(data[1].Trim(), "vom", "du", "del");
                    data = SplitString(data[1].Trim(), "/");
                    hrnrA = data[0].Trim();
                    hrnrN = data[2].Trim();
                    zweck = GetZweck(line);

                    // Out arguments bind by position: vorname receives GetNamen's anrede, name
                    // receives its vorname, and anrede receives its name. Written in that order,
                    // the CSV columns carry salutation, first name and surname, the same order
                    // ImportXml uses.
                    GetNamen(line, out vorname, out name, out anrede);

                    _csv.WriteLine(new string[]
                    {
                        datum, hrnrA, hrnrN, uid, firma, form, adrcom, vorname, name, anrede, adresse, plz, ort, kanton,
                        zweck
                    });
                }
                catch (Exception e)
                {
                    using (var exceptionForm = new ExceptionForm(e, "Shab Import: " + Path.GetFileName(file) + " in line: " + lineOrig, "", false)) exceptionForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Cuts the entry at the first seat phrase (", in ", ", à ", ", Le ") to get the name.
        /// Then, for each legal-form token found, it keeps the text before the token's first
        /// occurrence and re-appends the token without commas, which drops anything after the form.
        /// Example: "Alpha AG Holding" matches " AG " and becomes "Alpha AG". Tokens are
        /// case-sensitive and are applied in list order to the already shortened name.
        /// </summary>
        public string GetFirma(string firma)
        {
            string[] split = SplitString(firma,
                ", in ", ", à ", ", Le ");

            firma = split[0].Trim();

            string[] fchecks = new string[]
            {
                " AG ", " GmbH", " SA ",
                " ag ", " gmbh", " Ltd",
                " Sàrl", " Sagl", " S.a.g.l.", " S.à.r.l.",
                " SAGL", " SARL",
                " AG,", " GmbH,", " SA,", " LTD.,", " INC.,", " d.o.o.,", " S.à r.l.,", " GMBH,", " LTD,", " AG,",
                " LIMITED,", " S.L.,", "  S.à.r.l.,"
            };
            foreach (string sFirma in fchecks)
            {
                split = SplitString(firma,
                    sFirma);
                if (split.Length > 1)
                {
                    firma = split[0].Trim() + " " + sFirma.Replace(",", "").Trim();
                }
            }

            return firma;
        }

        /// <summary>
        /// Finds the first contact person. The text after the first person or role marker is cut at
        /// the daily-register marker and split on ";" into persons, each read as surname, first
        /// name. The German, French and Italian markers are tried first, and the second marker set
        /// only when none of them is found. The first person who passes the checks below sets all
        /// three outputs. Any exception, for example a person without a comma, is swallowed,
        /// leaving whatever was assigned before it.
        /// </summary>
        public void GetNamen(string line, out string anrede, out string vorname,
            out string name)
        {
            anrede = "";
            vorname = "";
            name = "";

            try
            {
                string[] data = SplitString(line,
                    "Eingetragene Personen:", "Personne(s) inscrite(s):", "Persone iscritte:",
                    "Titulaire:", "Administration:", "signature individuelle:",
                    "Associée:", "Associés:", "Associées-gérantes:", "Associé-gérant:",
                    "Associé- gérant:", "Associé:", "Associée-gérante:",
                    "Personne(s) inscrite( s):", "Conseil de fondation:");

                if (data.Length == 1)
                {
                    data = SplitString(line,
                        "signature individuelle.", "Comité:",
                        "Associé commanditaire:",
                        "signature collective à deux:",
                        "Associés-gérants:",
                        "Membres du comité:", "Associées:", "Personne( s) inscrite(s):");
                }

                if (data.Length > 1)
                {
                    data = SplitString(data[1], "Tagesregister-Nr.", "Registro giornaliero no", "Registre journalier no");
                    data = SplitString(data[0].Trim(), ";");

                    foreach (string dataItem in data)
                    {
                        if (dataItem.Trim() != "")
                        {
                            string[] vdata = SplitString(dataItem.Trim(), ",");
                            name = vdata[0].Trim();
                            vorname = vdata[1].Trim();
                            // When the second field is a particle, a role or a joined pair instead
                            // of a first name, the first field holds "Surname Firstname". Its
                            // first word, or two words for a "von" surname, becomes the name and
                            // the rest the first name. Example: "Dupont Jean, de Genève" gives
                            // name "Dupont" and vorname "Jean".
                            if (vorname.StartsWith("de ") || vorname.StartsWith("du ") || vorname.StartsWith("d'")
                                || vorname.StartsWith("à ") || vorname.StartsWith("des ") || vorname.StartsWith("et ")
                                || vorname.StartsWith("gérant") || vorname.StartsWith("président") ||
                                vorname.IndexOf(" et ", StringComparison.Ordinal) >= 0)
                            {
                                string[] sname = SplitString(name.Trim(), " ");
                                name = sname[0];
                                if (name.Trim().ToLower().StartsWith("von"))
                                {
                                    name = sname[0] + " " + sname[1];
                                }

                                vorname = vdata[0].Trim().Replace(name, "").Trim();
                            }

                            // A person that looks like a place or a company is cleared, and the
                            // next person is tried. That covers first names starting with "in ",
                            // "(", INC. or LLC, or containing SA, AG, Sàrl and similar forms.
                            if (vorname.StartsWith("in ") || vorname.ToUpper().StartsWith("(")
                                || vorname.ToUpper().StartsWith("INC.") || vorname.ToUpper().StartsWith("LLC") ||
                                vorname.ToUpper().StartsWith("SA ")
                                || vorname.IndexOf("Sàrl", StringComparison.Ordinal) >= 0 ||
                                vorname.ToUpper().IndexOf(" SA ", StringComparison.Ordinal) >= 0
                                || vorname.ToUpper().IndexOf(" SA' ", StringComparison.Ordinal) >= 0 ||
                                vorname.ToUpper().IndexOf(" S.A. ", StringComparison.Ordinal) >= 0
                                || vorname.ToUpper().IndexOf(" AG ", StringComparison.Ordinal) >= 0 ||
                                vorname.ToUpper().IndexOf(" CORPORATION ", StringComparison.Ordinal) >= 0
                                || vorname.IndexOf(" contrôle ", StringComparison.Ordinal) >= 0)
                            {
                                name = "";
                                vorname = "";
                                continue;
                            }

                            vorname = vorname.Replace("(nom d'usage Larive)", "").Replace("(1960)", "")
                                .Replace("genannt Alex", "").Replace("(genannt Andi)", "").Trim();
                            // The salutation is computed before the titles are stripped below, so
                            // Dr. and Prof. in either field still reach GetAnrede.
                            anrede = GetAnrede(vorname, name);
                            name = name.Replace("Dr.", "").Replace("dr.", "").Replace("med.", "").Replace("jur.", "")
                                .Replace("iur.", "").Replace("Prof.", "").Replace("prof.", "").Trim();
                            vorname = vorname.Replace("Dr.", "").Replace("dr.", "").Replace("med.", "")
                                .Replace("jur.", "").Replace("iur.", "").Replace("Prof.", "").Replace("prof.", "")
                                .Trim();
                            // Only the first usable person is returned.
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the purpose text: everything after the first purpose marker, cut in five passes.
        /// Each pass stops at the first marker of a following section (persons, capital, register
        /// and similar) and keeps the part before it. Variants without spaces cover words that ran
        /// together when lines were joined. Without a purpose marker the result is empty.
        /// </summary>
        public string GetZweck(string line)
        {
            string zweck = "";

            string[] data = SplitString(line,
                "Zweck:", "But:", "Scopo:", "Objet de l'entreprise:", "But de l'entreprise:", "Angaben zur Zweigniederlassung:");

            if (data.Length > 1)
            {
                data = SplitString(data[1],
                    "Eingetragene Personen:", "EingetragenePersonen:", "(cf. acte", "(cf.acte", "Persone iscritte:",
                    "Personeiscritte:", "Weitere Adresse:", "WeitereAdresse:");

                data = SplitString(data[0],
                    "Stammkapital:", "Capital:", "Capitale azionario:", "Capitaleazionario:", "Anteilscheine:");

                data = SplitString(data[0],
                    "Aktienkapital:", "Capital-actions:", "Capitale sociale:", "Capitalesociale:",
                    "Conseil de fondation:");

                data = SplitString(data[0],
                    "Übernimmt Aktiven und Passiven", "(cf. statuts", "Capital social:", "(cf.statuts",
                    "Capitalsocial:");

                data = SplitString(data[0],
                    "Mittel:", "Registre journalier", "Registrejournalier", "Personne(s) inscrite(s):",
                    "Personne(s)inscrite(s):");

                zweck = data[0].Trim();
            }

            return zweck;
        }

        /// <summary>
        /// Scans comma fields for the first one that starts with a digit and reads it as postcode
        /// and town. The field before it is the street, or the one before that when it is a c/o
        /// line. Example: [" Alpha AG", " Hauptstrasse 5", " 3000 Bern"] gives adresse
        /// "Hauptstrasse 5", plz "3000" and ort "Bern". A postcode field shorter than 6 characters
        /// takes both values from the next field, which throws if there is none. With no digit
        /// field, all three stay empty.
        /// </summary>
        public void GetAdressePlzOrt(string[] data, out string adresse, out string plz, out string ort)
        {
            plz = "";
            ort = "";
            adresse = "";
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i].Trim() != "" && Char.IsDigit(char.Parse(data[i].Trim().Substring(0, 1))))
                {
                    if (i - 1 >= 0)
                    {
                        adresse = data[i - 1].Trim();
                    }

                    if (adresse.Trim().ToLower().StartsWith("c/o") && i - 2 >= 0)
                    {
                        adresse = data[i - 2].Trim();
                    }

                    if (data[i].Trim().Length >= 6)
                    {
                        plz = data[i].Trim().Substring(0, 4).Trim();
                        ort = data[i].Trim().Substring(4).Trim();
                    }
                    else
                    {
                        plz = data[i + 1].Trim().Substring(0, 4).Trim();
                        ort = data[i + 1].Trim().Substring(4).Trim();
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Returns the first field that starts with c/o in any letter case, trimmed, or an empty
        /// string.
        /// </summary>
        public void GetFirmaCo(string[] data, out string co)
        {
            co = "";
            foreach (string item in data)
            {
                if (item.Trim() != "" && item.Trim().ToLower().StartsWith("c/o"))
                {
                    co = item.Trim();
                    break;
                }
            }
        }

        /// <summary>
        /// Returns "Herr" or "Frau" plus an academic title, based on the first word of vorname. The
        /// title is " Dr." when either argument contains dr., and " Prof. Dr." when either contains
        /// prof., which wins. The word is lowercased, cleared of title tokens and checked against
        /// fixed male names, fixed female names and the frauen_vornamen resource; anything else
        /// gives "Herr". Example: vorname "Anna Maria" with name "Dr. Muster" gives "Frau Dr." if
        /// the resource lists anna, otherwise "Herr Dr.".
        /// </summary>
        public string GetAnrede(string vorname, string name)
        {
            if (vorname.Trim() == string.Empty)
            {
                return "";
            }

            string[] svorname = vorname.Trim().Split(new string[] { " " }, StringSplitOptions.None);

            string udn = "";
            if (vorname.ToLower().IndexOf("dr.", StringComparison.Ordinal) >= 0)
            {
                udn = " Dr.";
            }

            if (name.ToLower().IndexOf("dr.", StringComparison.Ordinal) >= 0)
            {
                udn = " Dr.";
            }

            if (name.ToLower().IndexOf("prof.", StringComparison.Ordinal) >= 0)
            {
                udn = " Prof. Dr.";
            }

            if (vorname.ToLower().IndexOf("prof.", StringComparison.Ordinal) >= 0)
            {
                udn = " Prof. Dr.";
            }


            vorname = "";
            foreach (string word in svorname)
            {
                vorname = word.ToLower().Replace("dr.", "").Replace("med.", "").Replace("prof.", "").Replace("jur.", "")
                    .Replace("iur.", "").Trim();
                if (vorname != "")
                {
                    break;
                }
            }
            name = svorname[0].ToLower().Replace("dr.", "").Replace("med.", "").Replace("prof.", "").Replace("jur.", "")
                .Replace("iur.", "").Trim();

            // The fixed male names are checked before the female lists, so a name here wins even
            // if the resource also contains it.
            if (vorname == "adrian") return "Herr" + udn;
            if (vorname == "nikola") return "Herr" + udn;
            if (vorname == "ali") return "Herr" + udn;
            if (vorname == "jean") return "Herr" + udn;
            if (vorname == "michel") return "Herr" + udn;
            if (vorname == "tony") return "Herr" + udn;
            if (vorname == "helge") return "Herr" + udn;
            if (vorname == "robin") return "Herr" + udn;
            if (vorname == "sacha") return "Herr" + udn;
            if (vorname == "daniele") return "Herr" + udn;
            if (vorname == "dominique") return "Herr" + udn;
            if (vorname == "claude") return "Herr" + udn;
            if (vorname == "alex") return "Herr" + udn;
            if (vorname == "andy") return "Herr" + udn;
            if (vorname == "kjell") return "Herr" + udn;
            if (vorname == "patrice") return "Herr" + udn;
            if (vorname == "francis") return "Herr" + udn;
            if (vorname == "fabrice") return "Herr" + udn;
            if (vorname == "timmie") return "Herr" + udn;
            if (vorname == "amil") return "Herr" + udn;
            if (vorname == "toni") return "Herr" + udn;
            if (vorname == "luca") return "Herr" + udn;
            if (vorname == "jensen") return "Herr" + udn;
            if (vorname == "ronny") return "Herr" + udn;

            if (vorname == "cordula") return "Frau" + udn;
            if (vorname == "saide") return "Frau" + udn;
            if (vorname == "sofyane") return "Frau" + udn;

            // The resource is split on Environment.NewLine, so its lines must end with that same
            // line break to be read as separate names.
            string[] fvornamen = Properties.Resources.frauen_vornamen.Split(new string[] { Environment.NewLine },
                StringSplitOptions.None);

            foreach (string fvorname in fvornamen)
            {
                if (vorname == fvorname.Trim().ToLower())
                {
                    return "Frau" + udn;
                }
            }


            return "Herr" + udn;
        }

        /// <summary>
        /// Works out the legal form from the text before the purpose marker. That text is
        /// lowercased and stripped of all spaces so phrases broken by line joins still match:
        /// "Gesellschaft mit beschränkter Haftung" becomes "gesellschaftmitbeschränkterhaftung" and
        /// returns "GmbH". Checks run in order and the first hit wins, so branch phrases, tested
        /// first, override any form named alongside them. No hit gives "n/a".
        /// </summary>
        public string GetForm(string text)
        {
            string[] split = SplitString(text, "Zweck: ", "But: ", "Scopo: ");
            string pInput = split[0].ToLower().Replace(" ", "");

            // The foreign-branch phrase must be tested before the plain one because it contains
            // it.
            if (pInput.IndexOf("ausländischezweigniederlassung", StringComparison.Ordinal) >= 0)
            {
                return "Ausländische Zweigniederlassung";
            }

            if (pInput.IndexOf("zweigniederlassung", StringComparison.Ordinal) >= 0)
            {
                return "Zweigniederlassung";
            }

            if (pInput.IndexOf("succursale", StringComparison.Ordinal) >= 0)
            {
                return "Zweigniederlassung";
            }

            if (pInput.IndexOf("gesellschaftmitbeschränkterhaftung", StringComparison.Ordinal) >= 0)
            {
                return "GmbH";
            }

            if (pInput.IndexOf("sociétéàresponsabilitélimitée", StringComparison.Ordinal) >= 0)
            {
                return "GmbH";
            }

            if (pInput.IndexOf("societàagaranzialimitata", StringComparison.Ordinal) >= 0)
            {
                return "GmbH";
            }

            if (pInput.IndexOf("einzelunternehmen", StringComparison.Ordinal) >= 0)
            {
                return "Einzelunternehmen";
            }

            if (pInput.IndexOf("entrepriseindividuelle", StringComparison.Ordinal) >= 0)
            {
                return "Einzelunternehmen";
            }

            if (pInput.IndexOf("dittaindividuale", StringComparison.Ordinal) >= 0)
            {
                return "Einzelunternehmen";
            }

            if (pInput.IndexOf("aktiengesellschaft", StringComparison.Ordinal) >= 0)
            {
                return "Aktiengesellschaft";
            }

            if (pInput.IndexOf("sociétéanonyme", StringComparison.Ordinal) >= 0)
            {
                return "Aktiengesellschaft";
            }

            if (pInput.IndexOf("societàanonima", StringComparison.Ordinal) >= 0)
            {
                return "Aktiengesellschaft";
            }

            if (pInput.IndexOf("kollektivgesellschaft", StringComparison.Ordinal) >= 0)
            {
                return "Kollektivgesellschaft";
            }

            if (pInput.IndexOf("societàinnomecollettivo", StringComparison.Ordinal) >= 0)
            {
                return "Kollektivgesellschaft";
            }

            if (pInput.IndexOf("sociétéennomcollectif", StringComparison.Ordinal) >= 0)
            {
                return "Kollektivgesellschaft";
            }

            if (pInput.IndexOf("kommanditgesellschaft", StringComparison.Ordinal) >= 0)
            {
                return "Kommanditgesellschaft";
            }

            if (pInput.IndexOf("sociétéencommandite", StringComparison.Ordinal) >= 0)
            {
                return "Kommanditgesellschaft";
            }

            if (pInput.IndexOf("verein", StringComparison.Ordinal) >= 0)
            {
                return "Verein";
            }

            if (pInput.IndexOf("association", StringComparison.Ordinal) >= 0)
            {
                return "Verein";
            }

            if (pInput.IndexOf("genossenschaft", StringComparison.Ordinal) >= 0)
            {
                return "Genossenschaft";
            }

            if (pInput.IndexOf("sociétécoopérative", StringComparison.Ordinal) >= 0)
            {
                return "Genossenschaft";
            }

            if (pInput.IndexOf("stiftung", StringComparison.Ordinal) >= 0)
            {
                return "Stiftung";
            }

            if (pInput.IndexOf("fondation", StringComparison.Ordinal) >= 0)
            {
                return "Stiftung";
            }

            if (pInput.IndexOf("öffentlich-rechtlicheanstalt", StringComparison.Ordinal) >= 0)
            {
                return "Öffentlich-rechtliche Anstalt";
            }

            return "n/a";
        }

        /// <summary>
        /// Returns the text between the first tag1 and the next tag2. It returns the rest of the
        /// text when tag2 is absent, and an empty string when tag1 is absent.
        /// </summary>
        public string GetTagValue(string text, string tag1, string tag2)
        {
            string[] data = text.Split(new string[] { tag1 }, StringSplitOptions.None);
            if (data.Length == 1)
            {
                return "";
            }

            data = data[1].Split(new string[] { tag2 }, StringSplitOptions.None);
            return data[0];
        }

        /// <summary>
        /// Splits text on up to twenty separators; the unused ones default to empty strings, which
        /// String.Split ignores. Without a match the result is a one-element array holding the
        /// whole text, which is why callers test Length &gt; 1. A null text throws
        /// NullReferenceException.
        /// </summary>
        public string[] SplitString(string text, string split1, string split2 = "", string split3 = "",
            string split4 = "",
            string split5 = "", string split6 = "", string split7 = "", string split8 = "", string split9 = "",
            string split10 = "",
            string split11 = "", string split12 = "", string split13 = "", string split14 = "", string split15 = "",
            string split16 = "",
            string split17 = "", string split18 = "", string split19 = "", string split20 = "")
        {
            return text.Split(new string[]
            {
                split1, split2, split3, split4, split5, split6, split7, split8, split9, split10,
                split11, split12, split13, split14, split15, split16, split17, split18, split19, split20
            },
                StringSplitOptions.None);
        }

        /// <summary>
        /// True when any of the given strings occurs in text, detected by removing them all and
        /// comparing lengths. The match is case-sensitive. An empty string argument makes Replace
        /// throw ArgumentException.
        /// </summary>
        public bool InString(string text, string split1, string split2 = "|||||", string split3 = "|||||",
            string split4 = "|||||",
            string split5 = "|||||", string split6 = "|||||", string split7 = "|||||", string split8 = "|||||",
            string split9 = "|||||",
            string split10 = "|||||", string split11 = "|||||", string split12 = "|||||", string split13 = "|||||",
            string split14 = "|||||",
            string split15 = "|||||", string split16 = "|||||", string split17 = "|||||", string split18 = "|||||",
            string split19 = "|||||", string split20 = "|||||")
        {
            string newtext = text.Replace(split1, "").Replace(split2, "").Replace(split3, "").Replace(split4, "")
                .Replace(split5, "").Replace(split6, "").Replace(split7, "").Replace(split8, "").Replace(split9, "")
                .Replace(split10, "").Replace(split11, "").Replace(split12, "").Replace(split13, "").Replace(split14, "")
                .Replace(split15, "").Replace(split16, "").Replace(split17, "").Replace(split18, "")
                .Replace(split19, "").Replace(split20, "");

            if (text.Length != newtext.Length)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a copy without the element at index. An index outside the array throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string[] RemoveIndex(string[] lines, int index)
        {
            List<string> newLines = new List<string>();
            newLines.AddRange(lines);
            newLines.RemoveAt(index);
            return newLines.ToArray();
        }

        /// <summary>
        /// Returns the lines between the line equal, after trimming, to split1 and the first later
        /// line equal to split2 through split5, excluding both. If no end line follows, everything
        /// from the start line on is returned with the heading kept. If split1 appears only inside
        /// a line, or nowhere, the result is empty. Example: [AG, x, y, AR] with split1 AG and
        /// split2 AR gives [x, y].
        /// </summary>
        public string[] GetText(string[] lines, string split1, string split2,
            string split3 = "istniemalseinwert",
            string split4 = "istniemalseinwert", string split5 = "istniemalseinwert")
        {
            int start = -1;

            string text = string.Join(Environment.NewLine, lines);

            // Returns early when split1 does not occur anywhere in the text.
            if (text.IndexOf(split1, StringComparison.Ordinal) == -1)
            {
                return new string[] { };
            }

            List<string> newLines = new List<string>();

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                if (line.Trim() == split1 && start == -1)
                {
                    start = i;
                    // Lines collected before the start line are discarded here.
                    newLines = new List<string>();
                }

                // End lines that come before the start line are ignored, because start is still
                // -1.
                if ((line.Trim() == split2 || line.Trim() == split3 || line.Trim() == split4 || line.Trim() == split5) &&
                    start != -1)
                {
                    newLines.RemoveAt(0);
                    return newLines.ToArray();
                }

                newLines.Add(line);
            }

            if (start == -1)
            {
                newLines = new List<string>();
            }

            return newLines.ToArray();
        }

        /// <summary>
        /// Drops lines that are empty or whitespace only. Kept lines are not trimmed.
        /// </summary>
        public string[] RemoveEmtyLines(string[] lines)
        {
            List<string> newLines = new List<string>();
            foreach (string line in lines)
            {
                if (line.Trim() != string.Empty)
                {
                    newLines.Add(line);
                }
            }

            return newLines.ToArray();
        }

        /// <summary>
        /// Joins lines into one string per entry. An entry starts at a line beginning with split
        /// and runs until the next such line. The marker is cut off, each line is trimmed and
        /// followed by a space, and the joined text goes through GetTextFix. Text before the first
        /// marker becomes an entry of its own, and the last entry is always added, so empty input
        /// yields one empty string. Example: ["• Alpha AG,", "in Bern"] gives "Alpha AG, in Bern ".
        /// </summary>
        public string[] GetSplit(string[] lines, string split)
        {
            List<string> newLines = new List<string>();
            string pLine = "";
            foreach (string line in lines)
            {
                string nLine = line;
                if (nLine.StartsWith(split))
                {
                    if (pLine != "")
                    {
                        newLines.Add(GetTextFix(pLine));
                    }

                    pLine = "";
                    nLine = nLine.Substring(split.Length);
                }

                pLine = pLine + nLine.Trim() + " ";
            }

            newLines.Add(GetTextFix(pLine));

            return newLines.ToArray();
        }

        /// <summary>
        /// Repairs spacing left by line joins. It collapses double spaces, moves spaces from before
        /// commas to after them, and inserts missing spaces after ", in" and ", à" before certain
        /// capitals. It also rewrites ", mit Sitz in" as ", in" so GetFirma's seat split finds it.
        /// Each Replace runs once, in this order, so a triple space still leaves a double space.
        /// </summary>
        public string GetTextFix(string text)
        {
            text = text.Replace(", mit Sitz in", ", in");
            text = text.Replace("  ", " ");
            text = text.Replace(" ,", ",");
            text = text.Replace(",in", ", in");
            text = text.Replace(",à", ", à");
            text = text.Replace("c/ o", "c/o");
            text = text.Replace("-und ", "- und ");
            text = text.Replace("2und ", "2 und ");
            text = text.Replace(",CHE", ", CHE");
            text = text.Replace(",in ", ", in ");
            text = text.Replace(", àG", ", à G");
            text = text.Replace(", àC", ", à C");
            text = text.Replace(", inA", ", in A");
            text = text.Replace(", inB", ", in B");
            text = text.Replace(", inD", ", in D");
            text = text.Replace(", inM", ", in M");
            text = text.Replace(", inT", ", in T");
            text = text.Replace(", inZ", ", in Z");
            text = text.Replace("InhaberinB", "Inhaberin B");
            return text;
        }

        /// <summary>
        /// Drops lines whose trimmed text starts with filter and returns the others trimmed, so the
        /// first call in Import trims every line.
        /// </summary>
        public string[] GetFilterdStartWith(string[] lines, string filter)
        {
            List<string> newLines = new List<string>();
            foreach (var line in lines)
            {
                if (!line.Trim().StartsWith(filter))
                {
                    newLines.Add(line.Trim());
                }
            }

            return newLines.ToArray();
        }

        /// <summary>
        /// Drops lines whose trimmed text equals filter exactly. Other lines are kept unchanged.
        /// </summary>
        public string[] GetFilterd(string[] lines, string filter)
        {
            List<string> newLines = new List<string>();
            foreach (var line in lines)
            {
                if (line.Trim() != filter)
                {
                    newLines.Add(line);
                }
            }

            return newLines.ToArray();
        }

        /// <summary>
        /// Prepares lines for joining. A line ending in a hyphen, but not in "CHE-", loses the
        /// hyphen when the next line starts with a lowercase character and not with "und ". Any
        /// other line is trimmed and given a trailing space, unless the next line starts with a
        /// digit. Example: "Gesell-" before "schaft" becomes "Gesell", while "Bau-" before "und
        /// Handel" keeps its hyphen. An empty next line throws ArgumentOutOfRangeException at
        /// Substring.
        /// </summary>
        public string[] RemoveTrennung(string[] lines)
        {
            string firstLetter = "";
            string line2 = "";
            List<string> newLines = new List<string>();
            for (int i = 0; i < lines.Length; i++)
            {
                if (i + 1 < lines.Length)
                {
                    line2 = lines[i + 1];
                    firstLetter = line2.Substring(0, 1);
                }

                string line1 = lines[i];

                if (line1.EndsWith("-") && !line1.EndsWith("CHE-"))
                {
                    // Digits and punctuation count as lowercase in this test, because ToLower
                    // leaves them unchanged.
                    if (firstLetter == firstLetter.ToLower() && !line2.StartsWith("und "))
                    {
                        line1 = line1.Substring(0, line1.Length - 1);
                    }
                }
                else
                {
                    int result;
                    // Int32.TryParse on a single character succeeds only for a digit, so no space
                    // is added before a next line that begins with a number.
                    bool success = Int32.TryParse(firstLetter, out result);
                    if (!success)
                    {
                        line1 = line1.Trim() + " ";
                    }
                }

                newLines.Add(line1);
            }

            return newLines.ToArray();
        }
    }
}
