/*
 * One settings row tied to a user through User_OID, with optional menu link. It carries the key,
 * display name, current and default value, field type, field data, help text and sort and column
 * position.
 */
using System;

namespace DataAccess.DAL
{
    /// <summary>
    /// Es handelt sich um die EF-Datenbanktabelle.
    /// </summary>
    public class PrimeDataSetting
    {
        public Guid OID { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Default { get; set; }
        public bool Required { get; set; }
        public string Fieldtype { get; set; }
        public string Beschreibung { get; set; }
        public string Fielddata { get; set; }
        public string Fieldhelp { get; set; }
        public int Sort { get; set; }
        public Guid User_OID { get; set; }
        public int ColumnIndex { get; set; }
        public bool Explicit { get; set; }
        /// <summary>
        /// Nullable, so a setting may exist without any menu attached.
        /// </summary>
        public Guid? SettingMenu_OID { get; set; }

        public string MenuKey { get; set; } // Nur zur Ermittlung virtueller Felder f√ºr erweiterte Abfragen

    }
}
