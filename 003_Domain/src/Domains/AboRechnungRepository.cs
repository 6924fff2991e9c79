/*
 * Keeps recurring-invoice schedules for the current user view, works out their due dates, and
 * turns due schedules into real invoices after asking the user. Insert and Update pass every
 * schedule through EntityLogic, which uses GetFirstNextTime and GetNextTime to keep NextDatum in
 * step with StartDatum, EndDatum, RepeatType and the last run date ExecDatum. CheckAboRechnung
 * must be called once to start a shared three-hour timer, and it also runs one check at once. Each
 * check lists schedules due by today and asks about each one. A confirmed schedule gets a copy of
 * its template invoice with month placeholders filled in, the invoice editor opens, and the
 * schedule then moves to its next date.
 */
using AutoMapper.QueryableExtensions;
using Core.Forms;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using Domain.Forms;
using Domain.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;

namespace Domain.Domains
{
    public class AboRechnungRepository : Repository<AboRechnung>
    {
        /// <summary>
        /// Static, so one timer serves every repository instance. Only the first CheckAboRechnung
        /// call creates it, and its Tick stays bound to that first instance and its unit of work.
        /// </summary>
        private static Timer _timer;

        /// <summary>
        /// Keeps the unit of work so that AboTimer_Tick can build a RechnungRepository on the same
        /// one.
        /// </summary>
        public AboRechnungRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            this._unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Schedules are sorted by NextDatum, so the earliest due come first. Only rows of the
        /// current UnitOfWork.UserView are returned.
        /// </summary>
        public override List<AboRechnung> GetAll()
        {
            return _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.NextDatum).ToList();
        }

        public override List<AboRechnung> GetAllReadOnly()
        {
            return _dbSet.AsNoTracking().Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.NextDatum).ToList();
        }

        /// <summary>
        /// Reads only entities the context already tracks and sends no database query.
        /// </summary>
        public override List<AboRechnung> GetLocalAll()
        {
            return _dbSet.Local.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.NextDatum).ToList();
        }

        /// <summary>
        /// Unlike GetListView, this applies no UserView filter, so every tracked schedule is
        /// projected to AboRechnungDTO.
        /// </summary>
        public override object GetLocalListView()
        {
            var entities = _dbSet.Local.AsQueryable().OrderBy(o => o.NextDatum).ProjectTo<AboRechnungDTO>();
            return entities.ToList();
        }

        public override object GetListView()
        {
            var entities = _dbSet.Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.NextDatum).ProjectTo<AboRechnungDTO>();
            return entities.ToList();
        }

        /// <summary>
        /// Maps a stored repeat value to its display name, for example "3monthly" to "Alle 3
        /// Monate". Any value not in GetRepeatTyps gives "Unbekannt".
        /// </summary>
        public static string GetWiederholungsTypText(string typ)
        {
            var t = GetRepeatTyps().FirstOrDefault(d => d.Value == typ);
            if (t == null)
            {
                return "Unbekannt";
            }
            return t.Name;
        }

        /// <summary>
        /// A new schedule starts today at midnight, repeats daily and ends 1000 years later. For
        /// daily, GetFirstNextTime returns the start date, so it is due at once.
        /// </summary>
        public override AboRechnung Create()
        {

            var entity = base.Create();

            entity.StartDatum = GetDateTime(DateTime.Now);
            entity.RepeatType = "daily";
            entity.EndDatum = GetDateTime(DateTime.Now).AddYears(1000);
            entity.NextDatum = GetFirstNextTime(entity);

            return entity;
        }

        /// <summary>
        /// EntityLogic runs before ExecDatum is cleared, so an ExecDatum carried on the new entity
        /// can still advance NextDatum in that call. The schedule is then saved as never run.
        /// </summary>
        public override void Insert(AboRechnung entity)
        {
            EntityLogic(entity);
            entity.ExecDatum = null;
            base.Insert(entity);
        }

        public override void Update(AboRechnung entity)
        {
            EntityLogic(entity);
            base.Update(entity);
        }

        /// <summary>
        /// Order matters. NextDatum is first rebuilt from the start date. A changed StartDatum then
        /// resets EndDatum to start plus 1000 years, which overrides any end date set in the same
        /// edit. Finally the end-date cut-off and the already-run advance act on the rebuilt value.
        /// </summary>
        public void EntityLogic(AboRechnung entity)
        {
            if(IsChanged(entity,"StartDatum") || IsChanged(entity, "EndDatum") || IsChanged(entity, "RepeatType"))
            {
                entity.NextDatum = GetFirstNextTime(entity);
            }

            if(IsChanged(entity, "StartDatum"))
            {
                entity.EndDatum = GetDateTime(entity.StartDatum).AddYears(1000);
            }
            // A schedule whose next date falls after its end gets a null NextDatum, so the due
            // query in AboTimer_Tick no longer picks it up.
            if (entity.EndDatum < entity.NextDatum)
            {
                entity.NextDatum = null;
            }
            if (entity.ExecDatum != null)
            {
                // When NextDatum is null the lifted comparison is false, so nothing happens.
                // Otherwise it moves exactly one interval past a date that has already run. It
                // does not loop, so several intervals behind can still leave it at or before
                // ExecDatum.
                if (entity.NextDatum <= entity.ExecDatum)
                {
                    entity.NextDatum = GetNextTime(entity, GetDateTime(entity.NextDatum.Value));
                }
            }
        }

        public static List<PrimeData> GetRepeatTyps()
        {
            // Builds a new list on each call, in display order. Values must match the string
            // literals in GetFirstNextTime and GetNextTime exactly, because those compare with
            // case-sensitive ==.
            var typs = new List<PrimeData>();
            // Bitte sicherstellen das alle Typen mit Nummern abgedeckt sind, zB 12monthly, 2monthly, monthly
            typs.Add(new PrimeData() { Name = "Täglich", Value = "daily" });
            typs.Add(new PrimeData() { Name = "Wöchentlich", Value = "weekly" });
            typs.Add(new PrimeData() { Name = "Monatlich", Value = "monthly" });
            typs.Add(new PrimeData() { Name = "Monatlich am Ersten", Value = "monthlyfirst" });
            typs.Add(new PrimeData() { Name = "Monatlich am Letzten", Value = "monthlylast" });
            typs.Add(new PrimeData() { Name = "Jährlich", Value = "yearly" });
            typs.Add(new PrimeData() { Name = "Alle 2 Jahre", Value = "2yearly" });
            typs.Add(new PrimeData() { Name = "Alle 3 Jahre", Value = "3yearly" });
            typs.Add(new PrimeData() { Name = "Alle 4 Jahre", Value = "4yearly" });
            typs.Add(new PrimeData() { Name = "Alle 5 Jahre", Value = "5yearly" });
            typs.Add(new PrimeData() { Name = "Alle 10 Jahre", Value = "10yearly" });
            typs.Add(new PrimeData() { Name = "Alle 2 Monate", Value = "2monthly" });
            typs.Add(new PrimeData() { Name = "Alle 3 Monate", Value = "3monthly" });
            typs.Add(new PrimeData() { Name = "Alle 6 Monate", Value = "6monthly" });
            typs.Add(new PrimeData() { Name = "Alle 9 Monate", Value = "9monthly" });

            return typs;
        }

        public DateTime GetDateTime(DateTime date)
        {
           // Drops the time of day by formatting and re-parsing with the current culture, so the
           // result is at midnight.
           return DateTime.Parse(date.ToShortDateString());
        }

        public DateTime GetFirstNextTime(AboRechnung entity)
        {
            // Only the month-start and month-end types shift the first date. Every other type,
            // including an unknown one, starts on the start date itself.
            var time = GetDateTime(entity.StartDatum);
            if(entity.RepeatType == "daily")
            {
                return time;
            }
            else if (entity.RepeatType == "weekly")
            {
                return time;
            }
            else if (entity.RepeatType == "monthly")
            {
                return time;
            }
            else if (entity.RepeatType == "monthlyfirst")
            {
                // A start on the 1st is kept. For a start on the 15th of the last month of a year,
                // AddMonths(1) rolls both month and year, giving the 1st of January.
                if(time.Day == 1)
                {
                    return new DateTime(time.Year,time.Month,1);
                }
                else
                {
                 return new DateTime(time.AddMonths(1).Year, time.AddMonths(1).Month, 1);
                }
            }
            else if (entity.RepeatType == "monthlylast")
            {
                // Always the last day of the start month. A start on the 10th of February in a
                // leap year gives the 29th.
                return new DateTime(time.Year,time.Month,DateTime.DaysInMonth(time.Year, time.Month));
            }
            else if (entity.RepeatType == "yearly")
            {
                return time;
            }
            else if (entity.RepeatType == "2yearly")
            {
                return time;
            }
            else if (entity.RepeatType == "3yearly")
            {
                return time;
            }
            else if (entity.RepeatType == "4yearly")
            {
                return time;
            }
            else if (entity.RepeatType == "5yearly")
            {
                return time;
            }
            else if (entity.RepeatType == "10yearly")
            {
                return time;
            }
            else if (entity.RepeatType == "2monthly")
            {
                return time;
            }
            else if (entity.RepeatType == "3monthly")
            {
                return time;
            }
            else if (entity.RepeatType == "6monthly")
            {
                return time;
            }
            else if (entity.RepeatType == "9monthly")
            {
                return time;
            }
            return time;
        }

        /// <summary>
        /// Adds one interval to the given date. AddMonths clamps to the month length, so monthly
        /// from the 31st of January gives the last day of February. Because each step builds on the
        /// last one, later months stay on that smaller day. An unknown type returns null, which
        /// EntityLogic stores as NextDatum.
        /// </summary>
        public DateTime? GetNextTime(AboRechnung entity, DateTime now)
        {
            if (entity.RepeatType == "daily")
            {
                return now.AddDays(1);
            }
            else if (entity.RepeatType == "weekly")
            {
                return now.AddDays(7);
            }
            else if (entity.RepeatType == "monthly")
            {
                return now.AddMonths(1);
            }
            else if (entity.RepeatType == "monthlyfirst")
            {
                return new DateTime(now.AddMonths(1).Year,now.AddMonths(1).Month,1);
            }
            else if (entity.RepeatType == "monthlylast")
            {
                // Already on the last day, it jumps to the last day of next month, so the 30th of
                // April goes to the 31st of May. Any earlier day goes to the end of its own month,
                // so the 15th of April goes to the 30th of April.
                if(now.Day == DateTime.DaysInMonth(now.Year,now.Month))
                {
                    return new DateTime(now.AddMonths(1).Year, now.AddMonths(1).Month, DateTime.DaysInMonth(now.AddMonths(1).Year, now.AddMonths(1).Month));
                }
                else
                {
                    return new DateTime(now.Year, now.Month, DateTime.DaysInMonth(now.Year, now.Month));
                }

            }
            else if (entity.RepeatType == "yearly")
            {
                return now.AddYears(1);
            }
            else if (entity.RepeatType == "2yearly")
            {
                return now.AddYears(2);
            }
            else if (entity.RepeatType == "3yearly")
            {
                return now.AddYears(3);
            }
            else if (entity.RepeatType == "4yearly")
            {
                return now.AddYears(4);
            }
            else if (entity.RepeatType == "5yearly")
            {
                return now.AddYears(5);
            }
            else if (entity.RepeatType == "10yearly")
            {
                return now.AddYears(10);
            }
            else if (entity.RepeatType == "2monthly")
            {
                return now.AddMonths(2);
            }
            else if (entity.RepeatType == "3monthly")
            {
                return now.AddMonths(3);
            }
            else if (entity.RepeatType == "6monthly")
            {
                return now.AddMonths(6);
            }
            else if (entity.RepeatType == "9monthly")
            {
                return now.AddMonths(9);
            }
            return null;
        }

        public void CheckAboRechnung()
        {
            // Only superadmin or professional licenses get automatic invoices. Otherwise no timer
            // is created and nothing is checked.
            if (Core.License.LicenseFactory.GetInstance().IsSuperAdmin() || Core.License.LicenseFactory.GetInstance().IsProfessional())
            {
                // Timer anlegen, wenn noch nicht vorhanden
                if (_timer == null)
                {
                    _timer = new System.Windows.Forms.Timer();

                    _timer.Tick += this.AboTimer_Tick;
                    // 3 h × 60 min × 60 s × 1000 ms = 10,800,000 ms.
                    _timer.Interval = 3 * 60 * 60 * 1000;
                    _timer.Enabled = true;
                }

                // Runs one check at once instead of waiting for the first tick.
                AboTimer_Tick(this, null);
            }
        }

        private void AboTimer_Tick(object sender, EventArgs e)
        {
            // Checks run only when exactly one form is open and it is visible, so no prompt
            // appears over another window. A skipped check leaves the timer running for the next
            // tick.
            if(Application.OpenForms.Count > 1)
            {
                return;
            }
            if(Application.OpenForms.Count < 1)
            {
                return;
            }
            if (Application.OpenForms[0].Visible == false)
            {
                return;
            }
            // Turned off while prompts and the modal invoice form run. Those dialogs pump
            // messages, and a tick could otherwise start a second pass.
            _timer.Enabled = false;
            try
            {

            // Temp. Uhrzeit auf 0 Setzen
            DateTime now = GetDateTime(DateTime.Now);

            // With now at midnight, a schedule whose NextDatum is any time today counts as due. A
            // schedule whose EndDatum is today still qualifies.
            var aboRechnungen = Get(r => r.NextDatum <= now && r.EndDatum >= now);
            if (aboRechnungen != null)
            {
                foreach (AboRechnung aboRechnung in aboRechnungen)
                {
                    // Answering No leaves NextDatum unchanged, so the same prompt comes back on
                    // the next tick.
                    if (PrimeMsgBox.Show("Die folgende Aborechnung ist fällig:{nl}'" + aboRechnung.Empfänger + "'{nl}Möchten Sie die Rechnung erstellen?", "Aborechnung", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        var rechnungSrv = new RechnungRepository(_unitOfWork);
                        // The new invoice is built from the template invoice linked to the
                        // schedule. It then takes the schedule's contact instead of the
                        // template's.
                        var rechnung = rechnungSrv.CopyWithChild(aboRechnung.Rechnung.OID);
                        rechnung.Kontakt_OID = aboRechnung.Kontakt_OID;
                        rechnung.Kontakt = aboRechnung.Kontakt;

                        // Concatenation treats a null name part as empty, and Trim removes the
                        // space left by a missing first or last name.
                        rechnung.IhreReferenz = (aboRechnung.Kontakt.Vorname + " " + aboRechnung.Kontakt.Name).Trim();
                        rechnung.UnsereReferenz = Core.Settings.SettingsFactory.Get(Core.Settings.SettingsFactory.Tops.Rechnungen, Core.Settings.SettingsFactory.Keys.UnsereReferenz);
                        // Placeholders are replaced before Update and Save, so the stored invoice
                        // already holds the month names.
                        ReplaceMonth(ref rechnung);
                        rechnungSrv.Update(rechnung);
                        rechnungSrv.Save();

                        var form = new RechnungenForm(true, rechnung.OID);
                        Core.Controls.StyleFactory.SetWindowState(MenuFactory.GetMainForm(), form);
                        form.ShowDialog(MenuFactory.GetMainForm());
                        form.Dispose();
                        MenuFactory.GetMainForm().RefreshView();

                        if (aboRechnung.NextDatum == null)
                        {
                            aboRechnung.NextDatum = now;
                        }
                        // Advances from the old due date, not from today. A schedule several
                        // intervals overdue therefore moves one step and can still be due on a
                        // later tick.
                        aboRechnung.NextDatum = GetNextTime(aboRechnung, GetDateTime(aboRechnung.NextDatum.Value));
                        // Update runs EntityLogic. Now that ExecDatum is set, a NextDatum still at
                        // or before today moves one more interval there.
                        aboRechnung.ExecDatum = now;

                        Update(aboRechnung);
                        Save();
                    }
                }
            }
            }
            finally
            {
                _timer.Enabled = true;
            }
        }

        /// <summary>
        /// Fills placeholders from DateTime.Now, the day the invoice is created, not the schedule's
        /// due date. Month names come from the current culture's "MMMM" format. Null fields are
        /// skipped.
        /// </summary>
        public void ReplaceMonth(ref Rechnung entity)
        {
            // Monat für Bemerkung setzen falls "{monat}" eingetragen wird.
            var pKey = "{monat}";
            var monatJetzt = DateTime.Now.ToString("MMMM");
            if (entity.EinleitungsText != null)
            {
                entity.EinleitungsText = entity.EinleitungsText.Replace(pKey, monatJetzt);
            }

            if (entity.AbschlussText != null)
            {
                entity.AbschlussText = entity.AbschlussText.Replace(pKey, monatJetzt);
            }

            if (entity.EsrAbschlussText != null)
            {
                entity.EsrAbschlussText = entity.EsrAbschlussText.Replace(pKey, monatJetzt);
            }

            if (entity.LiefAbschlussText != null)
            {
                entity.LiefAbschlussText = entity.LiefAbschlussText.Replace(pKey, monatJetzt);
            }

            if (entity.LiefEinleitungsText != null)
            {
                entity.LiefEinleitungsText = entity.LiefEinleitungsText.Replace(pKey, monatJetzt);
            }

            if (entity.UserField1 != null)
            {
                entity.UserField1 = entity.UserField1.Replace(pKey, monatJetzt);
            }

            if (entity.UserField2 != null)
            {
                entity.UserField2 = entity.UserField2.Replace(pKey, monatJetzt);
            }

            if (entity.UserField3 != null)
            {
                entity.UserField3 = entity.UserField3.Replace(pKey, monatJetzt);
            }

            if (entity.UserField4 != null)
            {
                entity.UserField4 = entity.UserField4.Replace(pKey, monatJetzt);
            }

            if (entity.UserField5 != null)
            {
                entity.UserField5 = entity.UserField5.Replace(pKey, monatJetzt);
            }

            if (entity.UserField6 != null)
            {
                entity.UserField6 = entity.UserField6.Replace(pKey, monatJetzt);
            }

            if (entity.UserField7 != null)
            {
                entity.UserField7 = entity.UserField7.Replace(pKey, monatJetzt);
            }

            if (entity.UserField8 != null)
            {
                entity.UserField8 = entity.UserField8.Replace(pKey, monatJetzt);
            }

            // "{letztermonat}" does not contain "{monat}", so the first pass left it intact.
            // AddMonths(-1) in January gives December.
            pKey = "{letztermonat}";
            monatJetzt = DateTime.Now.AddMonths(-1).ToString("MMMM");
            if (entity.EinleitungsText != null)
            {
                entity.EinleitungsText = entity.EinleitungsText.Replace(pKey, monatJetzt);
            }

            if (entity.AbschlussText != null)
            {
                entity.AbschlussText = entity.AbschlussText.Replace(pKey, monatJetzt);
            }

            if (entity.EsrAbschlussText != null)
            {
                entity.EsrAbschlussText = entity.EsrAbschlussText.Replace(pKey, monatJetzt);
            }

            if (entity.LiefAbschlussText != null)
            {
                entity.LiefAbschlussText = entity.LiefAbschlussText.Replace(pKey, monatJetzt);
            }

            if (entity.LiefEinleitungsText != null)
            {
                entity.LiefEinleitungsText = entity.LiefEinleitungsText.Replace(pKey, monatJetzt);
            }

            if (entity.UserField1 != null)
            {
                entity.UserField1 = entity.UserField1.Replace(pKey, monatJetzt);
            }

            if (entity.UserField2 != null)
            {
                entity.UserField2 = entity.UserField2.Replace(pKey, monatJetzt);
            }

            if (entity.UserField3 != null)
            {
                entity.UserField3 = entity.UserField3.Replace(pKey, monatJetzt);
            }

            if (entity.UserField4 != null)
            {
                entity.UserField4 = entity.UserField4.Replace(pKey, monatJetzt);
            }

            if (entity.UserField5 != null)
            {
                entity.UserField5 = entity.UserField5.Replace(pKey, monatJetzt);
            }

            if (entity.UserField6 != null)
            {
                entity.UserField6 = entity.UserField6.Replace(pKey, monatJetzt);
            }

            if (entity.UserField7 != null)
            {
                entity.UserField7 = entity.UserField7.Replace(pKey, monatJetzt);
            }

            if (entity.UserField8 != null)
            {
                entity.UserField8 = entity.UserField8.Replace(pKey, monatJetzt);
            }
        }
    }
}
