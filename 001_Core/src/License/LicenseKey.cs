/*
 * Holds the values carried by a licence key as plain properties. Typ and AppVersion also keep
 * string copies in StringTyp and StringAppVersion. Their setters refresh the copy, but the string
 * properties can be set on their own and then differ from the typed value. Clone gives an
 * independent shallow copy.
 */
using System;


namespace Core.License
{
    /// <summary>
    /// Beinhaltet Attribute die im LicenseKey enthalten ist.
    /// </summary>
    public class LicenseKey
    {
        #region public proberties
        /// <summary>
        /// Liefert den Typ.
        /// </summary>
        public LicenseTyp.LicTyp Typ
        {
            get { return _typ; }
            // Setting Typ rewrites StringTyp, e.g. Typ = kein makes StringTyp "kein"; setting
            // StringTyp later does not change Typ.
            set
            {
                _typ = value;
                _stringtyp = _typ.ToString();
            }
        }
        private LicenseTyp.LicTyp _typ;

        /// <summary>
        /// Liefert die StringTyp.
        /// </summary>
        public string StringTyp
        {
            get { return _stringtyp; }
            set { _stringtyp = value; }
        }
        private string _stringtyp;

        /// <summary>
        /// Liefert die Firma.
        /// </summary>
        public string Firma { get; set; }

        /// <summary>
        /// Liefert den Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Liefert das CreateDate.
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// Liefert den Beginn.
        /// </summary>
        public DateTime Beginn { get; set; }

        /// <summary>
        /// Liefert das Ende.
        /// </summary>
        public DateTime End { get; set; }
        
        /// <summary>
        /// Liefert den AppName.
        /// </summary>
        public string AppName { get; set; }

        /// <summary>
        /// Liefert die AppVersion.
        /// </summary>
        public Version AppVersion
        {
            get { return _appVersion; }
            // The value must not be null, because ToString is called on it to refresh
            // StringAppVersion; e.g. a Version of 2.1.0 gives "2.1.0".
            set
            {
                _appVersion = value;
                _stringAppVersion = _appVersion.ToString();
            }
        }
        private Version _appVersion;

        /// <summary>
        /// Liefert die StringAppVersion.
        /// </summary>
        public string StringAppVersion
        {
            get { return _stringAppVersion; }
            // Writes only the string, so it can hold a value that AppVersion does not.
            set { _stringAppVersion = value; }
        }
        private string _stringAppVersion;

        /// <summary>
        /// Liefert das SubscriptionEnd.
        /// </summary>
        public DateTime SubscriptionEnd { get; set; }
        /// <summary>
        /// Liefert das SupportEnd.
        /// </summary>
        public DateTime SupportEnd { get; set; }
        /// <summary>
        /// Liefert die SupportID.
        /// </summary>
        public string SupportID { get; set; }

        /// <summary>
        /// Liefert die MaschineID.
        /// </summary>
        public string MaschineID { get; set; }

        /// <summary>
        /// Liefert die KeyID.
        /// </summary>
        public string KeyID { get; set; }

        /// <summary>
        /// Liefert den Key.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Liefert die Anzahl verfuegbare Lizenzen.
        /// </summary>
        public int Anzahl { get; set; } = 1;

        /// <summary>
        /// Liefert ob der Lizenz-Key ein Upgrade ist oder nicht.
        /// </summary>
        public bool Upgrade { get; set; } = true;
        #endregion

        #region public methods
        /// <summary>
        /// Erstellt eine Kopie des Licence Objektes.
        /// </summary>
        public LicenseKey Clone()
        {
            // MemberwiseClone copies each field, and the fields are value types, strings and a
            // Version, none of which can be changed in place. Editing the copy's properties
            // therefore leaves the original untouched.
            return (LicenseKey)this.MemberwiseClone();
        }

        #endregion
    }
}
