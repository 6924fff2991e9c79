/*
 * Manages invoice records and everything printed or sent from them: listing them by owner and
 * period, keeping number, total, due date and value date consistent on save, copying from invoices
 * or offers, and building invoice, delivery-note, receipt, reminder, payment-slip and picking-list
 * PDFs. Update is the hub for saving: it takes RechnungsNr from the counter, recomputes Betrag
 * through GetRechnungsBetrag, derives Frist through GetFrist, GetZahlbarBis and GetTageZahlbar,
 * and adds a booking before the base update. The report builders take their wording from GetTitel,
 * GetEinleitungsText and GetAbschlussText, which all end in ReplaceTextVars. Every helper
 * repository is built on the same _unitOfWork, so all of them work on one context. ParseEmail and
 * MakeLizences chain these steps for web-shop orders and paid licences, and they read and write
 * files in the application folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.Entity;
using System.Diagnostics;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Core.Document;
using Core.Utilities;
using Core.Login;
using Core.Forms;
using Core.Fields;
using Core.Settings;
using System.Text;
using System.Data.Entity.Infrastructure;
using System.IO;
using Core.ESR;
using DataAccess.DAL;
using DataAccess.Models;
using DataAccess.DTO;
using DataAccess.Utilities;
using Domain.Utilities;
using Domain.Controls;
using PdfFactory = Core.Document.PdfFactory;

namespace Domain.Domains
{
    /// <summary>
    /// Every query here filters on UnitOfWork.UserView, and most also check the RechnungenAdmin role.
    /// Holders of that role see every record in the view, while all other users see only the
    /// records they created themselves.
    /// </summary>
    public class RechnungRepository : Repository<Rechnung>
    {
        /// <summary>
        /// The member names are passed as text into PdfFactory.Save through typ.ToString(), and the
        /// numbers select the settings branch in many methods below. Renaming or renumbering a
        /// member therefore changes file naming and text selection.
        /// </summary>
        public enum RechnungTyp
        {
            Rechnung = 0,
            Lieferschein = 1,
            ErsteMahnung = 2,
            ZweiteMahnung = 3,
            DritteMahnung = 4,
            Esr = 5,
            Quittung = 6,
        }

        /// <summary>
        /// The unit of work is kept so that every helper repository created in this class shares
        /// its context, and with it the same tracked and local entities.
        /// </summary>
        public RechnungRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Returns the list rows for the period chosen by the view key, newest numbers first. Any
        /// key not listed below, including null or an empty string, leaves the start at
        /// DateTime.MinValue, so no date limit is applied.
        /// </summary>
        public List<RechnungDTO> GetListView(string view)
        {
            // The keys count back from the current moment. "30" goes back one calendar month and
            // not exactly 30 days, and "365" goes back one calendar year.
            DateTime seit = DateTime.MinValue;
            if (view == "7") seit = DateTime.Now.AddDays(-7);
            if (view == "14") seit = DateTime.Now.AddDays(-14);
            if (view == "30") seit = DateTime.Now.AddMonths(-1);
            if (view == "60") seit = DateTime.Now.AddMonths(-2);
            if (view == "90") seit = DateTime.Now.AddMonths(-3);
            if (view == "180") seit = DateTime.Now.AddMonths(-6);
            if (view == "365") seit = DateTime.Now.AddYears(-1);
            if (view == "730") seit = DateTime.Now.AddYears(-2);
            // Verkauf users get every invoice in the current view. Everyone else is further
            // limited to rows whose UserCreated equals the login name.
            if (LoginFactory.IsUserRole(LoginFactory.Roles.RechnungenAdmin))
            {
                return _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Datum >= seit).OrderByDescending(o => new { o.RechnungsNr, o.Datum }).ProjectTo<RechnungDTO>().ToList();
            }
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Datum >= seit && o.UserCreated == UnitOfWork.LoginUserName).OrderByDescending(o => new { o.RechnungsNr, o.Datum }).ProjectTo<RechnungDTO>().ToList();
        }

        /// <summary>
        /// Unlike the other list methods, this one applies no role or creator filter. Every invoice
        /// in the view reaches the combo box.
        /// </summary>
        public List<RechnungSmallDTO> GetComboView()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderByDescending(o => new { o.RechnungsNr, o.Datum }).ProjectTo<RechnungSmallDTO>().ToList();
        }

        /// <summary>
        /// Uses the same visibility rule as GetListView but has no date limit, and it returns
        /// tracked entities, so changes made to them are saved by the next Save.
        /// </summary>
        public override List<Rechnung> GetAll()
        {
            if (LoginFactory.IsUserRole(LoginFactory.Roles.RechnungenAdmin))
            {
                return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderByDescending(o => new { o.RechnungsNr, o.Datum }).ToList();
            }
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.UserCreated == UnitOfWork.LoginUserName).OrderByDescending(o => new { o.RechnungsNr, o.Datum }).ToList();
        }

        /// <summary>
        /// Same selection as GetAll, but AsNoTracking detaches the results, so edits made to them
        /// are not written back by Save.
        /// </summary>
        public override List<Rechnung> GetAllReadOnly()
        {
            if (LoginFactory.IsUserRole(LoginFactory.Roles.RechnungenAdmin))
            {
                return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView).OrderByDescending(o => new { o.RechnungsNr, o.Datum }).ToList();
            }
            return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView && o.UserCreated == UnitOfWork.LoginUserName).OrderByDescending(o => new { o.RechnungsNr, o.Datum }).ToList();
        }

        /// <summary>
        /// The export uses the role and creator rules of GetAll and projects each row to
        /// RechnungExportDTO.
        /// </summary>
        public List<RechnungExportDTO> Export()
        {
            if (LoginFactory.IsUserRole(LoginFactory.Roles.RechnungenAdmin))
            {
                return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderByDescending(o => new { o.RechnungsNr, o.Datum }).ProjectTo<RechnungExportDTO>().ToList();
            }
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.UserCreated == UnitOfWork.LoginUserName).OrderByDescending(o => new { o.RechnungsNr, o.Datum }).ProjectTo<RechnungExportDTO>().ToList();
        }

        /// <summary>
        /// Brings the derived fields into line before saving, in this order: number, total and
        /// currency, due date, value date, texts when the language changed, then a booking. The
        /// total is taken from the local article entries, so lines added or edited in the same
        /// context are counted before they are saved.
        /// </summary>
        public override void Update(Rechnung entity)
        {
            if (entity == null) throw new ArgumentNullException(typeof(Rechnung).Name);
            // A zero number means none has been issued yet. The next counter value is taken here,
            // and Delete hands it back.
            if (entity.RechnungsNr == 0) entity.RechnungsNr = this.GetNextRechnungsNr();

            string waehrung = "";
            // waehrung receives the currency name of the last article read; it stays empty when
            // the invoice has no lines.
            decimal betrag = this.GetRechnungsBetrag(entity.OID, entity.Skonto, entity.Rabatt, entity.Bauabzug, out waehrung);
            // The partial-payment deduction is a percentage of the rounded total. For a total of
            // 1000 and TeilzahlungsAbzug 10 it is 1000 / 100 * 10 = 100, so Betrag becomes 900.
            // Math.Abs below makes a negative percentage reduce the total as well.
            decimal absolutteZahlungmitabzug = MwstRepository.RoundBySettings(MwstRepository.RoundBySettings(betrag) / 100 * entity.TeilzahlungsAbzug);
            entity.Betrag = betrag - Math.Abs(absolutteZahlungmitabzug);
            entity.Waehrung = waehrung;

            // 1900-01-01 is the 'no date' marker used throughout this class, tested by Year ==
            // 1900. A missing due date is filled, and status code 100 always recomputes it from
            // the current date and payment days.
            if (entity.Frist.Year == 1900) entity.Frist = this.GetFrist(entity);
            if (entity.RechnungStatus?.Code == 100) entity.Frist = this.GetFrist(entity);
            // For status codes 200, 400, 1000 and 1100, Valuta is set to now only when the status
            // itself changed in this edit and no value date exists yet. Every other status resets
            // Valuta to the 1900 marker, which keeps such invoices out of the value-date
            // statistics.
            if (new int?[] { 200, 400, 1000, 1100 }.Contains(entity.RechnungStatus?.Code))
            {
                if (IsChanged(entity, "RechnungStatus_OID"))
                {
                    if (entity.Valuta.Year == 1900) entity.Valuta = DateTime.Now;
                }
            }
            else entity.Valuta = DateTime.Parse("1900-01-01");
            // A language change replaces all stored intro and closing texts, so the user is asked
            // first. EN, FR and IT take their texts from the language table; any other language
            // takes them from the settings.
            if (IsChanged(entity, nameof(entity.Sprache)))
            {
                DialogResult result = PrimeMsgBox.Show("Es werden die Texte mit der neuen Sprache überschrieben.{nl}Möchten Sie die Sprache umstellen?", "Sprache", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    if (entity.Sprache == "EN" || entity.Sprache == "FR" || entity.Sprache == "IT")
                    {
                        entity.EinleitungsText = SprachFactory.GetNoDefault("RechnungEinleitungsText", entity.Sprache);
                        entity.AbschlussText = SprachFactory.GetNoDefault("RechnungAbschlussText", entity.Sprache);

                        entity.LiefEinleitungsText = SprachFactory.GetNoDefault("LieferscheinEinleitungsText", entity.Sprache);
                        entity.LiefAbschlussText = SprachFactory.GetNoDefault("LieferscheinAbschlussText", entity.Sprache);

                        entity.EsrAbschlussText = SprachFactory.GetNoDefault("EsrAbschlussText", entity.Sprache);
                    }
                    else
                    {
                        entity.EinleitungsText = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.EinleitungsText);
                        entity.AbschlussText = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.AbschlussText);

                        entity.LiefEinleitungsText = SettingsFactory.Get(SettingsFactory.Tops.Lieferscheine, SettingsFactory.Keys.EinleitungsText);
                        entity.LiefAbschlussText = SettingsFactory.Get(SettingsFactory.Tops.Lieferscheine, SettingsFactory.Keys.AbschlussText);

                        entity.EsrAbschlussText = SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.AbschlussText);
                    }
                }
                else
                {
                    // On refusal, the language is restored from the value the context first
                    // loaded, and the texts stay untouched.
                    entity.Sprache = GetOriginalValue(entity, nameof(entity.Sprache)).ToString();
                }
            }
            // An empty language falls back to DE, which the text and title lookups treat as the
            // settings-based branch.
            if (string.IsNullOrWhiteSpace(entity.Sprache)) entity.Sprache = "DE";
            // The booking is added before base.Update, so it sees the final number, Betrag and
            // Valuta computed above.
            BuchungRepository cor = new BuchungRepository(_unitOfWork);
            cor.AddRechnungsBuchung(entity);
            base.Update(entity);
        }

        /// <summary>
        /// Builds a new invoice filled with defaults from the settings. Because it already draws a
        /// number and adds a booking, a caller that discards the result without Delete leaves that
        /// number used.
        /// </summary>
        public override Rechnung Create()
        {
            Rechnung item = base.Create();
            item.OID = Guid.NewGuid();
            item.Datum = DateTime.Now;
            item.Valuta = DateTime.Parse("1900-01-01");
            item.Sprache = "DE";
            item.KeinPreisMenge = false;
            // Uses "30" only when the setting is absent. A non-numeric stored value makes
            // int.Parse throw, and creation fails.
            item.ZahlungsTage = int.Parse(SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.ZahlbarBis, "30"));
            item.Titel = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.Titel);

            // The status, delivery status and payment type with the lowest Code are taken as the
            // defaults for a new invoice.
            item.RechnungStatus = new RechnungStatusRepository(_unitOfWork).GetFirst(null, o => o.OrderBy(x => x.Code));
            item.LieferStatus = new LieferStatusRepository(_unitOfWork).GetFirst(null, o => o.OrderBy(x => x.Code));
            item.LieferArt = new InitialPrimeOffertenRechnungen(_unitOfWork).GetLieferArt(800);
            item.ZahlungsArt = new ZahlungsArtRepository(_unitOfWork).GetFirst(null, o => o.OrderBy(x => x.Code));

            item.Ort = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Ort);
            item.AbsenderName = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.AbsenderName);
            item.AbsenderFunktion = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.AbsenderFunktion);
            item.AbsenderUnterschrift = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.AbsenderUnterschrift);

            item.EinleitungsText = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.EinleitungsText);
            item.AbschlussText = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.AbschlussText);

            item.LiefEinleitungsText = SettingsFactory.Get(SettingsFactory.Tops.Lieferscheine, SettingsFactory.Keys.EinleitungsText);
            item.LiefAbschlussText = SettingsFactory.Get(SettingsFactory.Tops.Lieferscheine, SettingsFactory.Keys.AbschlussText);
            item.EsrAbschlussText = SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.AbschlussText);
            item.UnsereReferenz = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.UnsereReferenz);
            // Must come after Datum, ZahlungsTage and RechnungStatus are set, because GetFrist
            // derives the due date from exactly these.
            item.Frist = this.GetFrist(item);
            if (item.RechnungsNr == 0) item.RechnungsNr = this.GetNextRechnungsNr();
            BuchungRepository cor = new BuchungRepository(_unitOfWork);
            cor.AddRechnungsBuchung(item);
            return item;
        }

        /// <summary>
        /// A null entity is ignored. Otherwise the invoice number is handed back to the counter
        /// before the record is removed.
        /// </summary>
        public override void Delete(Rechnung entity)
        {
            if (entity == null) return;
            CounterFactory cf = new CounterFactory(_unitOfWork);
            // UndoValue receives the number being removed, so the counter can reuse it.
            cf.UndoValue(CounterFactory.Keys.Rechnungen, entity.RechnungsNr);
            base.Delete(entity);
        }

        #region Statistiken
        /// <summary>
        /// Turns a date into the label that groups statistics rows. Month 5 with "pro Quartal"
        /// gives "Q2 " plus the four-digit year; with "pro Semester" it gives "S1 " plus the year;
        /// with "pro Jahr" only the year. Any unknown scale text falls back to the "MM.yyyy" month
        /// label.
        /// </summary>
        private string getSkalierung(DateTime date, string typ)
        {
            if (typ == "pro Monat")
            {
                return date.ToString("MM.yyyy");
            }
            else if (typ == "pro Quartal")
            {
                if (date.Month == 1) return "Q1 " + date.ToString("yyyy");
                if (date.Month == 2) return "Q1 " + date.ToString("yyyy");
                if (date.Month == 3) return "Q1 " + date.ToString("yyyy");
                if (date.Month == 4) return "Q2 " + date.ToString("yyyy");
                if (date.Month == 5) return "Q2 " + date.ToString("yyyy");
                if (date.Month == 6) return "Q2 " + date.ToString("yyyy");
                if (date.Month == 7) return "Q3 " + date.ToString("yyyy");
                if (date.Month == 8) return "Q3 " + date.ToString("yyyy");
                if (date.Month == 9) return "Q3 " + date.ToString("yyyy");
                if (date.Month == 10) return "Q4 " + date.ToString("yyyy");
                if (date.Month == 11) return "Q4 " + date.ToString("yyyy");
                if (date.Month == 12) return "Q4 " + date.ToString("yyyy");
            }
            else if (typ == "pro Semester")
            {
                if (date.Month == 1) return "S1 " + date.ToString("yyyy");
                if (date.Month == 2) return "S1 " + date.ToString("yyyy");
                if (date.Month == 3) return "S1 " + date.ToString("yyyy");
                if (date.Month == 4) return "S1 " + date.ToString("yyyy");
                if (date.Month == 5) return "S1 " + date.ToString("yyyy");
                if (date.Month == 6) return "S1 " + date.ToString("yyyy");
                if (date.Month == 7) return "S2 " + date.ToString("yyyy");
                if (date.Month == 8) return "S2 " + date.ToString("yyyy");
                if (date.Month == 9) return "S2 " + date.ToString("yyyy");
                if (date.Month == 10) return "S2 " + date.ToString("yyyy");
                if (date.Month == 11) return "S2 " + date.ToString("yyyy");
                if (date.Month == 12) return "S2 " + date.ToString("yyyy");
            }
            else if (typ == "pro Jahr")
            {
                return date.ToString("yyyy");
            }
            // Reached for any scale text not matched above, so a misspelt scale silently groups by
            // month.
            return date.ToString("MM.yyyy");
        }

        /// <summary>
        /// Groups articles by the first line of their text, trimmed. A text "Widget" followed by a
        /// newline and "blue" is grouped as "Widget". Only Environment.NewLine is treated as a line
        /// break.
        /// </summary>
        private string getArtikelGroup(RechnungArtikelSmallDTO data)
        {
            return data.Text.Trim().Split(new string[] { Environment.NewLine }, StringSplitOptions.None)[0].Trim();
        }

        /// <summary>
        /// A missing row, missing article or empty trimmed category all go to "Keine Kategorie", so
        /// lines without a catalogue article are summed together.
        /// </summary>
        private string getArtikelKategrieGroup(RechnungArtikelDTO data)
        {
            if (data == null) return "Keine Kategorie";
            if (data.Artikel != null)
            {
                string kat = data.Artikel.Kategorie?.Trim();
                if (kat == "") return "Keine Kategorie";
                return kat;
            }
            return "Keine Kategorie";
        }

        /// <summary>
        /// Revenue per period label within the range, counting only the requested status codes.
        /// Rows are grouped by getSkalierung on either Valuta or Datum, and each group is totalled
        /// by GetSkalierungsTotal.
        /// </summary>
        public List<PrimeDataDecimal> GetStatistikGesamt(DateTime start, DateTime end, string group, Guid waehrung, int[] rechstat, string datetype)
        {
            // Removes the time part of start. Because the filters below use a strict '>', only
            // records after midnight of the start day are included.
            start = DateTime.Parse(start.ToShortDateString());
            List<IGrouping<string, RechnungStatistikDTO>> liste;

            // Moves end to 23:59:59 of its day, so the last day is included in full whatever time
            // the caller passed.
            DateTime endmax = DateTime.Parse(end.ToShortDateString());
            endmax = endmax.AddHours(23);
            endmax = endmax.AddMinutes(59);
            end = endmax.AddSeconds(59);

            if (datetype == "Valutadatum")
            {
                // The database sorts by date and GroupBy then runs in memory. GroupBy keeps the
                // order in which keys first appear, so the labels come out in date order rather
                // than alphabetical order.
                liste = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Valuta > start && o.Valuta <= end && rechstat.Contains(o.RechnungStatus.Code)).OrderBy(k => k.Valuta).ProjectTo<RechnungStatistikDTO>().ToList().GroupBy(g => this.getSkalierung(g.Valuta, group)).ToList();
            }
            else
            {
                liste = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Datum > start && o.Datum <= end && rechstat.Contains(o.RechnungStatus.Code)).OrderBy(k => k.Datum).ProjectTo<RechnungStatistikDTO>().ToList().GroupBy(g => this.getSkalierung(g.Datum, group)).ToList();
            }
            List<PrimeDataDecimal> Out = new List<PrimeDataDecimal>();
            foreach (IGrouping<string, RechnungStatistikDTO> row in liste)
            {
                Out.Add(this.GetSkalierungsTotal(row, waehrung));
            }
            return Out;
        }

        /// <summary>
        /// Revenue per article category over the same date and status filter. Amounts are computed
        /// per invoice line with that invoice's Skonto, Rabatt and Bauabzug, and then summed across
        /// invoices by category name.
        /// </summary>
        public List<PrimeDataDecimal> GetStatistikKategrie(DateTime start, DateTime end, string group, Guid waehrung, int[] rechstat, string datetype)
        {
            start = DateTime.Parse(start.ToShortDateString());
            List<PrimeDataDecimal> Out = new List<PrimeDataDecimal>();
            List<RechnungStatistikDTO> liste = new List<RechnungStatistikDTO>();
            PrimeDataDecimal data = null;

            DateTime endmax = DateTime.Parse(end.ToShortDateString());
            endmax = endmax.AddHours(23);
            endmax = endmax.AddMinutes(59);
            end = endmax.AddSeconds(59);

            if (datetype == "Valutadatum")
            {
                liste = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Valuta > start && o.Valuta <= end && rechstat.Contains(o.RechnungStatus.Code)).OrderBy(k => k.Valuta).ProjectTo<RechnungStatistikDTO>().ToList();
            }
            else
            {
                liste = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Datum > start && o.Datum <= end && rechstat.Contains(o.RechnungStatus.Code)).OrderBy(k => k.Datum).ProjectTo<RechnungStatistikDTO>().ToList();
            }

            // All line items are fetched in one query by invoice ID and currency, then matched to
            // their invoice in memory. Lines in any other currency are never counted.
            List<Guid> oids = liste.Select(o => o.OID).ToList();
            List<RechnungArtikelDTO> artikels = _unitOfWork.Context.Set<RechnungArtikel>().Where(a => a.UserView == UnitOfWork.UserView && oids.Contains(a.Rechnung_OID) && a.Waehrung_OID == waehrung).ProjectTo<RechnungArtikelDTO>().ToList();

            foreach (RechnungStatistikDTO row in liste)
            {
                // Grouping is done per invoice, because the discounts used in the amount belong to
                // the invoice row.
                foreach (IGrouping<string, RechnungArtikelDTO> list in artikels.Where(a => a.RechnungOID == row.OID).GroupBy(getArtikelKategrieGroup).ToList())
                {
                    decimal artBetrag = 0;
                    foreach (RechnungArtikelDTO item in list.ToList())
                    {
                        // Each DTO is mapped back to a RechnungArtikel so the shared price
                        // calculation can be reused. The amount includes VAT and the invoice's
                        // discount percentages.
                        artBetrag = artBetrag + RechnungArtikelRepository.CalcBetragInklMwst(Mapper.Map<RechnungArtikel>(item), row.Skonto, row.Rabatt, row.Bauabzug);
                    }
                    // A category whose lines net to zero or less within one invoice adds nothing,
                    // so credit lines do not lower that category's total.
                    if (artBetrag <= 0) continue;
                    // Adds the amount to an existing category entry or starts a new one. Two
                    // invoices with 100 and 50 in "Software" give one entry of 150.
                    var ds = Out.Where(w => w.Name == list.Key);
                    if (!ds.Any())
                    {
                        data = new PrimeDataDecimal { Name = list.Key, Value = artBetrag };
                        Out.Add(data);
                    }
                    else
                    {
                        data = ds.FirstOrDefault();
                        if (data != null) data.Value = data.Value + artBetrag;
                    }
                }
            }
            return Out;
        }

        /// <summary>
        /// Revenue per contact over the date and status filter. Each Kontakt value becomes one
        /// entry, totalled by GetSkalierungsTotal. The group parameter plays no part in the
        /// grouping.
        /// </summary>
        public List<PrimeDataDecimal> GetStatistikKunde(DateTime start, DateTime end, string group, Guid waehrung, int[] rechstat, string datetype)
        {
            start = DateTime.Parse(start.ToShortDateString());
            List<PrimeDataDecimal> Out = new List<PrimeDataDecimal>();
            List<IGrouping<string, RechnungStatistikDTO>> liste = new List<IGrouping<string, RechnungStatistikDTO>>();

            DateTime endmax = DateTime.Parse(end.ToShortDateString());
            endmax = endmax.AddHours(23);
            endmax = endmax.AddMinutes(59);
            end = endmax.AddSeconds(59);

            if (datetype == "Valutadatum")
            {
                // Groups on the Kontakt text of the DTO, so contacts that share the same text end
                // up in one entry.
                liste = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Valuta > start && o.Valuta <= end && rechstat.Contains(o.RechnungStatus.Code)).OrderBy(k => k.Valuta).ProjectTo<RechnungStatistikDTO>().ToList().GroupBy(g => g.Kontakt).ToList();
            }
            else
            {
                liste = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Datum > start && o.Datum <= end && rechstat.Contains(o.RechnungStatus.Code)).OrderBy(k => k.Datum).ProjectTo<RechnungStatistikDTO>().ToList().GroupBy(g => g.Kontakt).ToList();
            }
            foreach (IGrouping<string, RechnungStatistikDTO> row in liste)
            {
                Out.Add(this.GetSkalierungsTotal(row, waehrung));
            }
            return Out;
        }

        /// <summary>
        /// Revenue per article name, where the name is the first line of the line text. Otherwise
        /// it works like GetStatistikKategrie, with the same currency filter, per-invoice discounts
        /// and skipping of non-positive groups.
        /// </summary>
        public List<PrimeDataDecimal> GetStatistikArtikel(DateTime start, DateTime end, string group, Guid waehrung, int[] rechstat, string datetype)
        {
            start = DateTime.Parse(start.ToShortDateString());
            List<PrimeDataDecimal> Out = new List<PrimeDataDecimal>();
            List<RechnungStatistikDTO> liste = new List<RechnungStatistikDTO>();
            PrimeDataDecimal data = null;

            DateTime endmax = DateTime.Parse(end.ToShortDateString());
            endmax = endmax.AddHours(23);
            endmax = endmax.AddMinutes(59);
            end = endmax.AddSeconds(59);

            if (datetype == "Valutadatum")
            {
                liste = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Valuta > start && o.Valuta <= end && rechstat.Contains(o.RechnungStatus.Code)).OrderBy(k => k.Valuta).ProjectTo<RechnungStatistikDTO>().ToList();
            }
            else
            {
                liste = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Datum > start && o.Datum <= end && rechstat.Contains(o.RechnungStatus.Code)).OrderBy(k => k.Datum).ProjectTo<RechnungStatistikDTO>().ToList();
            }
            List<Guid> oids = liste.Select(o => o.OID).ToList();
            List<RechnungArtikelSmallDTO> artikels = _unitOfWork.Context.Set<RechnungArtikel>().Where(a => a.UserView == UnitOfWork.UserView && oids.Contains(a.Rechnung_OID) && a.Waehrung_OID == waehrung).ProjectTo<RechnungArtikelSmallDTO>().ToList();
            foreach (RechnungStatistikDTO row in liste)
            {
                // Lines of one invoice whose texts share a first line are summed first, then
                // merged into the overall entry of that name.
                foreach (IGrouping<string, RechnungArtikelSmallDTO> list in artikels.Where(a => a.RechnungOID == row.OID).GroupBy(getArtikelGroup).ToList())
                {
                    decimal artBetrag = 0;
                    foreach (RechnungArtikelSmallDTO item in list.ToList())
                    {
                        artBetrag = artBetrag + RechnungArtikelRepository.CalcBetragInklMwst(Mapper.Map<RechnungArtikel>(item), row.Skonto, row.Rabatt, row.Bauabzug);
                    }
                    if (artBetrag <= 0) continue;
                    var ds = Out.Where(w => w.Name == list.Key);
                    if (!ds.Any())
                    {
                        data = new PrimeDataDecimal { Name = list.Key, Value = artBetrag };
                        Out.Add(data);
                    }
                    else
                    {
                        data = ds.FirstOrDefault();
                        if (data != null) data.Value = data.Value + artBetrag;
                    }
                }
            }
            return Out;
        }

        /// <summary>
        /// Sums Betrag for one group. Statuses in the first list count in full; statuses 400 and
        /// 1100 count only Betrag minus OffenerBetrag, so an invoice of 500 with 200 still open
        /// adds 300. Any other status adds nothing even if the caller selected it.
        /// </summary>
        public PrimeDataDecimal GetSkalierungsTotal(IGrouping<string, RechnungStatistikDTO> row, Guid waehrung)
        {
            PrimeDataDecimal data = new PrimeDataDecimal();
            data.Name = row.Key;
            decimal preis = 0;
            // A row without a status (null) matches neither list and is left out of the total.
            int[] addCodes = { 100, 200, 500, 600, 700, 800, 1000 };
            foreach (RechnungStatistikDTO item in row.Where(b => b.RechnungStatus.HasValue && addCodes.Contains(b.RechnungStatus.Value)))
            {
                preis = preis + item.Betrag;
            }
            int[] subCodes = { 400, 1100 };
            foreach (RechnungStatistikDTO item in row.Where(b => b.RechnungStatus.HasValue && subCodes.Contains(b.RechnungStatus.Value)))
            {
                preis = preis + item.Betrag;
                preis = preis - item.OffenerBetrag;
            }

            data.Value = preis;
            return data;
        }
        #endregion

        #region Buchhaltung
        /// <summary>
        /// Fills in missing value dates for statuses 200, 400, 1000 and 1100. The first pass takes
        /// the date of the invoice's "Gutschrift" booking; the second gives every invoice still
        /// without one its invoice date.
        /// </summary>
        public void CheckBuchungenForValutaDatum()
        {
            BuchungRepository brep = new BuchungRepository(_unitOfWork);
            int[] allowedCodes = { 200, 400, 1000, 1100 };
            foreach (Rechnung rec in this.Get(r => r.Valuta.Year == 1900 && allowedCodes.Contains(r.RechnungStatus.Code)))
            {
                // Only the first matching credit booking is used. Invoices without one are left
                // for the second pass.
                Buchung buch = brep.GetFirst(b => b.Rechnung_OID == rec.OID && b.Typ == "Gutschrift");
                if (buch != null)
                {
                    rec.Valuta = buch.Datum;
                    base.Update(rec);
                }
            }
            // Saving between the passes writes the dates from the first pass, so the second query
            // no longer returns those invoices and does not overwrite them with Datum.
            this.Save();
            foreach (Rechnung rec in this.Get(r => r.Valuta.Year == 1900 && allowedCodes.Contains(r.RechnungStatus.Code)))
            {
                rec.Valuta = rec.Datum;
                base.Update(rec);
            }
            this.Save();
        }
        #endregion

        #region Kopieren
        /// <summary>
        /// Copies an invoice with all its lines. The context is refreshed first so the original is
        /// read in its saved state and not as edited in memory.
        /// </summary>
        public Rechnung CopyWithChild(Guid oid)
        {
            RefreshContext();
            Rechnung orig = this.GetByID(oid);
            Rechnung copy = this.CopyWithoutChild(orig);
            this.CopyRechnungArtikel(orig, copy);
            return copy;
        }

        /// <summary>
        /// Copies only the header and resets it to a fresh state: today's date, lowest-code status
        /// and delivery status, no payments, no partial-payment deduction and no value date.
        /// Everything else comes from Copy.
        /// </summary>
        public Rechnung CopyWithoutChild(Rechnung data)
        {
            Rechnung copy = this.Copy(data);
            copy.Datum = DateTime.Now;
            copy.RechnungStatus = new RechnungStatusRepository(_unitOfWork).GetFirst(null, o => o.OrderBy(x => x.Code));
            copy.RechnungStatus_OID = copy.RechnungStatus.OID;
            copy.LieferStatus = new LieferStatusRepository(_unitOfWork).GetFirst(null, o => o.OrderBy(x => x.Code));
            copy.LieferStatus_OID = copy.LieferStatus.OID;
            copy.ErhalteneZahlungen = 0;
            copy.TeilzahlungsAbzug = 0;
            copy.Valuta = DateTime.Parse("1900-01-01");
            // The copy is saved at once, so line items copied afterwards can refer to an invoice
            // that already exists.
            this.Insert(copy);
            this.Save();
            return copy;
        }

        /// <summary>
        /// Copies the lines of data onto copy in their Sort order, numbering them from sortstart.
        /// It returns the last number used, so several invoices can be appended one after another:
        /// three lines from 1 return 3, and the next call starts at 4. A source without lines
        /// returns sortstart - 1.
        /// </summary>
        public int CopyRechnungArtikel(Rechnung data, Rechnung copy, int sortstart = 1, bool isZusatz = false, bool isUnten = true, string zusatz = "")
        {
            RechnungArtikelRepository ra = new RechnungArtikelRepository(_unitOfWork);
            foreach (RechnungArtikel artikel in ra.Get(o => o.Rechnung_OID == data.OID).OrderBy(o => o.Sort))
            {
                RechnungArtikel copyart = ra.Copy(artikel);
                copyart.ArtikelNr = artikel.ArtikelNr;
                copyart.Rechnung_OID = copy.OID;
                copyart.Rechnung = copy;
                copyart.LagerGebucht = false;
                // The line gets the current number, and sortstart is then raised for the next
                // line.
                copyart.Sort = sortstart++;
                // With isZusatz, each non-group line gets the zusatz text below (isUnten) or above
                // its own text, with {Nr} and {Datum} replaced by the source invoice's number and
                // date. Group rows keep their text.
                if (isZusatz && !copyart.Gruppe && isUnten) copyart.Text = copyart.Text + Environment.NewLine + zusatz.Replace("{Nr}", data.RechnungsNr.ToString()).Replace("{Datum}", data.Datum.ToShortDateString());
                if (isZusatz && !copyart.Gruppe && !isUnten) copyart.Text = zusatz.Replace("{Nr}", data.RechnungsNr.ToString()).Replace("{Datum}", data.Datum.ToShortDateString()) + Environment.NewLine + copyart.Text;
                ra.Insert(copyart);
                ra.Save();
            }
            // Saving after each line means a failure part-way keeps the lines copied so far.
            return sortstart - 1;
        }

        /// <summary>
        /// Creates an invoice from an offer. Create already assigns the number, default texts and a
        /// booking. The header fields and the user fields whose labels match are copied next, the
        /// invoice is saved, and then each offer line becomes an invoice line.
        /// </summary>
        public Rechnung CopyFromOfferte(Guid offertOid)
        {
            Dictionary<string, string> userFields = FieldFactory.GetUserFields();
            OfferteRepository or = new OfferteRepository(_unitOfWork);
            Offerte of = or.GetByID(offertOid);
            Rechnung rech = this.Create();
            rech.Kontakt_OID = of.Kontakt_OID;
            rech.Kontakt = of.Kontakt;
            rech.Notiz = of.Notiz;
            rech.IhreReferenz = of.IhreReferenz;
            rech.LieferDatum = of.LieferDatum;
            rech.Bestellvorgang = of.Bestellvorgang;
            rech.Rabatt = of.Rabatt;
            rech.RabattText = of.RabattText;
            rech.Skonto = of.Skonto;
            rech.SkontoText = of.SkontoText;
            rech.Bauabzug = of.Bauabzug;
            rech.BauabzugText = of.BauabzugText;
            rech.Objekt = of.Objekt;
            rech.ExterneNotiz = of.ExterneNotiz;
            // Each offer user field that has a label is passed with that label, so its value lands
            // in whichever invoice user field carries the same label.
            if (userFields.ContainsKey("OfferteUserField1")) CopyIndividuellFeld(userFields["OfferteUserField1"], of.UserField1, rech, userFields);
            if (userFields.ContainsKey("OfferteUserField2")) CopyIndividuellFeld(userFields["OfferteUserField2"], of.UserField2, rech, userFields);
            if (userFields.ContainsKey("OfferteUserField3")) CopyIndividuellFeld(userFields["OfferteUserField3"], of.UserField3, rech, userFields);
            if (userFields.ContainsKey("OfferteUserField4")) CopyIndividuellFeld(userFields["OfferteUserField4"], of.UserField4, rech, userFields);
            if (userFields.ContainsKey("OfferteUserField5")) CopyIndividuellFeld(userFields["OfferteUserField5"], of.UserField5, rech, userFields);
            if (userFields.ContainsKey("OfferteUserField6")) CopyIndividuellFeld(userFields["OfferteUserField6"], of.UserField6, rech, userFields);
            if (userFields.ContainsKey("OfferteUserField7")) CopyIndividuellFeld(userFields["OfferteUserField7"], of.UserField7, rech, userFields);
            if (userFields.ContainsKey("OfferteUserField8")) CopyIndividuellFeld(userFields["OfferteUserField8"], of.UserField8, rech, userFields);
            // The invoice is inserted and saved before its lines, so the lines below refer to a
            // stored invoice.
            this.Insert(rech);
            this.Save();

            RechnungArtikelRepository ra = new RechnungArtikelRepository(_unitOfWork);
            OffertArtikelRepository orsch = new OffertArtikelRepository(_unitOfWork);
            foreach (OffertArtikel artikel in orsch.Get(o => o.Offerte_OID == of.OID))
            {
                // Each offer line is loaded again by its ID before its fields are copied.
                OffertArtikel artOrig = orsch.GetByID(artikel.OID);
                RechnungArtikel rart = ra.Create();
                rart.ArtikelNr = artOrig.ArtikelNr;
                rart.Einheit_OID = artOrig.Einheit_OID;
                rart.Einheit = artOrig.Einheit;
                rart.Gruppe = artOrig.Gruppe;
                rart.Menge = artOrig.Menge;
                rart.Mwst_OID = artOrig.Mwst_OID;
                rart.Mwst = artOrig.Mwst;
                rart.Preis = artOrig.Preis;
                rart.Rabatt = artOrig.Rabatt;
                rart.Sort = artOrig.Sort;
                rart.Text = artOrig.Text;
                rart.Waehrung_OID = artOrig.Waehrung_OID;
                rart.Waehrung = artOrig.Waehrung;
                rart.Rechnung_OID = rech.OID;
                rart.Rechnung = rech;
                rart.Artikel_OID = artOrig.Artikel_OID;
                rart.Artikel = artOrig.Artikel;
                // Copied lines are marked as not yet posted to stock, so stock handling treats
                // them as new.
                rart.LagerGebucht = false;
                ra.Insert(rart);
            }
            Save();
            return rech;
        }

        /// <summary>
        /// Puts the value into every invoice user field whose configured label equals name after
        /// trimming and ignoring case. If two invoice fields share that label, both receive the
        /// value; if none matches, nothing changes.
        /// </summary>
        public void CopyIndividuellFeld(string name, string value, Rechnung rech, Dictionary<string, string> userFields)
        {
            if (userFields.ContainsKey("RechnungUserField1") && name.Trim().ToLower() == userFields["RechnungUserField1"].Trim().ToLower()) rech.UserField1 = value;
            if (userFields.ContainsKey("RechnungUserField2") && name.Trim().ToLower() == userFields["RechnungUserField2"].Trim().ToLower()) rech.UserField2 = value;
            if (userFields.ContainsKey("RechnungUserField3") && name.Trim().ToLower() == userFields["RechnungUserField3"].Trim().ToLower()) rech.UserField3 = value;
            if (userFields.ContainsKey("RechnungUserField4") && name.Trim().ToLower() == userFields["RechnungUserField4"].Trim().ToLower()) rech.UserField4 = value;
            if (userFields.ContainsKey("RechnungUserField5") && name.Trim().ToLower() == userFields["RechnungUserField5"].Trim().ToLower()) rech.UserField5 = value;
            if (userFields.ContainsKey("RechnungUserField6") && name.Trim().ToLower() == userFields["RechnungUserField6"].Trim().ToLower()) rech.UserField6 = value;
            if (userFields.ContainsKey("RechnungUserField7") && name.Trim().ToLower() == userFields["RechnungUserField7"].Trim().ToLower()) rech.UserField7 = value;
            if (userFields.ContainsKey("RechnungUserField8") && name.Trim().ToLower() == userFields["RechnungUserField8"].Trim().ToLower()) rech.UserField8 = value;
        }
        #endregion

        #region Rechnungsberechnung
        /// <summary>
        /// Amount still due after payments, the partial-payment deduction and an optional cash
        /// discount. For 1000 with 200 received, TeilzahlungsAbzug 10 and skonto 2: payments -200,
        /// deduction -100, skonto -(700 / 100 * 2) = -14, result 686.
        /// </summary>
        public decimal GetRechnungsBetragWithTeilzahlung(decimal rechnungsBetrag, Rechnung data, decimal skonto)
        {
            decimal akontoZahlung = 0;
            decimal zahlungAbzug = 0;
            decimal skontoabzug = 0;
            if (data.ErhalteneZahlungen != 0) akontoZahlung = Math.Abs(data.ErhalteneZahlungen) * -1;
            if (data.TeilzahlungsAbzug != 0) zahlungAbzug = MwstRepository.RoundBySettings(MwstRepository.RoundBySettings(rechnungsBetrag) / 100 * data.TeilzahlungsAbzug * -1);
            // The cash discount is applied to what remains after payments and the deduction, not
            // to the gross total.
            if (skonto != 0) skontoabzug = (rechnungsBetrag + akontoZahlung + zahlungAbzug) / 100 * skonto * -1;
            return MwstRepository.RoundBySettings(rechnungsBetrag + akontoZahlung + zahlungAbzug + skontoabzug);
        }

        /// <summary>
        /// Total of an invoice including VAT, built from the article entries held locally in the
        /// context. Lines are grouped by VAT rate, each group's net plus VAT is rounded to two
        /// decimals, and the sum goes through the rounding configured in the settings. An invoice
        /// without lines returns the rounded zero and an empty currency.
        /// </summary>
        public decimal GetRechnungsBetrag(Guid oid, decimal skonto, decimal rabatt, decimal bauabzug, out string waehrung)
        {
            waehrung = "";
            decimal Out = 0;
            // Lines are ordered by VAT percentage before grouping, and GroupBy keeps that order,
            // so groups are visited from the highest rate down.
            var list = _unitOfWork.Repository<RechnungArtikel>().GetLocal(r => r.Rechnung_OID == oid, o => o.OrderBy(i => i.Sort)).OrderByDescending(i => i.Mwst?.Prozent).GroupBy(o => o.Mwst_OID);
            foreach (var mwstgr in list)
            {
                decimal mwstsum = 0;
                foreach (RechnungArtikel item in mwstgr)
                {
                    // Each line overwrites waehrung, so the result is the currency of the last
                    // line read. A line without a currency gives null.
                    waehrung = item.Waehrung?.Name;
                    mwstsum = mwstsum + MwstRepository.CalcRechnungMwst(item, skonto, rabatt, bauabzug);
                    mwstsum = mwstsum + RechnungArtikelRepository.CalcBetragExklMwst(item, skonto, rabatt, bauabzug);
                }
                // Each VAT group is rounded to two decimals before it is added, so the total can
                // differ by a cent from rounding the plain sum.
                Out = Out + RoundFactory.Decimal2(mwstsum);
            }
            return MwstRepository.RoundBySettings(Out);
        }

        /// <summary>
        /// Currency name of the first line in Sort order, or an empty string when the invoice has
        /// no lines.
        /// </summary>
        public string GetWahrung(Guid oid)
        {
            var ra = _unitOfWork.Repository<RechnungArtikel>().GetFirstLocal(o => o.Rechnung_OID == oid, o => o.OrderBy(i => i.Sort));
            if (ra != null) return ra.Waehrung.Name;
            return "";
        }

        /// <summary>
        /// Every call advances the invoice counter; Delete is what returns a number.
        /// </summary>
        public long GetNextRechnungsNr()
        {
            CounterFactory cf = new CounterFactory(_unitOfWork);
            return cf.GetNext(CounterFactory.Keys.Rechnungen);
        }
        #endregion

        #region Rechnungsdruck
        /// <summary>
        /// Builds the PDF for an invoice, delivery note, receipt or reminder. The steps are:
        /// recipient and sender data, the header rows, the texts, the article rows with group
        /// subtotals, the discount and payment rows, and the totals. The file is then saved and
        /// registered as a document, and opened if asked. When unterschrift is set and the invoice
        /// has no signature image, an MsgException is thrown before any file is written.
        /// </summary>
        public string CreateRechnungsReport(Guid oid, RechnungTyp typ, bool open, bool unterschrift, bool email)
        {
            Rechnung r = this.GetByID(oid);
            PdfFactory pdf = new PdfFactory(r.Sprache);
            ReportingDataSet ds = pdf.NewDataSet();
            string text_sprachs = r.Sprache;
            ReportingDataSet.DokumentRow doku = pdf.GetDocumentRow();
            // The document ID is taken now, before it may be blanked for printing below, so the
            // document is still registered with its ID.
            string docid = doku.DocID;
            bool showmwst = SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht);

            new KontaktRepository(_unitOfWork).Reload(r.Lieferung);
            new KontaktRepository(_unitOfWork).Reload(r.Kontakt);

            // Delivery notes go to the delivery contact when one is set; every other type goes to
            // the invoice contact.
            if (typ == RechnungTyp.Lieferschein)
            {
                if (r.Lieferung_OID == null) new KontaktRepository(_unitOfWork).SetEmpfaengerDataSet(r.Kontakt, ds, text_sprachs);
                else new KontaktRepository(_unitOfWork).SetEmpfaengerDataSet(r.Lieferung, ds, text_sprachs);
            }
            else new KontaktRepository(_unitOfWork).SetEmpfaengerDataSet(r.Kontakt, ds, text_sprachs);

            SettingsFactory.SetAbsenderDataSet(ds);

            // With the delivery-address setting on, both address blocks are written into the first
            // recipient row for the template to show.
            if (r.Lieferung != null)
            {
                if (SettingsFactory.IsTrue(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.Lieferadresse))
                {
                    ds.Empfänger[0].AdressBlockRechnung = new KontaktRepository(_unitOfWork).GetKontaktAdressBlock(r.Kontakt, text_sprachs);
                    ds.Empfänger[0].AdressBlockLieferung = new KontaktRepository(_unitOfWork).GetKontaktAdressBlock(r.Lieferung, text_sprachs);
                }
            }

            // With the info line turned off, the ID is only removed from the printed page.
            if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.DocID)) doku.DocID = "";
            doku.Ort = r.Ort;
            doku.Sprache = r.Sprache;
            doku.Datum = this.GetDatum(typ, r).ToShortDateString();
            doku.Titel = this.GetTitel(typ, r) + " " + SprachFactory.Get("Nr.", text_sprachs) + " " + r.RechnungsNr;
            // {KontaktVornameName} in the customer reference becomes the recipient's first name
            // and name as written in the data set.
            string ihrereferenz = r.IhreReferenz.Replace("{KontaktVornameName}", ds.Empfänger[0].Vorname + " " + ds.Empfänger[0].Name);
            string kundenNr = new KontaktRepository(_unitOfWork).GetKundenNummer(r.Kontakt);
            string zahlbarbis = this.GetZahlbarBis(typ, r);
            // For status 200 the due-date row shows the translated "Bezahlt" instead of a date.
            if (r.RechnungStatus.Code == 200) zahlbarbis = SprachFactory.Get("Bezahlt", text_sprachs);
            string unserereferenz = r.UnsereReferenz;
            string mwstnummer = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MWST);

            // Receipts get no payment rows. Delivery notes show payment type and due date only
            // when the delivery-note settings allow it. The other types always show the payment
            // type, and show the due date when the setting for it is on and the payment type code
            // is not 800.
            if (typ != RechnungTyp.Quittung)
            {
                if (typ != RechnungTyp.Lieferschein)
                {
                    pdf.AddHeaderRow(SprachFactory.Get("Zahlungsart", text_sprachs), SprachFactory.Get(r.ZahlungsArtD, text_sprachs), 1);
                    if (r.ZahlungsArt.Code != 800)
                    {
                        if (SettingsFactory.IsTrue(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.ShowZahlbarBis)) pdf.AddHeaderRow(SprachFactory.Get("Zahlbar bis", text_sprachs), zahlbarbis, 1);
                    }
                }
                else
                {
                    if (SettingsFactory.IsTrue(SettingsFactory.Tops.Lieferscheine, SettingsFactory.Keys.ShowZahlungsArt)) pdf.AddHeaderRow(SprachFactory.Get("Zahlungsart", text_sprachs), SprachFactory.Get(r.ZahlungsArtD, text_sprachs), 1);
                    if (SettingsFactory.IsTrue(SettingsFactory.Tops.Lieferscheine, SettingsFactory.Keys.ShowZahlbarBis)) pdf.AddHeaderRow(SprachFactory.Get("Zahlbar bis", text_sprachs), zahlbarbis, 1);
                }
            }
            // The last argument of AddHeaderRow is 1 or 2 for each row, and the rows are added in
            // this order, which is the order they are printed in.
            if (!string.IsNullOrWhiteSpace(unserereferenz)) pdf.AddHeaderRow(SprachFactory.Get("Unsere Referenz", text_sprachs), unserereferenz, 1);
            if (!string.IsNullOrWhiteSpace(kundenNr)) pdf.AddHeaderRow(SprachFactory.Get("Ihre Kunden Nr.", text_sprachs), kundenNr, 2);
            if (!string.IsNullOrWhiteSpace(ihrereferenz)) pdf.AddHeaderRow(SprachFactory.Get("Ihre Referenz", text_sprachs), ihrereferenz, 2);
            if (mwstnummer.Trim() != string.Empty & showmwst) pdf.AddHeaderRow(SprachFactory.Get("Unsere MWST-Nr.", text_sprachs), mwstnummer, 1);
            if (!string.IsNullOrWhiteSpace(r.Bestellvorgang)) pdf.AddHeaderRow(SprachFactory.Get("Bestellvorgang", text_sprachs), r.Bestellvorgang, 2);
            if (r.LieferArtD.Trim().ToLower() != "keine") pdf.AddHeaderRow(SprachFactory.Get("Lieferart", text_sprachs), SprachFactory.Get(r.LieferArtD, text_sprachs), 2);
            if (!string.IsNullOrWhiteSpace(r.LieferDatum)) pdf.AddHeaderRow(SprachFactory.Get("Lieferdatum", text_sprachs), r.LieferDatum, 2);
            if (typ == RechnungTyp.Lieferschein && SettingsFactory.IsTrue(SettingsFactory.Tops.Lieferscheine, SettingsFactory.Keys.ShowTelefon))
            {
                if (!string.IsNullOrWhiteSpace(ds.Empfänger[0].Telefon)) pdf.AddHeaderRow(SprachFactory.Get("Kontakt Telefon", text_sprachs), ds.Empfänger[0].Telefon.Trim(), 2);
                if (!string.IsNullOrWhiteSpace(ds.Empfänger[0].Mobile)) pdf.AddHeaderRow(SprachFactory.Get("Kontakt Mobile", text_sprachs), ds.Empfänger[0].Mobile.Trim(), 2);
            }
            if (!string.IsNullOrWhiteSpace(r.PaketNr)) pdf.AddHeaderRow(SprachFactory.Get("Paketnummer", text_sprachs), r.PaketNr, 2);
            if (!string.IsNullOrWhiteSpace(r.Objekt)) pdf.AddHeaderRow(SprachFactory.Get("Objekt", text_sprachs), r.Objekt, 2);
            if (!string.IsNullOrWhiteSpace(r.ExterneNotiz)) pdf.AddHeaderRow(SprachFactory.Get("Notiz", text_sprachs), r.ExterneNotiz, 2);

            // The contact's first five and the invoice's eight user fields are handed to the
            // header with the same 1 or 2 argument, using the document's language.
            FieldFactory.SetUserFieldsData(r.Kontakt.UserField1, "KontaktUserField1", ref ds, 2, text_sprachs);
            FieldFactory.SetUserFieldsData(r.Kontakt.UserField2, "KontaktUserField2", ref ds, 2, text_sprachs);
            FieldFactory.SetUserFieldsData(r.Kontakt.UserField3, "KontaktUserField3", ref ds, 2, text_sprachs);
            FieldFactory.SetUserFieldsData(r.Kontakt.UserField4, "KontaktUserField4", ref ds, 2, text_sprachs);
            FieldFactory.SetUserFieldsData(r.Kontakt.UserField5, "KontaktUserField5", ref ds, 2, text_sprachs);
            FieldFactory.SetUserFieldsData(r.UserField1, "RechnungUserField1", ref ds, 2, text_sprachs);
            FieldFactory.SetUserFieldsData(r.UserField2, "RechnungUserField2", ref ds, 2, text_sprachs);
            FieldFactory.SetUserFieldsData(r.UserField3, "RechnungUserField3", ref ds, 2, text_sprachs);
            FieldFactory.SetUserFieldsData(r.UserField4, "RechnungUserField4", ref ds, 2, text_sprachs);
            FieldFactory.SetUserFieldsData(r.UserField5, "RechnungUserField5", ref ds, 1, text_sprachs);
            FieldFactory.SetUserFieldsData(r.UserField6, "RechnungUserField6", ref ds, 1, text_sprachs);
            FieldFactory.SetUserFieldsData(r.UserField7, "RechnungUserField7", ref ds, 1, text_sprachs);
            FieldFactory.SetUserFieldsData(r.UserField8, "RechnungUserField8", ref ds, 1, text_sprachs);
            FieldFactory.SetExtraHeaderFields(ref ds);

            doku.Kontakt = r.AbsenderName.Trim();
            doku.Funktion = SprachFactory.Get(r.AbsenderFunktion.Trim(), text_sprachs);
            // When name and function are the same text, the function is left blank so it is not
            // printed twice.
            if (r.AbsenderName.Trim() == r.AbsenderFunktion.Trim()) doku.Funktion = "";
            doku.Unterschrift = "";
            // Only a signed print needs the image. A null or blank AbsenderUnterschrift then stops
            // the report with a message asking the user to add one.
            if (unterschrift)
            {
                if (r.AbsenderUnterschrift != null)
                {
                    doku.Unterschrift = r.AbsenderUnterschrift;
                }
                if (string.IsNullOrWhiteSpace(doku.Unterschrift)) throw new MsgException("Bitte fügen Sie ein Unterschriftsbild unter 'Texte bearbeiten' hinzu.", "Unterschriftsbild fehlt");
            }
            doku.TextStart = this.GetEinleitungsText(typ, r).Trim();
            doku.TextEnd = this.GetAbschlussText(typ, r).Trim();
            ds.Dokument.AddDokumentRow(doku);

            // Any column setting other than "Artikel-Nr." numbers the rows by position;
            // "Artikel-Nr." prints each line's own article number.
            bool showindexnr = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.ArtikelOrPos) != "Artikel-Nr.";

            ReportingDataSet.TexteRow texte1 = ds.Texte.NewTexteRow();

            if (showindexnr) texte1.Tabelle1Col1 = SprachFactory.Get("Position", text_sprachs); else texte1.Tabelle1Col1 = SprachFactory.Get("Artikel-Nr.", text_sprachs);
            texte1.Tabelle1Col2 = SprachFactory.Get("Beschreibung", text_sprachs);
            texte1.Tabelle1Col3 = SprachFactory.Get("Menge", text_sprachs);
            texte1.Tabelle1Col4 = SprachFactory.Get("Preis", text_sprachs);
            texte1.Tabelle1Col5 = SprachFactory.Get("Rabatt", text_sprachs);
            texte1.Tabelle1Col6 = SprachFactory.Get("MWST", text_sprachs);
            texte1.Tabelle1Col7 = SprachFactory.Get("Betrag", text_sprachs);
            texte1.Tabelle1Col8 = SprachFactory.Get("inkl. MWST", text_sprachs);
            texte1.TotalExklMwst = SprachFactory.Get("Total exkl. MWST in", text_sprachs);
            texte1.TotalInklMwst = SprachFactory.Get("Total inkl. MWST in", text_sprachs);
            texte1.TextGruss = SprachFactory.Get("Freundliche Grüsse", text_sprachs);
            texte1.TextDatum = SprachFactory.Get("Datum", text_sprachs);
            texte1.TextOrt = SprachFactory.Get("Ort", text_sprachs);
            texte1.TextUnterschrift = SprachFactory.Get("Unterschrift", text_sprachs);
            texte1.TextSeite = SprachFactory.Get("Seite", text_sprachs);
            texte1.TextVon = SprachFactory.Get("von", text_sprachs);

            // The price heading is labelled by the PreisTyp setting and the amount heading by
            // BetragTyp. When VAT is not shown per line, both labels and the net total label are
            // cleared and the total reads "Total in".
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PreisTyp, SettingsFactory.ConstExklusiveMWST)) texte1.Tabelle1Col8 = SprachFactory.Get("exkl. MWST", text_sprachs);
            texte1.Tabelle1Col9 = SprachFactory.Get("inkl. MWST", text_sprachs);
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.BetragTyp, SettingsFactory.ConstExklusiveMWST)) texte1.Tabelle1Col9 = SprachFactory.Get("exkl. MWST", text_sprachs);
            if (!showmwst)
            {
                texte1.Tabelle1Col8 = "";
                texte1.Tabelle1Col9 = "";
                texte1.TotalExklMwst = "";
                texte1.TotalInklMwst = SprachFactory.Get("Total in", text_sprachs);
            }

            ds.Texte.AddTexteRow(texte1);
            decimal gesamtBetrag = 0;
            decimal sortnr = 1;
            bool showrabatt = false;
            RechnungArtikelRepository rea = new RechnungArtikelRepository(_unitOfWork);
            // When any line is a group heading, numbering becomes hierarchical: lines under a
            // heading count up in hundredths instead of whole numbers.
            bool isuser = rea.AnyLocal(o => o.Rechnung_OID == oid && o.Gruppe);
            var ra = rea.GetLocal(o => o.Rechnung_OID == oid, o => o.OrderBy(i => i.Sort));
            // BetragTyp decides whether line amounts and group subtotals are shown excluding or
            // including VAT. Document discounts are never applied to these line figures.
            bool exklmwst = SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.BetragTyp, SettingsFactory.ConstExklusiveMWST);

            int icount = 0;
            decimal zwischentotal = 0;
            foreach (RechnungArtikel item in ra)
            {
                // Called for every line before it is printed.
                RechnungArtikelRepository.SetArtikelNeuenWarenbestand(_unitOfWork, item);
                icount++;
                ReportingDataSet.ArtikelRow artikel = ds.Artikel.NewArtikelRow();
                if (exklmwst)
                {
                    artikel.Betrag = RechnungArtikelRepository.CalcBetragExklMwst(item, 0, 0, 0).ToString("N2");
                    zwischentotal = zwischentotal + RechnungArtikelRepository.CalcBetragExklMwst(item, 0, 0, 0);
                }
                else
                {
                    artikel.Betrag = RechnungArtikelRepository.CalcBetragInklMwst(item, 0, 0, 0).ToString("N2");
                    zwischentotal = zwischentotal + RechnungArtikelRepository.CalcBetragInklMwst(item, 0, 0, 0);
                }
                // KeinPreisMenge or unit "NV" hides unit, quantity, price and discount but keeps
                // amount and VAT rate; "NVV" hides every figure; "NVVV" shows only the quantity.
                // Unit names are compared after trimming and in upper case.
                if (r.KeinPreisMenge || item.Einheit.Name.Trim().ToUpper() == "NV")
                {
                    artikel.Einheit = "";
                    artikel.Menge = "";
                    artikel.Preis = "";
                    artikel.Rabatt = "";
                    artikel.MWST = item.Mwst.ProzentD;
                }
                else if (item.Einheit.Name.Trim().ToUpper() == "NVV")
                {
                    artikel.Einheit = "";
                    artikel.Menge = "";
                    artikel.Preis = "";
                    artikel.Betrag = "";
                    artikel.Rabatt = "";
                    artikel.MWST = "";
                }
                else if (item.Einheit.Name.Trim().ToUpper() == "NVVV")
                {
                    artikel.Einheit = "";
                    artikel.Menge = ArtikelRepository.GetMenge(item.Menge);
                    artikel.Preis = "";
                    artikel.Betrag = "";
                    artikel.Rabatt = "";
                    artikel.MWST = "";
                }
                else
                {
                    artikel.Einheit = SprachFactory.Get(item.Einheit.Name, text_sprachs);
                    artikel.Menge = ArtikelRepository.GetMenge(item.Menge);
                    artikel.Preis = ArtikelRepository.GetPreis(item.Preis);
                    artikel.MWST = item.Mwst.ProzentD;
                    artikel.Rabatt = ArtikelRepository.GetRabatt(item.Rabatt);
                }
                // The discount column header is kept only if at least one row shows a discount
                // other than "0%".
                if (artikel.Rabatt == "0%" || artikel.Rabatt == "") artikel.Rabatt = ""; else showrabatt = true;
                artikel.Text = item.Text.Replace(Environment.NewLine, "<BR>");

                // With the big display setting, every row except the last gets an extra line break
                // as spacing.
                if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.ArtikelSpace, SettingsFactory.ConstBig))
                {
                    if (ra.Count() != icount) artikel.Text += "<BR>";
                }

                // A group heading shows only its text in bold, and all figures are cleared. Its
                // own amount has already been added to the running subtotal above.
                if (item.Gruppe)
                {
                    // Before each heading a bold subtotal row closes the previous group and the
                    // subtotal restarts. The check on sortnr skips this only while sortnr is still
                    // 1, that is, when the heading is the very first row.
                    if (sortnr != 1 && SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.SubTotal))
                    {
                        ReportingDataSet.ArtikelRow artZwi = ds.Artikel.NewArtikelRow();
                        artZwi.Nummer = "";
                        artZwi.Betrag = "<B>" + ArtikelRepository.GetPreis(zwischentotal) + "</B>";
                        artZwi.Einheit = "";
                        artZwi.Menge = "";
                        artZwi.MWST = "";
                        artZwi.Preis = "<B>" + SprachFactory.Get("Zwischentotal", text_sprachs) + "</B>";
                        artZwi.Rabatt = "";
                        artZwi.Text = "";
                        ds.Artikel.AddArtikelRow(artZwi);
                        zwischentotal = 0;
                    }
                    if (Math.Floor(sortnr) == sortnr) sortnr = Math.Floor(sortnr);
                    else sortnr = Math.Floor(sortnr) + 1;
                    artikel.Betrag = "";
                    artikel.Einheit = "";
                    artikel.Menge = "";
                    artikel.MWST = "";
                    artikel.Preis = "";
                    artikel.Rabatt = "";
                    artikel.Text = "<B>" + artikel.Text + "</B>";
                }

                // The decimal is printed in the current culture, a comma is turned into a dot, and
                // ".0" is cut to ".". So 2.01 prints as "2.1", while 1.10 stays "1.10".
                if (showindexnr) artikel.Nummer = sortnr.ToString().Replace(",", ".").Replace(".0", "."); else artikel.Nummer = item.ArtikelNr;
                if (item.Gruppe) artikel.Nummer = "<B>" + artikel.Nummer + "</B>";
                ds.Artikel.AddArtikelRow(artikel);
                // The net total is summed without any document discounts; the discount rows below
                // are computed from it.
                gesamtBetrag = gesamtBetrag + RechnungArtikelRepository.CalcBetragExklMwst(item, 0, 0, 0);
                ds.Dokument[0].Waehrung = item.Waehrung.Name;
                // With headings present, lines under a heading count 1.01, 1.02 and so on; without
                // headings every line adds 1.
                if (isuser) sortnr = sortnr + (decimal)0.01; else sortnr = sortnr + 1;
            }

            // Clears the discount column header when no row had a discount.
            if (!showrabatt) ds.Texte[0].Tabelle1Col5 = "";

            // When the document has any heading, the final subtotal row closes the last group.
            if (ra.Any(g => g.Gruppe) && SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.SubTotal))
            {
                ReportingDataSet.ArtikelRow artZwi = ds.Artikel.NewArtikelRow();
                artZwi.Nummer = "";
                artZwi.Betrag = "<B>" + ArtikelRepository.GetPreis(zwischentotal) + "</B>";
                artZwi.Einheit = "";
                artZwi.Menge = "";
                artZwi.MWST = "";
                artZwi.Preis = "<B>" + SprachFactory.Get("Zwischentotal", text_sprachs) + "</B>";
                artZwi.Rabatt = "";
                artZwi.Text = "";
                ds.Artikel.AddArtikelRow(artZwi);
                zwischentotal = 0;
            }

            MwstRepository mwstrepp = new MwstRepository(_unitOfWork);
            decimal totalMwst = 0;
            decimal zahlungen = 0;
            decimal teilzahlung = 0;
            decimal rabatt = 0;
            // The discount rows are applied one after another on the net total. With 1000 net,
            // Rabatt 10 gives 100, Skonto 2 on 900 gives 18, and Bauabzug 1 on 882 gives 8.82.
            // Only the absolute values are used, and a text set on the invoice replaces the
            // default label.
            if (r.Rabatt != 0)
            {
                rabatt = gesamtBetrag / 100 * Math.Abs(r.Rabatt);
                ReportingDataSet.MwstRow mwst1 = ds.Mwst.NewMwstRow();
                mwst1.Total = "";
                mwst1.Mwst = Convert.ToDecimal(r.Rabatt).ToString("N1") + "% " + SprachFactory.Get("Rabatt", text_sprachs);
                if (!string.IsNullOrWhiteSpace(r.RabattText)) mwst1.Mwst = r.RabattText;
                mwst1.Betrag = (rabatt * -1).ToString("N2");
                ds.Mwst.AddMwstRow(mwst1);
            }
            decimal skontoabzug = 0;
            if (r.Skonto != 0)
            {
                skontoabzug = (gesamtBetrag - rabatt) / 100 * Math.Abs(r.Skonto);
                ReportingDataSet.MwstRow mwst2 = ds.Mwst.NewMwstRow();
                mwst2.Total = "";
                mwst2.Mwst = Convert.ToDecimal(r.Skonto).ToString("N1") + "% " + SprachFactory.Get("Skonto", text_sprachs);
                if (!string.IsNullOrWhiteSpace(r.SkontoText)) mwst2.Mwst = r.SkontoText;
                mwst2.Betrag = (skontoabzug * -1).ToString("N2");
                ds.Mwst.AddMwstRow(mwst2);
            }
            decimal bauabzug = 0;
            if (r.Bauabzug != 0)
            {
                bauabzug = (gesamtBetrag - rabatt - skontoabzug) / 100 * Math.Abs(r.Bauabzug);
                ReportingDataSet.MwstRow mwst3 = ds.Mwst.NewMwstRow();
                mwst3.Total = "";
                mwst3.Mwst = Convert.ToDecimal(r.Bauabzug).ToString("N1") + "% " + SprachFactory.Get("Bauabzug", text_sprachs);
                if (!string.IsNullOrWhiteSpace(r.BauabzugText)) mwst3.Mwst = r.BauabzugText;
                mwst3.Betrag = (bauabzug * -1).ToString("N2");
                ds.Mwst.AddMwstRow(mwst3);
            }
            // Adds the VAT rows and returns the total including VAT with the same discounts, which
            // is the base for the rows and totals after it.
            mwstrepp.AddRechnungMwstToDataSet(oid, ds, text_sprachs, r.Skonto, r.Rabatt, r.Bauabzug, out totalMwst);
            // The partial-payment deduction is a percentage of that total. For 1077 and 10 it is
            // -107.70.
            if (r.TeilzahlungsAbzug != 0)
            {
                teilzahlung = MwstRepository.RoundBySettings(MwstRepository.RoundBySettings(totalMwst) / 100 * Math.Abs(r.TeilzahlungsAbzug) * -1);
                ReportingDataSet.MwstRow mwst3 = ds.Mwst.NewMwstRow();
                mwst3.Total = "";
                mwst3.Mwst = SprachFactory.Get("Teilzahlungsabzug", text_sprachs) + " " + r.TeilzahlungsAbzug.ToString("N2") + "%";
                if (!string.IsNullOrWhiteSpace(r.TextTeilzahlungsabzug)) mwst3.Mwst = r.TextTeilzahlungsabzug;
                mwst3.Betrag = teilzahlung.ToString("N2");
                ds.Mwst.AddMwstRow(mwst3);
            }
            // Payments already received are always shown as a negative row, whatever sign they
            // were stored with.
            if (r.ErhalteneZahlungen != 0)
            {
                zahlungen = Math.Abs(r.ErhalteneZahlungen) * -1;
                ReportingDataSet.MwstRow mwst4 = ds.Mwst.NewMwstRow();
                mwst4.Total = "";
                mwst4.Mwst = SprachFactory.Get("Ihre Akontozahlungen", text_sprachs);
                mwst4.Betrag = zahlungen.ToString("N2");
                ds.Mwst.AddMwstRow(mwst4);
            }

            // The printed total is the VAT-inclusive total less the deduction and the payments.
            // The net total stays the undiscounted sum of the lines.
            ds.Dokument[0].TotalInklMwst = MwstRepository.RoundBySettings(totalMwst + zahlungen + teilzahlung).ToString("N2");
            ds.Dokument[0].TotalOhneMwst = RoundFactory.Decimal2(gesamtBetrag).ToString("N2");

            this.SetTabellenSpalten(typ, ds);
            // The document settings are checked on the data set; the flag is false when the report
            // is built for e-mail.
            pdf.CheckEinstellungen(ds, !email);
            // The folder comes from GetDir, the file title from GetTitel, the type from the enum
            // name and the layout from GetTemplate. The path of the saved file is returned to the
            // caller.
            string docpath = pdf.Save(this.GetDir(typ), this.GetTitel(typ, r), typ.ToString(), this.GetTemplate(typ), "ReportOfferte.rdlc", r.RechnungsNr, 0);
            DocumentFactory df = new DocumentFactory(_unitOfWork);
            // Registers the file with the ID taken at the start.
            df.Add(this.GetTitel(typ, r), r.RechnungsNr, "", docid, docpath);
            if (open) PdfFactory.OpenFile(docpath);
            // The invoice lines are passed to CheckOldMWSTRechnung after the file has been saved.
            mwstrepp.CheckOldMWSTRechnung(rea.GetLocal(o => o.Rechnung_OID == oid), typ);
            return docpath;
        }

        /// <summary>
        /// Builds the QR payment slip. The amount due comes from GetRechnungsBetrag and
        /// GetRechnungsBetragWithTeilzahlung without cash discount. The creditor comes from the
        /// settings and the debtor from the invoice contact. A blank slip drops the title, closing
        /// text, logo and slogan and is not registered as a document.
        /// </summary>
        public string CreateEsrReport(Guid oid, RechnungTyp typ, bool open, bool blankEsr = false)
        {
            Rechnung r = this.GetByID(oid);
            string text_sprachs = r.Sprache;
            // When the configured account number equals this fixed value, the user is told to set
            // up the payment slip; generation carries on anyway.
            if (SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Bankreferenz).Trim() == "987654") PrimeMsgBox.Show("Bitte konfigurieren Sie den Einzahlungsschein zuerst, bevor Sie diesen an Kunden senden. Eine Anleitung dazu finden Sie unter dem Knopf 'Hilfe'.", "Einzahlungschein", MessageBoxButtons.OK, MessageBoxIcon.Hand, SettingsFactory.Keys.EsrIban);
            PdfFactory pdf = new PdfFactory(r.Sprache);
            // The slip is placed without offset.
            pdf.SetOffset(0, 0);
            ReportingDataSet ds = pdf.NewDataSet();
            ReportingDataSet.DokumentRow doku = pdf.GetDocumentRow();
            string titelEsr = SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Titel).Trim();
            doku.Titel = titelEsr + " " + SprachFactory.Get("Nr.", text_sprachs) + " " + r.RechnungsNr;
            if (string.IsNullOrWhiteSpace(titelEsr)) doku.Titel = "";
            doku.DocID = "";
            doku.Sprache = r.Sprache;
            doku.TextEnd = this.GetAbschlussText(RechnungTyp.Esr, r).Trim();
            if (blankEsr)
            {
                doku.Titel = "";
                doku.TextEnd = "";
                doku.Logo = "";
                doku.Slogan = "";
            }
            ds.Dokument.AddDokumentRow(doku);

            string waehrung = "";
            EsrFactory esrfac = new EsrFactory();
            new KontaktRepository(_unitOfWork).Reload(r.Kontakt);
            string rechabdresse = new KontaktRepository(_unitOfWork).GetKontaktAdressBlock(r.Kontakt, text_sprachs);
            // Received payments and the partial-payment deduction are taken off, with skonto 0:
            // 1000 less 200 received gives 800 on the slip.
            decimal rechBetrag = this.GetRechnungsBetragWithTeilzahlung(this.GetRechnungsBetrag(oid, r.Skonto, r.Rabatt, r.Bauabzug, out waehrung), r, 0);
            // EsrFactory builds the reference from amount, number and address. It is read back
            // through ReferenzBig for the QR row.
            esrfac.AddData(EsrFactory.BelegArt.Rechnung, rechBetrag, r.RechnungsNr.ToString(), rechabdresse);

            ReportingDataSet.QrEsrRow row = ds.QrEsr.NewQrEsrRow();
            row.Betrag = rechBetrag;
            // The currency is that of the first line in Sort order, or null when the invoice has
            // no lines.
            row.Wahrung = new RechnungArtikelRepository(_unitOfWork).GetFirstLocal(o => o.Rechnung_OID == oid, o => o.OrderBy(i => i.Sort))?.Waehrung.Name;
            // Parsed from the short-date text of GetZahlbarBis. For type Esr that date is counted
            // from today.
            row.DatumBis = DateTime.Parse(GetZahlbarBis(typ, r));
            row.Iban = StringFactory.SplitInGroups(SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.IBAN), " ", 4);
            row.QrIban = StringFactory.SplitInGroups(SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.QrIBAN), " ", 4);
            row.ReferenzNr = esrfac.ReferenzBig;
            row.EmpfName = SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Firma);
            row.EmpfStrasse = SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Adresse);
            row.EmpfPlz = StringFactory.GetOnlyNumbers(SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Plz));
            row.EmpfOrt = SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Ort);
            row.EmpfLand = AdressFactory.GetIsoLandbyName(SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Land), "CH");
            row.PflichtName = AdressFactory.GetNameOderFirma(r.Kontakt);
            row.PflichtStrasse = r.Kontakt.Adresse;
            row.PflichtPlz = StringFactory.GetOnlyNumbers(r.Kontakt.Plz);
            row.PflichtOrt = r.Kontakt.Ort;
            row.PflichtLand = AdressFactory.GetIsoLandbyName(r.Kontakt.Land, "CH");
            row.Info = this.GetTitel(RechnungTyp.Rechnung, r).Trim() + " " + SprachFactory.Get("Nr.", text_sprachs) + " " + r.RechnungsNr;
            // A slip with amount zero carries the translated "NICHT ZUR ZAHLUNG VERWENDEN" instead
            // of the invoice title and number.
            if (row.Betrag == 0) row.Info = SprachFactory.Get("NICHT ZUR ZAHLUNG VERWENDEN", text_sprachs);
            ds.QrEsr.AddQrEsrRow(row);
            esrfac.SetEsrDataSet(ds);

            string outpath = SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Template);
            // The template setting serves as both layout arguments, and "ESR" as folder, title and
            // type.
            string docpath = pdf.Save("ESR", "ESR", "ESR", outpath, outpath, r.RechnungsNr, 0);
            if (!blankEsr)
            {
                DocumentFactory df = new DocumentFactory(_unitOfWork);
                df.Add("ESR", r.RechnungsNr, "", doku.DocID, docpath);
            }

            // With the print-and-send setting on, the slip is not opened here even when open is
            // true.
            if (open && !SettingsFactory.IsTrue(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PostPrintSend)) PdfFactory.OpenFile(docpath);

            return docpath;
        }

        /// <summary>
        /// Builds a picking list for the invoice: recipient, title, date, delivery date and pallet
        /// count, then one row per non-heading line with unit, quantity, text and article number.
        /// No prices are shown.
        /// </summary>
        public string CreateRüstschein(Guid oid, bool open)
        {
            Rechnung r = this.GetByID(oid);
            string text_sprachs = r.Sprache;
            PdfFactory pdf = new PdfFactory(r.Sprache);
            ReportingDataSet ds = pdf.NewDataSet();
            ReportingDataSet.DokumentRow doku = pdf.GetDocumentRow();
            string rüstseintitel = SettingsFactory.Get(SettingsFactory.Tops.Ruestschein, SettingsFactory.Keys.Titel).Trim();
            doku.Titel = rüstseintitel + " " + SprachFactory.Get("Nr.", text_sprachs) + " " + r.RechnungsNr;
            // Uses the delivery-note date rule, which for that type is the invoice date.
            doku.Datum = this.GetDatum(RechnungTyp.Lieferschein, r).ToShortDateString();
            if (string.IsNullOrWhiteSpace(rüstseintitel)) doku.Titel = "";
            doku.DocID = "";
            doku.Sprache = r.Sprache;
            doku.Lieferdatum = r.LieferDatum.Trim();
            // Tries the user field labelled "Anzahl Paletten" first and falls back to "Paletten"
            // when that gives an empty string.
            doku.Paletten = FieldFactory.GetUserFieldData("Anzahl Paletten", "Rechnung", r);
            if (doku.Paletten == "") doku.Paletten = FieldFactory.GetUserFieldData("Paletten", "Rechnung", r);
            ds.Dokument.AddDokumentRow(doku);

            new KontaktRepository(_unitOfWork).Reload(r.Kontakt);
            new KontaktRepository(_unitOfWork).Reload(r.Lieferung);
            // Like the delivery note, the list goes to the delivery contact when one is set.
            if (r.Lieferung_OID == null) new KontaktRepository(_unitOfWork).SetEmpfaengerDataSet(r.Kontakt, ds, text_sprachs);
            else new KontaktRepository(_unitOfWork).SetEmpfaengerDataSet(r.Lieferung, ds, text_sprachs);

            SettingsFactory.SetAbsenderDataSet(ds);

            IEnumerable<RechnungArtikel> ra = new RechnungArtikelRepository(_unitOfWork).GetLocal(o => o.Rechnung_OID == oid, o => o.OrderBy(i => i.Sort));
            int nr = 0;
            foreach (RechnungArtikel item in ra)
            {
                RechnungArtikelRepository.SetArtikelNeuenWarenbestand(_unitOfWork, item);
                // Group headings are left out, so only the lines to pick appear.
                if (!item.Gruppe)
                {
                    nr++;
                    ReportingDataSet.ArtikelRow artikel = ds.Artikel.NewArtikelRow();
                    artikel.Einheit = item.Einheit.Name;
                    artikel.Menge = ArtikelRepository.GetMenge(item.Menge);
                    artikel.Preis = "";
                    artikel.Betrag = "";
                    artikel.MWST = "";
                    artikel.Rabatt = "";
                    artikel.Text = item.Text.Replace(Environment.NewLine, "<BR>");
                    artikel.Nummer = item.ArtikelNr;
                    ds.Artikel.AddArtikelRow(artikel);
                }
            }

            // Always written to the same temp file name through CreateRüstschein, not into the
            // document folders, and not registered.
            string strPath = Core.Utilities.FileFactory.GetTempPathWithFile("Rrüstschein.pdf", false);
            pdf.CreateRüstschein(strPath);
            if (open) PdfFactory.OpenFile(strPath);
            return strPath;
        }

        /// <summary>
        /// Opens a mail draft to the invoice contact with the PDFs as a single attachment and a
        /// body text chosen by document type. Without an e-mail address only a message is shown,
        /// and nothing is sent.
        /// </summary>
        public void OpenMail(Guid oid, string pdfDoc, string pdfEsr, RechnungTyp typ)
        {
            Rechnung r = this.GetByID(oid);
            if (r.Kontakt?.Email != null && r.Kontakt.Email.Trim() != "")
            {
                List<string> f = new List<string>();

                // An empty path means that document was not produced and is left out.
                if (pdfDoc != "") f.Add(pdfDoc);
                if (pdfEsr != "") f.Add(pdfEsr);

                MailFactory mailf = new MailFactory();
                mailf.AddRecipientTo(r.Kontakt.Email);
                string subject = this.GetTitel(typ, r);
                if (subject == "") subject = SprachFactory.Get("Einzahlungsschein", r.Sprache);
                subject = subject + " " + SprachFactory.Get("Nr.", r.Sprache) + " " + r.RechnungsNr;
                string mmail = "";
                string temp = Core.Utilities.FileFactory.GetTempPathWithFile(Core.Utilities.FileFactory.CleanName(subject) + ".pdf", false);
                // Two files are merged into one PDF named after the subject; a single file is
                // copied to that name, so the attachment name is always derived from the subject.
                if (f.Count > 1)
                {
                    Core.Utilities.PdfFactory.MergePDFs(f, temp);
                    mailf.AddAttachment(temp);
                }
                else
                {
                    if (pdfDoc != "") File.Copy(pdfDoc, temp);
                    if (pdfEsr != "") File.Copy(pdfEsr, temp);
                    mailf.AddAttachment(temp);
                }

                // The invoice body is the default; each other type takes its own body from the
                // settings, and Esr uses the payment-slip body.
                mmail = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.EmailText);
                if (typ == RechnungTyp.Quittung) mmail = SettingsFactory.Get(SettingsFactory.Tops.Quittung, SettingsFactory.Keys.EmailText);
                if (typ == RechnungTyp.Lieferschein) mmail = SettingsFactory.Get(SettingsFactory.Tops.Lieferscheine, SettingsFactory.Keys.EmailText);
                if (typ == RechnungTyp.ErsteMahnung) mmail = SettingsFactory.Get(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.EmailText);
                if (typ == RechnungTyp.ZweiteMahnung) mmail = SettingsFactory.Get(SettingsFactory.Tops.ZweiteMahnung, SettingsFactory.Keys.EmailText);
                if (typ == RechnungTyp.DritteMahnung) mmail = SettingsFactory.Get(SettingsFactory.Tops.DritteMahnung, SettingsFactory.Keys.EmailText);
                if (typ == RechnungTyp.Esr) mmail = SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.EmailText);

                // Placeholders in the body are resolved with the same data as in the printed
                // texts.
                mmail = this.ReplaceTextVars(mmail, typ, r);
                // When the note starts with "aborechnung", fixed sentences in the body are swapped
                // for subscription wording. Only exact matches of these phrases are changed.
                if (r.Notiz.ToLower().Trim().StartsWith("aborechnung"))
                {
                    mmail = mmail.Replace("Die Lizenz werden wir Ihnen per Mail zukommen lassen, sobald wir die" + "<BR>" + "Zahlung erhalten haben." + "<BR>", "");
                    mmail = mmail.Replace("Vielen Dank für Ihren Auftrag.", "Die jährliche Abo-Rechnung für Ihre Cloud-Lösung ist wieder fallig,");
                    mmail = mmail.Replace("Wir erlauben uns Ihnen die Rechnung per Mail zukommen zu lassen.", "deshalb erlauben wir uns Ihnen die Rechnung per Mail zukommen zu lassen.");
                }
                mailf.SendMailPopup(subject, mmail);
            }
            else
            {
                PrimeMsgBox.Show("Bei diesem Kontakt ist keine Email gespeichert.{nl}Bitte fügen Sie diese unter Kontakte hinzu.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Either mails the documents or shows them. For showing, document and slip are merged and
        /// the result is written over the document file, so that single file is opened.
        /// </summary>
        public void OpenMailOrOpen(Guid oid, string pdfDoc, string pdfEsr, RechnungTyp typ, bool mail)
        {
            if (mail)
            {
                this.OpenMail(oid, pdfDoc, pdfEsr, typ);
            }
            else
            {
                string temp = Core.Utilities.FileFactory.GetTempPathWithFile("temp.pdf", false);
                if (pdfDoc != "" && pdfEsr != "")
                {
                    Core.Utilities.PdfFactory.MergePDFs(new string[] { pdfDoc, pdfEsr }, temp);
                    File.Copy(temp, pdfDoc, true);
                }
                else if (pdfDoc == "")
                {
                    // Without a document PDF the slip alone is opened.
                    pdfDoc = pdfEsr;
                }
                // With the print-and-send setting, the user is first told which printer to use; in
                // both branches the same file is opened.
                if (SettingsFactory.IsTrue(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PostPrintSend))
                {
                    PrimeMsgBox.Show("Bitte drucken Sie das PDF, welches sich gleich öffnet{nl}über den Drucker 'ePost Print&Send'", "Post Print&Send", MessageBoxButtons.OK, MessageBoxIcon.Hand, "SettingsPostPrintSend");
                    PdfFactory.OpenFile(pdfDoc);
                }
                else
                {
                    PdfFactory.OpenFile(pdfDoc);
                }
            }
        }

        /// <summary>
        /// The invoice layout setting is the default; receipt, delivery note and the three
        /// reminders use their own. Esr and any other type keep the invoice layout.
        /// </summary>
        public string GetTemplate(RechnungTyp typ)
        {
            string template = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.Template);
            if (typ == RechnungTyp.Quittung) template = SettingsFactory.Get(SettingsFactory.Tops.Quittung, SettingsFactory.Keys.Template);
            if (typ == RechnungTyp.Lieferschein) template = SettingsFactory.Get(SettingsFactory.Tops.Lieferscheine, SettingsFactory.Keys.Template);
            if (typ == RechnungTyp.ErsteMahnung) template = SettingsFactory.Get(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.Template);
            if (typ == RechnungTyp.ZweiteMahnung) template = SettingsFactory.Get(SettingsFactory.Tops.ZweiteMahnung, SettingsFactory.Keys.Template);
            if (typ == RechnungTyp.DritteMahnung) template = SettingsFactory.Get(SettingsFactory.Tops.DritteMahnung, SettingsFactory.Keys.Template);
            return template;
        }

        /// <summary>
        /// Target folder of the saved PDF by type. All three reminder levels share "Mahnungen", and
        /// Esr uses "Rechnungen".
        /// </summary>
        public string GetDir(RechnungTyp typ)
        {
            string dir = "Rechnungen";
            if (typ == RechnungTyp.Quittung) dir = "Quittungen";
            if (typ == RechnungTyp.Lieferschein) dir = "Lieferscheine";
            if (typ == RechnungTyp.ErsteMahnung) dir = "Mahnungen";
            if (typ == RechnungTyp.ZweiteMahnung) dir = "Mahnungen";
            if (typ == RechnungTyp.DritteMahnung) dir = "Mahnungen";
            return dir;
        }

        /// <summary>
        /// Title chosen in order of precedence: the settings title, then "Proformarechnung" for
        /// payment type 800, then the invoice's own Titel. A type other than invoice then overrides
        /// all of these. Reminders in EN, FR or IT take their title from the language table.
        /// </summary>
        public string GetTitel(RechnungTyp typ, Rechnung data)
        {
            string dokumenttitel = SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.Titel);
            if (data.ZahlungsArt.Code == 800) dokumenttitel = SprachFactory.Get("Proformarechnung", data.Sprache);
            if (!string.IsNullOrWhiteSpace(data.Titel)) dokumenttitel = data.Titel;
            // Esr, receipt and delivery-note titles come only from their own settings; an invoice
            // Titel never reaches them.
            if (typ == RechnungTyp.Esr) dokumenttitel = SettingsFactory.Get(SettingsFactory.Tops.Esr, SettingsFactory.Keys.Titel);
            if (typ == RechnungTyp.Quittung) dokumenttitel = SettingsFactory.Get(SettingsFactory.Tops.Quittung, SettingsFactory.Keys.Titel);
            if (typ == RechnungTyp.Lieferschein) dokumenttitel = SettingsFactory.Get(SettingsFactory.Tops.Lieferscheine, SettingsFactory.Keys.Titel);
            if (typ == RechnungTyp.ErsteMahnung)
            {
                if (data.Sprache == "EN" || data.Sprache == "FR" || data.Sprache == "IT") dokumenttitel = SprachFactory.GetNoDefault("ErsteMahnungTitel", data.Sprache);
                else dokumenttitel = SettingsFactory.Get(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.Titel);
            }
            if (typ == RechnungTyp.ZweiteMahnung)
            {
                if (data.Sprache == "EN" || data.Sprache == "FR" || data.Sprache == "IT") dokumenttitel = SprachFactory.GetNoDefault("ZweiteMahnungTitel", data.Sprache);
                else dokumenttitel = SettingsFactory.Get(SettingsFactory.Tops.ZweiteMahnung, SettingsFactory.Keys.Titel);
            }
            if (typ == RechnungTyp.DritteMahnung)
            {
                if (data.Sprache == "EN" || data.Sprache == "FR" || data.Sprache == "IT") dokumenttitel = SprachFactory.GetNoDefault("DritteMahnungTitel", data.Sprache);
                else dokumenttitel = SettingsFactory.Get(SettingsFactory.Tops.DritteMahnung, SettingsFactory.Keys.Titel);
            }
            // The chosen title is finally passed through SprachFactory.Get in the document's
            // language.
            dokumenttitel = SprachFactory.Get(dokumenttitel, data.Sprache);
            return dokumenttitel;
        }

        /// <summary>
        /// Replaces placeholders with invoice, contact and company data and turns line breaks into
        /// &lt;BR&gt; for the report. Placeholders not listed stay as they are. {Datum} and {Jahr}
        /// always use the invoice date, whatever the type.
        /// </summary>
        public string ReplaceTextVars(string text, RechnungTyp typ, Rechnung data)
        {
            if (data == null) throw new ArgumentNullException(typeof(Rechnung).Name);
            // The contact is dereferenced here without a null check, so this method needs an
            // invoice with a contact.
            text = text.Replace("{AnredeKontakt}", AdressFactory.GetAnrede(data.Kontakt.Anrede, data.Kontakt.Vorname, data.Kontakt.Name, data.Sprache));
            text = text.Replace("{Firmenname}", SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Firma).Replace("{nl}", "<BR>"));
            text = text.Replace("{IBAN}", StringFactory.SplitInGroups(SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.IBAN), " ", 4));
            text = text.Replace("{TageZahlbar}", this.GetTageZahlbar(typ, data).ToString());
            text = text.Replace("{ZahlbarBis}", this.GetZahlbarBis(typ, data));
            text = text.Replace("{RechNr}", data.RechnungsNr.ToString());
            text = text.Replace("{UnsereReferenz}", data.UnsereReferenz);
            text = text.Replace("{IhreReferenz}", data.IhreReferenz);
            text = text.Replace("{PaketNr}", data.PaketNr);
            if (data.Kontakt?.Name != null) text = text.Replace("{KontaktName}", data.Kontakt.Name);
            if (data.Kontakt?.Vorname != null) text = text.Replace("{KontaktVorname}", data.Kontakt.Vorname);
            if (data.Glaubiger != null) text = text.Replace("{Gläubiger}", data.Glaubiger);
            if (data.Forderung != null) text = text.Replace("{Forderung}", data.Forderung);
            text = text.Replace("{Datum}", this.GetDatum(RechnungTyp.Rechnung, data).ToShortDateString());
            text = text.Replace("{Jahr}", this.GetDatum(RechnungTyp.Rechnung, data).Year.ToString());
            // Supports {DatumPlusTage0} up to {DatumPlusTage120}, each the invoice date plus that
            // many days. A higher day count is left in the text unchanged.
            for (int i = 0; i < 121; i++)
            {
                text = text.Replace("{DatumPlusTage" + i.ToString() + "}", data.Datum.AddDays((double)i).ToShortDateString());
            }

            string waehrung = "";
            // The total is computed once from the local lines and reused for every amount
            // placeholder.
            decimal betrag = this.GetRechnungsBetrag(data.OID, data.Skonto, data.Rabatt, data.Bauabzug, out waehrung);
            text = text.Replace("{TotalInklMwst}", this.GetRechnungsBetragWithTeilzahlung(betrag, data, 0).ToString("#0.00"));
            // Each {SkontoNN} is the amount due after payments with NN/10 percent cash discount:
            // for 1000 with nothing paid, {Skonto20} gives 980.00. The format is fixed at two
            // decimals without group separators.
            text = text.Replace("{Skonto05}", this.GetRechnungsBetragWithTeilzahlung(betrag, data, (decimal)0.5).ToString("#0.00"));
            text = text.Replace("{Skonto10}", this.GetRechnungsBetragWithTeilzahlung(betrag, data, (decimal)1.0).ToString("#0.00"));
            text = text.Replace("{Skonto15}", this.GetRechnungsBetragWithTeilzahlung(betrag, data, (decimal)1.5).ToString("#0.00"));
            text = text.Replace("{Skonto20}", this.GetRechnungsBetragWithTeilzahlung(betrag, data, (decimal)2.0).ToString("#0.00"));
            text = text.Replace("{Skonto25}", this.GetRechnungsBetragWithTeilzahlung(betrag, data, (decimal)2.5).ToString("#0.00"));
            text = text.Replace("{Skonto30}", this.GetRechnungsBetragWithTeilzahlung(betrag, data, (decimal)3.0).ToString("#0.00"));
            text = text.Replace("{Skonto35}", this.GetRechnungsBetragWithTeilzahlung(betrag, data, (decimal)3.5).ToString("#0.00"));
            text = text.Replace("{Skonto40}", this.GetRechnungsBetragWithTeilzahlung(betrag, data, (decimal)4.0).ToString("#0.00"));
            text = text.Replace("{Skonto45}", this.GetRechnungsBetragWithTeilzahlung(betrag, data, (decimal)4.5).ToString("#0.00"));
            text = text.Replace("{Skonto50}", this.GetRechnungsBetragWithTeilzahlung(betrag, data, (decimal)5.0).ToString("#0.00"));
            text = text.Replace("{Wahrung}", this.GetWahrung(data.OID));
            // Line breaks become <BR>, and a <BR> right after a closing list item is removed so
            // lists get no extra blank line.
            text = text.Replace(Environment.NewLine, "<BR>");
            text = text.Replace("</LI><BR>", "</LI>");
            return text;
        }

        /// <summary>
        /// Shows or hides the table columns according to the settings of the document type. Missing
        /// values fall back to the defaults given here, and the VAT column stays hidden whenever
        /// VAT is not shown per line.
        /// </summary>
        public void SetTabellenSpalten(RechnungTyp typ, ReportingDataSet ds)
        {
            SettingsFactory.Tops menue = SettingsFactory.Tops.Rechnungen;
            if (typ == RechnungTyp.Lieferschein) menue = SettingsFactory.Tops.Lieferscheine;
            if (typ == RechnungTyp.Quittung) menue = SettingsFactory.Tops.Quittung;
            if (typ == RechnungTyp.ErsteMahnung) menue = SettingsFactory.Tops.ErsteMahnung;
            if (typ == RechnungTyp.ZweiteMahnung) menue = SettingsFactory.Tops.ZweiteMahnung;
            if (typ == RechnungTyp.DritteMahnung) menue = SettingsFactory.Tops.DritteMahnung;
            ds.Dokument[0].ShowColPosition = bool.Parse(SettingsFactory.Get(menue, SettingsFactory.Keys.ShowPosition, "true"));
            ds.Dokument[0].ShowColPreis = bool.Parse(SettingsFactory.Get(menue, SettingsFactory.Keys.ShowPreis, "true"));
            ds.Dokument[0].ShowColMwst = bool.Parse(SettingsFactory.Get(menue, SettingsFactory.Keys.ShowMwst, "false"));
            if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht)) ds.Dokument[0].ShowColMwst = false;
            ds.Dokument[0].ShowColRabatt = bool.Parse(SettingsFactory.Get(menue, SettingsFactory.Keys.ShowRabatt, "true"));
            ds.Dokument[0].ShowColBetrag = bool.Parse(SettingsFactory.Get(menue, SettingsFactory.Keys.ShowBetrag, "true"));
        }

        /// <summary>
        /// Picks the intro text by type and resolves its placeholders. Invoice and delivery-note
        /// texts are stored on the invoice; receipt and reminder texts come from the language table
        /// for EN, FR and IT and from the settings otherwise.
        /// </summary>
        public string GetEinleitungsText(RechnungTyp typ, Rechnung data)
        {
            if (data == null) throw new ArgumentNullException(typeof(Rechnung).Name);
            string temp = data.EinleitungsText;
            if (typ == RechnungTyp.Lieferschein) temp = data.LiefEinleitungsText;
            if (typ == RechnungTyp.Quittung)
            {
                if (data.Sprache == "EN" || data.Sprache == "FR" || data.Sprache == "IT") temp = SprachFactory.GetNoDefault("QuittungEinleitungsText", data.Sprache);
                else temp = SettingsFactory.Get(SettingsFactory.Tops.Quittung, SettingsFactory.Keys.EinleitungsText);
            }
            if (typ == RechnungTyp.ErsteMahnung)
            {
                if (data.Sprache == "EN" || data.Sprache == "FR" || data.Sprache == "IT") temp = SprachFactory.GetNoDefault("ErsteMahnungEinleitungsText", data.Sprache);
                else temp = SettingsFactory.Get(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.EinleitungsText);
            }
            if (typ == RechnungTyp.ZweiteMahnung)
            {
                if (data.Sprache == "EN" || data.Sprache == "FR" || data.Sprache == "IT") temp = SprachFactory.GetNoDefault("ZweiteMahnungEinleitungsText", data.Sprache);
                else temp = SettingsFactory.Get(SettingsFactory.Tops.ZweiteMahnung, SettingsFactory.Keys.EinleitungsText);
            }
            if (typ == RechnungTyp.DritteMahnung)
            {
                if (data.Sprache == "EN" || data.Sprache == "FR" || data.Sprache == "IT") temp = SprachFactory.GetNoDefault("DritteMahnungEinleitungsText", data.Sprache);
                else temp = SettingsFactory.Get(SettingsFactory.Tops.DritteMahnung, SettingsFactory.Keys.EinleitungsText);
            }
            return this.ReplaceTextVars(temp, typ, data);
        }

        /// <summary>
        /// Closing text, chosen like the intro text. Esr additionally uses the slip text stored on
        /// the invoice.
        /// </summary>
        public string GetAbschlussText(RechnungTyp typ, Rechnung data)
        {
            if (data == null) throw new ArgumentNullException(typeof(Rechnung).Name);
            string temp = data.AbschlussText;
            if (typ == RechnungTyp.Lieferschein) temp = data.LiefAbschlussText;
            if (typ == RechnungTyp.Quittung)
            {
                if (data.Sprache == "EN" || data.Sprache == "FR" || data.Sprache == "IT") temp = SprachFactory.GetNoDefault("QuittungAbschlussText", data.Sprache);
                else temp = SettingsFactory.Get(SettingsFactory.Tops.Quittung, SettingsFactory.Keys.AbschlussText);
            }
            if (typ == RechnungTyp.ErsteMahnung)
            {
                if (data.Sprache == "EN" || data.Sprache == "FR" || data.Sprache == "IT") temp = SprachFactory.GetNoDefault("ErsteMahnungAbschlussText", data.Sprache);
                else temp = SettingsFactory.Get(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.AbschlussText);
            }
            if (typ == RechnungTyp.ZweiteMahnung)
            {
                if (data.Sprache == "EN" || data.Sprache == "FR" || data.Sprache == "IT") temp = SprachFactory.GetNoDefault("ZweiteMahnungAbschlussText", data.Sprache);
                else temp = SettingsFactory.Get(SettingsFactory.Tops.ZweiteMahnung, SettingsFactory.Keys.AbschlussText);
            }
            if (typ == RechnungTyp.DritteMahnung)
            {
                if (data.Sprache == "EN" || data.Sprache == "FR" || data.Sprache == "IT") temp = SprachFactory.GetNoDefault("DritteMahnungAbschlussText", data.Sprache);
                else temp = SettingsFactory.Get(SettingsFactory.Tops.DritteMahnung, SettingsFactory.Keys.AbschlussText);
            }
            // This check comes last, so for Esr the text stored on the invoice wins over the
            // branches above.
            if (typ == RechnungTyp.Esr) temp = data.EsrAbschlussText;
            return this.ReplaceTextVars(temp, typ, data);
        }

        /// <summary>
        /// Payment days: the invoice's own value, else the general payment-target setting when it
        /// is 0. Each reminder type replaces it with its own setting, and for Esr the current
        /// status (500, 600 or 700) picks the matching reminder setting.
        /// </summary>
        public int GetTageZahlbar(RechnungTyp typ, Rechnung data)
        {
            if (data == null) throw new ArgumentNullException(typeof(Rechnung).Name);
            try
            {
                int tage = data.ZahlungsTage;
                if (tage == 0) tage = int.Parse(SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.ZahlbarBis));
                if (typ == RechnungTyp.ErsteMahnung) tage = int.Parse(SettingsFactory.Get(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.ZahlbarBis));
                if (typ == RechnungTyp.ZweiteMahnung) tage = int.Parse(SettingsFactory.Get(SettingsFactory.Tops.ZweiteMahnung, SettingsFactory.Keys.ZahlbarBis));
                if (typ == RechnungTyp.DritteMahnung) tage = int.Parse(SettingsFactory.Get(SettingsFactory.Tops.DritteMahnung, SettingsFactory.Keys.ZahlbarBis));
                if (typ == RechnungTyp.Esr)
                {
                    if (data.RechnungStatus.Code == 500) tage = int.Parse(SettingsFactory.Get(SettingsFactory.Tops.ErsteMahnung, SettingsFactory.Keys.ZahlbarBis));
                    if (data.RechnungStatus.Code == 600) tage = int.Parse(SettingsFactory.Get(SettingsFactory.Tops.ZweiteMahnung, SettingsFactory.Keys.ZahlbarBis));
                    if (data.RechnungStatus.Code == 700) tage = int.Parse(SettingsFactory.Get(SettingsFactory.Tops.DritteMahnung, SettingsFactory.Keys.ZahlbarBis));
                }
                return tage;
            }
            catch
            {
                // Any failure, such as a missing or non-numeric setting or a missing status, gives
                // 0 days, so the due date falls on the base date itself.
                return 0;
            }
        }

        /// <summary>
        /// Base date from GetDatum plus the payment days, as a short date in the current culture.
        /// An invoice dated on the 1st with 30 days is due on the 31st.
        /// </summary>
        public string GetZahlbarBis(RechnungTyp typ, Rechnung data)
        {
            if (data == null) throw new ArgumentNullException(typeof(Rechnung).Name);
            int tage = this.GetTageZahlbar(typ, data);
            DateTime datum = this.GetDatum(typ, data);
            datum = datum.AddDays(tage);
            return datum.ToShortDateString();
        }

        /// <summary>
        /// Status 500, 600 and 700 are treated as the first, second and third reminder; every other
        /// status, including none, as a plain invoice. The due-date text is parsed back into a
        /// DateTime.
        /// </summary>
        public DateTime GetFrist(Rechnung data)
        {
            if (data == null) throw new ArgumentNullException(typeof(Rechnung).Name);
            RechnungTyp typ = RechnungTyp.Rechnung;
            if (data.RechnungStatus?.Code == 500) typ = RechnungTyp.ErsteMahnung;
            if (data.RechnungStatus?.Code == 600) typ = RechnungTyp.ZweiteMahnung;
            if (data.RechnungStatus?.Code == 700) typ = RechnungTyp.DritteMahnung;
            return DateTime.Parse(this.GetZahlbarBis(typ, data));
        }

        /// <summary>
        /// Reminders and payment slips are dated today; every other type uses the invoice date.
        /// </summary>
        public DateTime GetDatum(RechnungTyp typ, Rechnung data)
        {
            if (data == null) throw new ArgumentNullException(typeof(Rechnung).Name);
            DateTime datum = data.Datum;
            if (typ == RechnungTyp.ErsteMahnung) datum = DateTime.Now;
            if (typ == RechnungTyp.ZweiteMahnung) datum = DateTime.Now;
            if (typ == RechnungTyp.DritteMahnung) datum = DateTime.Now;
            if (typ == RechnungTyp.Esr) datum = DateTime.Now;
            return datum;
        }
        #endregion

        #region Createfromemail
        /// <summary>
        /// Turns an order e-mail into a contact, an invoice with lines, an optional voucher line,
        /// merged PDFs sent by mail, and a filed copy of the e-mail. Each value is the line
        /// following its label. Orders for other products end the method before anything is
        /// written.
        /// </summary>
        public void ParseEmail(uint uid, string mail)
        {
            string anrede = StringFactory.GetTitleCase(StringFactory.GetNextLineByKeyword("Anrede:", mail));
            string vorname = StringFactory.GetTitleCase(StringFactory.GetNextLineByKeyword("Vorname:", mail));
            string name = StringFactory.GetTitleCase(StringFactory.GetNextLineByKeyword("Name:", mail));
            string firma = StringFactory.GetNextLineByKeyword("Firma:", mail);
            // When the company line is empty, the next label follows directly, and that label is
            // discarded.
            if (firma == "Adresse:") firma = "";
            string strasse = StringFactory.GetTitleCase(StringFactory.GetNextLineByKeyword("Adresse:", mail));
            string plz = StringFactory.GetTitleCase(StringFactory.GetNextLineByKeyword("PLZ:", mail));
            string ort = StringFactory.UpperCaseFirst(StringFactory.GetNextLineByKeyword("Ort:", mail));
            string land = StringFactory.GetTitleCase(StringFactory.GetNextLineByKeyword("Land:", mail));
            // The country spellings "SCHWIZ" and "CH", compared in upper case, are both stored as
            // "Schweiz".
            if (land.ToUpper() == "SCHWIZ") land = "Schweiz";
            if (land.ToUpper() == "CH") land = "Schweiz";
            string email = StringFactory.GetNextLineByKeyword("E-Mail:", mail).ToLower();
            string telefon = StringFactory.GetTitleCase(StringFactory.GetNextLineByKeyword("Telefon:", mail));
            // A missing or non-numeric licence count throws here, before any data is changed. A
            // negative count is made positive, and 0 is treated as 1.
            decimal anzahl = Math.Abs(decimal.Parse(StringFactory.GetNextLineByKeyword("Lizenzen:", mail)));
            if (anzahl == 0) anzahl = 1;
            string produkt = StringFactory.GetNextLineByKeyword("Produkt:", mail);
            string voute = StringFactory.GetNextLineByKeyword("Gutscheincode:", mail);
            if (!produkt.StartsWith("Einzelplatz-Lizenz") && !produkt.StartsWith("Cloud-Lizenz") && !produkt.StartsWith("1 Jahr Wartung") && !produkt.StartsWith("Verlängerung"))
            {
                return;
            }
            decimal mwstsatz = MwstFactory.GetMwstNormal();
            MwstRepository merp = new MwstRepository(_unitOfWork);
            // The VAT record, the unit "Stk." and the currency "CHF" are looked up once and used
            // for every line created below.
            Mwst mehr = merp.GetFirst(k => k.Prozent == mwstsatz, null);
            Einheit einh = new EinheitRepository(_unitOfWork).GetFirst(k => k.Name == "Stk.", null);
            Waehrung waehr = new WaehrungRepository(_unitOfWork).GetFirst(k => k.Name == "CHF", null);
            RechnungArtikelRepository raart = new RechnungArtikelRepository(_unitOfWork);
            KontaktRepository kor = new KontaktRepository(_unitOfWork);
            // A contact with the same company, name, first name and postal code is reused; its
            // stored data is then replaced by the values from the mail.
            Kontakt kon = kor.GetOrCreate(o => o.Firmenname == firma && o.Name == name && o.Vorname == vorname && o.Plz == plz);
            kon.Anrede = anrede;
            kon.Vorname = vorname;
            kon.Name = name;
            kon.Firmenname = firma;
            kon.Adresse = strasse;
            kon.Plz = plz;
            kon.Ort = ort;
            kon.Land = land;
            kon.Email = email;
            kon.Telefon = telefon;
            kor.Update(kon);
            kor.Save();
            // ProduktTextePreise.txt in the application folder holds the texts and the product
            // entries; each product entry is "article number#price#text". A missing key throws.
            Dictionary<string, string> userdata = Core.Utilities.FileFactory.GetDataFile(Application.StartupPath + @"\ProduktTextePreise.txt");
            // Create assigns the number and defaults; the mail texts then replace the default
            // intro and closing text.
            Rechnung rec = this.Create();
            rec.EinleitungsText = userdata["RechnungEinleitungstext"].Replace("{nl}", Environment.NewLine);
            rec.AbschlussText = userdata["RechnungAbschlusstext"].Replace("{nl}", Environment.NewLine);
            rec.Kontakt = kon;
            rec.Kontakt_OID = kon.OID;
            rec.IhreReferenz = (vorname + " " + name).Trim();
            rec.LieferArt = new InitialPrimeOffertenRechnungen(_unitOfWork).GetLieferArt(600);
            this.Insert(rec);
            this.Save();
            if (produkt.StartsWith("Einzelplatz-Lizenz"))
            {
                string[] text = userdata["EinzelplatzLizenz"].Trim().Split('#');
                string artikelnr = text[0];
                Artikel igArt = new ArtikelRepository(_unitOfWork).GetFirst(k => k.ArtikelNr == artikelnr, null);
                RechnungArtikel ra = raart.Create();
                ra.ArtikelNr = igArt.ArtikelNr;
                ra.Sort = 1;
                ra.Menge = anzahl;
                ra.Preis = decimal.Parse(text[1]);
                ra.Text = text[2].Replace("{nl}", Environment.NewLine);
                ra.Rechnung = rec;
                ra.Waehrung = waehr;
                ra.Mwst = mehr;
                ra.Einheit = einh;
                ra.Artikel = igArt;
                raart.Insert(ra);
                raart.Save();
            }
            if (produkt.StartsWith("Cloud-Lizenz"))
            {
                string[] text = userdata["CloudLizenz"].Trim().Split('#');
                string artikelnr = text[0];
                Artikel igArt = new ArtikelRepository(_unitOfWork).GetFirst(k => k.ArtikelNr == artikelnr, null);
                RechnungArtikel ra = raart.Create();
                ra.ArtikelNr = igArt.ArtikelNr;
                ra.Sort = 1;
                ra.Menge = 1;
                ra.Preis = decimal.Parse(text[1]);
                ra.Text = text[2].Replace("{nl}", Environment.NewLine);
                ra.Rechnung = rec;
                ra.Waehrung = waehr;
                ra.Mwst = mehr;
                ra.Einheit = einh;
                ra.Artikel = igArt;
                raart.Insert(ra);
                raart.Save();

                rec.EinleitungsText = userdata["RechnungEinleitungstextCloud"].Replace("{nl}", Environment.NewLine);
                rec.AbschlussText = userdata["RechnungAbschlusstextCloud"].Replace("{nl}", Environment.NewLine);

                // A cloud order for N users bills one base licence plus N - 1 additional users: 3
                // licences give quantity 1 and quantity 2 at sort 2.
                if (anzahl > 1)
                {
                    string[] text2 = userdata["ZusätzlicheBenutzer"].Trim().Split('#');
                    string artikelnr2 = text2[0];
                    Artikel igArt2 = new ArtikelRepository(_unitOfWork).GetFirst(k => k.ArtikelNr == artikelnr2, null);
                    RechnungArtikel ra2 = raart.Create();
                    ra2.ArtikelNr = igArt2.ArtikelNr;
                    ra2.Sort = 2;
                    ra2.Menge = anzahl - 1;
                    ra2.Preis = decimal.Parse(text2[1]);
                    ra2.Text = text2[2].Replace("{nl}", Environment.NewLine);
                    ra2.Rechnung = rec;
                    ra2.Waehrung = waehr;
                    ra2.Mwst = mehr;
                    ra2.Einheit = einh;
                    ra2.Artikel = igArt2;
                    raart.Insert(ra2);
                    raart.Save();
                }
            }
            if (produkt.StartsWith("Verlängerung Standard-Lizenz"))
            {
                string[] text = userdata["VerlangerungEinJahrStandard"].Trim().Split('#');
                string artikelnr = text[0];
                Artikel igArt = new ArtikelRepository(_unitOfWork).GetFirst(k => k.ArtikelNr == artikelnr, null);
                RechnungArtikel ra = raart.Create();
                ra.ArtikelNr = igArt.ArtikelNr;
                ra.Sort = 1;
                ra.Menge = anzahl;
                ra.Preis = decimal.Parse(text[1]);
                ra.Text = text[2].Replace("{nl}", Environment.NewLine);
                ra.Rechnung = rec;
                ra.Waehrung = waehr;
                ra.Mwst = mehr;
                ra.Einheit = einh;
                ra.Artikel = igArt;
                raart.Insert(ra);
                raart.Save();
            }
            if (produkt.StartsWith("1 Jahr Wartung"))
            {
                string[] text = userdata["EinJahrWartung"].Trim().Split('#');
                string artikelnr = text[0];
                Artikel igArt = new ArtikelRepository(_unitOfWork).GetFirst(k => k.ArtikelNr == artikelnr, null);
                RechnungArtikel ra = raart.Create();
                ra.ArtikelNr = igArt.ArtikelNr;
                ra.Sort = 1;
                ra.Menge = anzahl;
                ra.Preis = decimal.Parse(text[1]);
                ra.Text = text[2].Replace("{nl}", Environment.NewLine);
                ra.Rechnung = rec;
                ra.Waehrung = waehr;
                ra.Mwst = mehr;
                ra.Einheit = einh;
                ra.Artikel = igArt;
                raart.Insert(ra);
                raart.Save();
            }
            // Update computes Betrag from the lines just added; the voucher below needs that total
            // for its percentage.
            this.Update(rec);
            this.Save();
            // found stays true unless a matching voucher has a positive first field. In that case
            // the voucher is a percentage: 10 on a total of 500 gives a line of -50. Any other
            // first value is used directly as the line price.
            bool found = true;
            foreach (KeyValuePair<string, string> item in Core.Utilities.FileFactory.GetDataFile(Application.StartupPath + @"\GutscheinCodes.txt"))
            {
                if (item.Key.Trim().ToUpper() == voute.Trim().ToUpper())
                {
                    Artikel igArt = new ArtikelRepository(_unitOfWork).GetFirst(k => k.ArtikelNr == "9999", null);
                    string[] text = item.Value.Trim().Split('#');
                    decimal preis = decimal.Parse(text[0]);
                    if (preis > 0)
                    {
                        found = false;
                        preis = rec.Betrag / 100 * preis * -1;
                    }
                    RechnungArtikel ra = raart.Create();
                    ra.ArtikelNr = igArt.ArtikelNr;
                    ra.Sort = raart.GetNextSort(rec.OID);
                    ra.Menge = 1;
                    ra.Preis = preis;
                    ra.Text = text[1].Replace("{nl}", Environment.NewLine);
                    ra.Rechnung = rec;
                    ra.Waehrung = waehr;
                    ra.Mwst = mehr;
                    ra.Einheit = einh;
                    ra.Artikel = igArt;
                    raart.Insert(ra);
                    raart.Save();
                    this.Update(rec);
                    this.Save();
                }
            }
            // When found is still true, every line starting with the entered code and "|" is
            // removed from GutscheinCodes.txt, so those vouchers can be used only once; percentage
            // vouchers stay in the file.
            if (found)
            {
                List<string> akt = new List<string>();
                string[] alllines = File.ReadAllLines(Application.StartupPath + @"\GutscheinCodes.txt");
                foreach (string item in alllines)
                {
                    if (!item.Trim().ToUpper().StartsWith(voute.Trim().ToUpper() + "|")) akt.Add(item);
                }
                File.WriteAllLines(Application.StartupPath + @"\GutscheinCodes.txt", akt, Encoding.UTF8);
            }
            // The main view is refreshed before the PDFs are made.
            MenuFactory.MainRefreshDisplay();

            List<string> printFiles = new List<string>();
            // The invoice is printed signed and in mail mode, followed by the payment slip; both
            // are merged into one PDF named after the subject with dots removed and spaces turned
            // into underscores.
            printFiles.Add(this.CreateRechnungsReport(rec.OID, RechnungTyp.Rechnung, false, true, true));
            printFiles.Add(this.CreateEsrReport(rec.OID, RechnungTyp.Rechnung, false));
            string subject = this.GetTitel(RechnungTyp.Rechnung, rec);
            subject = subject + " Nr. " + rec.RechnungsNr;
            string pdfFile = Core.Utilities.FileFactory.GetTempPathWithFile(subject.Replace(".", "").Replace(" ", "_") + ".pdf", false);
            Core.Utilities.PdfFactory.MergePDFs(printFiles, pdfFile);
            // The mail text comes from the same data file, with the salutation always built in
            // German.
            string mbody = userdata["RechnungEmailtext"].Replace("{nl}", Environment.NewLine).Replace("{AnredeKontakt}", AdressFactory.GetAnrede(anrede, vorname, name, "DE"));
            MailFactory.SendSmtpMail(email, subject, mbody, pdfFile, true);

            // Counts all invoices of this contact and of contacts considered the same, and writes
            // that number into the label of the copied mail before the mail is moved.
            List<Guid?> dataK = kor.GetSameKontaks(kon);
            int vorhanden = this.Get(r => dataK.Contains(r.Kontakt_OID)).Count();
            MailFactory.CopyMail(uid, "Rechnung verarbeitet (" + vorhanden.ToString() + ")");
            MailFactory.MoveMail(uid);
        }

        /// <summary>
        /// For every paid or partly paid invoice not yet delivered: the lines are classified, the
        /// invoice is marked as delivered, a receipt PDF and an accounting line are written,
        /// licence creation is started, and finally the accounting import runs and the log file
        /// opens.
        /// </summary>
        public void MakeLizences()
        {
            Dictionary<string, string> settings = Core.Utilities.FileFactory.GetDataFile("buchhaltung.dat");
            string pathbelege = settings["Belege"];
            string pathexe = settings["Exe"];
            string pathexe2 = settings["Buchhaltung"].Replace("{Year}", DateTime.Now.ToString("yyyy"));
            string pathbuch = pathbelege + @"\buchungen.txt";
            string pathmails = Application.StartupPath + @"\cloudlog.txt";
            // cloudlog.txt is started fresh on every run, and buchungen.txt is deleted and
            // recreated with a tab-separated header, so each run holds only its own entries.
            File.WriteAllText(pathmails, "Neue Cloud-Lizenzen erstellen für:" + Environment.NewLine);
            if (File.Exists(pathbuch)) File.Delete(pathbuch);
            File.WriteAllText(pathbuch, "Date\tDoc\tDocLink\tDescription\tAccountDebit\tAccountCredit\tAmount\tVatCode\n");
            Dictionary<long, long> cloudrech = new Dictionary<long, long>();
            Dictionary<string, string> userdata = DataAccess.Utilities.CryptFactory.GetCryptDataFile("url.dat");
            List<int> rechstat = new List<int>() { 200, 400, 1000 };
            this.RefreshContext();
            // Delivery status code 200 marks an invoice as done. Setting it below keeps the
            // invoice out of the next run. Newest numbers come first.
            var list = this.Get(w => w.LieferStatus.Code != 200 && rechstat.Contains(w.RechnungStatus.Code)).OrderByDescending(o => o.RechnungsNr);
            foreach (Rechnung rec in list)
            {
                int anzahlbenutzer = 0;
                bool isall = false;
                bool iscloud = false;
                bool isSupport = false;
                string firma = "Lizenz Nr " + rec.RechnungsNr.ToString();
                // Lines are classified by the start of their text. Licence lines add their
                // quantity to the user count and set isall; cloud lines also record the invoice
                // for the blocked-user check. Later matches override earlier ones, so a SEO or
                // workshop line turns off licence creation.
                foreach (RechnungArtikel item in new RechnungArtikelRepository(_unitOfWork).Get(w => w.Rechnung_OID == rec.OID))
                {
                    if (item.Text.Trim().StartsWith("Prime Offerten Rechnungen Lizenz"))
                    {
                        isall = true;
                        anzahlbenutzer = anzahlbenutzer + Convert.ToInt32(item.Menge);
                    }
                    if (item.Text.Trim().StartsWith("Cloud Lizenz"))
                    {
                        if (!cloudrech.ContainsKey(rec.RechnungsNr)) cloudrech.Add(rec.RechnungsNr, rec.KundenNr);
                        isall = true;
                        if (rec.Notiz.ToLower().Trim().StartsWith("aborechnung")) isall = false;
                        iscloud = true;
                        anzahlbenutzer = anzahlbenutzer + Convert.ToInt32(item.Menge);
                    }
                    if (item.Text.Trim().StartsWith("Zusätzliche Benutzer"))
                    {
                        anzahlbenutzer = anzahlbenutzer + Convert.ToInt32(item.Menge);
                    }
                    if (item.Text.Trim().StartsWith("Wartungsverlängerung"))
                    {
                        isall = true;
                        isSupport = true;
                        anzahlbenutzer = anzahlbenutzer + Convert.ToInt32(item.Menge);
                        firma = "Wartung Nr " + rec.RechnungsNr.ToString();
                    }
                    if (item.Text.Trim().StartsWith("Verlängerung Standard-Lizenz"))
                    {
                        isall = true;
                        isSupport = true;
                        anzahlbenutzer = anzahlbenutzer + Convert.ToInt32(item.Menge);
                        firma = "Lizenzverlängerung Nr " + rec.RechnungsNr.ToString();
                    }
                    if (item.Text.Trim().StartsWith("Suchmaschinenoptimierung"))
                    {
                        isall = false;
                        firma = "SEO";
                    }
                    if (item.Text.Trim().StartsWith("SEO"))
                    {
                        isall = false;
                        firma = "SEO";
                    }
                    if (item.Text.Trim().StartsWith("Workshop"))
                    {
                        isall = false;
                        firma = "Workshop";
                    }
                }
                // Received payments are set to zero while the receipt is created, then restored
                // and saved, so the receipt is built while the stored payment is zero.
                decimal akonto = rec.ErhalteneZahlungen;
                rec.ErhalteneZahlungen = 0;
                rec.LieferStatus = new LieferStatusRepository(_unitOfWork).GetFirst(o => o.Code == 200, null);
                // When Betrag less payments is exactly 25 or 35, the Mahn2 or Mahn3 fee lines are
                // removed and the status set to code 200.
                if (rec.Betrag - akonto == 25)
                {
                    var art1 = new RechnungArtikelRepository(_unitOfWork).Get(w => w.Rechnung_OID == rec.OID && w.ArtikelNr == "Mahn2");
                    if (art1.Any())
                    {
                        new RechnungArtikelRepository(_unitOfWork).Delete(art1);
                        rec.RechnungStatus = new RechnungStatusRepository(_unitOfWork).GetFirst(o => o.Code == 200, null);
                    }
                }
                if (rec.Betrag - akonto == 35)
                {
                    var art2 = new RechnungArtikelRepository(_unitOfWork).Get(w => w.Rechnung_OID == rec.OID && w.ArtikelNr == "Mahn3");
                    if (art2.Any())
                    {
                        new RechnungArtikelRepository(_unitOfWork).Delete(art2);
                        rec.RechnungStatus = new RechnungStatusRepository(_unitOfWork).GetFirst(o => o.Code == 200, null);
                    }
                }
                this.Update(rec);
                // Receipt without signature, in mail mode; it is copied into the receipts folder
                // under a day-number prefix, and the same name is used as the link in the
                // accounting line.
                string pdflizbestaetigung = this.CreateRechnungsReport(rec.OID, RechnungTyp.Quittung, false, false, true);
                string ndatum = StringFactory.GetFileDayNumber(pathbelege, rec.Valuta);
                string absxf = ndatum + "_" + firma.Replace(" ", "_") + "_in_Bankkonto.pdf";
                File.Copy(pdflizbestaetigung, pathbelege + @"\" + absxf, true);
                // One accounting line per invoice: value date, receipt number, receipt link,
                // description, the fixed debit and credit accounts, the amount and the VAT code,
                // separated by tabs.
                string text = rec.Valuta.ToString("yyyy-MM-dd") + "\t" + ndatum + "\tBelege/" + absxf + "\t" + "Dienstleistungserlös " + firma + " in Bankkonto" + "\t" + "1020" + "\t" + "3400" + "\t" + rec.Betrag.ToString() + "\t" + "F1\n";
                File.AppendAllText(pathbuch, text);
                // Only cloud orders that also create licences are listed in the log, with user
                // count, price and customer data.
                if (iscloud & isall) File.AppendAllText(pathmails, "Lizenzen: " + anzahlbenutzer.ToString() + " Preis: " + rec.Betrag.ToString("N2") + " KundenNr: " + rec.Kontakt.KundenNr.ToString() + " Firma: " + rec.Kontakt.Firmenname + " Vorname: " + rec.Kontakt.Vorname + " Name: " + rec.Kontakt.Name + Environment.NewLine);
                rec.ErhalteneZahlungen = akonto;
                this.Update(rec);
                this.Save();
                // Licence creation starts from the CreateLizenz entry of the encrypted url.dat,
                // with the contact data URL-encoded. Support renewals first fetch a key from the
                // WartungsKey entry and pass it as kid.
                if (isall)
                {
                    string lischa = userdata["CreateLizenz"];
                    string kkkey = "";
                    if (isSupport)
                    {
                        kkkey = Core.IO.WebClient.Get(userdata["WartungsKey"] + "?email=" + Core.IO.UrlCode.Encode(rec.Kontakt.Email.ToLower().Trim()) + "&firma=" + Core.IO.UrlCode.Encode(rec.Kontakt.Firmenname) + "&anrede=" + Core.IO.UrlCode.Encode(rec.Kontakt.Anrede) + "&vorname=" + Core.IO.UrlCode.Encode(rec.Kontakt.Vorname) + "&name=" + Core.IO.UrlCode.Encode(rec.Kontakt.Name) + "&adresse=" + Core.IO.UrlCode.Encode(rec.Kontakt.Adresse) + "&plz=" + Core.IO.UrlCode.Encode(rec.Kontakt.Plz) + "&ort=" + Core.IO.UrlCode.Encode(rec.Kontakt.Ort) + "&land=" + Core.IO.UrlCode.Encode(rec.Kontakt.Land) + "&telefon=" + Core.IO.UrlCode.Encode(rec.Kontakt.Telefon), 5000);
                    }
                    string tfirma = Core.IO.UrlCode.Encode(rec.Kontakt.Firmenname);
                    string tland = Core.IO.UrlCode.Encode(rec.Kontakt.Land);
                    // An empty company becomes "-", and an empty country or "ch" becomes
                    // "Schweiz", so the licence request never has these fields empty.
                    if (tfirma.Trim() == "") tfirma = "-";
                    if (tland.Trim() == "") tland = "Schweiz";
                    if (tland.Trim().ToLower() == "ch") tland = "Schweiz";
                    lischa = lischa + "&firma=" + tfirma;
                    lischa = lischa + "&anrede=" + Core.IO.UrlCode.Encode(rec.Kontakt.Anrede);
                    lischa = lischa + "&vorname=" + Core.IO.UrlCode.Encode(rec.Kontakt.Vorname);
                    lischa = lischa + "&name=" + Core.IO.UrlCode.Encode(rec.Kontakt.Name);
                    lischa = lischa + "&adresse=" + Core.IO.UrlCode.Encode(rec.Kontakt.Adresse);
                    lischa = lischa + "&plz=" + Core.IO.UrlCode.Encode(rec.Kontakt.Plz);
                    lischa = lischa + "&ort=" + Core.IO.UrlCode.Encode(rec.Kontakt.Ort);
                    lischa = lischa + "&land=" + tland;
                    lischa = lischa + "&telefon=" + Core.IO.UrlCode.Encode(rec.Kontakt.Telefon);
                    lischa = lischa + "&email=" + Core.IO.UrlCode.Encode(rec.Kontakt.Email);
                    lischa = lischa + "&anzahl=" + anzahlbenutzer.ToString();
                    lischa = lischa + "&file=" + Core.IO.UrlCode.Encode(Path.GetFileName(pdflizbestaetigung));
                    if (isSupport) lischa = lischa + "&wartung=1&wartunginfo=1&kid=" + kkkey;
                    if (iscloud) lischa = lischa + "&cloud=Ja";
                    // The finished link is opened through FileStart.Start; nothing in this method
                    // checks whether licence creation succeeded.
                    Core.IO.FileStart.Start(lischa);
                }
            }

            // Only when invoices were found is the accounting program started with an import of
            // buchungen.txt into table Buchungen. Clipboard text, partial payments, overpayments
            // and blocked cloud users are then added to the log, which is opened.
            if (list.Any())
            {
                MenuFactory.MainRefreshDisplay();
                string hywha = "-cmd=import" + " " + "-cmd_file=" + '\u0022' + pathexe2 + '\u0022' + " " + "-cmd_table=Buchungen" + " " + "-cmd_p1=" + '\u0022' + pathbuch + '\u0022';
                Process.Start(pathexe, hywha);
                File.AppendAllText(pathmails, Environment.NewLine + StringFactory.GetClipboard() + Environment.NewLine);
                File.AppendAllText(pathmails, Environment.NewLine + GetTeilzahlungRechnungenText() + Environment.NewLine);
                File.AppendAllText(pathmails, Environment.NewLine + GetZuvielBezahltRechnungenText() + Environment.NewLine);
                File.AppendAllText(pathmails, Environment.NewLine + GetBlocktCloudUsers(cloudrech) + Environment.NewLine);
                Core.IO.FileStart.Start(pathmails);
            }
            else PrimeMsgBox.Show("Es wurden keine offenen Lizenzen gefunden.", "Lizenzen");
        }

        /// <summary>
        /// Returns a warning line for each paid cloud invoice whose customer number has its users
        /// or group disabled, or an empty string.
        /// </summary>
        private string GetBlocktCloudUsers(Dictionary<long, long> cloudrech)
        {
            string artxt = "";
            Core.Login.LoginFactory lfac = new Core.Login.LoginFactory(_unitOfWork);
            foreach (var item in cloudrech)
            {
                if (lfac.IsUsersOrGroupDisabeld(item.Value))
                {
                    artxt = artxt + "ACHTUNG RechnungNr " + item.Key.ToString() + " wurde bezahlt, Cloud entsperren!!!" + Environment.NewLine;
                }
            }
            return artxt;
        }

        /// <summary>
        /// Lists invoices with status 400 together with the amount received and the total. Numbers
        /// listed line by line in ExludeUnderpayed.txt are left out, and the file is created empty
        /// when it is missing. A summary line with count and sums comes first.
        /// </summary>
        public string GetTeilzahlungRechnungenText()
        {
            string artxt = "";
            int curanzahl = 0;
            decimal curpreis = 0;
            decimal curpreis2 = 0;
            string itemlizfpdf2 = Application.StartupPath + @"\ExludeUnderpayed.txt";
            if (!File.Exists(itemlizfpdf2)) File.WriteAllText(itemlizfpdf2, "");
            string[] alllines = File.ReadAllLines(itemlizfpdf2);
            foreach (Rechnung item in this.Get(r => r.RechnungStatus.Code == 400))
            {
                // A number must match a whole line exactly; spaces around it prevent the match.
                if (!alllines.Contains(item.RechnungsNr.ToString()))
                {
                    string firm = "";
                    if (item.Kontakt != null)
                    {
                        firm = item.Kontakt.Firmenname.Trim();
                        if (firm == "") firm = item.Kontakt.Vorname.Trim() + " " + item.Kontakt.Name.Trim();
                    }
                    artxt = artxt + "Teilzahlung der Rechnungs-Nr. " + item.RechnungsNr.ToString() + " mit dem Betrag " + item.ErhalteneZahlungen.ToString("N2") + " von " + item.Betrag.ToString("N2") + " Kunde: " + firm.Trim() + Environment.NewLine;
                    curpreis = curpreis + item.Betrag;
                    curpreis2 = curpreis2 + item.ErhalteneZahlungen;
                    curanzahl++;
                }
            }
            // Two partial payments of 100 on 300 and 50 on 200 give "2 Teilzahlungen Total 150.00
            // von 500.00" followed by the two detail lines.
            artxt = (curanzahl.ToString() + " Teilzahlungen Total " + curpreis2.ToString("N2") + " von " + curpreis.ToString("N2") + Environment.NewLine + artxt).Trim();
            return artxt;
        }

        /// <summary>
        /// Same report for status 1000, using its own exclusion file, ExludeOverpayed.txt.
        /// </summary>
        public string GetZuvielBezahltRechnungenText()
        {
            string artxt = "";
            int curanzahl = 0;
            decimal curpreis = 0;
            decimal curpreis2 = 0;
            string itemlizfpdf2 = Application.StartupPath + @"\ExludeOverpayed.txt";
            if (!File.Exists(itemlizfpdf2)) File.WriteAllText(itemlizfpdf2, "");
            string[] alllines = File.ReadAllLines(itemlizfpdf2);
            foreach (Rechnung item in this.Get(r => r.RechnungStatus.Code == 1000))
            {
                if (!alllines.Contains(item.RechnungsNr.ToString()))
                {
                    string firm = "";
                    if (item.Kontakt != null)
                    {
                        firm = item.Kontakt.Firmenname.Trim();
                        if (firm == "") firm = item.Kontakt.Vorname.Trim() + " " + item.Kontakt.Name.Trim();
                    }
                    artxt = artxt + "Zu viel bezahlt der Rechnungs-Nr. " + item.RechnungsNr.ToString() + " mit dem Betrag " + item.ErhalteneZahlungen.ToString("N2") + " von " + item.Betrag.ToString("N2") + " Kunde: " + firm.Trim() + Environment.NewLine;
                    curpreis = curpreis + item.Betrag;
                    curpreis2 = curpreis2 + item.ErhalteneZahlungen;
                    curanzahl++;
                }
            }
            artxt = (curanzahl.ToString() + " zu viel bezahlte Rechnungen Total " + curpreis2.ToString("N2") + " von " + curpreis.ToString("N2") + Environment.NewLine + artxt).Trim();
            return artxt;
        }
        #endregion

        #region Mahnungen
        /// <summary>
        /// Adds the fee article of the current reminder level to the invoice and to the edit
        /// control, and removes the fees of the other two levels, so at most one reminder fee is
        /// present. A fee article with no price, or a missing one, is not added.
        /// </summary>
        public void SetMahnungskosten(Rechnung data, RechnungArtikelUserControl control)
        {
            Artikel artikel = new ArtikelRepository(_unitOfWork).GetMahnungsArtikel(data.RechnungStatus.Code);
            RechnungArtikelRepository raf = new RechnungArtikelRepository(_unitOfWork);
            if (artikel != null && artikel.Preis > 0)
            {
                // The check looks at every locally loaded line with that article number, so an
                // existing fee is never added twice.
                if (!raf.AnyLocal(e => e.ArtikelNr == artikel.ArtikelNr))
                {
                    RechnungArtikel ra2 = raf.CopyFromArtikel(data.OID, artikel, 0);
                    raf.Insert(ra2);
                    control.AddArtikel(ra2);
                }
            }

            // The fee articles of all three levels are loaded. For status 500, 600 or 700 the
            // other two are removed; for any other status none are removed.
            Artikel mahn1 = new ArtikelRepository(_unitOfWork).GetMahnungsArtikel(500);
            Artikel mahn2 = new ArtikelRepository(_unitOfWork).GetMahnungsArtikel(600);
            Artikel mahn3 = new ArtikelRepository(_unitOfWork).GetMahnungsArtikel(700);
            if (data.RechnungStatus.Code == 500)
            {
                this.DelMahnungskosten(raf, mahn2, control);
                this.DelMahnungskosten(raf, mahn3, control);
            }
            if (data.RechnungStatus.Code == 600)
            {
                this.DelMahnungskosten(raf, mahn1, control);
                this.DelMahnungskosten(raf, mahn3, control);
            }
            if (data.RechnungStatus.Code == 700)
            {
                this.DelMahnungskosten(raf, mahn1, control);
                this.DelMahnungskosten(raf, mahn2, control);
            }
        }

        /// <summary>
        /// Removes the first locally loaded line with the given article number from the repository
        /// and from the control. A null article or an absent line changes nothing.
        /// </summary>
        public void DelMahnungskosten(RechnungArtikelRepository rechartikelrep, Artikel artikel, RechnungArtikelUserControl control)
        {
            if (artikel != null)
            {
                if (rechartikelrep.AnyLocal(e => e.ArtikelNr == artikel.ArtikelNr))
                {
                    RechnungArtikel ra3 = rechartikelrep.GetFirstLocal(e => e.ArtikelNr == artikel.ArtikelNr, null);
                    rechartikelrep.Delete(ra3);
                    control.DelArtikel(ra3);
                }
            }
        }
        #endregion
    }
}
