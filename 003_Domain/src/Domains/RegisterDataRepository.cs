/*
 * Loads, creates and imports RegisterData records and turns one record into an advertising letter
 * as PDF. Reads are filtered by the unit of work's UserView and ordered by CHNR, and new records
 * get an id, a timestamp and defaults. GetReport fills a reporting data set with a document row,
 * whose salutation comes from GetAnrede, and with a recipient row built by SetEmpfaengerDataSet
 * and GetKontaktAdressBlock; each of these reloads the record by id. GetXmlData copies register
 * XML into an existing entity, using GetActiveIndex and GetPersonIndex to skip inactive nodes and
 * persons that are companies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Core.Document;
using DataAccess.DAL;
using System.Windows.Forms;
using Core.Forms;
using Core.Xml;
using DataAccess.Models;

namespace Domain.Domains
{
    /// <summary>
    /// Repository for RegisterData that adds user-view filtering, creation defaults, letter output
    /// and XML import to the generic base.
    /// </summary>
    public class RegisterDataRepository : Repository<RegisterData>
    {
        

        /// <summary>
        /// The context goes to the base repository, while the whole unit of work is kept so
        /// GetReport can build a second repository on it.
        /// </summary>
        public RegisterDataRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }

        public override List<RegisterData> GetAll()
        {
            // Only records whose UserView equals the current UnitOfWork.UserView are returned,
            // sorted by CHNR.
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.CHNR).ToList();
        }

        public override List<RegisterData> GetAllReadOnly()
        {

            // Same filter and order as GetAll, but with AsNoTracking, so changes to these objects
            // are not picked up by the context on save.
            return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.CHNR).ToList();
        }

        public override void Update(RegisterData entity)
        {
            if (entity == null)
            {
                // The null guard runs before the base update; the reported parameter name is the
                // type name.
                throw new ArgumentNullException(nameof(RegisterData));
            }
            base.Update(entity);
        }

        public override RegisterData Create()
        {
            var createdRegisterData = base.Create();

            // A fresh Guid is set here, so each record has its OID before it is inserted.
            createdRegisterData.OID = Guid.NewGuid();
            createdRegisterData.Datum = DateTime.Now;
            // "Herr" matches one of the values GetAnrede(Guid) turns into a personal salutation.
            createdRegisterData.Anrede = "Herr";
            createdRegisterData.Land = "Schweiz";
            return createdRegisterData;
        }

        public override void Insert(RegisterData entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(RegisterData));
            }

            base.Insert(entity);
        }


        /// <summary>
        /// Builds the letter for the record with this oid and opens the PDF when open is true; any
        /// exception is caught and shown in a modal ExceptionForm, so callers never receive it.
        /// </summary>
        public void GetReport(Guid? oid, bool open)
        {
            try
            {
                // RegisterData holen
                var entity = GetByID(oid);
                
                // DataSet zusammenstellen
                var rf = new ReportingFactory();
                var ds = rf.NewDataSet();
                
                // Dokument-Row hinzufügen
                var dokumentRow = rf.GetDocumentRow();
                dokumentRow.DocID = "";
                // The salutation line is derived from the stored Anrede and Name of the same
                // record.
                dokumentRow.TextStart = GetAnrede(entity.OID);
                dokumentRow.Ort = "Seuzach";
                dokumentRow.Datum = DateTime.Now.ToShortDateString();
                dokumentRow.Logo = "";
                dokumentRow.Slogan = "";


                ds.Dokument.AddDokumentRow(dokumentRow);

                // Empfänger-Row hinzufügen
                var repository = new RegisterDataRepository(_unitOfWork);

                // Adds the recipient row to the same data set after the document row has been
                // added.
                repository.SetEmpfaengerDataSet(entity.OID, ds);

                // pdf erstellen und speichern
                var pdf = rf.Save("Briefe", "Brief", "ReportBriefWerbung.rdlc", "ReportBriefWerbung.rdlc", DateTime.Now.Ticks, 0);

                // im gegebenen Fall das pdf öffnen
                if (open)
                {
                    rf.OpenFile(pdf);
                }
            }
            catch (Exception ex)
            {
                var fmErr = new ExceptionForm(ex, "beim Brief-PDF-Erstellen");
                fmErr.ShowDialog();
                fmErr.Dispose();
            }
        }

        /// <summary>
        /// Compares Anrede case-sensitively against six exact values; for example Anrede "Frau Dr."
        /// with Name "X" gives "Sehr geehrte Frau Dr. X".
        /// </summary>
        public string GetAnrede(Guid oid)
        {
            var entity = GetByID(oid);

            if (entity.Anrede == "Herr")
            {
                return "Sehr geehrter Herr " + entity.Name;
            }
            if (entity.Anrede == "Frau")
            {
                return "Sehr geehrte Frau " + entity.Name;
            }
            if (entity.Anrede == "Herr Dr.")
            {
                return "Sehr geehrter Herr Dr. " + entity.Name;
            }
            if (entity.Anrede == "Frau Dr.")
            {
                return "Sehr geehrte Frau Dr. " + entity.Name;
            }
            if (entity.Anrede == "Herr Prof. Dr.")
            {
                return "Sehr geehrter Herr Prof. Dr. " + entity.Name;
            }
            if (entity.Anrede == "Frau Prof. Dr.")
            {
                return "Sehr geehrte Frau Prof. Dr. " + entity.Name;
            }
            else
            {
                // Any other value, including "Firma", an empty string or null, yields the
                // impersonal greeting.
                return "Sehr geehrte Damen und Herren";
            }
        }

        /// <summary>
        /// Creates one Empfänger row from the stored record and appends it to ds.Empfänger; the
        /// Firma column is never null.
        /// </summary>
        public void SetEmpfaengerDataSet(Guid oid, ReportingDataSet ds)
        {
            var entity = GetByID(oid);

            // Empfänger-Row hinzufügen
            var empfRow = ds.Empfänger.NewEmpfängerRow();


            // Firma leer lassen wenn = privat
            var firma = entity.Firma;
            if (firma != null)
            {
                empfRow.Firma = firma;
            }
            else
            {
                empfRow.Firma = "";
            }

            // A Firma of "privat" in any letter case is blanked, so private persons get no company
            // line.
            if (empfRow.Firma.ToLower() == "privat")
            {
                empfRow.Firma = "";
            }

            empfRow.Name = entity.Name;
            empfRow.Vorname = entity.Vorname;
            empfRow.Adresse = entity.Adresse;
            empfRow.Postfach = entity.Postfach;
            empfRow.Ort = entity.Ort;
            empfRow.Plz = entity.Plz;
            empfRow.Land = entity.Land;
            // The address block is computed from a second load of the record by the same oid.
            empfRow.AdressBlock = GetKontaktAdressBlock(oid);
            ds.Empfänger.AddEmpfängerRow(empfRow);
        }

        /// <summary>
        /// Builds a multi-line postal address in the order Firma, c/o, person, street, post box,
        /// then ZIP and place on one line, leaving out empty parts.
        /// </summary>
        public string GetKontaktAdressBlock(Guid oid)
        {
            var adr = "";

            var entity = GetByID(oid);


            // Name und Company Name
            var firma = entity.Firma;
            var name = "";
            
            // Vorname and Name are joined with a space and end with a newline only when Name is
            // present; a Vorname alone is later dropped.
            if (!string.IsNullOrWhiteSpace(entity.Vorname))
                name = name + entity.Vorname.Trim() + " ";
            if (!string.IsNullOrWhiteSpace(entity.Name))
                name = name + entity.Name.Trim() + Environment.NewLine;

            if (!string.IsNullOrWhiteSpace(firma))
            {
                adr = adr + firma.Trim() + Environment.NewLine;

                // Prevents the person being printed twice: Vorname "X" and Name "Y" give "X Y", so
                // a Firma "X Y AG" suppresses the name line; an empty name also matches and stays
                // empty.
                if (firma.Trim().ToLower().StartsWith(name.Trim().ToLower()))
                {
                    name = "";
                }
            }

            // Only the firm line is tested here, because the c/o and name lines are appended
            // afterwards.
            if (adr.Trim().ToLower() == "privat")
            {
                adr = "";
            }

            if (!string.IsNullOrWhiteSpace(entity.FirmaCo))
            {
                adr = adr + entity.FirmaCo.Trim() + Environment.NewLine;
            }

            if (!string.IsNullOrWhiteSpace(entity.Name))
            {
                adr = adr + name;
            }
                
            // Address
            if (!string.IsNullOrWhiteSpace(entity.Adresse))
            {
                adr = adr + entity.Adresse.Trim() + Environment.NewLine;
            }

            // Po-Box
            if (!string.IsNullOrWhiteSpace(entity.Postfach))
            {
                adr = adr + entity.Postfach.Trim() + Environment.NewLine;
            }

            // ZIP
            if (!string.IsNullOrWhiteSpace(entity.Plz))
            {
                adr = adr + entity.Plz.Trim();
            }

            // Space between ZIP and Place
            if (!string.IsNullOrWhiteSpace(entity.Plz) && !string.IsNullOrWhiteSpace(entity.Ort))
            {
                // The space is added only when both ZIP and place exist, giving for example "8000
                // Zürich" without stray blanks.
                adr = adr + " ";
            }

            // Place
            if (!string.IsNullOrWhiteSpace(entity.Ort))
            {
                adr = adr + entity.Ort.Trim();
            }

            // New line at the end
            if (!string.IsNullOrWhiteSpace(entity.Plz) || !string.IsNullOrWhiteSpace(entity.Ort))
            {
                adr = adr + Environment.NewLine;
            }

            // The final Trim removes the last newline and any leading blank lines.
            return adr.Trim();
        }
        

        /// <summary>
        /// Overwrites the fields of the given entity in place from the loaded XML and returns that
        /// same instance.
        /// </summary>
        public RegisterData GetXmlData(XmlFactory xf, RegisterData entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(RegisterData));

            // Test
            Console.WriteLine(xf.GetNodeValue("CHNum"));

            // Basisdaten
            entity.CHNR = xf.GetNodeValue("CHNum");
            // Takes the company name from the first "native" node that has no status attribute or
            // one equal to "1".
            entity.Firma = xf.GetNodeValue("native", GetActiveIndex("native", xf, 0));

            // The person's particulars are read from the first active "person" node that is not a
            // company.
            var particulars = xf.GetChildNode("particulars", xf.GetNode("person", GetPersonIndex(xf, 0)));

            entity.Anrede = GetAnrede(xf.GetChildNodeValue("mrMrs", particulars));
            entity.Name = xf.GetChildNodeValue("name", particulars);
            entity.Vorname = xf.GetChildNodeValue("firstName", particulars);
            // Parse uses the current culture and throws on an unreadable date; the fixed offset
            // turns a date at midnight into 08:33:18 that day.
            entity.Datum = DateTime.Parse(xf.GetNodeValue("inscriptionDate")).AddHours(8).AddMinutes(33).AddSeconds(18);
            entity.Kanton = xf.GetNodeValue("canton");
            entity.Rechtsform = GetRechtsform(xf.GetNodeValue("legalForm"));
            entity.Zweck = xf.GetNodeValue("purpose", GetActiveIndex("purpose", xf, 0));
            // When the purpose is exactly an empty string, the active "topic" node is used
            // instead.
            if (entity.Zweck == "")
            {
                entity.Zweck = xf.GetNodeValue("topic", GetActiveIndex("topic", xf, 0));
            }


            // Adressdaten
            var adrNode = xf.GetNode("address", GetActiveIndex("address", xf, 0));

            var manAdrDetail = xf.GetChildNode("addressDetails", adrNode);

            // Street and building number are joined and trimmed, so a missing number leaves no
            // trailing space.
            var str = xf.GetChildNodeValue("street", manAdrDetail) + " " + xf.GetChildNodeValue("buildingNum", manAdrDetail);
            entity.Adresse = str.Trim();
            entity.FirmaCo = xf.GetChildNodeValue("co", manAdrDetail);
            entity.Postfach = xf.GetChildNodeValue("streetAddOn", manAdrDetail);
            entity.Plz = xf.GetChildNodeValue("zip", manAdrDetail);
            entity.Ort = xf.GetChildNodeValue("city", manAdrDetail);
            // The country is always set to "Schweiz", whatever the XML holds.
            entity.Land = "Schweiz";

            return entity;
        }

        /// <summary>
        /// Walks the nodes named tag from index on and returns the first whose status attribute is
        /// missing or equals "1"; with statuses 0, 0, 1 it returns 2.
        /// </summary>
        public int GetActiveIndex(string tag, XmlFactory xf, int index)
        {
            var result = index;
            
            var count = xf.GetDoc().GetElementsByTagName(tag).Count;

            // Keinen Node vorhanden
            if (count <= index)
                return 0;
            
            var node = xf.GetNode(tag, index);

            if (node.Attributes != null)
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    if (attr.Name.ToLower() == "status")
                    {
                        if (attr.InnerXml != "1")
                        {
                            result = GetActiveIndex(tag, xf, index + 1);
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Finds the first person with status "1" whose mrMrs code does not map to "Firma",
        /// recursing to the next index otherwise.
        /// </summary>
        public int GetPersonIndex(XmlFactory xf, int index)
        {
            var result = index;

            var node = xf.GetNode("person", index);

            // Keine Person vorhanden
            if (node == null)
                return 0;

            if (node.Attributes != null)
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    if (attr.Name.ToLower() == "status")
                    {
                        if (attr.InnerXml != "1")
                        {
                            result = GetPersonIndex(xf, index + 1);
                        }
                        else
                        {
                            // Firmen als Personen überspringen
                            var particulars = xf.GetChildNode("particulars", node);

                            // This company check is made only for nodes that carry a status
                            // attribute; a person without one is accepted as it is.
                            if (GetAnrede(xf.GetChildNodeValue("mrMrs", particulars)) == "Firma")
                            {
                                result = GetPersonIndex(xf, index + 1);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Maps the register's mrMrs code to the stored Anrede value; unknown codes give an empty
        /// string.
        /// </summary>
        public string GetAnrede(string id)
        {
            if (id == "1")
                return "Frau";
            if (id == "2")
                return "Herr";
            if (id == "3")
                return "Firma";
            return "";
        }

        /// <summary>
        /// Maps the legal-form code from the XML to its German name; codes outside 1 to 18, or
        /// null, give an empty string.
        /// </summary>
        public string GetRechtsform(string form)
        {
            if (form == "1")
                return "Einzelunternehmen";
            if (form == "2")
                return "Kollektivgesellschaft";
            if (form == "3")
                return "Aktiengesellschaft";
            if (form == "4")
                return "GmbH";
            if (form == "5")
                return "Genossenschaft";
            if (form == "6")
                return "Verein";
            if (form == "7")
                return "Stiftung";
            if (form == "8")
                return "besondere Rechtsformen";
            if (form == "9")
                return "Zweigniederlassung";
            if (form == "10")
                return "Kommanditgesellschaft";
            if (form == "11")
                return "ausländische Zweigniederlassung";
            if (form == "12")
                return "Kommanditaktiengesellschaft";
            if (form == "13")
                return "Institute des öffentlichen Recht";
            if (form == "14")
                return "Gemeinderschaft";
            if (form == "15")
                return "SICAV";
            if (form == "16")
                return "SICAF";
            if (form == "17")
                return "Kommanditgesell. für kollektive Kapitalanlagen";
            if (form == "18")
                return "Nichtkaufmännische Prokura";
            return "";
        }
    }
}
