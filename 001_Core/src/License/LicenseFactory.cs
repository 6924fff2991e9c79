/*
 * Gives all callers one shared ILicense, created once when the class initialises and never
 * replaced. The Show and Check wrappers pass straight to that instance. The link builders append
 * its KeyID to a URL taken from the SuperAdmin settings. ShowLicenseForms runs the licence dialogs
 * in a fixed order and stops at the first one that reports a blocking result.
 */
#region USINGS

using Core.Settings;
using Core.Utilities;
#endregion USINGS


namespace Core.License
{
    /// <summary>
    /// Liefert das Licence-Objekt.
    /// </summary>
    public static class LicenseFactory
    {
        #region STATIC METHODS
        /// <summary>
        /// Liefert ein Licence-Objekt.
        /// </summary>
        public static ILicense GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Zeigt die DemoFenster an.
        /// </summary>
        public static void ShowDemoForm()
        {
            GetInstance().ShowDemoForm();
        }

        /// <summary>
        /// Zeigt das Expire-Fenster an.
        /// </summary>
        public static void ShowExpireForm()
        {
            GetInstance().ShowExpireForm();
        }

        /// <summary>
        /// Zeigt das Wartung-Dialog an.
        /// </summary>
        public static void ShowWartungForm()
        {
            GetInstance().ShowWartungForm();
        }

        /// <summary>
        /// Ruft die online Lizenz auf.
        /// </summary>
        public static void CheckLizenzOnline()
        {
            GetInstance().CheckLizenzOnline();
        }

        /// <summary>
        /// Liefert den WartungsLink.
        /// </summary>
        public static string GetWartungsLink()
        {
            // If the setting is missing, the default is empty, so the result is just '?key='
            // followed by the KeyID.
            return SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlWartungVerlaengern, "") + "?key=" + GetInstance().LicenseKey.KeyID;
        }

        /// <summary>
        /// Liefert den LizenzVerlangernLink.
        /// </summary>
        public static string GetLizenzVerlangernLink()
        {
            // Same pattern as the maintenance link, using the purchase-renewal setting.
            return SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlKaufVerlaengern, "") + "?key=" + GetInstance().LicenseKey.KeyID;
        }

        /// <summary>
        /// Zeigt die DemoForms an, prüft die Online Lizenz, zeigt die expired Form und den Wartungsdialog.
        /// </summary>
        public static void ShowLicenseForms(bool demo = true, bool expire = true, bool wartung = true)
        {
            // The order is demo, online check, expiry, maintenance; e.g. ShowLicenseForms(false,
            // true, false) skips the demo form, runs the online check and, if it passes, shows
            // only the expiry form.
            if (demo)
            {
                if (GetInstance().ShowDemoForm())
                {
                    return;  // Demo version laueft aus
                }
            }

            // The online check runs whatever the flags are, and a false result stops all later
            // dialogs.
            if (GetInstance().CheckLizenzOnline() == false)
            {
                return;  // Lizenz nicht gültig
            }

            if (expire)
            {
                if (GetInstance().ShowExpireForm())
                {
                    return;  // Lizenz nicht gültig   
                }
            }

            if (wartung)
            {
                GetInstance().ShowWartungForm();  // Wartungsform anzeigen
                return;
            }
        }
        #endregion


        #region Variablen
        /// <summary>
        /// Lizenz-Object vom Typ License
        /// </summary>
        private static volatile ILicense _instance = new License();
        #endregion
    }
}
