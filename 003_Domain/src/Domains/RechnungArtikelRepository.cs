/*
 * Computes the net and gross amount of an invoice line, loads and deletes lines, copies catalogue
 * articles into new lines, books sold quantities out of stock and maintains each invoice's Sort
 * numbering. Both amount methods apply the same chain: line discount, then the extra discount,
 * then cash discount, then the construction-tax deduction, each on the remainder of the previous
 * step. Lines are numbered 1..n per Rechnung_OID; new lines get the next number, and deleting or
 * moving a line renumbers its neighbours through Update. Stock is booked at most once per line,
 * guarded by the LagerGebucht flag that CopyFromArtikel initialises to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Settings;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.Models;

namespace Domain.Domains
{
    public class RechnungArtikelRepository : Repository<RechnungArtikel>
    {
        public RechnungArtikelRepository(IUnitOfWork unitOfWork)
            : base((unitOfWork).Context)
        {
            // Kept so CopyFromArtikel can open an MwstRepository on the same unit of work.
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Example in inclusive mode: Preis 119, 19 %, Menge 2 gives 200; Rabatt 10 leaves 180;
        /// trabatt 5 leaves 171; skonto 2 leaves 167.58; bauabzug 15 leaves 142.443 before
        /// RoundFactory.Decimal2.
        /// </summary>
        public static decimal CalcBetragExklMwst(RechnungArtikel entity, decimal skonto, decimal trabatt, decimal bauabzug)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(RechnungArtikel));

            // Group rows carry no amount of their own.
            if (entity.Gruppe == true)
                return 0M;

            decimal jewmwstprozent = 0;
            if (entity.Mwst != null)
                jewmwstprozent = entity.Mwst.Prozent;

            // With VAT switched off globally, the rate is treated as 0 %, so the net and gross
            // results match.
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht) == false)
                jewmwstprozent = 0;

            // Default: Preis includes VAT, so the VAT share is taken out; in exclusive mode the
            // price is already net.
            var basisbetrag = (entity.Preis / (100 + jewmwstprozent)) * 100 * entity.Menge;
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PreisTyp, SettingsFactory.ConstExklusiveMWST))
                basisbetrag = entity.Preis * entity.Menge;

            basisbetrag = RoundFactory.Decimal2(basisbetrag);

            // Math.Abs makes a negative percentage act like the same positive one throughout.
            var basisbetragrabatt = (basisbetrag / 100) * Math.Abs(entity.Rabatt);
            var basisbetragTrabatt = ((basisbetrag - basisbetragrabatt) / 100) * Math.Abs(trabatt);
            var basisbetragmiteinzelrabatten = basisbetrag - basisbetragrabatt - basisbetragTrabatt;

            var mwstskonto = ((basisbetragmiteinzelrabatten) / 100) * Math.Abs(skonto);
            var basismitskonto = (basisbetragmiteinzelrabatten - mwstskonto);

            // This base equals basismitskonto, so the deduction is taken after cash discount.
            var mwstbauabzug = ((basisbetragmiteinzelrabatten - mwstskonto) / 100) * Math.Abs(bauabzug);
            var gesamt = basismitskonto - mwstbauabzug;

            return RoundFactory.Decimal2(gesamt);
        }

        public static decimal CalcBetragInklMwst(RechnungArtikel entity, decimal skonto, decimal trabatt, decimal bauabzug)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(RechnungArtikel));

            if (entity.Gruppe == true)
                return 0M;

            decimal jewmwstprozent = 0;
            if (entity.Mwst != null)
                jewmwstprozent = entity.Mwst.Prozent;

            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht) == false)
                jewmwstprozent = 0;

            var basispreis = entity.Preis * entity.Menge;
            // In exclusive mode VAT is added, e.g. Preis 100 at 19 % with Menge 2 gives 238;
            // otherwise Preis already includes it.
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PreisTyp, SettingsFactory.ConstExklusiveMWST))
                basispreis = (entity.Preis / 100) * (100 + jewmwstprozent) * entity.Menge;

            basispreis = RoundFactory.Decimal2(basispreis);

            var basisbetragrabatt = (basispreis / 100) * Math.Abs(entity.Rabatt);
            var basisbetragTrabatt = ((basispreis - basisbetragrabatt) / 100) * Math.Abs(trabatt);
            var basisbetragmiteinzelrabatten = basispreis - basisbetragrabatt - basisbetragTrabatt;

            var mwstskonto = ((basisbetragmiteinzelrabatten) / 100) * Math.Abs(skonto);
            var basismitskonto = (basisbetragmiteinzelrabatten - mwstskonto);

            var mwstbauabzug = ((basisbetragmiteinzelrabatten - mwstskonto) / 100) * Math.Abs(bauabzug);
            var gesamt = basismitskonto - mwstbauabzug;

            return RoundFactory.Decimal2(gesamt);
        }

        public override List<RechnungArtikel> GetAll()
        {
            // Only rows of the current UnitOfWork.UserView, in invoice order.
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o=>o.Sort).ToList();
        }

        public override List<RechnungArtikel> GetAllReadOnly()
        {
            // Same filter and order as GetAll, but the entities are not tracked, so changes to
            // them are not saved.
            return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Sort).ToList();
        }

        public override void Delete(RechnungArtikel entityToDelete)
        {
            if (entityToDelete == null)
            {
                return;
            }

            // Renumbering runs first, while the row can still be found by GetFirstLocal.
            DeleteSort(entityToDelete.Rechnung_OID, entityToDelete.OID);
            
            base.Delete(entityToDelete);
        }
        
        public RechnungArtikel CopyFromArtikel(Guid rechnungOid, Artikel artikel, decimal rabatt)
        {
            if (artikel == null)
                throw new ArgumentNullException(nameof(Artikel));

            var newrechnungartikel = Create();
            newrechnungartikel.ArtikelNr = artikel.ArtikelNr;
            // Trim drops the trailing line break when Beschreibung is empty.
            newrechnungartikel.Text = (artikel.Name + Environment.NewLine + artikel.Beschreibung).Trim();
            newrechnungartikel.Einheit_OID = artikel.Einheit_OID;
            newrechnungartikel.Menge = artikel.Menge;
            newrechnungartikel.Mwst_OID = artikel.Mwst_OID;

            // Invoices without VAT get the first 0 % rate instead of the article's rate.
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht) == false)
                newrechnungartikel.Mwst_OID = new MwstRepository(_unitOfWork).GetFirst(x => x.Prozent == 0, null, "").OID;

            newrechnungartikel.Rabatt = rabatt;
            newrechnungartikel.Preis = artikel.Preis;
            newrechnungartikel.Waehrung_OID = artikel.Waehrung_OID;

            newrechnungartikel.Rechnung_OID = rechnungOid;
            // Stock is not booked yet; SetArtikelNeuenWarenbestand does that later, once.
            newrechnungartikel.LagerGebucht = false;
            newrechnungartikel.Artikel_OID = artikel.OID;
            // Appended after the invoice's current last line.
            newrechnungartikel.Sort = GetNextSort(rechnungOid);

            return newrechnungartikel;
        }

        public void SetArtikelFkToNull(Guid artikeloid)
        {
            // Keeps the invoice lines but clears their link to the article.
            foreach (var item in Get(x=>x.Artikel_OID == artikeloid, null, ""))
            {
                item.Artikel_OID = null;
                Update(item);
            }
        }

        public static void SetArtikelNeuenWarenbestand(IUnitOfWork unitOfWork, RechnungArtikel rechnungsartikel)
        {
            // Acts only on unbooked non-group lines whose Artikel is loaded; anything else is left
            // unchanged.
            if (rechnungsartikel.LagerGebucht == false && rechnungsartikel.Gruppe == false)
                if (rechnungsartikel.Artikel_OID != null && rechnungsartikel.Artikel != null)
                {
                    // Menge is subtracted once; setting LagerGebucht blocks a second subtraction
                    // on later calls.
                    rechnungsartikel.Artikel.Lagerbestand -= rechnungsartikel.Menge;
                    rechnungsartikel.LagerGebucht = true;
                    new RechnungArtikelRepository(unitOfWork).Update(rechnungsartikel);
                }
        }

        public int GetNextSort(Guid parentoid)
        {
            const int startwert = 1;
            var items = GetLocal(o => o.Rechnung_OID == parentoid, null, "");
            // Next number after the highest, e.g. Sorts 1, 2, 5 give 6; an empty invoice starts at
            // 1.
            return items.Any() ? items.Max(x=>x.Sort) + 1 : startwert;
        }
        
        /// <summary>
        /// Closes the gap left by a deleted line: deleting Sort 3 turns 4 and 5 into 3 and 4.
        /// </summary>
        public void DeleteSort(Guid parentoid, Guid oid)
        {
            var alledeocs = GetLocal(o => o.Rechnung_OID == parentoid, null, "");
            if (alledeocs.Any())
            {
                // The row is found by OID alone, not checked against parentoid.
                var deleteitem = GetFirstLocal(o => o.OID == oid, null, "");
                if (deleteitem != null)
                {
                    var sortindex = deleteitem.Sort;
                    foreach (var item in alledeocs)
                    {
                        // Rows sharing the deleted number keep it.
                        if (item.Sort > sortindex)
                        {
                            item.Sort--;
                            Update(item);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Swaps the line with the one at Sort + 1; the last line has no such neighbour and stays
        /// put.
        /// </summary>
        public void DownSort(Guid parentoid, Guid oid)
        {
            var item = GetFirstLocal(o => o.OID == oid, null, "");
            if (item != null)
            {
                var sort = item.Sort;

                var down = GetLocal(o => o.Rechnung_OID == parentoid && o.Sort == sort + 1, null, "");
                if(down.Any())
                {
                    // Every row holding the next number moves up, so duplicates shift together.
                    foreach (var downitem in down)
                    {
                        downitem.Sort--;
                        Update(downitem);
                    }
                    var item2 = GetFirstLocal(o => o.OID == oid, null, "");
                    if (item2 != null)
                    {
                        item2.Sort++;
                        Update(item2);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of DownSort: swaps with the line at Sort - 1, so the line at Sort 1 does not
        /// move.
        /// </summary>
        public void UpSort(Guid parentoid, Guid oid)
        {
            var item = GetFirstLocal(o => o.OID == oid, null, "");
            if (item != null)
            {
                var sort = item.Sort;

                var up = GetLocal(o => o.Rechnung_OID == parentoid && o.Sort == sort - 1, null, "");
                if (up.Any())
                {
                    foreach (var upif in up)
                    {
                        upif.Sort++;
                        Update(upif);
                    }
                    var item2 = GetFirstLocal(o => o.OID == oid, null, "");
                    if (item2 != null)
                    {
                        item2.Sort--;
                        Update(item2);
                    }
                }
            }
        }

        /// <summary>
        /// Renumbers 1..n in current order, removing gaps and duplicate numbers, e.g. 2, 2, 7
        /// become 1, 2, 3.
        /// </summary>
        public void CleanSort(Guid parentoid)
        {
            var items = GetLocal(o => o.Rechnung_OID == parentoid, null, "").OrderBy(o=>o.Sort);
            if (items.Any())
            {
                var count = 1;
                foreach (var item in items)
                {
                    item.Sort = count;
                    Update(item);
                    count++;
                }
            }
        }

        /// <summary>
        /// Writes each line's Sort to the console in order, changing nothing.
        /// </summary>
        public void ConsoleSort(Guid parentoid)
        {
            var items = GetLocal(o => o.Rechnung_OID == parentoid, null, "").OrderBy(o=>o.Sort);
            if (items.Any())
            {
                foreach (var item in items)
                {
                    Console.WriteLine(item.Sort);
                }
            }
        }
    }
}
