/*
 * Manages the stored tax rates and computes the tax on quote and invoice lines. Startup and the
 * migration methods rename an old rate, create or rename its successor and repoint articles to it,
 * while the check methods only warn when a document still uses a retired rate. CalcOffertMwst and
 * CalcRechnungMwst give the tax of one line; the total and data set methods group a document's
 * lines by rate, round each group to two decimals and add the groups up. Rate lists are filtered
 * by UnitOfWork.UserView, and GetComboView orders them with MwstSort.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper.QueryableExtensions;
using Core.Document;
using Core.Forms;
using Core.Settings;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Migrations;
using DataAccess.Models;
using PdfFactory = Core.Document.PdfFactory;

namespace Domain.Domains
{
    /// <summary>
    /// Repository of Mwst rates; the unit of work also gives it access to the article, quote line
    /// and invoice line repositories.
    /// </summary>
    public class MwstRepository : Repository<Mwst>
    {
        public MwstRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork.Context)
        {
            // Kept so the migration and totals can reach other repositories on the same context,
            // so saves cover their changes too.
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Warns only when MwstFactory.Is2024() is true and at least one line uses one of the rates
        /// that MwstMigrate2024 retires.
        /// </summary>
        public void CheckOldMWSTRechnung(IEnumerable<RechnungArtikel> artikel, RechnungRepository.RechnungTyp typ)
        {
            if (Core.Utilities.MwstFactory.Is2024())
            {
                // Exact decimal matches, so a rate stored as 7.70 still matches 7.7m, but 7.75
                // does not.
                var oldmwst = new List<decimal>() {7.7m,3.7m,2.5m};
                if (artikel.Any(o => oldmwst.Contains(o.Mwst.Prozent)))
                {
                    // Receipts on one named machine get no warning; every other invoice type and
                    // machine does.
                    if (typ == RechnungRepository.RechnungTyp.Quittung && Environment.MachineName == "BONZPC")
                    {
                        // Nichts machen
                    }
                    else
                    {
                        PrimeMsgBox.Show("ACHTUNG: Sie verwenden einen veralten MWST-Satz!", "MWST", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Same check as for invoices, with no exception by document type or machine.
        /// </summary>
        public void CheckOldMWSTOfferte(IEnumerable<OffertArtikel> artikel)
        {
            if (Core.Utilities.MwstFactory.Is2024())
            {
                var oldmwst = new List<decimal>() { 7.7m, 3.7m, 2.5m };
                if (artikel.Any(o => oldmwst.Contains(o.Mwst.Prozent)))
                {
                    PrimeMsgBox.Show("ACHTUNG: Sie verwenden einen veralten MWST-Satz!", "MWST", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Offers the 2024 migration only from January to March 2024, and only while at least one
        /// of 8.1, 2.6 and 3.8 is missing, so once all three exist the prompt stops.
        /// </summary>
        public void MwstMigrateStartup()
        {
            var zeiträume = new List<int>() { 1, 2, 3 };
            if (DateTime.Now.Year == 2024 && zeiträume.Contains(DateTime.Now.Month))
            {
                if (!(Any(w => w.Prozent == 8.1m) && Any(w => w.Prozent == 2.6m) && Any(w => w.Prozent == 3.8m)))
                {
                    if (PrimeMsgBox.Show("Möchten Sie die MWST-Migration für 2024 durchführen?", "Migration", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        MwstMigrate2024();
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as MwstMigrate2024, for the earlier change from 8.0 and 3.8 to 7.7 and 3.7.
        /// </summary>
        public void MwstMigrate2018()
        {
            MwstMigrate(8.0m, "MWST Normalsatz bis 2017", 7.7m, "MWST Normalsatz");
            MwstMigrate(3.8m, "MWST Sondersatz für Beherbergung bis 2017", 3.7m, "MWST Sondersatz für Beherbergung");
            PrimeMsgBox.Show("Die MWST-Migration für 2018 wurde erfolgreich durchgeführt.", "Migration", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }
        /// <summary>
        /// Each pair runs in full, including its saves, before the next starts; the success box is
        /// shown after all three, whatever each pair found.
        /// </summary>
        public void MwstMigrate2024()
        {
            MwstMigrate(7.7m, "MWST Normalsatz bis 2023", 8.1m, "MWST Normalsatz");
            MwstMigrate(3.7m, "MWST Sondersatz für Beherbergung bis 2023", 3.8m, "MWST Sondersatz für Beherbergung");
            MwstMigrate(2.5m, "MWST Reduzierter Satz bis 2023", 2.6m, "MWST Reduzierter Satz");
            PrimeMsgBox.Show("Die MWST-Migration für 2024 wurde erfolgreich durchgeführt.", "Migration", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        /// <summary>
        /// Rates in the priority list come first, in list order, and all other rates follow by
        /// descending percentage. Example: priority [8.1, 2.6] and rates {2.6, 3.8, 8.1, 7.7} give
        /// 8.1, 2.6, 7.7, 3.8.
        /// </summary>
        public IOrderedEnumerable<MwstDTO> MwstSort(IEnumerable<MwstDTO> source)
        {
            var priorityList = MwstFactory.GetMwstSort();
            // false sorts before true, so listed rates lead; unlisted rates all get index -1 and
            // so tie until the descending sort.
            return source.OrderBy(x => !priorityList.Contains(x.Prozent)).ThenBy(x => priorityList.IndexOf(x.Prozent))
                .ThenByDescending(x => x.Prozent);
        }

        /// <summary>
        /// Renames the old rate, makes sure the new rate exists under the new name, then moves
        /// every article from the old percentage to the new rate. Calling it twice does no harm:
        /// the second run finds the rate already there and no articles left to move.
        /// </summary>
        public void MwstMigrate(decimal from, string frombezeichnung, decimal to, string tobezeichnung)
        {
            // A missing old rate is skipped; the new rate is still created and named.
            var fromo = GetFirst(w => w.Prozent == from);
            if (fromo != null)
            {
                fromo.Beschreibung = frombezeichnung;
                this.Update(fromo);
                Save();
            }



            // Creates the new rate if absent, otherwise renames the first match; duplicates with
            // the same percentage keep their names.
            if (!Any(w => w.Prozent == to))
            {
                var toom = Create();
                toom.Prozent = to;
                toom.Beschreibung = tobezeichnung;
                this.Insert(toom);
                Save();
            }
            else
            {
                var toom = GetFirst(w => w.Prozent == to);
                toom.Beschreibung = tobezeichnung;
                this.Update(toom);
                Save();
            }

            // Read again so the articles are linked to the entity now stored, whether it was just
            // inserted or updated.
            var too = GetFirst(w => w.Prozent == to);
            if (too != null)
            {
                // Only Artikel records are repointed; quote and invoice lines keep the rate they
                // hold, which is what the check methods warn about.
                foreach (var artikel in _unitOfWork.Repository<Artikel>().Get(w => w.Mwst != null && w.Mwst.Prozent == from))
                {
                    artikel.Mwst = too;
                }
                Save();
            }
        }

        /// <summary>
        /// The Allgemein ChfRunden setting chooses RoundFactory.SwissFrankNormal; otherwise
        /// RoundFactory.Decimal2 is used.
        /// </summary>
        public static decimal RoundBySettings(decimal zahl)
        {
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.ChfRunden))
            {
                return RoundFactory.SwissFrankNormal(zahl);
            }

            return RoundFactory.Decimal2(zahl);
        }

        /// <summary>
        /// Returns the unrounded tax of one quote line after line discount, total discount, cash
        /// discount and construction deduction, applied one after another on what remains.
        /// </summary>
        public static decimal CalcOffertMwst(OffertArtikel entity, decimal skonto, decimal trabatt, decimal bauabzug)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(OffertArtikel));
            }

            // Group rows carry no amount, so they add no tax.
            if (entity.Gruppe)
            {
                return 0;
            }

            decimal mwst = 0;

            if (entity.Mwst != null)
            {
                mwst = entity.Mwst.Prozent;
            }

            if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht))
            {
                mwst = 0;
            }

            // Takes the tax out of a gross price: 108.10 at 8.1 gives 100. A missing rate or
            // MwstPflicht switched off gives a rate of 0, which leaves the price as it is.
            decimal inkl = entity.Preis / (100 + mwst) * 100;
            // When articles are shown exclusive of tax, the price is already net and is used
            // directly.
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PreisTyp, SettingsFactory.ConstExklusiveMWST))
            {
                inkl = entity.Preis;
            }

            // Discount percentages go through Math.Abs, so their sign is ignored. Example: net
            // 100, quantity 2 and line discount 10 give 20 off; a total discount of 5 takes 9 off
            // the remaining 180, which leaves 171.
            var rabatt = inkl * entity.Menge / 100 * Math.Abs(entity.Rabatt);
            var trabatta = (inkl * entity.Menge - rabatt) / 100 * Math.Abs(trabatt);

            var mwstbetrag = inkl * entity.Menge - rabatt - trabatta; // rabattierter Betrag

            // Continuing: a cash discount of 2 takes 3.42 off 171, and a construction deduction of
            // 1 then takes 1.6758 off 167.58, which leaves 165.9042.
            var skontobetrag = (mwstbetrag) / 100 * Math.Abs(skonto);
            var bauabzugbetrag = (mwstbetrag - skontobetrag) / 100 * Math.Abs(bauabzug);

            // Continuing: 165.9042 at 8.1 gives about 13.438; rounding happens only in the
            // callers.
            return (mwstbetrag - skontobetrag - bauabzugbetrag) / 100 * mwst;
        }

        /// <summary>
        /// Same calculation as CalcOffertMwst, for an invoice line.
        /// </summary>
        public static decimal CalcRechnungMwst(RechnungArtikel entity, decimal skonto, decimal trabatt, decimal bauabzug)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(RechnungArtikel));
            }

            if (entity.Gruppe)
            {
                return 0;
            }

            decimal mwst = 0;

            if (entity.Mwst != null)
            {
                mwst = entity.Mwst.Prozent;
            }

            if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht))
            {
                mwst = 0;
            }

            decimal inkl = entity.Preis / (100 + mwst) * 100;
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PreisTyp, SettingsFactory.ConstExklusiveMWST))
            {
                inkl = entity.Preis;
            }

            var rabatt = inkl * entity.Menge / 100 * Math.Abs(entity.Rabatt);
            var trabatta = (inkl * entity.Menge - rabatt) / 100 * Math.Abs(trabatt);

            var mwstbetrag = inkl * entity.Menge - rabatt - trabatta; // rabattierter Betrag

            var skontobetrag = (mwstbetrag) / 100 * Math.Abs(skonto);
            var bauabzugbetrag = (mwstbetrag - skontobetrag) / 100 * Math.Abs(bauabzug);

            return (mwstbetrag - skontobetrag - bauabzugbetrag) / 100 * mwst;
        }

        /// <summary>
        /// Tax total of a quote: each rate's lines are summed unrounded, that sum is rounded to two
        /// decimals, then the rates are added, so the total matches the rounded per-rate amounts on
        /// the report.
        /// </summary>
        public decimal GetTotalMwstOfferte(Guid oid, decimal skonto, decimal rabatt, decimal bauabzug)
        {
            decimal total = 0;

            // Groups keep the order in which their first line appears, so after the descending
            // sort they run from the highest rate down.
            foreach (var itemMwst in _unitOfWork.Repository<OffertArtikel>().GetLocal(o => o.Offerte_OID == oid, o => o.OrderBy(i => i.Sort)).OrderByDescending(x => x.Mwst?.Prozent).GroupBy(o => o.Mwst_OID))
            {
                decimal mwstTotal = 0;

                foreach (var artikel in itemMwst)
                {
                    mwstTotal += CalcOffertMwst(artikel, skonto, rabatt, bauabzug);
                }

                // Rounding per group rather than per line keeps small per-line rounding
                // differences from adding up.
                total += RoundFactory.Decimal2(mwstTotal);
            }

            return total;
        }

        /// <summary>
        /// Same rounding per rate as GetTotalMwstOfferte, for an invoice's lines.
        /// </summary>
        public decimal GetTotalMwstRechnung(Guid oid, decimal skonto, decimal rabatt, decimal bauabzug)
        {
            decimal total = 0;

            foreach (var itemMwst in _unitOfWork.Repository<RechnungArtikel>().GetLocal(o => o.Rechnung_OID == oid, o => o.OrderBy(i => i.Sort)).OrderByDescending(x => x.Mwst?.Prozent).GroupBy(o => o.Mwst_OID))
            {
                decimal mwstTotal = 0;

                foreach (var artikel in itemMwst)
                {
                    mwstTotal += CalcRechnungMwst(artikel, skonto, rabatt, bauabzug);
                }

                total += RoundFactory.Decimal2(mwstTotal);
            }

            return total;
        }

        /// <summary>
        /// The first rate in combo order, or null when the current user view has no rates.
        /// </summary>
        public MwstDTO GetDefault()
        {
            return GetComboView().FirstOrDefault();
        }

        /// <summary>
        /// Tracked entities, so changes to them can be saved.
        /// </summary>
        public override List<Mwst> GetAll()
        {
            return
                _dbSet
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderByDescending(o => o.Prozent)
                .ToList();
        }

        /// <summary>
        /// Not tracked, so changes to these entities are never saved by this context.
        /// </summary>
        public override List<Mwst> GetAllReadOnly()
        {
            return
                _dbSet
                .AsNoTracking()
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderByDescending(o => o.Prozent)
                .ToList();
        }

        /// <summary>
        /// ProjectTo maps to DTOs in the query; MwstSort then orders the results in memory by
        /// priority.
        /// </summary>
        public List<MwstDTO> GetComboView()
        {
            return
                MwstSort(_dbSet
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderByDescending(o => o.Prozent)
                .ProjectTo<MwstDTO>())
                .ToList();
        }

        /// <summary>
        /// Adds one report row per rate with net amount and tax, and returns through totalInklMwst
        /// the sum of the rounded net and tax of every group, including groups that get no row.
        /// </summary>
        public void AddOffertMwstToDataSet(Guid oid, ReportingDataSet ds, string sprache, bool devi, decimal skonto,
            decimal rabatt, decimal bauabzug, out decimal totalInklMwst)
        {
            decimal total = 0;
            var showmwst = SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht);

            // Same grouping as GetTotalMwstOfferte, so the rows and the total tax agree.
            foreach (var itemMwst in _unitOfWork.Repository<OffertArtikel>().GetLocal(o => o.Offerte_OID == oid, o => o.OrderBy(i => i.Sort)).OrderByDescending(x => x.Mwst?.Prozent).GroupBy(o => o.Mwst_OID))
            {
                decimal mwstTotal = 0;
                decimal total2 = 0;

                string bezeichnung = "";

                foreach (var artikel in itemMwst)
                {
                    // Group rows are skipped here as well, so a group holding only group rows
                    // keeps an empty label.
                    if (!artikel.Gruppe)
                    {
                        total2 += OffertArtikelRepository.CalcBetragExklMwst(artikel, skonto, rabatt, bauabzug);
                        mwstTotal += CalcOffertMwst(artikel, skonto, rabatt, bauabzug);
                        // Every line in a group has the same rate, so the label set by the last
                        // line serves for the whole group.
                        bezeichnung = artikel.Mwst.ProzentD + " " + SprachFactory.Get("MWST von", sprache);
                    }
                }

                var mwst = ds.Mwst.NewMwstRow();

                mwst.Mwst = bezeichnung;
                mwst.Total = RoundFactory.Decimal2(total2).ToString("N2");
                mwst.Betrag = RoundFactory.Decimal2(mwstTotal).ToString("N2");

                // For this flag the tax amount is replaced by PdfFactory.DeviStr; the totals are
                // still computed.
                if (devi)
                {
                    mwst.Betrag = PdfFactory.DeviStr;
                }

                // A row is added only for groups with a label, a non-zero net amount and MwstPflicht
                // switched on.
                if (mwst.Mwst != "" && total2 != 0 && showmwst)
                {
                    ds.Mwst.AddMwstRow(mwst);
                }

                // Added even when no row was written, so the gross total also covers rates that
                // are not listed.
                total += RoundFactory.Decimal2(total2) + RoundFactory.Decimal2(mwstTotal);
            }

            totalInklMwst = total;            
        }

        /// <summary>
        /// Same as AddOffertMwstToDataSet for an invoice, without the flag that replaces the
        /// amount.
        /// </summary>
        public void AddRechnungMwstToDataSet(Guid oid, ReportingDataSet ds, string sprache, decimal skonto,
            decimal rabatt, decimal bauabzug, out decimal totalInklMwst)
        {
            decimal total = 0;
            var showmwst = SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht);

            foreach (var itemMwst in _unitOfWork.Repository<RechnungArtikel>().GetLocal(o => o.Rechnung_OID == oid, o => o.OrderBy(i => i.Sort)).OrderByDescending(x => x.Mwst?.Prozent).GroupBy(o => o.Mwst_OID))
            {
                decimal mwstTotal = 0;
                decimal total2 = 0;

                string bezeichnung = "";

                foreach (var artikel in itemMwst)
                {
                    if (!artikel.Gruppe)
                    {
                        total2 += RechnungArtikelRepository.CalcBetragExklMwst(artikel, skonto, rabatt, bauabzug);
                        mwstTotal += CalcRechnungMwst(artikel, skonto, rabatt, bauabzug);
                        bezeichnung = artikel.Mwst.ProzentD + " " + SprachFactory.Get("MWST von", sprache);
                    }
                }

                var mwst = ds.Mwst.NewMwstRow();

                mwst.Mwst = bezeichnung;
                mwst.Total = RoundFactory.Decimal2(total2).ToString("N2");
                mwst.Betrag = RoundFactory.Decimal2(mwstTotal).ToString("N2");

                if (mwst.Mwst != "" && total2 != 0 && showmwst)
                {
                    ds.Mwst.AddMwstRow(mwst);
                }

                total += RoundFactory.Decimal2(total2) + RoundFactory.Decimal2(mwstTotal);
            }

            totalInklMwst = total;            
        }


        /// <summary>
        /// Finds rates that share a percentage and returns two lists of the same length: each entry
        /// of newOID pairs with the oldest entry's OID at the same index in oldOID. Example: A
        /// (oldest), B and C at 8.1 give oldOID [A, A] and newOID [B, C].
        /// </summary>
        public void GetDuplicateData(
            out List<Guid> oldOID,
            out List<Guid> newOID)
        {
            oldOID = new List<Guid>();
            newOID = new List<Guid>();

            foreach (var duplicateGroup in GetAllReadOnly()
                .GroupBy(i => i.Prozent)
                .Where(x => x.Count() > 1))
            {
                // Find the oldest Mwst entry in the group
                var orderedGroup = duplicateGroup.OrderBy(i => i.DateModified);

                // ElementAt(0) re-runs the sort on each pass; the oldest entry itself adds no
                // pair.
                foreach (var i in orderedGroup)
                {
                    if (orderedGroup.ElementAt(0).OID != i.OID)
                    {
                        oldOID.Add(orderedGroup.ElementAt(0).OID);
                        newOID.Add(i.OID);
                    }
                }

            }
        }

    }
}
