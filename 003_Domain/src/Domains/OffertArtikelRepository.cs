/*
 * Computes VAT-exclusive and VAT-inclusive line totals for quote items, copies catalogue articles
 * into new quote lines, and keeps each quote's Sort numbers in sequence. Both calculators work
 * from the line's own Rabatt plus the overall discount, cash discount and deduction passed in, and
 * read the common settings for VAT liability and for whether prices are entered net. The Sort
 * helpers all work on the items that GetLocal returns for one quote (Offerte_OID). Delete calls
 * DeleteSort before removing the row, so the gap it leaves is closed.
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
    public class OffertArtikelRepository : Repository<OffertArtikel>
    {
        /// <summary>
        ///     OffertArtikelRepository Constructor for Offert Artikel Entity
        /// </summary>
        /// <param name="unitOfWork">IUnitOfWork Object</param>
        public OffertArtikelRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            // Kept so that CopyFromArtikel can build an MwstRepository on the same unit of work.
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Returns zero for group lines. When the company is not VAT-liable, the rate is forced to
        /// 0, so the gross-to-net step changes nothing.
        /// </summary>
        public static decimal CalcBetragExklMwst(OffertArtikel entity, decimal skonto, decimal trabatt, decimal bauabzug)
        {
            if (entity == null) throw new ArgumentNullException(typeof(OffertArtikel).Name);

            if (entity.Gruppe) return decimal.Zero;


            decimal mwst = 0;
            if (entity.Mwst != null)
                mwst = entity.Mwst.Prozent;

            // mit MwSt
            if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht))
                mwst = 0;

            //Betrag muss zuerst gerundet werden, da die Rabatte auf diesem Wert gerechnet werden.
            var betrag = entity.Preis / (100 + mwst) * 100 * entity.Menge;
            // Prices entered net need no VAT removed. Otherwise, with Preis 108, 8 % VAT and Menge
            // 2, the net base is 108 / 108 * 100 * 2 = 200.
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PreisTyp, SettingsFactory.ConstExklusiveMWST))
                betrag = entity.Preis * entity.Menge;
            betrag = betrag.Decimal2();

            // Every percentage goes through Math.Abs, so a negative rate still reduces the amount.
            // Each reduction applies to what the previous one left, not to the base. From 200:
            // Rabatt 10 gives 180, trabatt 5 gives 171, skonto 2 gives 167.58, bauabzug 1 gives
            // 165.9042, and that result then goes through Decimal2.
            var zeileRabattbetrag = betrag / 100 * Math.Abs(entity.Rabatt);
            var zeileTzwBetragRabattiert = (betrag - zeileRabattbetrag) / 100 * Math.Abs(trabatt);
            var zeilenBetrag = betrag - zeileRabattbetrag - zeileTzwBetragRabattiert;

            var zeileBetragSkontiert = zeilenBetrag / 100 * Math.Abs(skonto);
            var zeileBetragBauabzug = (zeilenBetrag - zeileBetragSkontiert) / 100 * Math.Abs(bauabzug);

            return (zeilenBetrag - zeileBetragSkontiert - zeileBetragBauabzug).Decimal2();
        }

        /// <summary>
        /// Mirrors CalcBetragExklMwst in the other direction, with the same chain of reductions,
        /// zero for group lines and zero rate when not VAT-liable.
        /// </summary>
        public static decimal CalcBetragInklMwst(OffertArtikel entity, decimal skonto, decimal trabatt, decimal bauabzug)
        {
            if (entity == null) throw new ArgumentNullException(typeof(OffertArtikel).Name);

            if (entity.Gruppe) return decimal.Zero;


            decimal mwst = 0;
            if (entity.Mwst != null)
                mwst = entity.Mwst.Prozent;

            // mit MwSt
            if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht))
                mwst = 0;

            //Betrag muss vor den Rabatten gerundet werden.
            var betrag = entity.Preis * entity.Menge;
            // Prices entered net get VAT added. With Preis 100, 8 % and Menge 2, that is 100 / 100
            // * 108 * 2 = 216. Otherwise Preis times Menge is already gross.
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PreisTyp, SettingsFactory.ConstExklusiveMWST))
                betrag = entity.Preis / 100 * (100 + mwst) * entity.Menge;
            betrag = betrag.Decimal2();

            var zeileRabattbetrag = betrag / 100 * Math.Abs(entity.Rabatt);
            var zeileTzwBetragRabattiert = (betrag - zeileRabattbetrag) / 100 * Math.Abs(trabatt);
            var zeilenBetrag = betrag - zeileRabattbetrag - zeileTzwBetragRabattiert;

            var zeileBetragSkontiert = zeilenBetrag / 100 * Math.Abs(skonto);
            var zeileBetragBauabzug = (zeilenBetrag - zeileBetragSkontiert) / 100 * Math.Abs(bauabzug);

            return (zeilenBetrag - zeileBetragSkontiert - zeileBetragBauabzug).Decimal2();
        }

        /// <summary>
        /// Returns only rows whose UserView matches UnitOfWork.UserView, in Sort order, so callers
        /// see lines as they appear in the quote.
        /// </summary>
        public override List<OffertArtikel> GetAll()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Sort).ToList();
        }

        /// <summary>
        /// Same filter and order as GetAll, but the rows are not tracked.
        /// </summary>
        public override List<OffertArtikel> GetAllReadOnly()
        {
            return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Sort).ToList();
        }

        /// <summary>
        /// A null argument is ignored. Renumbering runs first, while the item can still be found by
        /// GetFirstLocal to read its Sort.
        /// </summary>
        public override void Delete(OffertArtikel entityToDelete)
        {
            if (entityToDelete == null) return;

            // shift the sort of items after current position
            DeleteSort(entityToDelete.Offerte_OID, entityToDelete.OID);
            base.Delete(entityToDelete);
        }

        /// <summary>
        ///     Copy the properties of Artikel to the OffertArtikel.
        /// </summary>
        /// <param name="offertOid">the parent offert</param>
        /// <param name="artikel">Artikel Obj</param>
        /// <param name="rabatt">rabatt to use</param>
        /// <returns>OffertArtikel Obj</returns>
        public OffertArtikel CopyFromArtikel(Guid offertOid, Artikel artikel, decimal rabatt)
        {
            // Builds a new line from the catalogue article. Name and Beschreibung are joined by a
            // newline and trimmed, so an empty description leaves no trailing break.
            if (artikel == null) throw new ArgumentNullException(typeof(Artikel).Name);

            var offertArtikel = Create();
            offertArtikel.ArtikelNr = artikel.ArtikelNr;
            offertArtikel.Text = (artikel.Name + Environment.NewLine + artikel.Beschreibung).Trim();
            offertArtikel.Einheit_OID = artikel.Einheit_OID;
            offertArtikel.Menge = artikel.Menge;
            offertArtikel.Mwst_OID = artikel.Mwst_OID;
            // Without VAT liability, the line takes the first Mwst entry whose Prozent is 0
            // instead of the article's rate.
            if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht)) // nicht MWST-pflichtig
                offertArtikel.Mwst_OID = new MwstRepository(_unitOfWork).GetFirst(x => x.Prozent == 0).OID;
            offertArtikel.Rabatt = rabatt;
            offertArtikel.Preis = artikel.Preis;
            offertArtikel.Waehrung_OID = artikel.Waehrung_OID;
            offertArtikel.Offerte_OID = offertOid;
            offertArtikel.LagerGebucht = false;
            offertArtikel.Artikel_OID = artikel.OID;
            // Puts the new line at the end of the quote's current order.
            offertArtikel.Sort = GetNextSort(offertOid);
            return offertArtikel;
        }

        /// <summary>
        ///     Set all artikel to null
        /// </summary>
        /// <param name="artikeloid">oid of artikel</param>
        public void SetArtikelFkToNull(Guid artikeloid)
        {
            // Clears the article reference on every quote line that points to the given article,
            // keeping the lines themselves.
            var ofrart = Get(x => x.Artikel_OID == artikeloid);
            foreach (var offertArtikel in ofrart)
            {
                offertArtikel.Artikel_OID = null;
                Update(offertArtikel);
            }
        }

        /// <summary>
        ///     Get Next number about sort column
        /// </summary>
        /// <param name="parentoid">the offert oid</param>
        /// <returns>next number</returns>
        public int GetNextSort(Guid parentoid)
        {
            // With no items for the quote, numbering starts at 1. Otherwise it is the highest Sort
            // plus one, so existing Sort values 1, 2 and 5 give 6.
            var result = 1;
            var items = GetLocal(o => o.Offerte_OID == parentoid);
            if (items.Any())
                result = items.Max(x => x.Sort) + 1;
            return result;
        }

        /// <summary>
        ///     Delete the Sort on item
        /// </summary>
        /// <param name="parentoid">the offert oid</param>
        /// <param name="oid">position for delete</param>
        public void DeleteSort(Guid parentoid, Guid oid)
        {
            // Shifts every item after the deleted one back by one. From 1 to 4, deleting 2 turns 3
            // and 4 into 2 and 3. Nothing changes if the quote has no items or the oid is not
            // found.
            var items = GetLocal(o => o.Offerte_OID == parentoid);
            if (items.Any())
            {
                var ofrart = GetFirstLocal(o => o.OID == oid);
                if (ofrart != null)
                {
                    var deletesort = ofrart.Sort;
                    foreach (var item in items)
                        if (item.Sort > deletesort)
                        {
                            item.Sort -= 1;
                            Update(item);
                        }
                }
            }
        }

        /// <summary>
        ///     Down Sort of item
        /// </summary>
        /// <param name="parentoid">the offert oid</param>
        /// <param name="oid">position</param>
        public void DownSort(Guid parentoid, Guid oid)
        {
            // Moves the item one place down by swapping with the item at Sort + 1. An item at 3
            // becomes 4 and its neighbour becomes 3. The last item has no neighbour and stays put.
            var item = GetFirstLocal(o => o.OID == oid);
            if (item != null)
            {
                var sort = item.Sort;
                var offerte = GetLocal(o => o.Offerte_OID == parentoid && o.Sort == sort + 1);
                if (offerte.Any())
                {
                    // Every item holding Sort + 1 is moved up, so duplicates at that number all
                    // shift together.
                    foreach (var offertArtikel in offerte)
                    {
                        offertArtikel.Sort -= 1;
                        Update(offertArtikel);
                    }

                    // The item itself is changed only after the neighbour, and only when a
                    // neighbour existed.
                    var offertArtikel2 = GetFirstLocal(o => o.OID == oid);
                    if (offertArtikel2 != null)
                    {
                        offertArtikel2.Sort += 1;
                        Update(offertArtikel2);
                    }
                }
            }
        }

        /// <summary>
        ///     Up Sort of item
        /// </summary>
        /// <param name="parentoid">the offert oid</param>
        /// <param name="oid">position</param>
        public void UpSort(Guid parentoid, Guid oid)
        {
            // Moves the item one place up by swapping with the item at Sort - 1. The first item
            // has no neighbour and is left unchanged.
            var item = GetFirstLocal(o => o.OID == oid);
            if (item != null)
            {
                var sort = item.Sort;
                var offerte = GetLocal(o => o.Offerte_OID == parentoid && o.Sort == sort - 1);
                if (offerte.Any())
                {
                    foreach (var offertArtikel in offerte)
                    {
                        offertArtikel.Sort += 1;
                        Update(offertArtikel);
                    }

                    var offertArtikel2 = GetFirstLocal(o => o.OID == oid);
                    if (offertArtikel2 != null)
                    {
                        offertArtikel2.Sort -= 1;
                        Update(offertArtikel2);
                    }
                }
            }
        }

        /// <summary>
        ///     Clean the Sort
        /// </summary>
        /// <param name="parentoid">the offert oid</param>
        public void CleanSort(Guid parentoid)
        {
            // Renumbers the quote's items from 1 in their current Sort order, closing gaps and
            // splitting duplicates. Values 2, 5, 5 and 9 become 1 to 4.
            var ofrart = GetLocal(o => o.Offerte_OID == parentoid).OrderBy(o => o.Sort);
            if (ofrart.Any())
            {
                var count = 1;
                foreach (var offertArtikel in ofrart)
                {
                    offertArtikel.Sort = count;
                    Update(offertArtikel);
                    count += 1;
                }
            }
        }

        /// <summary>
        ///     Console output for Sort
        /// </summary>
        /// <param name="parentoid">the offerts oid</param>
        public void ConsoleSort(Guid parentoid)
        {
            // Writes each item's Sort to the console on its own line, in ascending order.
            var ofrart = GetLocal(o => o.Offerte_OID == parentoid).OrderBy(o => o.Sort);
            if (ofrart.Any()) foreach (var offertArtikel in ofrart) Console.WriteLine(offertArtikel.Sort);
        }
    }
}
