/*
 * Reads, writes, imports, exports and reports on Kontakt records through the generic Repository
 * base. Every database query is limited to the current UnitOfWork.UserView and sorted by name,
 * first name, address, postal code and place. Insert and Update fill in a missing customer number
 * from CounterFactory, and Delete passes the number back to that counter. IsReferenced checks
 * quotes and invoices so callers can block the delete first. The reporting helpers nest:
 * GetKontaktAdressBlock appends GetKontaktSmallAdressBlock, which calls IsAusland against the
 * configured country, and the Import and duplicate helpers build SQL text or lists of OIDs instead
 * of saving.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Core.Document;
using Core.Settings;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using DataAccess.Utilities;
using SqlFactory = DataAccess.Utilities.SqlFactory;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Domain.Domains
{
    /// <summary>
    /// Gets _dbSet, Get, GetByID, Create and the SQL builders from the base Repository; the unit of
    /// work kept here supplies the counter, the other repositories and the settings that are
    /// created on each call.
    /// </summary>
    public class KontaktRepository : Repository<Kontakt>
    {
        /// <summary>
        /// Gives the base only the unit of work's context, but keeps the unit of work itself so
        /// CounterFactory and the Offerte/Rechnung repositories can be built on the same one later.
        /// </summary>
        public KontaktRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context) { _unitOfWork = unitOfWork; }

        public override List<Kontakt> GetAll()
        {
            // Tracked query, so callers can edit the returned entities and save them; the five-key
            // ordering puts contacts that share a name in a fixed order.
            return _dbSet.Where(o => o.UserView == DataAccess.DAL.UnitOfWork.UserView)
                .OrderBy(o => o.Name).ThenBy(o => o.Vorname).ThenBy(o => o.Adresse).ThenBy(o => o.Plz).ThenBy(o => o.Ort)
                .ToList();
        }
        public override List<Kontakt> GetAllReadOnly()
        {
            // AsNoTracking returns entities the context does not watch, so changes to them are
            // never saved; GetDuplicateData relies on this read-only list.
            return _dbSet.AsNoTracking()
                .Where(o => o.UserView == DataAccess.DAL.UnitOfWork.UserView)
                .OrderBy(o => o.Name).ThenBy(o => o.Vorname).ThenBy(o => o.Adresse).ThenBy(o => o.Plz).ThenBy(o => o.Ort)
                .ToList();
        }

        // Projection
        public List<KontaktExportDTO> Export()
        {
            // ProjectTo turns the KontaktExportDTO mapping into the database query itself, so only
            // the mapped columns are read; Import consumes this same DTO type.
            return _dbSet.Where(o => o.UserView == DataAccess.DAL.UnitOfWork.UserView)
                .OrderBy(o => o.Name).ThenBy(o => o.Vorname).ThenBy(o => o.Adresse).ThenBy(o => o.Plz).ThenBy(o => o.Ort)
                .ProjectTo<KontaktExportDTO>().ToList();
        }
        #region Abstract methods
        public override List<Kontakt> GetLocalAll()
        {
            // Local holds only entities already loaded or added in this context, so this runs no
            // database query and sorts in memory.
            return _dbSet.Local.Where(o => o.UserView == DataAccess.DAL.UnitOfWork.UserView)
                .OrderBy(o => o.Name).ThenBy(o => o.Vorname).ThenBy(o => o.Adresse).ThenBy(o => o.Plz).ThenBy(o => o.Ort)
                .ToList();
        }
        /// <summary>
        /// Returns object so the base can expose list views of different DTO types; here each row
        /// is a KontaktListDTO.
        /// </summary>
        public override object GetListView()
        {
            return _dbSet.Where(o => o.UserView == DataAccess.DAL.UnitOfWork.UserView)
                .OrderBy(o => o.Name).ThenBy(o => o.Vorname).ThenBy(o => o.Adresse).ThenBy(o => o.Plz).ThenBy(o => o.Ort)
                .ProjectTo<KontaktListDTO>()
                .ToList();
        }
        public override object GetLocalListView()
        {
            // AsQueryable lets ProjectTo run over the in-memory Local set; unlike GetLocalAll, no
            // UserView filter is applied, so every loaded or added Kontakt is listed.
            return _dbSet.Local.AsQueryable()
                .OrderBy(o => o.Name).ThenBy(o => o.Vorname).ThenBy(o => o.Adresse).ThenBy(o => o.Plz).ThenBy(o => o.Ort)
                .ProjectTo<KontaktListDTO>()
                .ToList();
        }

        public List<KontaktSmallDTO> GetComboView()
        {
            // Same filter and ordering as the other views, projected to the smaller
            // KontaktSmallDTO for selection lists.
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Name).ThenBy(o => o.Vorname).ThenBy(o => o.Adresse).ThenBy(o => o.Plz).ThenBy(o => o.Ort)
                .ProjectTo<KontaktSmallDTO>()
                .ToList();
        }
        #endregion

        #region Database
        // UPDATE
        public override void Update(Kontakt entity)
        {
            // The exception's parameter name is the type name "Kontakt", not the argument name.
            if (entity == null) throw new ArgumentNullException(typeof(Kontakt).Name);
            // Kundennummer nachladen
            if (entity.KundenNr == 0)
            {
                // KundenNr 0 means the contact has no number yet; it draws the next counter value
                // before the base update, so the new number is stored in the same save.
                entity.KundenNr = GetNextKundenNr();
            }
            base.Update(entity);
        }
        // INSERT
        public override void Insert(Kontakt entity)
        {
            if (entity == null) throw new ArgumentNullException(typeof(Kontakt).Name);
            // Kundennummer nachladen
            if (entity.KundenNr == 0)
            {
                // Same rule as Update: a contact inserted with KundenNr 0 gets the next counter
                // value, while a non-zero number from the caller is kept as it is.
                entity.KundenNr = GetNextKundenNr();
            }
            base.Insert(entity);
        }
        // DELETE
        public override void Delete(Kontakt entity)
        {
            // A null contact is ignored without an error; otherwise its number goes to the
            // counter's UndoValue before the entity is removed.
            if (entity == null) return;
            // letzte Kundennummer wieder zurückholen
            new CounterFactory(_unitOfWork).UndoValue(CounterFactory.Keys.Kontakt, entity.KundenNr);
            base.Delete(entity);
        }
        public long GetNextKundenNr()
        {
            // A new CounterFactory is built on every call; each call advances the Kundennummer
            // counter, even if the caller never saves the contact.
            return new CounterFactory(_unitOfWork).GetNext(CounterFactory.Keys.Kontakt);
        }
        /// <summary>
        /// Returns true if the contact is used anywhere; the out message starts as a general text
        /// and each matching check overwrites it, so the last match wins.
        /// </summary>
        public override bool IsReferenced(Kontakt entity, out string error)
        {
            bool r = false;
            error = "Sie können diesen Kontakt nicht löschen, dieser wird noch in einer Offerte oder Rechnung verwendet. Löschen Sie die entsprechende Offerte oder Rechnung um diesen Kontakt zu löschen.";
            // The three checks run as separate queries with no early exit; for a contact used both
            // in a quote and as an invoice delivery contact, the delivery-contact message is the
            // one left.
            if (new OfferteRepository(_unitOfWork).Any(e => e.Kontakt_OID == entity.OID))
            {
                r = true;
                error = "Sie können diesen Kontakt nicht löschen, dieser wird noch in einer Offerte verwendet. Löschen Sie die entsprechende Offerte um diesen Kontakt zu löschen.";
            }
            if (new RechnungRepository(_unitOfWork).Any(e => e.Kontakt_OID == entity.OID))
            {
                r = true;
                error = "Sie können diesen Kontakt nicht löschen, dieser wird noch in einer Rechnung verwendet. Löschen Sie die entsprechende Rechnung um diesen Kontakt zu löschen.";
            }
            if (new RechnungRepository(_unitOfWork).Any(e => e.Lieferung_OID == entity.OID))
            {
                r = true;
                error = "Sie können diesen Kontakt nicht löschen, dieser wird noch in einer Rechnung als Lieferkontakt verwendet. Löschen Sie die entsprechende Rechnung um diesen Kontakt zu löschen.";
            }
            return r;
        }
        #endregion

        #region Specific
        /// <summary>
        /// Returns 0 both when oid is null and when no contact with that OID exists, so callers
        /// cannot tell "no discount" from "no contact".
        /// </summary>
        public decimal GetRabatt(Guid? oid)
        {
            if (oid.HasValue)
            {
                var kontakt = GetByID(oid);
                if (kontakt != null) return kontakt.Rabatt;
            }
            return 0;
        }

        #region Reporting
        /// <summary>
        /// Adds one Empfänger row to the given DataSet per call, with null text fields turned into
        /// empty strings.
        /// </summary>
        public void SetEmpfaengerDataSet(Kontakt kontakt, ReportingDataSet ds, string sprache)
        {
            if (kontakt == null) throw new ArgumentNullException(typeof(Kontakt).Name);
            // Empfänger
            ReportingDataSet.EmpfängerRow rowEmpfänger = ds.Empfänger.NewEmpfängerRow();
            if (kontakt.Firmenname != null) rowEmpfänger.Firma = kontakt.Firmenname; else rowEmpfänger.Firma = "";
            // Joins firm name and suffix with a line break; the Trim removes the leading break
            // when there is no firm name, e.g. null and "Abt. 3" give "Abt. 3".
            if (kontakt.FirmaAdressZusatz != null) rowEmpfänger.Firma = (rowEmpfänger.Firma + Environment.NewLine + kontakt.FirmaAdressZusatz).Trim();
            // The "privat" check runs after the suffix is joined, so "Privat" with a suffix is
            // kept and only a plain "privat" firm is cleared.
            if (rowEmpfänger.Firma.ToLower() == "privat") rowEmpfänger.Firma = "";
            if (kontakt.Name != null) rowEmpfänger.Name = kontakt.Name; else rowEmpfänger.Name = "";
            if (kontakt.Vorname != null) rowEmpfänger.Vorname = kontakt.Vorname; else rowEmpfänger.Vorname = "";
            if (kontakt.Adresse != null) rowEmpfänger.Adresse = kontakt.Adresse; else rowEmpfänger.Adresse = "";
            if (kontakt.Postfach != null) rowEmpfänger.Postfach = kontakt.Postfach; else rowEmpfänger.Postfach = "";
            if (kontakt.Ort != null) rowEmpfänger.Ort = kontakt.Ort; else rowEmpfänger.Ort = "";
            if (kontakt.Plz != null) rowEmpfänger.Plz = kontakt.Plz; else rowEmpfänger.Plz = "";
            if (kontakt.Land != null) rowEmpfänger.Land = kontakt.Land; else rowEmpfänger.Land = "";
            if (kontakt.Telefon != null) rowEmpfänger.Telefon = kontakt.Telefon; else rowEmpfänger.Telefon = "";
            if (kontakt.Mobile != null) rowEmpfänger.Mobile = kontakt.Mobile; else rowEmpfänger.Mobile = "";

            // Only the general address block is filled; the invoice and delivery blocks are set
            // empty for the report columns.
            rowEmpfänger.AdressBlock = GetKontaktAdressBlock(kontakt, sprache);
            rowEmpfänger.AdressBlockRechnung = "";
            rowEmpfänger.AdressBlockLieferung = "";

            ds.Empfänger.AddEmpfängerRow(rowEmpfänger);
        }
        /// <summary>
        /// Builds the multi-line postal block: firm lines, person line, department, c/o line, then
        /// the street part from GetKontaktSmallAdressBlock.
        /// </summary>
        public string GetKontaktAdressBlock(Kontakt kontakt, string sprache)
        {
            if (kontakt == null) throw new ArgumentNullException(typeof(Kontakt).Name);

            string block = "";
            // These writes change the contact that was passed in, so a tracked entity ends up with
            // empty strings instead of nulls.
            if (kontakt.Vorname == null) kontakt.Vorname = "";
            if (kontakt.Name == null) kontakt.Name = "";
            string vornameName = (kontakt.Vorname.Trim() + " " + kontakt.Name.Trim()).Trim() + Environment.NewLine;
            // With the salutation in the recipient address switched on, the person line comes from
            // AdressFactory.GetPostAnrede in the given language instead of "Vorname Name".
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Kontakte, SettingsFactory.Keys.AdresseAnrede))
            {
                vornameName = (AdressFactory.GetPostAnrede(kontakt.Anrede, kontakt.Vorname, kontakt.Name, kontakt.Firmenname, sprache)).Trim() + Environment.NewLine;
            }
            // Without a first name, this overrides both earlier choices when a salutation and a
            // name exist: Anrede "Herr", Name "Muster" gives "Herr Muster".
            if (kontakt.Vorname.Trim() == "" && kontakt.Anrede != null && kontakt.Name.Trim() != "") vornameName = kontakt.Anrede.Trim() + " " + kontakt.Name.Trim() + Environment.NewLine;

            if (!String.IsNullOrWhiteSpace(kontakt.Firmenname))
            {
                block = block + kontakt.Firmenname.Trim() + Environment.NewLine;
                if (!String.IsNullOrWhiteSpace(kontakt.FirmaAdressZusatz)) block = block + kontakt.FirmaAdressZusatz.Trim() + Environment.NewLine;
                // Drops the person line when the firm name already begins with it, e.g. firm "Hans
                // Muster AG" and person "Hans Muster", so the name does not appear twice.
                if (kontakt.Firmenname.Trim().ToLower().StartsWith(vornameName.Trim().ToLower())) vornameName = "";
            }
            // The whole firm part, suffix included, is cleared when it reads "privat" in any case
            // or is only a hyphen.
            if (block.Trim().ToLower() == "privat") block = "";
            if (block.Trim() == "-") block = "";

            if (!String.IsNullOrWhiteSpace(vornameName)) block += vornameName;
            if (!String.IsNullOrWhiteSpace(kontakt.Abteilung)) block = block + kontakt.Abteilung.Trim() + Environment.NewLine;
            if (!String.IsNullOrWhiteSpace(kontakt.Co)) block = block + "c/o " + kontakt.Co.Trim() + Environment.NewLine;
            block = block + GetKontaktSmallAdressBlock(kontakt);
            // The final Trim removes the trailing line break that each added line leaves.
            return block.Trim();
        }
        /// <summary>
        /// Street, post box, then a "Plz Ort" line; the space appears only when both parts exist,
        /// so Plz "8000" with no place gives "8000".
        /// </summary>
        public string GetKontaktSmallAdressBlock(Kontakt kontakt)
        {
            if (kontakt == null) throw new ArgumentNullException(typeof(Kontakt).Name);

            string block = "";
            if (!String.IsNullOrWhiteSpace(kontakt.Adresse)) block = block + kontakt.Adresse.Trim() + Environment.NewLine;
            if (!String.IsNullOrWhiteSpace(kontakt.Postfach)) block = block + kontakt.Postfach.Trim() + Environment.NewLine;
            if (!String.IsNullOrWhiteSpace(kontakt.Plz)) block += kontakt.Plz.Trim();
            if (!String.IsNullOrWhiteSpace(kontakt.Plz) && !String.IsNullOrWhiteSpace(kontakt.Ort)) block += " ";
            if (!String.IsNullOrWhiteSpace(kontakt.Ort)) block += kontakt.Ort.Trim();
            if (!String.IsNullOrWhiteSpace(kontakt.Plz) || !String.IsNullOrWhiteSpace(kontakt.Ort)) block += Environment.NewLine;
            // Rewrites the passed contact's Land from "CH" to "Schweiz", so this call changes the
            // entity.
            if (kontakt.Land != null && kontakt.Land.ToUpper().Trim() == "CH") kontakt.Land = "Schweiz";
            // The country line is only added when IsAusland finds a country other than the
            // configured one, so home-country addresses have no country line.
            if (IsAusland(kontakt)) block = block + kontakt.Land?.Trim() + Environment.NewLine;
            return block.Trim();
        }
        /// <summary>
        /// Lines always come in the order mobile, phone, fax with "M:", "T:" and "F:" prefixes;
        /// missing numbers leave no empty line.
        /// </summary>
        public string GetKontaktTelefonBlock(Kontakt kontakt)
        {
            if (kontakt == null) throw new ArgumentNullException(typeof(Kontakt).Name);

            string block = "";
            if (!String.IsNullOrWhiteSpace(kontakt.Mobile)) block = block + "M: " + kontakt.Mobile.Trim() + Environment.NewLine;
            if (!String.IsNullOrWhiteSpace(kontakt.Telefon)) block = block + "T: " + kontakt.Telefon.Trim() + Environment.NewLine;
            if (!String.IsNullOrWhiteSpace(kontakt.Fax)) block = block + "F: " + kontakt.Fax.Trim() + Environment.NewLine;
            return block.Trim();
        }
        /// <summary>
        /// True only when both the contact's country and the configured Land setting are filled
        /// in and they differ.
        /// </summary>
        public bool IsAusland(Kontakt kontakt)
        {
            if (kontakt == null) throw new ArgumentNullException(typeof(Kontakt).Name);
            if (!String.IsNullOrWhiteSpace(kontakt.Land))
            {
                string setlang = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Land, "").Trim();
                if (!String.IsNullOrWhiteSpace(setlang))
                {
                    // "CH" on either side is normalised to "Schweiz" before comparing; this also
                    // writes the new value back into the contact.
                    if (kontakt.Land.ToUpper().Trim() == "CH") kontakt.Land = "Schweiz";
                    if (setlang.ToUpper().Trim() == "CH") setlang = "Schweiz";
                    // The comparison is case-sensitive after trimming, so Land "schweiz" against
                    // setting "CH" counts as abroad.
                    if (kontakt.Land.Trim() != setlang) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns an empty string for a null contact rather than "0".
        /// </summary>
        public string GetKundenNummer(Kontakt kontakt)
        {
            if (kontakt != null) return kontakt.KundenNr.ToString().Trim();
            return "";
        }
        #endregion

        #region Import / Export
        /// <summary>
        /// Turns one import record into SQL text; nothing is executed or tracked here, and the
        /// caller runs the returned statement.
        /// </summary>
        public string Import(KontaktExportDTO data, List<KontaktExportDTO> list)
        {
            if (data == null) throw new ArgumentNullException(typeof(Kontakt).Name);
            // Matches on KundenNr against the list the caller passes, usually from Export; a null
            // list makes FirstOrDefault throw.
            KontaktExportDTO existing = list.FirstOrDefault(o => o.KundenNr == data.KundenNr);
            // A match whose number is 0 does not count, so records without a number always go to
            // the insert branch.
            if (existing != null && existing.KundenNr != 0)
            {
                // The existing record is mapped back to a Kontakt and only non-null import fields
                // overwrite it; null fields and a Rabatt of 0 keep the stored values.
                Kontakt entityToUpdate = AutoMapper.Mapper.Map<Kontakt>(existing);
                if (data.KundenNr != 0) entityToUpdate.KundenNr = data.KundenNr;
                if (data.Firmenname != null) entityToUpdate.Firmenname = data.Firmenname.Trim();
                if (data.FirmaAdressZusatz != null) entityToUpdate.FirmaAdressZusatz = data.FirmaAdressZusatz.Trim();
                if (data.Anrede != null) entityToUpdate.Anrede = data.Anrede.Trim();
                if (data.Vorname != null) entityToUpdate.Vorname = data.Vorname.Trim();
                if (data.Name != null) entityToUpdate.Name = data.Name.Trim();
                if (data.Abteilung != null) entityToUpdate.Abteilung = data.Abteilung.Trim();
                if (data.Co != null) entityToUpdate.Co = data.Co.Trim();
                if (data.Adresse != null) entityToUpdate.Adresse = data.Adresse.Trim();
                if (data.Postfach != null) entityToUpdate.Postfach = data.Postfach.Trim();
                if (data.Plz != null) entityToUpdate.Plz = data.Plz.Trim();
                if (data.Ort != null) entityToUpdate.Ort = data.Ort.Trim();
                if (data.Land != null) entityToUpdate.Land = data.Land.Trim();
                if (data.Email != null) entityToUpdate.Email = data.Email.Trim();
                if (data.Telefon != null) entityToUpdate.Telefon = data.Telefon.Trim();
                if (data.Fax != null) entityToUpdate.Fax = data.Fax.Trim();
                if (data.Mobile != null) entityToUpdate.Mobile = data.Mobile.Trim();
                if (data.Webseite != null) entityToUpdate.Webseite = data.Webseite.Trim();
                if (data.Notiz != null) entityToUpdate.Notiz = data.Notiz.Trim();
                if (data.Rabatt != 0) entityToUpdate.Rabatt = data.Rabatt;
                if (data.UserField1 != null) entityToUpdate.UserField1 = data.UserField1.Trim();
                if (data.UserField2 != null) entityToUpdate.UserField2 = data.UserField2.Trim();
                if (data.UserField3 != null) entityToUpdate.UserField3 = data.UserField3.Trim();
                if (data.UserField4 != null) entityToUpdate.UserField4 = data.UserField4.Trim();
                if (data.UserField5 != null) entityToUpdate.UserField5 = data.UserField5.Trim();
                if (data.UserField6 != null) entityToUpdate.UserField6 = data.UserField6.Trim();
                if (data.UserField7 != null) entityToUpdate.UserField7 = data.UserField7.Trim();
                if (data.UserField8 != null) entityToUpdate.UserField8 = data.UserField8.Trim();
                return GetSqlUpdate(entityToUpdate);
            }
            else
            {
                Kontakt entityToInsert = Create();
                // The new OID is set here because the row is written through generated SQL, not
                // through the context.
                entityToInsert.OID = Guid.NewGuid();
                // The drawn number is also written back into data, so the caller's DTO carries the
                // new customer number afterwards.
                if (data.KundenNr == 0) data.KundenNr = GetNextKundenNr();
                if (data.KundenNr != 0) entityToInsert.KundenNr = data.KundenNr;
                if (data.Firmenname != null) entityToInsert.Firmenname = data.Firmenname.Trim();
                if (data.FirmaAdressZusatz != null) entityToInsert.FirmaAdressZusatz = data.FirmaAdressZusatz.Trim();
                if (data.Anrede != null) entityToInsert.Anrede = data.Anrede.Trim();
                if (data.Vorname != null) entityToInsert.Vorname = data.Vorname.Trim();
                if (data.Name != null) entityToInsert.Name = data.Name.Trim();
                if (data.Abteilung != null) entityToInsert.Abteilung = data.Abteilung.Trim();
                if (data.Co != null) entityToInsert.Co = data.Co.Trim();
                if (data.Adresse != null) entityToInsert.Adresse = data.Adresse.Trim();
                if (data.Postfach != null) entityToInsert.Postfach = data.Postfach.Trim();
                if (data.Plz != null) entityToInsert.Plz = data.Plz.Trim();
                if (data.Ort != null) entityToInsert.Ort = data.Ort.Trim();
                if (data.Land != null) entityToInsert.Land = data.Land.Trim();
                if (data.Email != null) entityToInsert.Email = data.Email.Trim();
                if (data.Telefon != null) entityToInsert.Telefon = data.Telefon.Trim();
                if (data.Fax != null) entityToInsert.Fax = data.Fax.Trim();
                if (data.Mobile != null) entityToInsert.Mobile = data.Mobile.Trim();
                if (data.Webseite != null) entityToInsert.Webseite = data.Webseite.Trim();
                if (data.Notiz != null) entityToInsert.Notiz = data.Notiz.Trim();
                if (data.Rabatt != 0) entityToInsert.Rabatt = data.Rabatt;
                if (data.UserField1 != null) entityToInsert.UserField1 = data.UserField1.Trim();
                if (data.UserField2 != null) entityToInsert.UserField2 = data.UserField2.Trim();
                if (data.UserField3 != null) entityToInsert.UserField3 = data.UserField3.Trim();
                if (data.UserField4 != null) entityToInsert.UserField4 = data.UserField4.Trim();
                if (data.UserField5 != null) entityToInsert.UserField5 = data.UserField5.Trim();
                if (data.UserField6 != null) entityToInsert.UserField6 = data.UserField6.Trim();
                if (data.UserField7 != null) entityToInsert.UserField7 = data.UserField7.Trim();
                if (data.UserField8 != null) entityToInsert.UserField8 = data.UserField8.Trim();

                return GetSqlInsert(entityToInsert);
            }
        }

        /// <summary>
        /// Ignores any where list from the caller and replaces it with three NOT IN conditions, so
        /// contacts used as invoice customer, invoice delivery contact or quote contact are left in
        /// place.
        /// </summary>
        public override string GetSqlDeleteAll(List<string> where = null)
        {

            where = new List<string>();
            where.Add(SqlFactory.GetNotInSql(new RechnungRepository(_unitOfWork).GetTableName(), "Kontakt_OID", "OID"));
            where.Add(SqlFactory.GetNotInSql(new RechnungRepository(_unitOfWork).GetTableName(), "Lieferung_OID", "OID"));
            where.Add(SqlFactory.GetNotInSql(new OfferteRepository(_unitOfWork).GetTableName(), "Kontakt_OID", "OID"));

            return base.GetSqlDeleteAll(where);
        }
        #endregion

        #region Reports
        // Kundenliste exportieren              
        public void CreateKundenReport()
        {
            var report = new ReportingFactory();
            ReportingDataSet ds = report.NewDataSet();
            // Get is called with no filter and an ordering on firm name, name, first name,
            // address, postal code and place; the rows go into the Adressen table of a new report
            // DataSet.
            foreach (var item in Get(null, o => o.OrderBy(i => new { i.Firmenname, i.Name, i.Vorname, i.Adresse, i.Plz, i.Ort })))
            {
                // Clears a "privat" firm name on the loaded entity itself, before the row is
                // filled.
                if (item.Firmenname?.Trim().ToLower() == "privat") item.Firmenname = "";
                var row = ds.Adressen.NewAdressenRow();
                row.KundenNr = item.KundenNr.ToString().Trim();
                // Firm name and suffix are joined with no separator, and Trim removes outer spaces
                // left when either is empty.
                row.Firma = (item.Firmenname?.Trim() + item.FirmaAdressZusatz?.Trim()).Trim();
                row.Name = item.Name?.Trim();
                row.Vorname = item.Vorname?.Trim();
                row.Adresse = GetKontaktSmallAdressBlock(item);
                row.Telefon = GetKontaktTelefonBlock(item);
                row.Email = item.Email?.Trim();
                row.Webseite = item.Webseite?.Trim();
                // The discount is printed with a percent sign appended, e.g. Rabatt 5 gives "5%".
                row.Rabatt = item.Rabatt.ToString() + "%".Trim();
                row.Notiz = item.Notiz?.Trim();
                ds.Adressen.AddAdressenRow(row);
            }
            ReportingDataSet.DokumentRow docRow = report.GetDocumentRow();
            docRow.Titel = "Kundenliste";
            ds.Dokument.AddDokumentRow(docRow);
            // Saves the report using the RDLC template ReportAdressList.rdlc with these folder and
            // file name parts, then opens it.
            report.SaveAndOpen("Adressen", "Kunden", "", "ReportAdressList.rdlc");
        }
        // Lieferantenliste exportieren              
        public void CreateLiferantenReport()
        {
            var report = new ReportingFactory();
            ReportingDataSet ds = report.NewDataSet();
            // Same layout as the customer list, but only contacts with Lieferant set are read, and
            // the title differs.
            foreach (var item in Get(o => o.Lieferant, o => o.OrderBy(i => new { i.Firmenname, i.Name, i.Vorname, i.Adresse, i.Plz, i.Ort })))
            {
                if (item.Firmenname?.Trim().ToLower() == "privat") item.Firmenname = "";
                var row = ds.Adressen.NewAdressenRow();
                row.KundenNr = item.KundenNr.ToString().Trim();
                row.Firma = (item.Firmenname?.Trim() + item.FirmaAdressZusatz?.Trim()).Trim();
                row.Name = item.Name?.Trim();
                row.Vorname = item.Vorname?.Trim();
                row.Adresse = GetKontaktSmallAdressBlock(item);
                row.Telefon = GetKontaktTelefonBlock(item);
                row.Email = item.Email?.Trim();
                row.Webseite = item.Webseite?.Trim();
                row.Rabatt = item.Rabatt.ToString() + "%".Trim();
                row.Notiz = item.Notiz?.Trim();
                ds.Adressen.AddAdressenRow(row);
            }
            ReportingDataSet.DokumentRow docRow = report.GetDocumentRow();
            docRow.Titel = "Lieferantenliste";
            ds.Dokument.AddDokumentRow(docRow);
            report.SaveAndOpen("Adressen", "Lieferanten", "", "ReportAdressList.rdlc");
        }
        #endregion

        #region Duplicates
        /// <summary>
        /// Dubletten erkennen um sie zusammen zu fassen
        /// </summary>
        public void GetDuplicateData(out List<Guid> oldOID, out List<Guid> newOID)
        {
            // Fills two lists that run in step: oldOID[i] is the contact to keep and newOID[i] is
            // a duplicate of it.
            oldOID = new List<Guid>();
            newOID = new List<Guid>();

            // Groups with exact, case-sensitive matches on firm name, name, first name and email;
            // two nulls count as equal, and only groups of two or more remain.
            var duplicates = GetAllReadOnly()
                .GroupBy(i => new { i.Firmenname, i.Name, i.Vorname, i.Email })
                    .Where(x => x.Count() > 1);

            foreach (var item in duplicates)
            {
                // The contact with the oldest DateModified comes first and is kept; a group A
                // (oldest), B, C gives oldOID [A, A] and newOID [B, C].
                var ordered = item.OrderBy(i => i.DateModified);

                foreach (Kontakt kontakt in ordered)
                {
                    if (ordered.ElementAt(0).OID != kontakt.OID)
                    {
                        // Erstes Element soll aufgelistet werden
                        oldOID.Add(ordered.ElementAt(0).OID);
                        // Die restlichen müssen gelöscht werden
                        newOID.Add(kontakt.OID);
                    }
                }
            }
        }
        /// <summary>
        /// Kontakte suchen die möglicherweise identisch sind
        /// </summary>
        public List<Guid?> GetSameKontaks(Kontakt kontakt)
        {
            // Returns the OIDs of contacts whose email or phone matches after lower-casing and
            // trimming, or whose firm name matches when it is not blank once hyphens are removed.
            List<Guid?> list = new List<Guid?>();
            // && binds tighter than ||, so the firm-name check only adds matches on its own; the
            // contact itself is included when it is already stored.
            string email = kontakt.Email?.ToLower().Trim();
            string telefon = kontakt.Telefon?.ToLower().Trim();
            string firmenname = kontakt.Firmenname?.ToLower().Trim();
            foreach (Kontakt k in Get(o =>
            email != null && o.Email.ToLower().Trim() == email ||
            telefon != null && o.Telefon.ToLower().Trim() == telefon ||
            firmenname != null && o.Firmenname.Replace("-", "").Trim() != "" &&
            o.Firmenname.ToLower().Trim() == firmenname))
            {
                list.Add(k.OID);
            }
            return list;
        }
        #endregion



        #endregion
    }
}
