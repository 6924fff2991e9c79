/*
 * Declares the license service contract, covering key creation, loading, saving, import and
 * deletion, encrypting and decrypting key text, online checks and activation data, and day counts
 * up to license, subscription and support end. It also covers trial setup, the trial, expiry and
 * maintenance forms and their texts, and checks for trial, validity, version, edition and
 * super-admin rights.
 */
using Core.Fields;
using System.Windows.Forms;
using Core.Xml;

namespace Core.License
{
    public interface ILicense
    {
        string Create();
        bool ShowDemoForm();
        bool ShowExpireForm();
        bool ShowWartungForm();
        bool CheckLizenzOnline();
        void SendActivationData();
        string Decrypt(string key);
        void Delete();
        string Encrypt(string key);
        int GetLicenseEndDays();
        int GetSubscriptionEndDays();
        int GetSupportEndDays();
        int GetCreateDays();

        void InitTrial();


        string GetDemoText();
        string GetLizenzText();
        string GetWartungText();
        bool ShowLastWartung();
        void SetLastWartung(bool setMaxCount = false);
        bool IsDemo();
        bool IsSupportValid();
        bool IsValid();
        bool IsValidVersion();
        bool IsSuperAdmin();
        bool IsProfessional();

        void SetRegKey(string appName);

        LicenseKey LicenseKey { set; get; }
        void Load(string key);
        void LoadFromRegistry();
        void Save();
        void Import(string key);
    }

    /// <summary>
    /// Wegen Reihenfolge von Lizenztypen bitte nichts rein und Reihenfolge ï¿½ndern
    /// </summary>
    public static class LicenseTyp
    {
        /// <summary>
        /// Values rise from Demo as 0 to SuperAdmin as 6 and kein as 7, so the order of the names is the order of
        /// their numbers.
        /// </summary>
        public enum LicTyp
        {
            Demo, Vollversion, Standard, Professional, Ultimate, Enterprise, SuperAdmin, kein
        }

    }
}
