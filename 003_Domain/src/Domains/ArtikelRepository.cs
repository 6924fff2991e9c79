/*
 * Manages the article master list, always reading only rows whose UserView matches the current
 * unit of work's view, and orders every list by Name when the system sorting setting is "Name",
 * otherwise by article number. Writes pull article numbers from a shared counter, and deletes hand
 * the number back and detach invoice and offer lines first. Import turns one exported row into SQL
 * text instead of saving it. Static helpers format quantities, prices and discounts for display,
 * and the dunning methods create or align fee articles from the dunning-level settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using DataAccess.DAL;
using DataAccess.Models;
using Core.Settings;
using DataAccess.DTO;
using System.Windows.Forms;
using Core.Utilities;
using System.Linq.Expressions;
using Core.Document;
using PdfFactory = Core.Document.PdfFactory;

namespace Domain.Domains
{
    public class ArtikelRepository : Repository<Artikel>
    {
        /// <summary>
        /// The unit of work is kept so that the other repositories created below share this
        /// repository's context.
        /// </summary>
        public ArtikelRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context) { _unitOfWork = unitOfWork; }

        public override List<Artikel> GetAll()
        {
            // ArtikelNr is a string, so the non-Name branch sorts as text: "10" comes before "9".
            return SettingsFactory.IsValue(SettingsFactory.Tops.Artikel, SettingsFactory.Keys.ArtikelSort, "Name")
              ?     _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ToList()
              :     _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.ArtikelNr).ToList();
        }

        public override List<Artikel> GetAllReadOnly()
        {
            // AsNoTracking returns detached entities, so edits to them are not picked up by the
            // context's change tracking.
            return SettingsFactory.IsValue(SettingsFactory.Tops.Artikel, SettingsFactory.Keys.ArtikelSort, "Name") 
                ?     _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ToList()
                :     _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.ArtikelNr).ToList();
        }

        public override List<Artikel> GetLocalAll()
        {
            // Local reads only entities the context already tracks, including added but unsaved
            // ones, without a database query.
            return SettingsFactory.IsValue(SettingsFactory.Tops.Artikel, SettingsFactory.Keys.ArtikelSort, "Name") 
                ?    _dbSet.Local.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ToList()
                :    _dbSet.Local.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.ArtikelNr).ToList();
        }

        public override object GetLocalListView()
        {
            // It projects every locally tracked article, with no UserView filter.
            return SettingsFactory.IsValue(SettingsFactory.Tops.Artikel, SettingsFactory.Keys.ArtikelSort, "Name")
              ?      _dbSet.Local.AsQueryable().OrderBy(o => o.Name).ProjectTo<ArtikelListDTO>().ToList()
              :      _dbSet.Local.AsQueryable().OrderBy(o => o.ArtikelNr).ProjectTo<ArtikelListDTO>().ToList();
        }

        public override object GetListView()
        {
            return SettingsFactory.IsValue(SettingsFactory.Tops.Artikel, SettingsFactory.Keys.ArtikelSort, "Name")
              ? _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ProjectTo<ArtikelDTO>().ToList()
              : _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.ArtikelNr).ProjectTo<ArtikelDTO>().ToList();
        }

        public List<ArtikelDTO> GetComboView()
        {
            return SettingsFactory.IsValue(SettingsFactory.Tops.Artikel, SettingsFactory.Keys.ArtikelSort, "Name")
              ? _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ProjectTo<ArtikelDTO>().ToList()
              : _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.ArtikelNr).ProjectTo<ArtikelDTO>().ToList();
        }

        /// <summary>
        /// The projected rows have the same shape that Import takes back, one row per call.
        /// </summary>
        public List<ArtikelExportDTO> Export()
        {
            return SettingsFactory.IsValue(SettingsFactory.Tops.Artikel, SettingsFactory.Keys.ArtikelSort, "Name")
              ? _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ProjectTo<ArtikelExportDTO>().ToList()
              : _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.ArtikelNr).ProjectTo<ArtikelExportDTO>().ToList();
        }

        /// <summary>
        /// Only OIDs that exist in the current user view appear as keys, so a caller must expect
        /// missing entries for the others.
        /// </summary>
        public Dictionary<Guid, decimal> GetArtikelEinkaufspreis(List<Guid?> oids)
        {
            var dic = new Dictionary<Guid, decimal>();
            var i = _dbSet.Where(o => o.UserView == UnitOfWork.UserView);
            var items = i.Select(s => new { OID = s.OID, EinkauftsPreis = s.EinkauftsPreis }).Where(s => oids.Contains(s.OID)).ToList();
            foreach (var item in items)
            {
                dic.Add(item.OID, item.EinkauftsPreis);
            }
            return dic;
        }

        public AutoCompleteStringCollection GetKategorieAutoComplete()
        {
            var collection = new AutoCompleteStringCollection();
            // Database categories come first, then tracked local ones, so categories typed into
            // unsaved articles are offered as well.
            var items1 = _dbSet.Where(o => o.UserView == UnitOfWork.UserView).Select(s => s.Kategorie).Distinct();
            foreach (var item in items1)
            {
                // Blank categories are skipped and the Contains check keeps each text once across
                // both sources.
                if (!string.IsNullOrWhiteSpace(item))
                    if (!collection.Contains(item))
                        collection.Add(item);
            }
            var items2 = _dbSet.Local.Where(o => o.UserView == UnitOfWork.UserView).Select(s => s.Kategorie).Distinct();
            foreach (var item in items2)
            {
                if (!string.IsNullOrWhiteSpace(item))
                    if (!collection.Contains(item))
                        collection.Add(item);
            }
            return collection;
        }

        public override void Update(Artikel entity)
        {
            if (entity == null)
                throw new ArgumentNullException(typeof(Artikel).Name);

            // An empty number is filled from the counter before saving, so an update never stores
            // an article without a number.
            if (string.IsNullOrEmpty(entity.ArtikelNr))
                entity.ArtikelNr = GetNextArtikelNr();

            base.Update(entity);
        }

        public override void Insert(Artikel entity)
        {
            if (entity == null)
                throw new ArgumentNullException(typeof(Artikel).Name);

            if (string.IsNullOrEmpty(entity.ArtikelNr))
                entity.ArtikelNr = GetNextArtikelNr();

            // These three foreign keys are always overwritten on insert: the unit and currency
            // that sort first by name, and the default VAT rate, whatever the entity carried
            // before.
            entity.Einheit_OID = new EinheitRepository(_unitOfWork).GetFirst(null, o => o.OrderBy(x => x.Name)).OID;
            entity.Mwst_OID = new MwstRepository(_unitOfWork).GetDefault().OID;
            entity.Waehrung_OID = new WaehrungRepository(_unitOfWork).GetFirst(null, o => o.OrderBy(x => x.Name)).OID; 
            base.Insert(entity);
        }

        public override void Delete(Artikel entity)
        {
            // A null entity is ignored instead of throwing, unlike Insert and Update.
            if (entity == null)
                return;

            long val;

            // Only a purely numeric article number is handed to the counter's UndoValue; a number
            // such as "A-12" is left alone.
            if (long.TryParse(entity.ArtikelNr, out val))
                new CounterFactory(_unitOfWork).UndoValue(CounterFactory.Keys.Artikel, val);

            // Invoice and offer lines lose their reference before the article row is removed, so
            // they stay in place without pointing at a deleted article.
            new RechnungArtikelRepository(_unitOfWork).SetArtikelFkToNull(entity.OID);
            new OffertArtikelRepository(_unitOfWork).SetArtikelFkToNull(entity.OID);

            base.Delete(entity);
        }

        public string GetNextArtikelNr()
        {
            // Each call advances the shared article number counter.
            var counter = new CounterFactory(_unitOfWork).GetNext(CounterFactory.Keys.Artikel);
            return counter.ToString();
        }

        public string Import(ArtikelExportDTO data, List<ArtikelExportDTO> list, List<EinheitDTO> einheiten, List<WaehrungDTO> waehrungen, List<MwstDTO> mwsten)
        {

            if (data == null)
                throw new ArgumentNullException(typeof(Artikel).Name);

            // Currency names are compared trimmed and case-insensitively.
            var waehrung = waehrungen.FirstOrDefault(o => o.Name.Trim().ToLower() == data.Waehrung.Trim().ToLower());
            if (waehrung == null)
                throw new MsgException("Diese Währung '" + data.Waehrung + "' ist nicht im System erfasst, der Import wird abgebrochen.", "Import-Fehler");

            // Unit names also ignore dots, so an imported "Stk." matches a stored "stk".
            var einheit = einheiten.FirstOrDefault(o => o.Name.Trim().ToLower().Replace(".", "") == data.Einheit.Trim().ToLower().Replace(".", ""));
            if (einheit == null)
                throw new MsgException("Diese Einheit '" + data.Einheit + "' ist nicht im System erfasst, der Import wird abgebrochen.", "Import-Fehler");

            // VAT must match the percentage exactly. Any unmatched lookup throws MsgException and
            // ends the whole import.
            var mwst = mwsten.FirstOrDefault(o => o.Prozent == data.Mwst);
            if (mwst == null)
                throw new MsgException("Diese Mwst '" + data.Mwst.ToString() + "' ist nicht im System erfasst, der Import wird abgebrochen.", "Import-Fehler");

            // A null name still passes this test because null != "". Only an empty or blank name
            // skips the row and yields "".
            if (data.Name?.Trim() != "")
            {

                // The existing row is found by trimmed, case-insensitive article number in the
                // list passed in, not by a database query.
                var old = list.FirstOrDefault(o => o.ArtikelNr?.Trim().ToLower() == data.ArtikelNr?.Trim().ToLower());

                if (old != null && (data.ArtikelNr?.Trim() != ""))
                {
                    // The existing export row is mapped back to an Artikel. Only non-null texts
                    // and non-zero numbers from the import replace its values, so a 0 in the file
                    // never clears a stored price or stock.
                    var item = Mapper.Map<Artikel>(old);
                    if (data.ArtikelNr != null) item.ArtikelNr = data.ArtikelNr;
                    if (data.Name != null) item.Name = data.Name.Trim();
                    if (data.Beschreibung != null) item.Beschreibung = data.Beschreibung.Trim();
                    if (data.Lieferant != null) item.Lieferant = data.Lieferant.Trim();
                    if (data.LieferantArtikelNr != null) item.LieferantArtikelNr = data.LieferantArtikelNr.Trim();
                    if (data.Kategorie != null) item.Kategorie = data.Kategorie.Trim();
                    if (data.Menge != 0) item.Menge = data.Menge;
                    if (data.Preis != 0) item.Preis = data.Preis;
                    if (data.EinkauftsPreis != 0) item.EinkauftsPreis = data.EinkauftsPreis;
                    if (data.Lagerbestand != 0) item.Lagerbestand = data.Lagerbestand;
                    if (data.MinimumLagerbestand != 0) item.MinimumLagerbestand = data.MinimumLagerbestand;
                    if (waehrung != null) item.Waehrung_OID = waehrung.OID;
                    if (einheit != null) item.Einheit_OID = einheit.OID;
                    if (mwst != null) item.Mwst_OID = mwst.OID;
                    // The method returns SQL text and saves nothing; executing it is left to the
                    // caller.
                    return GetSqlUpdate(item);
                }
                else
                {
                    var item = Create();
                    // A new row gets a fresh OID here because the SQL insert carries the key
                    // itself.
                    item.OID = Guid.NewGuid();
                    if (string.IsNullOrEmpty(data.ArtikelNr))
                        data.ArtikelNr = GetNextArtikelNr();
                    if (data.ArtikelNr != null) item.ArtikelNr = data.ArtikelNr;
                    if (data.Name != null) item.Name = data.Name.Trim();
                    if (data.Beschreibung != null) item.Beschreibung = data.Beschreibung.Trim();
                    if (data.Lieferant != null) item.Lieferant = data.Lieferant.Trim();
                    if (data.LieferantArtikelNr != null) item.LieferantArtikelNr = data.LieferantArtikelNr.Trim();
                    if (data.Kategorie != null) item.Kategorie = data.Kategorie.Trim();
                    if (data.Menge != 0) item.Menge = data.Menge;
                    if (data.Preis != 0) item.Preis = data.Preis;
                    if (data.EinkauftsPreis != 0) item.EinkauftsPreis = data.EinkauftsPreis;
                    if (data.Lagerbestand != 0) item.Lagerbestand = data.Lagerbestand;
                    if (data.MinimumLagerbestand != 0) item.MinimumLagerbestand = data.MinimumLagerbestand;
                    if (waehrung != null) item.Waehrung_OID = waehrung.OID;
                    if (einheit != null) item.Einheit_OID = einheit.OID;
                    if (mwst != null) item.Mwst_OID = mwst.OID;
                    return GetSqlInsert(item);
                }
            }
            return "";
        }

        public override string GetSqlDeleteAll(List<string> where = null)
        {
 
            const string field1 = "Artikel_OID";
            // Both UPDATE statements clear Artikel_OID in every invoice and offer line, whatever
            // the where filter is; the filter is passed only to the base delete.
            var sql1 = DataAccess.Utilities.SqlFactory.GetUpdateAllSql(new RechnungArtikelRepository(_unitOfWork).GetTableName(), "[" + field1 + "] = NULL");

            const string field3 = "Artikel_OID";
            var sql3 = DataAccess.Utilities.SqlFactory.GetUpdateAllSql(new OffertArtikelRepository(_unitOfWork).GetTableName(), "[" + field3 + "] = NULL");

            // The order matters: the lines are detached before the articles are deleted, as in
            // Delete.
            return sql1 + Environment.NewLine + sql3 + Environment.NewLine + base.GetSqlDeleteAll(where);
        }

        public void CreateArtikelReport()
        {
            var reporting = new ReportingFactory();
            var ds = reporting.NewDataSet();

            // Rows are added in name order, whatever the sorting setting is.
            var list = Get(null, o => o.OrderBy(i => new { i.Name }));
            foreach (var entity in list)
            {
                var row = ds.Artikel.NewArtikelRow();

                row.Nummer = entity.ArtikelNr?.Trim();
                row.Titel = entity.Name?.Trim();
                row.Text = entity.Beschreibung?.Trim();
                // N2 uses the current culture, so 1234.5 in a currency named CHF reads "1,234.50
                // CHF" under an English culture.
                row.Preis = entity.Preis.ToString("N2").Trim() + " " + entity.Waehrung?.Name?.Trim();
                row.MWST = entity.Mwst?.ProzentD?.Trim();
                row.Menge = entity.Menge.ToString("N2").Trim();
                row.Einheit = entity.Einheit?.Name?.Trim();
                row.EinkauftsPreis = entity.EinkauftsPreis.ToString("N2").Trim() + " " + entity.Waehrung?.Name?.Trim();

                ds.Artikel.AddArtikelRow(row);
            }

            var dok = reporting.GetDocumentRow();
            dok.Titel = "Artikelliste";
            ds.Dokument.AddDokumentRow(dok);

            reporting.SaveAndOpen("Artikel", "Artikel", "","ReportArtikelList.rdlc");
        }

        public void CreateBestellListeReport()
        {
            // Only stock strictly below the minimum is listed; stock equal to the minimum is not
            // reordered. Sorting by supplier and their article number groups each supplier's
            // items.
            var list = Get(c => c.UserView == UnitOfWork.UserView && c.Lagerbestand < c.MinimumLagerbestand, o => o.OrderBy(i => new { i.Lieferant, i.LieferantArtikelNr, i.ArtikelNr }));
            new PdfFactory(SprachFactory.Sprache).CreateBestellList(list);
        }

        public static string GetMenge(decimal menge)
        {
            // The setting gives the decimal count with any minus sign stripped. If it is empty,
            // two places are used.
            var nachkomma = SettingsFactory.Get(SettingsFactory.Tops.Artikel, SettingsFactory.Keys.MengeKommastellen, "").Replace("-", "");
            if (string.IsNullOrWhiteSpace(nachkomma))
                nachkomma = "2";

            // The fixed-decimals text is compared with up to four significant decimals. With 2
            // places, 1.2345 gives "1.23" against "1.2345", and the longer "1.2345" wins. 1.5
            // gives "1.50" against "1.5", so "1.50" is kept.
            var result = menge.ToString("N" + nachkomma);
            var result2 = menge.ToString("0.####");
            // The longer text wins only when it shows more digits. Grouping separators can also
            // make the N text longer, in which case N is kept.
            if (result != result2 && result2.Length > result.Length)
                return result2;

            return result;
        }

        public static string GetPreis(decimal preis)
        {
            // The same rules as GetMenge apply, using the price format setting.
            var nachkomma = SettingsFactory.Get(SettingsFactory.Tops.Artikel, SettingsFactory.Keys.PreisKommastellen, "").Replace("-", "");
            if (string.IsNullOrWhiteSpace(nachkomma))
                nachkomma = "2";

            var result = preis.ToString("N" + nachkomma);
            var result2 = preis.ToString("0.####");
            if (result != result2 && result2.Length > result.Length)
                return result2;

            return result;
        }

        public static string GetRabatt(decimal rabatt)
        {
            // Discounts default to whole percent, but fractional values are kept: 12.5 gives "13"
            // against "12.5", so "12.5%" is returned.
            var nachkomma = "0";
            var result = rabatt.ToString("N" + nachkomma);
            var result2 = rabatt.ToString("0.####");
            if (result != result2 && result2.Length > result.Length)
                return result2 + "%";

            return result + "%";
        }

        public static decimal GetMaxProzent(RechnungArtikel artikel, decimal einkaufspreis)
        {
            if (artikel != null && artikel.Preis != 0)
            {
                // This is the margin left after cost as a percentage of the line price. With price
                // 80 and cost 60 it is 100 - 75 = 25. It turns negative when cost exceeds price.
                return 100 - (einkaufspreis / artikel.Preis * 100);
            }
            // A missing line or a zero price returns 0, which also avoids dividing by zero.
            return 0;
        }

        public static decimal GetMaxProzent(OffertArtikel artikel, decimal einkaufspreis)
        {
            if (artikel != null && artikel.Preis != 0)
            {
                return 100 - (einkaufspreis / artikel.Preis * 100);
            }
            return 0;
        }

        public void GetDuplicateData(out List<Guid> oldOID, out List<Guid> newOID)
        {
            oldOID = new List<Guid>();
            newOID = new List<Guid>();

            // Articles count as duplicates only when Name and Preis are both exactly equal.
            var groups = from i in GetAllReadOnly()
            group i by new { i.Name, i.Preis }
                into x
                where x.Count() > 1
                select x;

            foreach (var values in groups)
            {
                // Within a group, the article modified first is kept as the old one. For A, B and
                // C modified in that order, oldOID gets A and A and newOID gets B and C.
                var vals = values.OrderBy(i => i.DateModified);
                foreach (var val in vals)
                {
                    if (vals.ElementAt(0).OID != val.OID)
                    {
                        oldOID.Add(vals.ElementAt(0).OID);
                        // The two lists are parallel: the entries at the same index form one
                        // old-new pair.
                        newOID.Add(val.OID);
                    }
                }
            }
        }

        public Artikel GetMahnungsArtikel(int code)
        {
            // Codes 500, 600 and 700 select dunning levels one to three. Any other code returns
            // null.
            if (code == 500)
            {
                var artikelnr = SettingsFactory.Get(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.MahnArtikelNr, "Mahn1");
                var text = SettingsFactory.Get(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.MahnArtikelText, "Mahngebühren erste Mahnung");
                // decimal.Parse uses the current culture and throws FormatException when the
                // setting is not a number.
                var preis = decimal.Parse(SettingsFactory.Get(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.Mahngebuhren, "0"));
                return InsertOrUpdateMahnungsArtikel(artikelnr, text, preis);
            }
            if (code == 600)
            {
                var artikelnr = SettingsFactory.Get(SettingsFactory.Tops.ZweiteMahnung, SettingsFactory.Keys.MahnArtikelNr, "Mahn2");
                var text = SettingsFactory.Get(SettingsFactory.Tops.ZweiteMahnung, SettingsFactory.Keys.MahnArtikelText, "Mahngebühren zweite Mahnung");
                var preis = decimal.Parse(SettingsFactory.Get(SettingsFactory.Tops.ZweiteMahnung, SettingsFactory.Keys.Mahngebuhren, "0"));
                return InsertOrUpdateMahnungsArtikel(artikelnr, text, preis);
            }
            if (code == 700)
            {
                var artikelnr = SettingsFactory.Get(SettingsFactory.Tops.DritteMahnung, SettingsFactory.Keys.MahnArtikelNr, "Mahn3");
                var text = SettingsFactory.Get(SettingsFactory.Tops.DritteMahnung, SettingsFactory.Keys.MahnArtikelText, "Mahngebühren dritte Mahnung");
                var preis = decimal.Parse(SettingsFactory.Get(SettingsFactory.Tops.DritteMahnung, SettingsFactory.Keys.Mahngebuhren, "0"));
                return InsertOrUpdateMahnungsArtikel(artikelnr, text, preis);
            }
            return null;
        }

        public Artikel InsertOrUpdateMahnungsArtikel(string artikelnr, string text, decimal preis)
        {
            // Articles are matched by exact article number.
            if (!Any(e => e.ArtikelNr == artikelnr))
            {
                // A missing fee article is created only for a positive fee. With a zero or
                // negative fee, nothing is created and null is returned.
                if (preis <= 0)
                    return null;

                var mwstsatz = MwstFactory.GetMwstNormal();

                // The article gets the unit returned by InsertOrGetEinheit for a single space, the
                // VAT row at the normal rate, and the currency named "CHF".
                var einheitoid = new EinheitRepository(_unitOfWork).InsertOrGetEinheit(" ").OID;
                var mwstoid = _unitOfWork.Repository<Mwst>().GetFirst(k => k.Prozent == mwstsatz).OID;
                var waehrungoid = _unitOfWork.Repository<Waehrung>().GetFirst(k => k.Name == "CHF").OID;

                var entity = Create();
                entity.ArtikelNr = artikelnr;
                entity.Name = text;
                entity.Beschreibung = "";
                entity.Menge = 1;
                entity.Preis = preis;
                entity.Einheit_OID = einheitoid;
                entity.Mwst_OID = mwstoid;
                entity.Waehrung_OID = waehrungoid;
                entity.Kategorie = "Mahngebühren";

                // The insert runs as a direct SQL command, so the returned entity is not tracked
                // by the context.
                _unitOfWork.ExecuteSqlCommand(GetSqlInsert(entity));

                return entity;
            }

            var item = GetFirst(e => e.ArtikelNr == artikelnr);
            // An existing article is rewritten only when its price or name differs from the
            // settings, and even a zero price is then applied.
            if (item.Preis != preis || item.Name != text)
            {
                item.Name = text;
                item.Preis = preis;

                _unitOfWork.ExecuteSqlCommand(GetSqlUpdate(item));
                // Reload refreshes the tracked entity from the database after the direct SQL
                // update, so the context does not keep the old values.
                Reload(item);
            }

            return item;
        }
    }
}
