/*
 * Hands out the next number for contacts, articles, quotes and invoices from one row per key and
 * data view in the Counters table, creating that row on first use. GetNext calls getNextBase,
 * which first runs setSettings so a changed start value in the settings resets the row, then adds
 * Increment, clamps to MinValue and the start value, and writes the result back at once. If that
 * number is already taken by an existing record, GetNext steps past the used numbers and stores
 * the new position through SetValue. Value always holds the last number handed out, so SetValue
 * stores one less than it is given and UndoValue can step back by one.
 */
using Core.Settings;
using DataAccess.Models;
using System;
using DataAccess.DAL;
using System.Collections.Generic;
using System.Windows.Forms;
using DataAccess.DTO;
using System.Linq;
using AutoMapper;
using AutoMapper.QueryableExtensions;

namespace Core.Utilities
{
	public class CounterFactory
	{
        #region privat
		/// <summary>
		/// Gives both Entity Framework reads (Context.Set) and raw SQL writes (ExecuteSqlCommand),
		/// so every change to a counter goes straight to the database.
		/// </summary>
		private readonly IUnitOfWork _unitOfWork;

        public CounterFactory(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

		private CounterDTO getCounter(CounterFactory.Keys key)
		{
            // Filters on the static UnitOfWork.UserView and the enum name, so each data view has
            // its own counter per key; returns null when no row exists yet.
            var model = _unitOfWork.Context.Set<Counter>().Where(o => o.UserView == UnitOfWork.UserView && o.Key == key.ToString()).ProjectTo<CounterDTO>().FirstOrDefault();

            return model;
		}

        /// <summary>
        /// Checks whether a record of the key's table in the current data view already carries this
        /// number; article numbers are text, so the number is compared as a string.
        /// </summary>
        private bool isExist(CounterFactory.Keys key, long nummer)
        {
            if (key == Keys.Kontakt)
                return _unitOfWork.Context.Set<Kontakt>().Any(o => o.KundenNr == nummer && o.UserView == UnitOfWork.UserView);

            if (key == Keys.Artikel)
                return _unitOfWork.Context.Set<Artikel>().Any(o => o.ArtikelNr == nummer.ToString() && o.UserView == UnitOfWork.UserView);

            if (key == Keys.Offerten)
                return _unitOfWork.Context.Set<Offerte>().Any(o => o.OffertenNr == nummer && o.UserView == UnitOfWork.UserView);

            if (key == Keys.Rechnungen)
                return _unitOfWork.Context.Set<Rechnung>().Any(o => o.RechnungsNr == nummer && o.UserView == UnitOfWork.UserView);

            throw new Exception("Dieser Key '" + key.ToString() + "' existiert in der CounterFactory nicht!");
        }

        /// <summary>
        /// Collects every number in use for the key in the current data view as strings, so GetNext
        /// can compare them against next.ToString().
        /// </summary>
        private List<string> getUsedNumbers(CounterFactory.Keys key)
        {
            if (key == Keys.Kontakt)
                return _unitOfWork.Context.Set<Kontakt>().Where(o => o.UserView == UnitOfWork.UserView).Select(s => s.KundenNr).AsEnumerable().Select(n => n.ToString()).ToList();

            if (key == Keys.Artikel)
                return _unitOfWork.Context.Set<Artikel>().Where(o => o.UserView == UnitOfWork.UserView).Select(s => s.ArtikelNr).ToList();

            if (key == Keys.Offerten)
                return _unitOfWork.Context.Set<Offerte>().Where(o => o.UserView == UnitOfWork.UserView).Select(s => s.OffertenNr).AsEnumerable().Select(n => n.ToString()).ToList();

            if (key == Keys.Rechnungen)
                return _unitOfWork.Context.Set<Rechnung>().Where(o => o.UserView == UnitOfWork.UserView).Select(s => s.RechnungsNr).AsEnumerable().Select(n => n.ToString()).ToList();

            throw new Exception("Dieser Key '" + key.ToString() + "' existiert in der CounterFactory nicht!");
        }

        /// <summary>
        /// Reads the configured CounterStart for the key's settings section, with "0" when nothing
        /// is set; a non-numeric setting makes long.Parse throw a FormatException.
        /// </summary>
        private long getSettingStart(CounterFactory.Keys key)
		{
			if (key == Keys.Kontakt)
				return long.Parse(SettingsFactory.Get(SettingsFactory.Tops.Kontakte, SettingsFactory.Keys.CounterStart, "0"));

			if (key == Keys.Artikel)
				return long.Parse(SettingsFactory.Get(SettingsFactory.Tops.Artikel, SettingsFactory.Keys.CounterStart, "0"));

			if (key == Keys.Offerten)
				return long.Parse(SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.CounterStart, "0"));

			if (key == Keys.Rechnungen)
				return long.Parse(SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.CounterStart, "0"));

			throw new Exception("Dieser Key '" + key.ToString() + "' existiert in der CounterFactory nicht!");
		}
        #endregion

        #region public
        public long GetNext(CounterFactory.Keys key)
        {
            long next = getNextBase(key);

            // next was already written to the Counters row by getNextBase, but a record can carry
            // that number if it was typed in by hand.
            if (isExist(key, next)) // Fehler wegen übertippter Kundennr
            {
                var usedNumbers = getUsedNumbers(key);
                // Wir müssen die nächste Zahl holen, die noch nicht benutzt ist!
                do
                {
                    next++;
                }
                while (usedNumbers.Contains(next.ToString()));
                // SetValue stores its argument minus one, so passing next + 1 stores next itself,
                // and the following call continues after it. Example: used 1000 to 1002 and next
                // 1000 gives 1003, and the row then holds 1003.
                SetValue(key, next + 1);
            }
            return next;
        }

        public void SaveNewSettings()
        {
            // The four counters are only adjusted to new settings in this product.
            if (Application.ProductName == "PrimeOffertenRechnungen")
            {
                // Kontakt
                this.setSettings(Keys.Kontakt);

                //Artikel
                this.setSettings(Keys.Artikel);

                //Offerte
                this.setSettings(Keys.Offerten);

                //Rechnung
                this.setSettings(Keys.Rechnungen);
            }
        }

        /// <summary>
        /// Stellt sicher, dass wenn CounterStart im Top Setting verändert wurde, die Werte korrekt angepasst werden
        /// </summary>
        private CounterDTO setSettings(Keys key)
        {
            // Returns the counter row after syncing it with the settings, or null when no row
            // exists for the key and data view.
            var model = getCounter(key);

            if (model != null)
            {
                var start = getSettingStart(key);

                // Wenn alter INIT-Wert nicht gesetzt ist, dann setzen wir ihn!
                if (model.InitValue == null)
                {
                    // A row without InitValue only receives the current start value, and Value is
                    // left alone.
                    this.updateInitValue(key, start);
                    return getCounter(key);
                }

                // Wir müssen die Settings anpassen        
                if (model.InitValue.Value != start)
                {
                    //Updaten von InitValue
                    this.updateInitValue(key, start);

                    //Updaten von Value
                    SetValue(key, start);
                    // SetValue(key, start) stores start - 1, so the next number handed out is
                    // exactly the new start. Example: start changed from 1000 to 5000 stores 4999,
                    // and getNextBase then returns 5000.
                    return getCounter(key);
                }
            }

            return model;
        }

        private long getNextBase(Keys key)
        {
            var start = getSettingStart(key);

            var model = getCounter(key);

            if (model != null)
            {
                // Reloads the row after a possible reset, so that Value reflects a start value
                // that was just changed.
                model = setSettings(key);

                if (model.Increment == 0)
                {
                    throw new Exception("Increment von '" + key.ToString() + "' darf nicht 0 sein.");
                }

                //Wenn der Wert noch nicht gesetzt wurde, dann setzen wir ihn gleich auf minimum
                if (model.Value < 0)
                {
                    // A negative Value comes from SetValue when the given number was out of range
                    // (it stores -1), so counting starts again from 0.
                    model.Value = 0;
                }

                model.Value += model.Increment;

                // Min wert setzen
                if (model.Value < model.MinValue)
                {
                    model.Value = model.MinValue;
                }

                // Wenn nr > min dannc nr = min
                if (model.Value < start)
                {
                    // Also lifts the number to the configured start, for example Value 12 with
                    // start 1000 gives 1000.
                    model.Value = start;
                }

                // Max wert setzen
                if (model.Value > model.MaxValue)
                {
                    throw new Exception("Value von '" + key.ToString() + "' ist grösser als MaxValue.");
                }

                // The new number is written before the caller saves its record, so it counts as
                // used even if that record is never saved; UndoValue can take it back.
                _unitOfWork.ExecuteSqlCommand("UPDATE Counters SET Value = {0}, DateModified = GETDATE(), UserModified = {1} WHERE OID = {2};", true, model.Value.ToString(), UnitOfWork.LoginUserName ?? "", model.OID.ToString());

                return model.Value;
            }
            else
            {
                //White wir setzen setzen wir eine initNr auf
                //wird die Nr für den ersten Kunden verwendet Min+1
                var min = getSettingStart(key);
                // The row starts one below the start value so that the first pass of the
                // recursion, after adding Increment 1, returns the start itself. Example: start
                // 1000 inserts 999 and returns 1000; start 0 inserts -1, which is raised to 0 and
                // gives 1.
                var value = min - 1;

                _unitOfWork.ExecuteSqlCommand("INSERT INTO Counters (OID, [Key], [Value], [InitValue], Increment, MinValue, MaxValue, UserView, DateCreated, UserCreated) VALUES ({0}, {1}, {2}, {3}, '1', '0', '999999999999', {4}, GETDATE(), {5});", true, Guid.NewGuid().ToString(), key.ToString(), value.ToString(), min.ToString(), UnitOfWork.UserView.ToString(), UnitOfWork.LoginUserName ?? "");

                // The second call finds the row just inserted and its InitValue already equals the
                // start, so setSettings changes nothing.
                return getNextBase(key);
            }                       
        }

        /// <summary>
        /// Sets which number comes next: stores value - 1 in Value, so the following getNextBase
        /// call (Increment 1) returns value. Nothing happens when the row does not exist.
        /// </summary>
        public void SetValue(CounterFactory.Keys key, long value)
		{
			var model = getCounter(key);

			if (model != null)
			{
                // Wenn wir eine 0 drin haben, dann mit 1 beginnen
                if (value == 0)
                {
                    value = 1;
                }

                // Min wert setzen
                if (value < model.MinValue)
				{
					// Out-of-range input turns into 0 and is stored as -1, which getNextBase
					// treats as "start from the beginning".
					value = 0;
				}

				// Max wert setzen
				if (value > model.MaxValue)
				{
					value = 0;
				}

				model.Value = value - 1;

                _unitOfWork.ExecuteSqlCommand("UPDATE Counters SET Value = {0}, DateModified = GETDATE(), UserModified = {1} WHERE OID = {2};", true, model.Value.ToString(), UnitOfWork.LoginUserName ?? "", model.OID.ToString());
            }
		}

        /// <summary>
        /// Only writes InitValue, the start value the counter was last aligned with, which
        /// setSettings compares against the current setting.
        /// </summary>
        private void updateInitValue(CounterFactory.Keys key, long init)
        {
            var model = getCounter(key);

            if (model != null)
            {
                _unitOfWork.ExecuteSqlCommand("UPDATE Counters SET InitValue = {0}, DateModified = GETDATE(), UserModified = {1} WHERE OID = {2};", true, init.ToString(), UnitOfWork.LoginUserName ?? "", model.OID.ToString());
            }
        }
        #endregion

        #region Undo
        /// <summary>
        /// Returns the value to the counter factory
        /// </summary>
        public void UndoValue(Keys key, long value)
        {
            // Only takes back the number most recently handed out (equal to the stored Value); any
            // other number, or a missing row where model is null, leaves the counter unchanged.
            var model = getCounter(key);

            if (value == model?.Value)
            {
                model.Value = value - 1;

                _unitOfWork.ExecuteSqlCommand("UPDATE Counters SET Value = {0}, DateModified = GETDATE(), UserModified = {1} WHERE OID = {2};", true, model.Value.ToString(), UnitOfWork.LoginUserName ?? "", model.OID.ToString());
            }
        }

        #endregion

        #region ENUM
        /// <summary>
        /// The enum names are stored as the Key column text, so renaming a member separates it from
        /// its existing counter rows.
        /// </summary>
        public enum Keys
		{
			Kontakt,
			Artikel,
			Offerten,
			Rechnungen
		}
		#endregion
	}
}
