/*
 * Builds the application's main menu strip and sends each menu click to a dialog, a list-edit
 * screen, a repository or a factory call. SetMenuStyles stores the unit of work and the main form
 * in static fields that every handler later reads. It must therefore run before any handler or
 * helper such as MainRefreshDisplay is used; until then both fields are null. Entries are chosen
 * by the product name, by licence flags and by the logged-in user's roles, and the Benutzer menu
 * is attached only in cloud mode. Handlers follow three patterns: a modal form that is created,
 * shown over the main form and disposed; a FormFactory list editor driven by a FieldFactory field
 * list and a repository built on the shared unit of work; or a single repository or factory call,
 * sometimes followed by a main-view refresh.
 */
using System.Windows.Forms;
using System;
using Core.Login;
using Core.Update;
using Core.Fields;
using Core.Forms;
using Core.Utilities;
using Core.Settings;
using Core.Controls;
using Core.License;
using Core.IO;
using Domain.Domains;
using DataAccess.DAL;
using Domain.Forms;
using Core.ESR;

namespace Domain.Utilities
{
    /// <summary>
    /// Menu Styles und Launches für PrimeOfferten
    /// </summary>
    public static class MenuFactory
    {
        #region Variablen

        // Globales Parent Fenster
        static BaseForm _mainForm;

        // Globales UnitOfWork
        static IUnitOfWork _unitOfWork;

        #endregion

        #region Public

        /// <summary>
        /// Registriert die Programm-Menüs
        /// </summary>
        public static void SetMenuStyles(IUnitOfWork unitOfWork, BaseForm form, MenuStrip menu)
        {

            // Both licence flags are read once and reused below. isSuperAdmin comes from the
            // licence and is a different check from the SuperAdmin user role that later gates user
            // administration in the Benutzer menu.
            bool isSuperAdmin = LicenseFactory.GetInstance().IsSuperAdmin();
            bool isProfessional = LicenseFactory.GetInstance().IsProfessional();
            // The shared unit of work is replaced on every call, and every handler builds its
            // repositories from this field at click time. Calling SetMenuStyles again therefore
            // redirects all later menu actions to the new unit of work, including entries on a
            // menu strip built earlier.
            _unitOfWork = unitOfWork;

            //Register MainForm als BaseForm
            _mainForm = form;

            //Menü Datei
            ToolStripMenuItem miDatei = new ToolStripMenuItem("Datei");
            // Only a super-admin licence gets these four developer and administration entries.
            // They sit at the top of Datei, before any product-specific items.
            if (isSuperAdmin)
            {
                miDatei.DropDownItems.Add(new ToolStripMenuItem("Cloudverwaltung", GetImage(StyleFactory.ImageTyp.Clouds), CloudClick));
                miDatei.DropDownItems.Add(new ToolStripMenuItem("Entwicklung", GetImage(StyleFactory.ImageTyp.cog), EntwicklungClick));
                miDatei.DropDownItems.Add(new ToolStripMenuItem("MakeLizenzen", GetImage(StyleFactory.ImageTyp.money), LizenzCreateClick));
                miDatei.DropDownItems.Add(new ToolStripMenuItem("MailParse", GetImage(StyleFactory.ImageTyp.table_import), MailParseClick));
            }

            // The comparison is exact and case-sensitive. Application.ProductName is read from the
            // assembly's product attribute, so only the invoicing build gets the lists, imports
            // and exports; any other product goes straight to Beenden.
            if (Application.ProductName == "PrimeOffertenRechnungen")
            {
                // The single ListenAdmin role unlocks all four lists, including the
                // supplier, article and order lists, not only the customer list.
                if(LoginFactory.IsUserRole(LoginFactory.Roles.ListenAdmin))
                {
                    // The Listen submenu has no click handler of its own and only opens its
                    // dropdown. It is attached to Datei after all four entries are filled in.
                    ToolStripMenuItem miDruckListen = new ToolStripMenuItem("Listen", GetImage(StyleFactory.ImageTyp.table));
                    miDruckListen.DropDownItems.Add(new ToolStripMenuItem("Kundenliste erstellen", GetImage(StyleFactory.ImageTyp.user_silhouette), KundenListeClick));
                    miDruckListen.DropDownItems.Add(new ToolStripMenuItem("Lieferantenliste erstellen", GetImage(StyleFactory.ImageTyp.suitcase), LiferantenListeClick));
                    miDruckListen.DropDownItems.Add(new ToolStripMenuItem("Artikelliste erstellen", GetImage(StyleFactory.ImageTyp.brick), ArtikelListeClick));
                    miDruckListen.DropDownItems.Add(new ToolStripMenuItem("Bestellliste erstellen", GetImage(StyleFactory.ImageTyp.clipboard_pencil), BestellListeClick));
                    miDatei.DropDownItems.Add(miDruckListen);
                }

                // The Import submenu needs the ImportAdmin role. Contacts and articles are always
                // added inside it, so the submenu is never empty once it appears.
                if (LoginFactory.IsUserRole(LoginFactory.Roles.ImportAdmin))
                {
                    ToolStripMenuItem miImports = new ToolStripMenuItem("Import", GetImage(StyleFactory.ImageTyp.table_import));
                    // Bank deposit import needs Bankeinzahlung on top of ImportAdmin. A user with
                    // ImportAdmin alone sees only the contact and article imports.
                    if (LoginFactory.IsUserRole(LoginFactory.Roles.Bankeinzahlung))
                    {
                        miImports.DropDownItems.Add(new ToolStripMenuItem("Bankeinzahlungen importieren", GetImage(StyleFactory.ImageTyp.money), ImportBankeinzahlungenClick));
                    }
                    miImports.DropDownItems.Add(new ToolStripMenuItem("Kontakte importieren", GetImage(StyleFactory.ImageTyp.user_silhouette), ImportKontakteClick));
                    miImports.DropDownItems.Add(new ToolStripMenuItem("Artikel importieren", GetImage(StyleFactory.ImageTyp.brick), ImportArtikelClick));

                    miDatei.DropDownItems.Add(miImports);
                }

                // The ExportAdmin role unlocks all six exports at once; none of them has a role
                // check of its own.
                if (LoginFactory.IsUserRole(LoginFactory.Roles.ExportAdmin))
                {
                    ToolStripMenuItem miExports = new ToolStripMenuItem("Export", GetImage(StyleFactory.ImageTyp.table_export));
                    miExports.DropDownItems.Add(new ToolStripMenuItem("Kontakte exportieren", GetImage(StyleFactory.ImageTyp.user_silhouette), ExportKontakteClick));
                    miExports.DropDownItems.Add(new ToolStripMenuItem("Artikel exportieren", GetImage(StyleFactory.ImageTyp.brick), ExportArtikelClick));
                    miExports.DropDownItems.Add(new ToolStripMenuItem("Offerten exportieren", GetImage(StyleFactory.ImageTyp.page), ExportOffertenClick));
                    miExports.DropDownItems.Add(new ToolStripMenuItem("Rechnungen exportieren", GetImage(StyleFactory.ImageTyp.money), ExportRechnungenClick));
                    miExports.DropDownItems.Add(new ToolStripMenuItem("Buchhaltungsdaten exportieren", GetImage(StyleFactory.ImageTyp.xls), ExportBuchhaltungClick));
                    miExports.DropDownItems.Add(new ToolStripMenuItem("Treuhänderdokumente exportieren", GetImage(StyleFactory.ImageTyp.table), ExportTreuhanderClick));

                    miDatei.DropDownItems.Add(miExports);
                }
            }

            // Beenden is added outside every condition. Datei is therefore never empty and always
            // ends with the exit entry, for any product and role set.
            miDatei.DropDownItems.Add(new ToolStripMenuItem("Beenden", GetImage(StyleFactory.ImageTyp.power_btn), BeendenClick));

            //Menü Verwaltung
            ToolStripMenuItem miVerwalten = new ToolStripMenuItem("Verwalten");
            // The invoicing product's management entries are each gated by their own role, except
            // Aborechnungen, which depends on the licence.
            if (Application.ProductName == "PrimeOffertenRechnungen")
            {
                // KontakteClick checks the KontakteAdmin role again to decide editability. Because the
                // entry only exists when the role is held, opening it from this menu always yields
                // an editable list.
                if (LoginFactory.IsUserRole(LoginFactory.Roles.KontakteAdmin))
                {
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Kontakte", GetImage(StyleFactory.ImageTyp.user_silhouette), KontakteClick));
                }
                // The same pattern applies to ArtikelClick: a user who reaches it through this
                // menu holds the ArtikelAdmin role, so its list opens editable.
                if (LoginFactory.IsUserRole(LoginFactory.Roles.ArtikelAdmin))
                {
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Artikel", GetImage(StyleFactory.ImageTyp.brick), ArtikelClick));
                }
                if (LoginFactory.IsUserRole(LoginFactory.Roles.StatistikAdmin))
                {
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Statistik", GetImage(StyleFactory.ImageTyp.Chart), StatistikClick));
                }
                if (LoginFactory.IsUserRole(LoginFactory.Roles.StatusAdmin))
                {
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Einheiten", GetImage(StyleFactory.ImageTyp.action), EinheitClick));
                }
                // Subscription invoices depend on the licence level (super-admin or professional),
                // not on a user role. Any user of such an installation sees the entry.
                if (isSuperAdmin || isProfessional)
                {
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Aborechnungen", GetImage(StyleFactory.ImageTyp.money), AboRechnungenClick));
                }
                // Sammelrechnung has its own role. Its handler refreshes the main view after the
                // dialog closes.
                if (LoginFactory.IsUserRole(LoginFactory.Roles.SammelRechnungAdmin))
                {
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Sammelrechnung", GetImage(StyleFactory.ImageTyp.money), SammelRechnungClick));
                }
                // The Bankeinzahlung role also gates the bank-deposit import inside Datei. One
                // role controls both importing payments and managing them here.
                if (LoginFactory.IsUserRole(LoginFactory.Roles.Bankeinzahlung))
                {
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Zahlungseingänge", GetImage(StyleFactory.ImageTyp.money), GutschriftenClick));
                }
                // The StatusAdmin role gates these seven lookup tables as well as the Einheiten
                // entry added earlier. Removing that role hides all status, payment-type,
                // delivery-type, currency and VAT lists together.
                if (LoginFactory.IsUserRole(LoginFactory.Roles.StatusAdmin))
                {
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Offertenstatus", GetImage(StyleFactory.ImageTyp.page), OffertenStatusClick));
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Lieferstatus", GetImage(StyleFactory.ImageTyp.lorry), LieferStatusClick));
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Rechnungsstatus", GetImage(StyleFactory.ImageTyp.money), RechnungStatusClick));
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Zahlungsarten", GetImage(StyleFactory.ImageTyp.credit_cards), ZahlungsArtClick));
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Lieferarten", GetImage(StyleFactory.ImageTyp.lorry), LieferArtClick));
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Währungen", GetImage(StyleFactory.ImageTyp.money), WaehrungClick));
                    miVerwalten.DropDownItems.Add(new ToolStripMenuItem("MWST", GetImage(StyleFactory.ImageTyp.chart_curve), MwstClick));
                }
            }

            // The backup product gets its list editors without icons, because null is passed as
            // the image. If the product name matches neither product, Verwalten can end up with
            // only the Tools entries or none at all. It is still added to the menu strip.
            if (Application.ProductName == "PrimeBackup")
            {
                miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Verzeichnisse", null, VerzeichnisseClick));
                miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Excludes", null, ExcludesClick));
                miVerwalten.DropDownItems.Add(new ToolStripMenuItem("BackupDirsRecursive", null, BackupDirsRecursiveClick));
                miVerwalten.DropDownItems.Add(new ToolStripMenuItem("BackupDirs", null, BackupDirsClick));
                miVerwalten.DropDownItems.Add(new ToolStripMenuItem("BackupFiles", null, BackupFilesClick));
                miVerwalten.DropDownItems.Add(new ToolStripMenuItem("BackupFileMask", null, BackupFileMaskClick));
            }

            // The SettingsAdmin role gates both Tools and Einstellungen, for either product, after all
            // product-specific entries.
            if (LoginFactory.IsUserRole(LoginFactory.Roles.SettingsAdmin))
            {
                miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Tools", GetImage(StyleFactory.ImageTyp.driver), ToolsClick));
                miVerwalten.DropDownItems.Add(new ToolStripMenuItem("Einstellungen", GetImage(StyleFactory.ImageTyp.cog), EinstellungenClick));
            }

            //Menü Benutzer
            ToolStripMenuItem miBenutzer = new ToolStripMenuItem("Benutzer");
            // This checks the user's UserAdmin role, not the licence flag read at the start. A
            // super-admin licence alone does not show user administration.
            if (LoginFactory.IsUserRole(LoginFactory.Roles.UserAdmin))
            {
                miBenutzer.DropDownItems.Add(new ToolStripMenuItem("Benutzer verwalten", GetImage(StyleFactory.ImageTyp.user_silhouette), UsersClick));
                miBenutzer.DropDownItems.Add(new ToolStripMenuItem("Benutzerrollen verwalten", GetImage(StyleFactory.ImageTyp.user_silhouette), UserRoleChangeClick));
            }
            // Passwort ändern is always added, so Benutzer is never empty. The whole menu is still
            // only attached when the installation runs in cloud mode.
            miBenutzer.DropDownItems.Add(new ToolStripMenuItem("Passwort ändern", GetImage(StyleFactory.ImageTyp.customer_service), PasswordChangeClick));

            //Menü Hilfe
            ToolStripMenuItem miHilfe = new ToolStripMenuItem("Hilfe");
            miHilfe.DropDownItems.Add(new ToolStripMenuItem("Webseite", GetImage(StyleFactory.ImageTyp.world), WebseiteClick));
            miHilfe.DropDownItems.Add(new ToolStripMenuItem("Support", GetImage(StyleFactory.ImageTyp.telephone), SupportClick));
            // Updates can only be started when the licence's support is valid. Every other help
            // entry is shown unconditionally.
            if (LicenseFactory.GetInstance().IsSupportValid())
            {
                miHilfe.DropDownItems.Add(new ToolStripMenuItem("Updates suchen", GetImage(StyleFactory.ImageTyp.arrow_circle), UpdateClick));
            }
            miHilfe.DropDownItems.Add(new ToolStripMenuItem("Lizenzschlüssel", GetImage(StyleFactory.ImageTyp.money), LizenzClick));
            miHilfe.DropDownItems.Add(new ToolStripMenuItem("Weiterempfehlen", GetImage(StyleFactory.ImageTyp.user_worker), WeiterempfehlenClick));
            miHilfe.DropDownItems.Add(new ToolStripMenuItem("Versionsinfos", GetImage(StyleFactory.ImageTyp.table), ReleaseNotesClick));
            miHilfe.DropDownItems.Add(new ToolStripMenuItem("Anleitung", GetImage(StyleFactory.ImageTyp.page_white_acrobat), AnleitungClick));
            miHilfe.DropDownItems.Add(new ToolStripMenuItem("Info", GetImage(StyleFactory.ImageTyp.information), InfoClick));

            //Menü Anleitung
            ToolStripMenuItem miAnleitung = new ToolStripMenuItem("Anleitung", null, AnleitungClick);

            //Fügt die Programm-Menüs Konfigurationsmässig zusammen
            menu.Items.Add(miDatei);
            menu.Items.Add(miVerwalten);
            // The top-level order is Datei, Verwalten, Benutzer (cloud mode only), Hilfe and
            // Anleitung. Outside cloud mode no password change or user administration is reachable
            // from this menu.
            if (UnitOfWork.IsCloud())
            {
                menu.Items.Add(miBenutzer);
            }
            menu.Items.Add(miHilfe);
            // The top-level Anleitung item triggers the same AnleitungClick as the entry inside
            // Hilfe. SprachFactory.SetMenuText then runs on the fully assembled strip, so it
            // receives every item added above.
            menu.Items.Add(miAnleitung);

            //Setzt die spezifishen Menü-Texts
            SprachFactory.SetMenuText(menu);
        }



        /// <summary>
        /// Gibt eine Icon zurück
        /// </summary>
        public static System.Drawing.Bitmap GetImage(StyleFactory.ImageTyp typ)
        {
            // Every menu icon goes through here, so all of them use the small size. Changing the
            // size here changes it for the whole menu.
            return StyleFactory.GetImage(typ, StyleFactory.ImageSize.Small);
        }

        /// <summary>
        /// Refresh Master Display
        /// </summary>
        public static void MainRefreshDisplay()
        {
            // Other code calls this after it changes data so the main form shows the current
            // state. It relies on _mainForm set by SetMenuStyles; before that call the field is
            // null and this throws NullReferenceException.
            _mainForm.RefreshView();
        }

        /// <summary>
        /// Forwards to the main form stored by SetMenuStyles and has the same precondition:
        /// _mainForm must already be set.
        /// </summary>
        public static void MainMinimizeToNotifyIcon()
        {
            _mainForm.MinimizeToNotifyIcon();
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Beenden
        /// </summary>
        public static void BeendenClick(object sender, EventArgs e)
        {
            // Closes the form registered as main form through its normal Close path, so its
            // closing events run as for any other close.
            _mainForm.Close();
        }

        /// <summary>
        /// Passwort ändern
        /// </summary>
        public static void PasswordChangeClick(object sender, EventArgs e)
        {
            // Delegates fully to LoginFactory. This entry is present for every user whenever the
            // Benutzer menu is shown.
            LoginFactory.ShowPasswordChange();
        }

        /// <summary>
        /// Userrole Change
        /// </summary>
        public static void UserRoleChangeClick(object sender, EventArgs e)
        {
            // Reachable only when the installation runs in cloud mode and the user holds the
            // UserAdmin role, because only then is this entry built and its menu attached.
            LoginFactory.ShowUserRolesChange();
        }

        /// <summary>
        /// Einstellungen
        /// </summary>
        public static void EinstellungenClick(object sender, EventArgs e)
        {
            // The settings form is opened with the main form as owner.
            SettingsFactory.ShowForm(_mainForm);
        }

        /// <summary>
        /// Tools
        /// </summary>
        public static void ToolsClick(object sender, EventArgs e)
        {
            // ShowDialog blocks until the tools form closes. A form shown with ShowDialog is not
            // disposed automatically on close, so the explicit Dispose releases its resources;
            // every dialog handler below repeats this pattern.
            ToolsForm form = new ToolsForm();
            form.ShowDialog(_mainForm);
            form.Dispose();
        }



        /// <summary>
        /// Hilfe Webseite
        /// </summary>
        public static void WebseiteClick(object sender, EventArgs e)
        {
            // Each help entry delegates to HelpFactory with no arguments, so nothing from the menu
            // state is passed along.
            HelpFactory.ShowWebpage();
        }

        /// <summary>
        /// Anleitung
        /// </summary>
        public static void AnleitungClick(object sender, EventArgs e)
        {
            // Both the Hilfe entry and the top-level Anleitung item lead here.
            HelpFactory.ShowAnleitung();
        }

        /// <summary>
        /// Neuerungen
        /// </summary>
        public static void ReleaseNotesClick(object sender, EventArgs e)
        {
            // Bound to the Versionsinfos entry in the Hilfe menu.
            HelpFactory.ShowReleaseNotes();
        }

        /// <summary>
        /// Support
        /// </summary>
        public static void SupportClick(object sender, EventArgs e)
        {
            // Bound to the Support entry, which every user sees.
            HelpFactory.ShowSupportForm();
        }

        /// <summary>
        /// Lizenz
        /// </summary>
        public static void LizenzClick(object sender, EventArgs e)
        {
            // Bound to Lizenzschlüssel, which stays available regardless of licence state.
            HelpFactory.ShowLizenzForm();
        }

        /// <summary>
        /// Weiterempfehlen
        /// </summary>
        public static void WeiterempfehlenClick(object sender, EventArgs e)
        {
            // The Weiterempfehlen entry calls the share helper with true. It does not touch the
            // unit of work or the main form.
            WebClient.ShowFacebookShare(true);
        }

        /// <summary>
        /// Updates
        /// </summary>
        public static void UpdateClick(object sender, EventArgs e)
        {
            // Reachable only while the licence's support is valid, since the Updates suchen entry
            // is added only then.
            UpdateFactory.ShowUpdate(false, false, false);
        }

        /// <summary>
        /// Info
        /// </summary>
        public static void InfoClick(object sender, EventArgs e)
        {
            // Shows the info form through HelpFactory.
            HelpFactory.ShowInfoForm();
        }

        /// <summary>
        /// Reachable only with a super-admin licence. The developer form is shown modally over the
        /// main form and disposed afterwards.
        /// </summary>
        public static void EntwicklungClick(object sender, EventArgs e)
        {
            DevForm form = new DevForm();
            form.ShowDialog(_mainForm);
            form.Dispose();
        }

        /// <summary>
        /// Also limited to the super-admin licence, using the same modal create, show and dispose
        /// pattern as the other dialogs.
        /// </summary>
        public static void CloudClick(object sender, EventArgs e)
        {
            CloudForm form = new CloudForm();
            form.ShowDialog(_mainForm);
            form.Dispose();
        }

        /// <summary>
        /// The super-admin mail parsing runs as one factory call. No refresh of the main view
        /// follows it.
        /// </summary>
        public static void MailParseClick(object sender, EventArgs e)
        {
            MailParseFactory.ParsePrimeMail();
        }

        /// <summary>
        /// Builds a RechnungRepository on the shared unit of work at click time, so it uses
        /// whichever unit of work SetMenuStyles stored last.
        /// </summary>
        public static void LizenzCreateClick(object sender, EventArgs e)
        {
            RechnungRepository rep = new RechnungRepository(_unitOfWork);
            rep.MakeLizences();
        }

        /// <summary>
        /// Each report handler creates a new repository per click and lets it build the report;
        /// nothing is cached between clicks.
        /// </summary>
        public static void KundenListeClick(object sender, EventArgs e)
        {
            KontaktRepository repo = new KontaktRepository(_unitOfWork);
            repo.CreateKundenReport();
        }

        /// <summary>
        /// The supplier list comes from the same KontaktRepository type as the customer list,
        /// through a separate report method.
        /// </summary>
        public static void LiferantenListeClick(object sender, EventArgs e)
        {
            KontaktRepository repo = new KontaktRepository(_unitOfWork);
            repo.CreateLiferantenReport();
        }

        /// <summary>
        /// The article list and the order list below both come from ArtikelRepository.
        /// </summary>
        public static void ArtikelListeClick(object sender, EventArgs e)
        {
            ArtikelRepository repo = new ArtikelRepository(_unitOfWork);
            repo.CreateArtikelReport();
        }

        /// <summary>
        /// Bound to Bestellliste erstellen, which the ListenAdmin role unlocks together
        /// with the other lists.
        /// </summary>
        public static void BestellListeClick(object sender, EventArgs e)
        {
            ArtikelRepository repo = new ArtikelRepository(_unitOfWork);
            repo.CreateBestellListeReport();
        }

        /// <summary>
        /// Import Bankeinzahlungen
        /// </summary>
        public static void ImportBankeinzahlungenClick(object sender, EventArgs e)
        {
            // The payments factory is created per click on the shared unit of work, and the file
            // dialog and import run inside that call.
            ZahlungenFactory _factory = new ZahlungenFactory(_unitOfWork);
            _factory.OpenFileDialoag();
            // The main view is refreshed after the factory call returns, whether or not a file was
            // actually imported, so new deposits appear at once.
            MainRefreshDisplay();
        }

        /// <summary>
        /// Import Kontakte
        /// </summary>
        public static void ImportKontakteClick(object sender, EventArgs e)
        {
            // SetImportType must run before ShowDialog, because it sets the import kind, caption
            // and icon the dialog uses while open.
            ImportForm form = new ImportForm();
            form.SetImportType(ImportForm.ImportType.Kontakte, "Kontakte importieren", StyleFactory.ImageTyp.user_silhouette);
            form.ShowDialog(_mainForm);
            form.Dispose();
        }

        /// <summary>
        /// Import Artikel
        /// </summary>
        public static void ImportArtikelClick(object sender, EventArgs e)
        {
            // Same ImportForm as for contacts; only the import type, caption and icon differ.
            ImportForm form = new ImportForm();
            form.SetImportType(ImportForm.ImportType.Artikel, "Artikel importieren", StyleFactory.ImageTyp.brick);
            form.ShowDialog(_mainForm);
            form.Dispose();
        }

        /// <summary>
        /// Sammelrechnung
        /// </summary>
        public static void SammelRechnungClick(object sender, EventArgs e)
        {
            // The dialog is disposed before the refresh, and the main view is updated only after
            // the collective-invoice dialog has closed.
            SammelRechnungForm form = new SammelRechnungForm();
            form.ShowDialog(_mainForm);
            form.Dispose();
            MainRefreshDisplay();
        }


        /// <summary>
        /// Export Buchhaltung
        /// </summary>
        public static void ExportBuchhaltungClick(object sender, EventArgs e)
        {
            // The accounting export uses its own dialog rather than the generic ExportForm used by
            // the other exports.
            BuchhaltungForm form = new BuchhaltungForm();
            form.ShowDialog(_mainForm);
            form.Dispose();
        }

        /// <summary>
        /// Export Treuhand
        /// </summary>
        public static void ExportTreuhanderClick(object sender, EventArgs e)
        {
            // The trustee document export likewise has a dedicated dialog with the usual modal
            // pattern.
            TreuhanderExportForm form = new TreuhanderExportForm();
            form.ShowDialog(_mainForm);
            form.Dispose();
        }

        /// <summary>
        /// Export Kontakte
        /// </summary>
        public static void ExportKontakteClick(object sender, EventArgs e)
        {
            // The generic ExportForm is configured by ExportType before showing. The same form
            // class serves contacts, articles, quotes and invoices.
            ExportForm form = new ExportForm();
            form.SetExportType(ExportForm.ExportType.Kontakte, "Kontakte exportieren", StyleFactory.ImageTyp.user_silhouette);
            form.ShowDialog(_mainForm);
            form.Dispose();
        }

        /// <summary>
        /// Export Artikel
        /// </summary>
        public static void ExportArtikelClick(object sender, EventArgs e)
        {
            // Articles reuse ExportForm with the Artikel export type.
            ExportForm form = new ExportForm();
            form.SetExportType(ExportForm.ExportType.Artikel, "Artikel exportieren", StyleFactory.ImageTyp.brick);
            form.ShowDialog(_mainForm);
            form.Dispose();
        }

        /// <summary>
        /// Export Offerten
        /// </summary>
        public static void ExportOffertenClick(object sender, EventArgs e)
        {
            // Quotes use ExportType.Offerten with the page icon.
            ExportForm form = new ExportForm();
            form.SetExportType(ExportForm.ExportType.Offerten, "Offerten exportieren", StyleFactory.ImageTyp.page);
            form.ShowDialog(_mainForm);
            form.Dispose();
        }

        /// <summary>
        /// Export Rechnungen
        /// </summary>
        public static void ExportRechnungenClick(object sender, EventArgs e)
        {
            // Invoices use ExportType.Rechnungen with the money icon.
            ExportForm form = new ExportForm();
            form.SetExportType(ExportForm.ExportType.Rechnungen, "Rechnungen exportieren", StyleFactory.ImageTyp.money);
            form.ShowDialog(_mainForm);
            form.Dispose();
        }

        /// <summary>
        /// Bankeingang verwalten
        /// </summary>
        public static void GutschriftenClick(object sender, EventArgs e)
        {
            // Opens the payment credits through the edit-only list variant, which takes no
            // editability flag.
            string caption = "Gutschriften verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_Gutschrift;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.money;
            FormFactory.ShowListEditFormEditOnly(_mainForm, caption, image, fl, new GutschriftRepository(_unitOfWork));
        }

        /// <summary>
        /// Kontakte verwalten
        /// </summary>
        public static void KontakteClick(object sender, EventArgs e)
        {
            // Contacts need no combo data prepared, so the list editor opens directly with the
            // field list and a new KontaktRepository.
            string caption = "Kontakte verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_Kontakt;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.user_silhouette;
            // Editability follows the KontakteAdmin role at click time, so a role change after the menu
            // was built is reflected here.
            bool isEditable = LoginFactory.IsUserRole(LoginFactory.Roles.KontakteAdmin);
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new KontaktRepository(_unitOfWork));
        }

        /// <summary>
        /// Statistik
        /// </summary>
        public static void StatistikClick(object sender, EventArgs e)
        {
            StatistikForm form = new StatistikForm();
            form.ShowDialog(_mainForm);
            form.Dispose();
        }

        /// <summary>
        /// Users verwalten
        /// </summary>
        public static void UsersClick(object sender, EventArgs e)
        {
            // User administration also uses the edit-only list variant. It is only reachable
            // through the cloud-mode SuperAdmin entries.
            string caption = "Benutzer verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_User;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.user_silhouette;
            FormFactory.ShowListEditFormEditOnly(_mainForm, caption, image, fl, new UserRepository(_unitOfWork));
        }

        /// <summary>
        /// Mwst
        /// </summary>
        public static void MwstClick(object sender, EventArgs e)
        {
            string caption = "MWST-Sätze verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_Mwst;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.chart_curve;
            // VAT rates, currencies, delivery types and all three status tables open with
            // isEditable false. Only units among the lookup tables open editable.
            bool isEditable = false;
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new MwstRepository(_unitOfWork));
        }

        /// <summary>
        /// Einheit
        /// </summary>
        public static void EinheitClick(object sender, EventArgs e)
        {
            string caption = "Einheiten verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_Einheit;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.action;
            // Units are the one lookup table opened editable, under the same StatusAdmin role that
            // gates the read-only tables.
            bool isEditable = true;
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new EinheitRepository(_unitOfWork));
        }

        /// <summary>
        /// Artikel
        /// </summary>
        public static void ArtikelClick(object sender, EventArgs e)
        {
            // Articles need their lookup data loaded first, so several repositories run before the
            // list opens.
            string caption = "Artikel verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_Artikel;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.brick;
            bool isEditable = LoginFactory.IsUserRole(LoginFactory.Roles.ArtikelAdmin);
            // The foreign-key fields of the article field list get their choices before the form
            // opens. Each call pulls the current rows from the matching repository, so the
            // dropdowns show VAT rates, units and currencies as they are at click time. These
            // calls must stay ahead of ShowListEditForm.
            FieldFactory.UpdateFieldListData(fl, "Mwst_OID", new MwstRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(fl, "Einheit_OID", new EinheitRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(fl, "Waehrung_OID", new WaehrungRepository(_unitOfWork).GetComboView());
            // Kategorie gets autocomplete suggestions from existing articles instead of a fixed
            // combo list, so new category names can still be typed.
            FieldFactory.UpdateFieldListData(fl, "Kategorie", new ArtikelRepository(_unitOfWork).GetKategorieAutoComplete());
            // A separate ArtikelRepository instance backs the list itself, apart from the one that
            // built the category suggestions.
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new ArtikelRepository(_unitOfWork));
        }

        /// <summary>
        /// AboRechnungen
        /// </summary>
        public static void AboRechnungenClick(object sender, EventArgs e)
        {
            // Subscription invoices are reachable only with a super-admin or professional licence
            // and always open editable.
            string caption = "Aborechnungen verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_AboRechnung;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.money;
            bool isEditable = true;
            // Contact and invoice choices are loaded fresh before the form opens, so a
            // subscription can reference any current contact or invoice.
            FieldFactory.UpdateFieldListData(fl, "Kontakt_OID", new KontaktRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(fl, "Rechnung_OID", new RechnungRepository(_unitOfWork).GetComboView());
            // Repeat types come from a static repository method, so no database query is involved.
            FieldFactory.UpdateFieldListData(fl, "RepeatType", AboRechnungRepository.GetRepeatTyps());
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new AboRechnungRepository(_unitOfWork));
            // CheckAboRechnung runs on a new repository instance only after ShowListEditForm
            // returns, so it sees the subscription rows as left by the list editor.
            new AboRechnungRepository(_unitOfWork).CheckAboRechnung();
        }

        /// <summary>
        /// Währungen
        /// </summary>
        public static void WaehrungClick(object sender, EventArgs e)
        {
            string caption = "Währungen verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_Waehrung;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.money;
            bool isEditable = false;
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new WaehrungRepository(_unitOfWork));
        }

        /// <summary>
        /// Lieferart
        /// </summary>
        public static void LieferArtClick(object sender, EventArgs e)
        {
            string caption = "Lieferarten verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_LieferArt;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.lorry;
            bool isEditable = false;
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new LieferArtRepository(_unitOfWork));
        }

        /// <summary>
        /// OffertenStatus
        /// </summary>
        public static void OffertenStatusClick(object sender, EventArgs e)
        {
            string caption = "Offertenstatus verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_OffertenStatus;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.page;
            bool isEditable = false;
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new OffertenStatusRepository(_unitOfWork));
        }

        /// <summary>
        /// RechnungStatus
        /// </summary>
        public static void RechnungStatusClick(object sender, EventArgs e)
        {
            string caption = "Rechnungsstatus verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_RechnungStatus;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.money;
            bool isEditable = false;
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new RechnungStatusRepository(_unitOfWork));
        }

        /// <summary>
        /// LieferStatus
        /// </summary>
        public static void LieferStatusClick(object sender, EventArgs e)
        {
            string caption = "Lieferstatus verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_LieferStatus;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.lorry;
            bool isEditable = false;
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new LieferStatusRepository(_unitOfWork));
        }

        /// <summary>
        /// ZahlungsArt
        /// </summary>
        public static void ZahlungsArtClick(object sender, EventArgs e)
        {
            string caption = "Zahlungsarten verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_ZahlungsArt;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.credit_cards;
            bool isEditable = false;
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new ZahlungsArtRepository(_unitOfWork));
        }

        /// <summary>
        /// Mitarbeiter
        /// </summary>
        public static void MitarbeiterClick(object sender, EventArgs e)
        {
            // Opens the employee list editable, with true passed directly instead of through an
            // isEditable variable.
            string caption = "Mitarbeiter verwalten";
            var fl = FieldFactory.FieldList.Admin_Mitarbeiter;
            var image = StyleFactory.ImageTyp.user_silhouette;
            FormFactory.ShowListEditForm(_mainForm, caption, true, image, fl, new MitarbeiterRepository(_unitOfWork));
        }


        public static void VerzeichnisseClick(object sender, EventArgs e)
        {
            // The backup product's directory list is the source that the other backup lists below
            // reference through Verzeichnis_OID.
            string caption = "Verzeichnisse verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_Verzeichnis;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.folder;
            bool isEditable = true;
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new VerzeichnisRepository(_unitOfWork));
        }

        public static void ExcludesClick(object sender, EventArgs e)
        {
            // Exclude rules are edited directly, with no combo data prepared.
            string caption = "Excludes verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_BackupExclude;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.folder;
            bool isEditable = true;
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new BackupExcludeRepository(_unitOfWork));
        }

        public static void BackupDirsRecursiveClick(object sender, EventArgs e)
        {
            // Every backup list keyed by directory loads the directory choices right before
            // opening, so directories added through VerzeichnisseClick show up in its dropdown.
            string caption = "Backup-Verzeichnisse Recursive verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_BackupDirRec;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.folder;
            bool isEditable = true;
            // GetAllReadOnly supplies the Verzeichnis_OID choices here, unlike the GetComboView
            // calls used by the invoicing lists.
            FieldFactory.UpdateFieldListData(fl, "Verzeichnis_OID", new VerzeichnisRepository(_unitOfWork).GetAllReadOnly());
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new BackupDirRecRepository(_unitOfWork));
        }

        public static void BackupDirsClick(object sender, EventArgs e)
        {
            // Non-recursive backup directories use the same directory-choice step as the recursive
            // variant.
            string caption = "Backup-Verzeichnisse verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_BackupDir;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.folder;
            bool isEditable = true;
            FieldFactory.UpdateFieldListData(fl, "Verzeichnis_OID", new VerzeichnisRepository(_unitOfWork).GetAllReadOnly());
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new BackupDirRepository(_unitOfWork));
        }

        public static void BackupFilesClick(object sender, EventArgs e)
        {
            // Backup files are tied to a directory through the same Verzeichnis_OID field.
            string caption = "Backup-Files verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_BackupFile;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.folder;
            bool isEditable = true;
            FieldFactory.UpdateFieldListData(fl, "Verzeichnis_OID", new VerzeichnisRepository(_unitOfWork).GetAllReadOnly());
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new BackupFileRepository(_unitOfWork));
        }
        public static void BackupFileMaskClick(object sender, EventArgs e)
        {
            // File masks are likewise tied to a directory and loaded with the current directory
            // list.
            string caption = "Backup-FileMask verwalten";
            FieldFactory.FieldList fl = FieldFactory.FieldList.Admin_BackupFileMask;
            StyleFactory.ImageTyp image = StyleFactory.ImageTyp.folder;
            bool isEditable = true;
            FieldFactory.UpdateFieldListData(fl, "Verzeichnis_OID", new VerzeichnisRepository(_unitOfWork).GetAllReadOnly());
            FormFactory.ShowListEditForm(_mainForm, caption, isEditable, image, fl, new BackupFileMaskRepository(_unitOfWork));
        }

        #endregion

        /// <summary>
        /// Returns MAin Form
        /// </summary>
        public static BaseForm GetMainForm()
        {
            // Returns the form stored by SetMenuStyles, or null if that method has not run yet.
            return _mainForm;
        }
    }
}
