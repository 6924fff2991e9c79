/*
 * Keeps an in-memory copy of the application's settings rows and builds sender address, contact
 * and postal texts from them for reports. Each setting is found by its menu section name (Tops),
 * its key name (Keys) and a user OID, which is empty except for a few per-user sender fields.
 * SetUnitOfWork must run first; Get, Set and Init then load the settings snapshot on first use,
 * while Set and Init also write single rows through raw SQL and reload the snapshot afterwards.
 * CheckImport and ExportFiles move settings files and data between installations through a folder
 * or an Import.zip beside the executable.
 */
using AutoMapper.QueryableExtensions;
using Core.Controls;
using Core.Document;
using Core.Forms;
using Core.IO;
using Core.License;
using Core.Login;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using DataAccess.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Core.Settings
{
    /// <summary>
    /// The enum members below are matched against stored rows by their names via ToString, so
    /// renaming a member makes its stored rows unreachable; the shown lookups never use their
    /// numeric values.
    /// </summary>
    public static class SettingsFactory
    {
        /// <summary>
        /// Stored setting values that callers compare against, for example through IsValue.
        /// </summary>
        public static readonly string ConstExklusiveMWST = "ExklusiveMWST";
        public static readonly string ConstInklusiveMWST = "InklusiveMWST";
        public static readonly string ConstBig = "Big";
        public static readonly string ConstSmall = "Small";
        public static readonly string ConstRight = "Right";
        public static readonly string ConstLeft = "Left";
        public static readonly string ConstLogoAbstand = "303";
        public enum Keys
        {
            Firma,
            Name,
            Vorname,
            Adresse,
            Postfach,
            Plz,
            Ort,
            Land,
            Slogan,
            Logo,
            MWST,
            UID,
            AGB,
            UnsereReferenz,
            AbsenderName,
            AbsenderFunktion,
            EinleitungsText,
            AbschlussText,
            UnterschriftsText,
            UrlSupport,
            UrlKauf,
            UrlAktivierung,
            Webseite,
            Email,
            Telefon,
            Fax,
            Mobile,
            TageGueltig,
            CounterStart,
            UrlError,
            UrlUpdate,
            UrlDownload,
            ArtikelOrPos,
            Template,
            BankName,
            BankOrt,
            BankPlz,
            Bankreferenz,
            ZahlbarBis,
            UrlEsr,
            Titel,
            UrlBetreibung,
            Couvert,
            EmailText,
            AbsenderUnterschrift,
            Zahlungsbedingungen,
            PreisTyp,
            DocID,
            InklEsr,
            SendPerMail,
            PapierTyp,
            PostText,
            UrlKaufVerlaengern,
            File,
            Programm,
            KontoBank,
            KontoDebitoren,
            KontoErlöse,
            KontoDebitorenVerluste,
            UrlEsrSetup,
            BetragTyp,
            ArtikelSpace,
            LogoAbstand,
            IBAN,
            ArtikelSort,
            ShowPosition,
            ShowPreis,
            ShowMwst,
            ShowBetrag,
            ShowRabatt,
            LogoHeight,
            LogoWidth,
            AdresseAnrede,
            MwstPflicht,
            Lieferadresse,
            Schriftart,
            PostAdresseSize,
            FirmaAdresseSize,
            OrtDatumSize,
            TitelSize,
            HeaderTextSize,
            StartTextSize,
            EndTextSize,
            ArtikelTextSize,
            BenutzerFeldKontakt1,
            BenutzerFeldKontakt2,
            BenutzerFeldKontakt3,
            BenutzerFeldKontakt4,
            BenutzerFeldKontakt5,
            BenutzerFeldKontakt6,
            BenutzerFeldKontakt7,
            BenutzerFeldKontakt8,
            BenutzerFeldOfferte1,
            BenutzerFeldOfferte2,
            BenutzerFeldOfferte3,
            BenutzerFeldOfferte4,
            BenutzerFeldOfferte5,
            BenutzerFeldOfferte6,
            BenutzerFeldOfferte7,
            BenutzerFeldOfferte8,
            BenutzerFeldRechnung1,
            BenutzerFeldRechnung2,
            BenutzerFeldRechnung3,
            BenutzerFeldRechnung4,
            BenutzerFeldRechnung5,
            BenutzerFeldRechnung6,
            BenutzerFeldRechnung7,
            BenutzerFeldRechnung8,
            FirmaKontaktSize,
            SloganTextSize,
            PageNrTextSize,
            ShowTelefon,
            MengeKommastellen,
            ShowVersion,
            ShowZahlungsArt,
            ShowZahlbarBis,
            RuestscheinTextSize,
            LogoOnlyFirstPage,
            UrlAnleitung,
            PreisKommastellen,
            ShowGueltigBis,
            UrlReleaseNotes,
            SeitenrandLinks,
            SeitenrandRechts,
            SeitenrandOben,
            SeitenrandUnten,
            PdfTemplate1,
            PdfTemplate2,
            PdfTemplate3,
            HideLogo,
            HideFirmaAdress,
            HideSlogan,
            HideSeitenNr,
            DataListTimeRange,
            EsrOnePage,
            OrtDatumSpaceTop,
            TitelSpaceTop,
            AbsenderSpaceTop,
            ChfRunden,
            LogoSpaceTop,
            PostPrintSend,
            ProduktSeite,
            EsrMahnungOnePage,
            UrlWartungVerlaengern,
            SubTotal,
            QrIBAN,
            MengeLinksOderRechts,
            Mahngebuhren,
            MahnArtikelNr,
            MahnArtikelText,
            Vereinnahmt,
            ShowWaehrungen,
            // gelesen von den Domain-Klassen
            AbsenderKTreditor,
            EsrIban,
            OfferteRechnungNoPdfFoundInfo,
            OfferteUnterschriftImmerAn,
        }
        public enum Tops
        {
            Allgemein,
            Kontakte,
            Artikel,
            Offerten,
            Auftragsbestatigung,
            Lieferscheine,
            Rechnungen,
            Esr,
            ErsteMahnung,
            ZweiteMahnung,
            DritteMahnung,
            SuperAdmin,
            Buchhaltung,
            Quittung,
            Schrift,
            BenutzerFelder,
            Ruestschein,
            SeitenEinrichten,
            // gelesen von den Domain-Klassen
            Basis,
            Unterschrift,
        }
        /// <summary>
        /// Cache from a SettingMenu key name to its OID, rebuilt lazily by getSettingMenuOID and
        /// cleared by Load and Reload.
        /// </summary>
        private static Hashtable _hashtablemenu = null;
        /// <summary>
        /// Snapshot of every setting row for the current UnitOfWork.UserView; null until the first
        /// Load, so every reader checks it before use.
        /// </summary>
        private static List<SettingDTO> _setting = null;
        /// <summary>
        /// Shared by every method here; SetUnitOfWork must be called before any other member that
        /// touches the database.
        /// </summary>
        private static IUnitOfWork _unitOfWork = null;
        /// <summary>
        /// Table name of the Setting repository, needed by the raw UPDATE statements in Set and
        /// Init.
        /// </summary>
        private static string _tablename;
        public static void SetUnitOfWork(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _tablename = _unitOfWork.Repository<Setting>().GetTableName();
        }
        /// <summary>
        /// Exactly eight top/key pairs are stored per user: the reference, sender name, sender
        /// function and sender signature of both offers and invoices. Every other pair is one
        /// shared row.
        /// </summary>
        public static bool IsUserSetting(Tops top, Keys key)
        {
            if (top == Tops.Offerten && key == Keys.UnsereReferenz) { return true; }
            if (top == Tops.Offerten && key == Keys.AbsenderName) { return true; }
            if (top == Tops.Offerten && key == Keys.AbsenderFunktion) { return true; }
            if (top == Tops.Offerten && key == Keys.AbsenderUnterschrift) { return true; }
            if (top == Tops.Rechnungen && key == Keys.UnsereReferenz) { return true; }
            if (top == Tops.Rechnungen && key == Keys.AbsenderName) { return true; }
            if (top == Tops.Rechnungen && key == Keys.AbsenderFunktion) { return true; }
            if (top == Tops.Rechnungen && key == Keys.AbsenderUnterschrift) { return true; }
            return false;
        }
        /// <summary>
        /// Returns the current user's OID for per-user settings; if no user is logged in, or the
        /// pair is shared, it returns Guid.Empty, which _getSetting then matches against the shared
        /// rows.
        /// </summary>
        public static Guid GetUserOid(Tops top, Keys key)
        {
            Guid useroid = Guid.Empty;
            if (IsUserSetting(top, key))
            {
                var user = LoginFactory.GetUser();
                if (user != null) { useroid = user.OID; }
            }
            else
            {
                useroid = Guid.Empty;
            }
            return useroid;
        }
        /// <summary>
        /// Enum.Parse is case-sensitive and throws on an unknown or null name; the catch turns any
        /// such failure into Guid.Empty, the shared-setting OID.
        /// </summary>
        public static Guid GetUserOid(string top, string key)
        {
            try
            {
                SettingsFactory.Tops topobj = (SettingsFactory.Tops)Enum.Parse(typeof(SettingsFactory.Tops), top);
                SettingsFactory.Keys keyobj = (SettingsFactory.Keys)Enum.Parse(typeof(SettingsFactory.Keys), key);
                return GetUserOid(topobj, keyobj);
            }
            catch
            {
                return Guid.Empty;
            }
        }
        public static void Load()
        {
            // Resetting the menu cache alongside the snapshot makes the next lookup reread the
            // menus, so menus added or deleted since the last load are picked up.
            _setting = _unitOfWork.Context.Set<Setting>().Where(o => o.UserView == UnitOfWork.UserView).ProjectTo<SettingDTO>().ToList();
            _hashtablemenu = null;
        }
        public static void Reload()
        {
            // Performs the same query and cache reset as Load.
            _setting = _unitOfWork.Context.Set<Setting>().Where(o => o.UserView == UnitOfWork.UserView).ProjectTo<SettingDTO>().ToList();
            _hashtablemenu = null;
        }
        /// <summary>
        /// A row whose Value is null, or no matching row at all, yields def; an empty stored string
        /// is returned as is, so Get(top, key, "x") on a value of "" returns "" and not "x".
        /// </summary>
        public static string Get(Tops top, Keys key, string def = "")
        {
            if (_setting == null)
            {
                Load();
            }

            var setting = _getSetting(top, key);
            if (setting?.Value != null)
            {
                // Only settings whose initial definition has one of these field types are treated
                // as files that may need fetching from storage.
                string[] fieldtypesToDownload = new string[2] { "TextboxFileJpg", "TextboxFilePdf" };
                string fieldtype = "";
                var data = InitialSettingsFactory.GetSettingData(top, key);
                if (data != null) { fieldtype = data.Fieldtype; }

                // In cloud mode a non-blank file setting that is not a web address is resolved to
                // a copy in the startup folder; for example a stored value of "logo.jpg" returns
                // StartupPath + "/logo.jpg" and not the stored text.
                if (setting.Value.Trim() != string.Empty && fieldtypesToDownload.Contains(fieldtype) && UnitOfWork.IsCloud()
                    && !setting.Value.ToLower().StartsWith("http://") && !setting.Value.ToLower().StartsWith("https://"))
                {
                    var path = Application.StartupPath + "/" + Path.GetFileName(setting.Value);
                    // The blob is downloaded only when no local copy exists, so an existing file
                    // of the same name is reused without being refreshed; the blob is looked up
                    // under the logged-in user's firm.
                    if (!File.Exists(path))
                    {
                        AzureStorageFactory azure = new AzureStorageFactory();
                        azure.DownloadBlob(LoginFactory.GetUser().UserGroup.Firma, Path.GetFileName(setting.Value), path);
                    }

                    return path;
                }

                return setting.Value;
            }
            return def;
        }
        /// <summary>
        /// Only updates an existing row and returns false when none matches; it never inserts. The
        /// row is loaded from the repository by the OID of the cached DTO.
        /// </summary>
        public static bool Set(Tops top, Keys key, string value)
        {
            if (_setting == null)
            {
                Load();
            }

            var setting = _getSetting(top, key);
            if (setting != null)
            {
                var data = _unitOfWork.Repository<Setting>().GetByID(setting.OID);
                data.Value = value;
                // The update is sent as raw SQL, and the tracked entity is then marked Unchanged
                // so that a later Save on the same context does not write the changed Value a
                // second time.
                string strsql = DataAccess.Utilities.SqlFactory.GetUpdateSqlFromEntity(data, setting.OID, _tablename);
                _unitOfWork.ExecuteSqlCommand(strsql);
                _unitOfWork.Context.Entry(data).State = System.Data.Entity.EntityState.Unchanged;

                // Reloads the whole snapshot so later Get calls see the new value.
                Reload();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Writes value only when the stored value is exactly the empty string; a null or
        /// whitespace-only value is left alone, so calling Init again never overwrites a value that
        /// has been set. The snapshot is reloaded even when nothing was written.
        /// </summary>
        public static void Init(Tops top, Keys key, string value)
        {
            if (_setting == null)
            {
                Load();
            }

            var setting = _getSetting(top, key);
            if (setting != null && setting.Value == string.Empty)
            {
                var data = _unitOfWork.Repository<Setting>().GetByID(setting.OID);
                data.Value = value;
                string strsql = DataAccess.Utilities.SqlFactory.GetUpdateSqlFromEntity(data, setting.OID, _tablename);
                _unitOfWork.ExecuteSqlCommand(strsql);
                _unitOfWork.Context.Entry(data).State = System.Data.Entity.EntityState.Unchanged;
            }
            Reload();
        }
        /// <summary>
        /// Compares trimmed text ignoring case under the current culture, so a stored " true "
        /// matches "TRUE"; a missing setting compares as "".
        /// </summary>
        public static bool IsValue(Tops top, Keys key, string value)
        {
            return Get(top, key, "").Trim().Equals(value.Trim(), StringComparison.CurrentCultureIgnoreCase);
        }
        /// <summary>
        /// Only the text "true", after trimming and ignoring case, counts as true; "1", "yes" or a
        /// missing setting all give false.
        /// </summary>
        public static bool IsTrue(Tops top, Keys key)
        {
            return Get(top, key, "").Trim().ToLower() == "true";
        }

        /// <summary>
        /// Deletes every setting of the SuperAdmin section and then its menu row, saving after each
        /// deletion; Load afterwards drops the deleted rows from the snapshot and clears the menu
        /// cache.
        /// </summary>
        public static void DeleteSuperAdminMenu()
        {
            // einstellungen löschen
            var list = _unitOfWork.Repository<Setting>().Get(o => o.SettingMenu.Key == Tops.SuperAdmin.ToString());
            foreach (var setting in list)
            {
                _unitOfWork.Repository<Setting>().Delete(setting);
                _unitOfWork.Save();
            }
            // menu löschen
            var menu = _unitOfWork.Repository<SettingMenu>().GetFirst(o => o.Key == Tops.SuperAdmin.ToString());
            if (menu != null)
            {
                _unitOfWork.Repository<SettingMenu>().Delete(menu);
                _unitOfWork.Save();
            }
            Load();
        }

        /// <summary>
        /// Shows the wizard while the company name is still the default "Musterfirma AG" (compared
        /// trimmed and lower-cased), or whenever force is true.
        /// </summary>
        public static void ShowInitialWizard(bool force = false)
        {
            var firma = Get(Tops.Allgemein, Keys.Firma, "");
            if (firma.Trim().ToLower() == "musterfirma ag" | force)
            {
                InitialWizardForm initialwizard = new InitialWizardForm();
                initialwizard.ShowDialog();
                initialwizard.Dispose();

                // The wizard writes settings through its own path, so the context is refreshed and
                // the snapshot reloaded before anything reads them again.
                _unitOfWork.Repository<Setting>().RefreshContext();
                Load();
            }
        }
        /// <summary>
        /// Opens the settings dialog modally with form as owner; the dialog is disposed once it
        /// closes.
        /// </summary>
        public static void ShowForm(Form form)
        {
            Settings settings = new Settings(_unitOfWork);
            StyleFactory.SetWindowState(form, settings);
            settings.ShowDialog(form);
            settings.Dispose();
        }

        /// <summary>
        /// Fills one new Absender row from the general settings plus the composed address, contact
        /// and postal texts, and appends it to the data set.
        /// </summary>
        public static void SetAbsenderDataSet(ReportingDataSet ds, bool isAusland = false)
        {
            ReportingDataSet.AbsenderRow a = ds.Absender.NewAbsenderRow();
            a.Firma = Get(Tops.Allgemein, Keys.Firma, "");
            a.Adresse = Get(Tops.Allgemein, Keys.Adresse, "");
            a.Postfach = Get(Tops.Allgemein, Keys.Postfach, "");
            a.Plz = Get(Tops.Allgemein, Keys.Plz, "");
            a.Ort = Get(Tops.Allgemein, Keys.Ort, "");
            a.Land = Get(Tops.Allgemein, Keys.Land, "");
            a.Fax = Get(Tops.Allgemein, Keys.Fax, "");
            a.Telefon = Get(Tops.Allgemein, Keys.Telefon, "");
            a.Mobile = Get(Tops.Allgemein, Keys.Mobile, "");
            a.Email = Get(Tops.Allgemein, Keys.Email, "");
            a.Webseite = Get(Tops.Allgemein, Keys.Webseite, "");
            a.AdressBlock = GetAbsenderAdressBlock(isAusland);
            a.KontaktBlock = GetAbsenderKontaktBlock();
            a.PostText = GetPostText();
            ds.Absender.AddAbsenderRow(a);
        }
        /// <summary>
        /// A line is added only when its setting is non-blank, and PLZ is written only together
        /// with a non-blank Ort. For Firma "A AG", PLZ "3000", Ort "Bern" the result is "A AG",
        /// then a new line, then "3000 Bern".
        /// </summary>
        public static string GetAbsenderAdressBlock(bool isAusland = false)
        {
            var adresse = "";
            if (!string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Firma, ""))) { adresse += Get(Tops.Allgemein, Keys.Firma, "").Trim() + Environment.NewLine; }
            if (!string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Adresse, ""))) { adresse += Get(Tops.Allgemein, Keys.Adresse, "").Trim() + Environment.NewLine; }
            if (!string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Postfach, ""))) { adresse += Get(Tops.Allgemein, Keys.Postfach, "").Trim() + Environment.NewLine; }
            if (!string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Ort, ""))) { adresse += Get(Tops.Allgemein, Keys.Plz, "").Trim() + " " + Get(Tops.Allgemein, Keys.Ort, "").Trim() + Environment.NewLine; }
            // For foreign recipients the country line is appended even when Land is blank; the
            // final Trim removes the resulting trailing line break.
            if (isAusland) { adresse += Get(Tops.Allgemein, Keys.Land, "").Trim() + Environment.NewLine; }
            return adresse.Trim();
        }
        public static string GetAbsenderKontaktBlock()
        {
            var kontakt = "";
            if (!string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Telefon, ""))) { kontakt += "Telefon " + Get(Tops.Allgemein, Keys.Telefon, "").Trim() + Environment.NewLine; }
            if (!string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Mobile, ""))) { kontakt += "Mobile " + Get(Tops.Allgemein, Keys.Mobile, "").Trim() + Environment.NewLine; }
            if (!string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Fax, ""))) { kontakt += "Fax " + Get(Tops.Allgemein, Keys.Fax, "").Trim() + Environment.NewLine; }
            if (!string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Email, "")))
            {
                kontakt += Get(Tops.Allgemein, Keys.Email, "").Trim().Replace(";", Environment.NewLine) + Environment.NewLine;
            }
            if (!string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Webseite, "")))
            {
                kontakt += Get(Tops.Allgemein, Keys.Webseite, "").Trim().Replace(";", Environment.NewLine) + Environment.NewLine;
            }
            return kontakt.Trim();
        }
        /// <summary>
        /// Builds the postal line from the PostText mode. For example mode "PPAFirmaOrt" with Firma
        /// "X AG", PLZ "8000", Ort "Zürich" gives "P.P.  A-PRIORITY  X AG - 8000 Zürich", and mode
        /// "Leer" gives an empty string.
        /// </summary>
        public static string GetPostText()
        {
            string posttext = "";
            if (IsValue(Tops.Allgemein, Keys.PostText, "Leer")) { return ""; }
            // Every mode starting with PP gets the "P.P." prefix; the A and B variants below add
            // their priority label after it.
            if (IsValue(Tops.Allgemein, Keys.PostText, "PPFirmaOrt") || IsValue(Tops.Allgemein, Keys.PostText, "PPAFirmaOrt") || IsValue(Tops.Allgemein, Keys.PostText, "PPBFirmaOrt") ||
                IsValue(Tops.Allgemein, Keys.PostText, "PPOrtPost") || IsValue(Tops.Allgemein, Keys.PostText, "PPAOrtPost") || IsValue(Tops.Allgemein, Keys.PostText, "PPBOrtPost") ||
                IsValue(Tops.Allgemein, Keys.PostText, "PPAOrt") || IsValue(Tops.Allgemein, Keys.PostText, "PPBOrt"))
            { posttext += "P.P.  "; }
            if (IsValue(Tops.Allgemein, Keys.PostText, "PPAFirmaOrt") || IsValue(Tops.Allgemein, Keys.PostText, "PPAOrt") || IsValue(Tops.Allgemein, Keys.PostText, "PPAOrtPost"))
            { posttext += "A-PRIORITY  "; }
            if (IsValue(Tops.Allgemein, Keys.PostText, "PPBFirmaOrt") || IsValue(Tops.Allgemein, Keys.PostText, "PPBOrt") || IsValue(Tops.Allgemein, Keys.PostText, "PPBOrtPost"))
            { posttext += "B-ECONOMY  "; }
            // The company name appears in every mode except those ending in Ort or OrtPost without
            // a company part; an unknown or empty mode therefore gives "Firma - PLZ Ort".
            if (!IsValue(Tops.Allgemein, Keys.PostText, "PPAOrt") && !IsValue(Tops.Allgemein, Keys.PostText, "PPBOrt") && !IsValue(Tops.Allgemein, Keys.PostText, "PPOrtPost") && !IsValue(Tops.Allgemein, Keys.PostText, "PPAOrtPost") && !IsValue(Tops.Allgemein, Keys.PostText, "PPBOrtPost") && !string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Firma, ""))) { posttext += Get(Tops.Allgemein, Keys.Firma, "").Trim() + " - "; }
            // Only the "FirmaAdresseOrt" mode inserts the street, producing "Firma - Adresse - PLZ
            // Ort".
            if (IsValue(Tops.Allgemein, Keys.PostText, "FirmaAdresseOrt") && !string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Adresse, ""))) { posttext += Get(Tops.Allgemein, Keys.Adresse, "").Trim() + " - "; }
            if (!string.IsNullOrWhiteSpace(Get(Tops.Allgemein, Keys.Ort, ""))) { posttext += Get(Tops.Allgemein, Keys.Plz, "").Trim() + " " + Get(Tops.Allgemein, Keys.Ort, "").Trim(); }
            // The OrtPost modes end with the carrier text after three spaces, for example "P.P.
            // 8000 Zürich   Post CH AG" for "PPOrtPost".
            if (IsValue(Tops.Allgemein, Keys.PostText, "PPOrtPost") || IsValue(Tops.Allgemein, Keys.PostText, "PPAOrtPost") || IsValue(Tops.Allgemein, Keys.PostText, "PPBOrtPost"))
            { posttext += "   Post CH AG"; }
            return posttext.Trim();
        }
        /// <summary>
        /// No blank checks here: with all three values empty the text is only a line break and a
        /// space, which Trim turns into "".
        /// </summary>
        public static string GetEsrBankBlock()
        {
            string adresse = Get(Tops.Esr, Keys.BankName, "") + Environment.NewLine;
            adresse += Get(Tops.Esr, Keys.BankPlz, "") + " ";
            adresse += Get(Tops.Esr, Keys.BankOrt, "");
            return adresse.Trim();
        }
        /// <summary>
        /// Uses the Esr section's own address keys, not the general ones, with the same non-blank
        /// rules as GetAbsenderAdressBlock but without a country line.
        /// </summary>
        public static string GetEsrAbsenderBlock()
        {
            string adresse = "";
            if (!string.IsNullOrWhiteSpace(Get(Tops.Esr, Keys.Firma, ""))) { adresse += Get(Tops.Esr, Keys.Firma, "").Trim() + Environment.NewLine; }
            if (!string.IsNullOrWhiteSpace(Get(Tops.Esr, Keys.Adresse, ""))) { adresse += Get(Tops.Esr, Keys.Adresse, "").Trim() + Environment.NewLine; }
            if (!string.IsNullOrWhiteSpace(Get(Tops.Esr, Keys.Postfach, ""))) { adresse += Get(Tops.Esr, Keys.Postfach, "").Trim() + Environment.NewLine; }
            if (!string.IsNullOrWhiteSpace(Get(Tops.Esr, Keys.Ort, ""))) { adresse += Get(Tops.Esr, Keys.Plz, "").Trim() + " " + Get(Tops.Esr, Keys.Ort, "").Trim(); }
            return adresse.Trim();
        }
        /// <summary>
        /// Turns the "{nl}" placeholder into real line breaks, as used in the message texts below.
        /// </summary>
        public static string Strnl(string text)
        {
            return text.Replace("{nl}", Environment.NewLine);
        }

        /// <summary>
        /// Copies the logo, the log file and the three PDF templates into path, overwriting
        /// same-named files and skipping blank or missing paths, then writes config.txt listing
        /// only the settings' file names for CheckImport to read back.
        /// </summary>
        public static void ExportFiles(string path)
        {
            List<string> paths = new List<string>() {
                Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Logo, "") ,
                Application.StartupPath + "\\Log.txt",
                Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PdfTemplate1, "") ,
                Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PdfTemplate2, "") ,
                Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PdfTemplate3, "")
            };
            foreach (var source in paths)
            {
                if (!string.IsNullOrWhiteSpace(source) && File.Exists(source))
                {
                    var fileName = Path.GetFileName(source);
                    var dest = Path.Combine(path, fileName);
                    File.Copy(source, dest, true);
                }
            }

            // speichern der dateinamen
            var data = new Dictionary<string, string>();
            // Only the file name is stored, since the import looks for each file inside the
            // extracted folder and not at its original location.
            data.Add("Logo", Path.GetFileName(Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Logo, "")));
            data.Add("PdfTemplate1", Path.GetFileName(Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PdfTemplate1, "")));
            data.Add("PdfTemplate2", Path.GetFileName(Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PdfTemplate2, "")));
            data.Add("PdfTemplate3", Path.GetFileName(Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PdfTemplate3, "")));

            FileFactory.WriteDataFile(data, path + "\\config.txt");
        }

        /// <summary>
        /// Runs only when an Import.zip sits beside the executable. A zip holding export.sql
        /// triggers a data import and a restart; a zip without it restores the logo and PDF
        /// templates listed in config.txt.
        /// </summary>
        public static void CheckImport()
        {
            string zipPath = Application.StartupPath + "\\Import.zip";
            if (File.Exists(zipPath))
            {
                string temp = DirectoryFactory.GetTempPath();
                ZipFactory.Extract(zipPath, temp);


                // The zip is removed right after extraction, so if the checks below abort, no
                // Import.zip is left for the next start.
                File.Delete(zipPath);

                // Check Sqlfile
                string sqlPath = temp + "\\export.sql";

                if (File.Exists(sqlPath))
                {
                    var strsql = File.ReadAllText(sqlPath);
                    File.Delete(sqlPath);

                    // Reports the migration to a web endpoint, passing the license key ID, before
                    // the existing-data check runs.
                    SetExportiertAndMigriert();

                    // Kontrolle ob schon Daten enthalten sind
                    if (_unitOfWork.Repository<Rechnung>().GetAllReadOnly().Count() > 1 || _unitOfWork.Repository<Offerte>().GetAllReadOnly().Count() > 1
                        || _unitOfWork.Repository<Kontakt>().GetAllReadOnly().Count() > 1)
                    {
                        PrimeMsgBox.Show("Es sind schon Daten vorhanden,{nl}der Import wird abgebrochen!", "Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Directory.Delete(temp, true);
                        return;
                    }

                    // Since export.sql was already deleted from temp, the rezipped Import.zip
                    // holds only the remaining files; after the restart the next CheckImport takes
                    // the config.txt branch and restores the logo and templates.
                    ZipFactory.Create(temp, zipPath);
                    Directory.Delete(temp, true);

                    PrimeMsgBox.Show("Datenimport startet nun, dies kann einige Minuten dauern.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Core.Utilities.SqlFactory.Import(strsql);

                    PrimeMsgBox.Show("Ihre Daten wurden erfolgreich importiert.{nl}Das Programm wird nun neu gestartet.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Restarting makes the program load the imported data through a fresh start.
                    AppExitFactory.ApplicationRestart(true);
                    return;
                }


                string configPath = temp + "\\config.txt";

                //Logo importieren
                if (File.Exists(configPath))
                {
                    var data = FileFactory.GetDataFile(configPath);

                    // A blank entry means the export had no such file; otherwise the extracted
                    // file is passed to Settings.SaveSettingsFile and its return value is stored
                    // as the setting.
                    if (data["Logo"] != "")
                    {
                        string logo_path = temp + "\\" + data["Logo"];
                        Set(Tops.Allgemein, Keys.Logo, Settings.SaveSettingsFile(logo_path));
                    }
                    if (data["PdfTemplate1"] != "")
                    {
                        string pdf_file = temp + "\\" + data["PdfTemplate1"];
                        Set(Tops.SeitenEinrichten, Keys.PdfTemplate1, Settings.SaveSettingsFile(pdf_file));
                    }
                    if (data["PdfTemplate2"] != "")
                    {
                        string pdf_file = temp + "\\" + data["PdfTemplate2"];
                        Set(Tops.SeitenEinrichten, Keys.PdfTemplate2, Settings.SaveSettingsFile(pdf_file));
                    }
                    if (data["PdfTemplate3"] != "")
                    {
                        string pdf_file = temp + "\\" + data["PdfTemplate3"];
                        Set(Tops.SeitenEinrichten, Keys.PdfTemplate3, Settings.SaveSettingsFile(pdf_file));
                    }

                    // Set has already written each value through raw SQL and reloaded the
                    // snapshot; Save then flushes any other pending changes before the temp folder
                    // is removed.
                    _unitOfWork.Save();
                    Directory.Delete(temp, true);
                }
            }
        }

        /// <summary>
        /// Sends the license key ID as a query value in a GET request with a timeout of 5000; the
        /// response is not inspected.
        /// </summary>
        public static void SetExportiertAndMigriert()
        {
            var token = LicenseFactory.GetInstance().LicenseKey.KeyID;
            var url = "http://127.0.0.1:8099/setcloudmigriert.php?key=" + token;
            var response = WebClient.Get(url, 5000);
        }

        /// <summary>
        /// Builds the cache once from all menus, newest DateModified first, so when two menus share
        /// a key the older one, written last, wins. The catch skips a menu whose null Key the
        /// Hashtable rejects. Callers must only pass a Tops value that has a menu row, since a
        /// missing key cannot be unboxed to Guid.
        /// </summary>
        private static Guid getSettingMenuOID(Tops top)
        {
            if (_hashtablemenu == null)
            {
                _hashtablemenu = new Hashtable();

                foreach (var menu in _unitOfWork.Repository<SettingMenu>().GetAll().OrderByDescending(o => o.DateModified))
                {
                    try
                    {
                        _hashtablemenu[menu.Key] = menu.OID;
                    }
                    catch { }
                }
            }
            return (Guid)_hashtablemenu[top.ToString()];
        }

        /// <summary>
        /// Matches by key name, menu OID and user OID together; shared settings need User_OID to be
        /// Guid.Empty, so a per-user key finds nothing until a row exists for the logged-in user.
        /// getSettingMenuOID runs for each element, but after its first call it only reads the
        /// cache.
        /// </summary>
        private static SettingDTO _getSetting(Tops top, Keys key)
        {
            var useroid = GetUserOid(top, key);
            var result = _setting.FirstOrDefault(o => o.Key == key.ToString() && o.SettingMenu_OID == getSettingMenuOID(top) && o.User_OID == useroid);
            return result;
        }
    }
}
