/*
 * Holds the application's shared fonts, colours and culture settings as static state and applies
 * them to Windows Forms controls, buttons, group-box headers and windows. SetWindowStyles sizes a
 * form from the primary screen's working area and, on narrower screens, swaps several shared fonts
 * for smaller ones. It must therefore run before SetControlStyles, SetButtonStyles and
 * SetGroupBoxStyles if those are to pick up the reduced sizes. GetImage maps an icon kind and size
 * to an embedded bitmap, and the button and group-box helpers place their text according to that
 * bitmap's pixel size. Group-box headers are a PictureBox and a Label added to the group box's
 * parent and found again by name, so repeated calls update them instead of duplicating them.
 */
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace Core.Controls
{
    /// <summary>
    /// All members are static, so the font fields are shared by every form in the process. A font
    /// change made by SetWindowStyles affects every control styled afterwards, while controls
    /// styled earlier keep the Font object they were given.
    /// </summary>
    public static class StyleFactory
    {
        /// <summary>
        /// Not every kind exists in every size. Esr and Mahnung have only a Normal image, Settings,
        /// Support, Info, Webseite and Lizenz have no Normal image, and Save, Cancel, Add and Del
        /// have no Big image. GetImage returns null for those combinations.
        /// </summary>
        public enum ImageTyp
        {
            Save,
            Cancel,
            Add,
            Del,
            Copy,
            New,
            Edit,
            Version,
            Refresh,
            Up,
            Down,
            Back,
            Next,
            Wizard,
            Webseite,
            Support,
            Database,
            Info,
            Liste,
            Lizenz,
            Settings,
            Einheit,
            Mwst,
            Waehrung,
            Offerte,
            Firma,
            Kontakt,
            Artikel,
            Close,
            Error,
            Door,
            Warning,
            Labor,
            Search,
            Rechnung,
            Esr,
            Mahnung,
            Lastwagen,
            Kreditkarte,
            ListeMitUhr,
            CheckListe,
            In,
            Out,
            Pdf,
            Disk,
            Mail,
            Dokument,
            Book,
            Print,
            Chart,
            Clouds, 
            Tools, 
            Facebook,
            Blau,
            Coins,
            Company,
            Create,
            Exit,
            Export,
            Gruen,
            Metro,
            NotFolder,
            Oeffnen,
            Rot,
            Schliessen,
            Tax,
            action,
            arrow_circle,
            brick,
            chart_curve,
            clipboard_pencil,
            cog,
            credit_cards,
            customer_service,
            driver,
            folder,
            information,
            lorry,
            money,
            offerteArtikel,
            page,
            page_white_acrobat,
            power_btn,
            suitcase,
            table,
            table_export,
            table_import,
            telephone,
            user_silhouette,
            user_worker,
            world,
            xls
        }
        /// <summary>
        /// Chooses which of GetImage's three lookup blocks is used. The layout helpers later tell
        /// the sizes apart by the bitmap's pixel width or height, not by this value.
        /// </summary>
        public enum ImageSize
        {
            Small,
            Normal,
            Big,
            Image32,
            Image48,
            Large,
            Medium,
            Middle,
            x12,
            x16
        }
        /// <summary>
        /// These properties read the backing fields on every access, so FontBold, FontRegular and
        /// FontSmallRegular return whatever font SetWindowStyles last put in place, not necessarily
        /// the initial one.
        /// </summary>
        public static Color TransparentColor { get { return _transparentColor; } }
        public static Color FontColor { get { return _fontColor; } }
        public static Color BackgroundControl { get { return _backgroundControl; } }
        public static Color BackgroundForm { get { return _backgroundForm; } }
        public static Color BackgroundButton { get { return _backgroundButton; } }
        public static Color BorderButton { get { return _borderButton; } }
        public static Font FontBold { get { return _fontBold; } }
        public static Font FontRegular { get { return _fontRegular; } }
        public static Font FontSmallRegular { get { return _fontSmallRegular; } }
        public static Font FontSmall { get { return _fontSmall; } }
        /// <summary>
        /// Not readonly, because SetWindowStyles replaces this field and the bold, regular and
        /// small regular fonts below when the working area is narrower than 1900 pixels. It has no
        /// public accessor and is used only for labels next to icons at least 48 pixels high.
        /// </summary>
        private static Font _fontTitel = new Font("Microsoft Sans Serif", 12.05f, FontStyle.Regular);
        /// <summary>
        /// Used only for MenuStrip controls and never resized by SetWindowStyles.
        /// </summary>
        private static readonly Font _fontMenu = new Font("Microsoft Sans Serif", 11.05f, FontStyle.Regular);
        private static Font _fontBold = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
        private static Font _fontRegular = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular);
        private static Font _fontSmallRegular = new Font("Microsoft Sans Serif", 9.02f, FontStyle.Regular);
        /// <summary>
        /// Readonly and never resized. SetWindowColor makes it the form's own font, so child
        /// controls that no helper styles inherit this size.
        /// </summary>
        private static readonly Font _fontSmall = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
        /// <summary>
        /// Background for buttons and combo boxes flagged by SetErrorColor. Clearing the flag
        /// restores the type's normal background rather than any earlier colour.
        /// </summary>
        private static readonly Color _errorColor = Color.OrangeRed;
        private static readonly Color _backgroundForm = ColorTranslator.FromHtml("#F7F9F9");
        private static readonly Color _backgroundButton = ColorTranslator.FromHtml("#EAF2F8");
        /// <summary>
        /// Holds the same value as _backgroundButton but is kept separate, so input controls and
        /// buttons can be recoloured independently.
        /// </summary>
        private static readonly Color _backgroundControl = ColorTranslator.FromHtml("#EAF2F8");
        private static readonly Color _borderButton = ColorTranslator.FromHtml("#21618C");
        private static readonly Color _fontColor = Color.Black;
        /// <summary>
        /// Used for labels, link labels and check boxes so that the form or group box behind them
        /// shows through.
        /// </summary>
        private static readonly Color _transparentColor = Color.Transparent;

        /// <summary>
        /// These get-only auto-properties are initialised once, nothing in the class reassigns
        /// them, and SetWindowStyles never scales them.
        /// </summary>
        public static Color GridLineColor { get; } = ColorTranslator.FromHtml("#A0B0C7");
        public static Color MetroColor { get; } = ColorTranslator.FromHtml("#16A5DC");
        public static Color TitleColor { get; } = ColorTranslator.FromHtml("#A9D0F5");
        public static Color AlternColor { get; } = ColorTranslator.FromHtml("#E0ECF8");
        public static Color SelectColor { get; } = ColorTranslator.FromHtml("#58ACFA");
        public static Color BackgroundGrid { get; } = Color.WhiteSmoke;

        /// <summary>
        /// These sizes are also fixed and stay unchanged when SetWindowStyles shrinks the other
        /// fonts.
        /// </summary>
        public static Font FontSmallSmall { get; } = new Font("Microsoft Sans Serif", 7.25f, FontStyle.Regular);
        public static Font FontLizenz { get; } = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular);

        /// <summary>
        /// Builds a new CultureInfo on every call, starting from de-CH and overriding the
        /// separators and patterns below, so a caller can change the returned object without
        /// affecting anyone else. For example, 1234567.5 formatted with "N2" gives 1'234'567.50,
        /// and -1234.5 gives -1'234.50 because NumberNegativePattern 1 puts a bare minus in front.
        /// CurrencyNegativePattern 12 writes the currency symbol, a space, then the minus and the
        /// number, and PercentNegativePattern 1 turns -0.125 with "P1" into -12.5%.
        /// </summary>
        public static System.Globalization.CultureInfo GetCultureInfo()
        {
            // The apostrophe is the thousands separator and the dot the decimal separator for
            // numbers, currency and percent alike, and parsing on a thread using this culture
            // expects the same characters.
            var c = "'";
            var d = ".";
            // Dates use a two-digit day and month and a four-digit year joined by dots, and times
            // use the 24-hour clock. Weeks start on Monday, which any code reading FirstDayOfWeek
            // will see.
            var r = new System.Globalization.CultureInfo("de-ch")
            {
                NumberFormat =
                {
                    NumberDecimalSeparator = d,
                    NumberGroupSeparator = c,
                    NumberNegativePattern = 1,
                    CurrencyDecimalSeparator = d,
                    CurrencyGroupSeparator = c,
                    CurrencyNegativePattern = 12,
                    PercentDecimalSeparator = d,
                    PercentGroupSeparator = c,
                    PercentNegativePattern = 1
                },
                DateTimeFormat =
                {
                    ShortTimePattern = "HH:mm",
                    LongTimePattern = "HH:mm:ss",
                    ShortDatePattern = "dd.MM.yyyy",
                    LongDatePattern = "dddd, d. MMMM yyyy",
                    FirstDayOfWeek =System.DayOfWeek.Monday,
                }
            };
            return r;
        }
        /// <summary>
        /// Applies the culture to the calling thread only, for both formatting and UI resource
        /// lookup, and other threads keep their own culture. It has to run on the UI thread before
        /// any form formats numbers or dates.
        /// </summary>
        public static void SetCultureInfo()
        {
            var cultureInfo = GetCultureInfo();
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
        /// <summary>
        /// Reads the current thread's culture on every access, so it returns "." only on a thread
        /// where SetCultureInfo has run. On any other thread it reflects that thread's own culture.
        /// </summary>
        public static string NumberDecimalSeparator { get { return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; } }

        /// <summary>
        /// Each size block is a chain of independent ifs, so at most one assignment can match for a
        /// given kind. A kind with no entry for the requested size returns null, and a control
        /// given that null shows no picture.
        /// </summary>
        public static Bitmap GetImage(ImageTyp typ, ImageSize size = ImageSize.Normal)
        {
            // Starting at null is what makes a missing kind/size combination return null instead
            // of failing.
            Bitmap image = null;
            // Die weiteren Grössen und Bildnamen der Formulare auf die vorhandenen Bilder legen
            if (size == ImageSize.x12 || size == ImageSize.x16) size = ImageSize.Small;
            if (size == ImageSize.Medium || size == ImageSize.Middle || size == ImageSize.Image32) size = ImageSize.Normal;
            if (size == ImageSize.Large || size == ImageSize.Image48) size = ImageSize.Big;
            if (typ == ImageTyp.money || typ == ImageTyp.Coins) typ = ImageTyp.Waehrung;
            if (typ == ImageTyp.Company) typ = ImageTyp.Firma;
            if (typ == ImageTyp.Create) typ = ImageTyp.New;
            if (typ == ImageTyp.Exit || typ == ImageTyp.power_btn) typ = ImageTyp.Door;
            if (typ == ImageTyp.Schliessen) typ = ImageTyp.Close;
            if (typ == ImageTyp.Export || typ == ImageTyp.table_export) typ = ImageTyp.Out;
            if (typ == ImageTyp.table_import) typ = ImageTyp.In;
            if (typ == ImageTyp.Tax) typ = ImageTyp.Mwst;
            if (typ == ImageTyp.chart_curve) typ = ImageTyp.Chart;
            if (typ == ImageTyp.credit_cards) typ = ImageTyp.Kreditkarte;
            if (typ == ImageTyp.lorry) typ = ImageTyp.Lastwagen;
            if (typ == ImageTyp.information) typ = ImageTyp.Info;
            if (typ == ImageTyp.page_white_acrobat) typ = ImageTyp.Pdf;
            if (typ == ImageTyp.world) typ = ImageTyp.Webseite;
            if (typ == ImageTyp.cog) typ = ImageTyp.Settings;
            if (typ == ImageTyp.arrow_circle) typ = ImageTyp.Refresh;
            if (typ == ImageTyp.user_silhouette) typ = ImageTyp.Kontakt;
            if (typ == ImageTyp.brick) typ = ImageTyp.Artikel;
            if (typ == ImageTyp.page) typ = ImageTyp.Dokument;
            if (typ == ImageTyp.table) typ = ImageTyp.Liste;
            if (typ == ImageTyp.Oeffnen) typ = ImageTyp.folder;
            // The three blocks exclude each other because size holds a single value, and there is
            // no fallback to another size when the kind is missing from this one.
            if (size == ImageSize.Small)
            {
                if (typ == ImageTyp.Add) { image = Core.Properties.Resources.impressions_general_add_16; }
                if (typ == ImageTyp.Del) { image = Core.Properties.Resources.impressions_general_delete_16; }
                if (typ == ImageTyp.Copy) { image = Core.Properties.Resources.supervista_general_copy_16; }
                if (typ == ImageTyp.New) { image = Core.Properties.Resources.supervista_general_document_16; }
                if (typ == ImageTyp.Edit) { image = Core.Properties.Resources.supervista_general_edit_16; }
                if (typ == ImageTyp.Save) { image = Core.Properties.Resources.sigma_general_check_mark_16; }
                if (typ == ImageTyp.Cancel) { image = Core.Properties.Resources.sigma_general_cross_16; }
                if (typ == ImageTyp.Mail) { image = Core.Properties.Resources.sigma_general_mail_16; }
                if (typ == ImageTyp.Print) { image = Core.Properties.Resources.realvista_general_printer_16; }
                if (typ == ImageTyp.Dokument) { image = Core.Properties.Resources.realvista_projectmanagment_documents_16; }
                if (typ == ImageTyp.Chart) { image = Core.Properties.Resources.realvista_business_pie_chart_16; }
                if (typ == ImageTyp.In) { image = Core.Properties.Resources.realvista_projectmanagment_insource_16; }
                if (typ == ImageTyp.Out) { image = Core.Properties.Resources.realvista_projectmanagment_outsource_16; }
                if (typ == ImageTyp.Up) { image = Core.Properties.Resources.impressions_general_up_16; }
                if (typ == ImageTyp.Down) { image = Core.Properties.Resources.impressions_general_down_16; }
                if (typ == ImageTyp.Close) { image = Core.Properties.Resources.impressions_general_close_16; }
                if (typ == ImageTyp.Disk) { image = Core.Properties.Resources.sigma_general_diskette_16; }
                if (typ == ImageTyp.Error) { image = Core.Properties.Resources.error_16; }
                if (typ == ImageTyp.Warning) { image = Core.Properties.Resources.warning_16; }
                if (typ == ImageTyp.Door) { image = Core.Properties.Resources.realvista_general_door_16; }
                if (typ == ImageTyp.Book) { image = Core.Properties.Resources.realvista_accounting_accounting_16; }
                if (typ == ImageTyp.Pdf) { image = Core.Properties.Resources.sigma_text_import_export_acrobat_16; }
                if (typ == ImageTyp.Refresh) { image = Core.Properties.Resources.impressions_general_refresh_16; }
                if (typ == ImageTyp.Settings) { image = Core.Properties.Resources.Preference_s; }
                if (typ == ImageTyp.Support) { image = Core.Properties.Resources.help_s; }
                if (typ == ImageTyp.Info) { image = Core.Properties.Resources.info_s; }
                if (typ == ImageTyp.Webseite) { image = Core.Properties.Resources.Globe_s; }
                if (typ == ImageTyp.Lizenz) { image = Core.Properties.Resources.Keys_s; }
                if (typ == ImageTyp.Lastwagen) { image = Core.Properties.Resources.supervista_accounting_truck_16; }
                if (typ == ImageTyp.Kreditkarte) { image = Core.Properties.Resources.supervista_accounting_credit_cards_16; }
                if (typ == ImageTyp.ListeMitUhr) { image = Core.Properties.Resources.supervista_accounting_time_sheet_16; }
                if (typ == ImageTyp.CheckListe) { image = Core.Properties.Resources.supervista_mailicons_blacklist_16; }
                if (typ == ImageTyp.Database) { image = Core.Properties.Resources.realvista_database_database_16; }
                if (typ == ImageTyp.Liste) { image = Core.Properties.Resources.impressions_database_registry_16; }
                if (typ == ImageTyp.Firma) { image = Core.Properties.Resources.realvista_projectmanagment_agency_16; }
                if (typ == ImageTyp.Kontakt) { image = Core.Properties.Resources.windows7_general_administrator_16; }
                if (typ == ImageTyp.Artikel) { image = Core.Properties.Resources.realvista_accounting_inventory_categories_16; }
                if (typ == ImageTyp.Offerte) { image = Core.Properties.Resources.realvista_accounting_order_16; }
                if (typ == ImageTyp.Rechnung) { image = Core.Properties.Resources.realvista_accounting_invoice_16; }
                if (typ == ImageTyp.Einheit) { image = Core.Properties.Resources.realvista_construction_ruler_16; }
                if (typ == ImageTyp.Waehrung) { image = Core.Properties.Resources.realvista_accounting_money_16; }
                if (typ == ImageTyp.Mwst) { image = Core.Properties.Resources.realvista_accounting_taxes_16; }
                if (typ == ImageTyp.Version) { image = Core.Properties.Resources.document_up_16; }
                if (typ == ImageTyp.Back) { image = Core.Properties.Resources.impressions_general_back_16; }
                if (typ == ImageTyp.Next) { image = Core.Properties.Resources.impressions_general_next_16; }
                if (typ == ImageTyp.Wizard) { image = Core.Properties.Resources.supervista_general_wizard_16; }
                if (typ == ImageTyp.Labor) { image = Core.Properties.Resources.realvista_educationicons_laboratory_16; }
                if (typ == ImageTyp.Search) { image = Core.Properties.Resources.realvista_general_zoom_16; }
                if (typ == StyleFactory.ImageTyp.Clouds) { image = Core.Properties.Resources.realvista_communications_clouds_16; }
                if (typ == StyleFactory.ImageTyp.Tools) { image = Core.Properties.Resources.realvista_mobile_tools_16; }
                if (typ == StyleFactory.ImageTyp.Facebook) { image = Core.Properties.Resources.facebook_16; }
                if (typ == ImageTyp.folder) { image = Core.Properties.Resources.impressions_general_folder_16; }
            }
            // Esr and Mahnung appear only in this block. Settings, Support, Info, Webseite and
            // Lizenz are absent, so GetImage(ImageTyp.Info) with the default size returns null.
            if (size == ImageSize.Normal)
            {
                if (typ == ImageTyp.Add) { image = Core.Properties.Resources.impressions_general_add_24; }
                if (typ == ImageTyp.Del) { image = Core.Properties.Resources.impressions_general_delete_24; }
                if (typ == ImageTyp.Copy) { image = Core.Properties.Resources.supervista_general_copy_24; }
                if (typ == ImageTyp.New) { image = Core.Properties.Resources.supervista_general_document_24; }
                if (typ == ImageTyp.Edit) { image = Core.Properties.Resources.supervista_general_edit_24; }
                if (typ == ImageTyp.Save) { image = Core.Properties.Resources.sigma_general_check_mark_24; }
                if (typ == ImageTyp.Cancel) { image = Core.Properties.Resources.sigma_general_cross_24; }
                if (typ == ImageTyp.Mail) { image = Core.Properties.Resources.sigma_general_mail_24; }
                if (typ == ImageTyp.Print) { image = Core.Properties.Resources.realvista_general_printer_24; }
                if (typ == ImageTyp.Dokument) { image = Core.Properties.Resources.realvista_projectmanagment_documents_24; }
                if (typ == ImageTyp.Chart) { image = Core.Properties.Resources.realvista_business_pie_chart_24; }
                if (typ == ImageTyp.In) { image = Core.Properties.Resources.realvista_projectmanagment_insource_24; }
                if (typ == ImageTyp.Out) { image = Core.Properties.Resources.realvista_projectmanagment_outsource_24; }
                if (typ == ImageTyp.Up) { image = Core.Properties.Resources.impressions_general_up_24; }
                if (typ == ImageTyp.Down) { image = Core.Properties.Resources.impressions_general_down_24; }
                if (typ == ImageTyp.Close) { image = Core.Properties.Resources.impressions_general_close_24; }
                if (typ == ImageTyp.Disk) { image = Core.Properties.Resources.sigma_general_diskette_24; }
                if (typ == ImageTyp.Error) { image = Core.Properties.Resources.error_24; }
                if (typ == ImageTyp.Warning) { image = Core.Properties.Resources.warning_24; }
                if (typ == ImageTyp.Door) { image = Core.Properties.Resources.realvista_general_door_24; }
                if (typ == ImageTyp.Book) { image = Core.Properties.Resources.realvista_accounting_accounting_24; }
                if (typ == ImageTyp.Pdf) { image = Core.Properties.Resources.sigma_text_import_export_acrobat_24; }
                if (typ == ImageTyp.Refresh) { image = Core.Properties.Resources.impressions_general_refresh_24; }
                if (typ == ImageTyp.Lastwagen) { image = Core.Properties.Resources.supervista_accounting_truck_24; }
                if (typ == ImageTyp.Kreditkarte) { image = Core.Properties.Resources.supervista_accounting_credit_cards_24; }
                if (typ == ImageTyp.ListeMitUhr) { image = Core.Properties.Resources.supervista_accounting_time_sheet_24; }
                if (typ == ImageTyp.CheckListe) { image = Core.Properties.Resources.supervista_mailicons_blacklist_24; }
                if (typ == ImageTyp.Database) { image = Core.Properties.Resources.realvista_database_database_24; }
                if (typ == ImageTyp.Liste) { image = Core.Properties.Resources.impressions_database_registry_24; }
                if (typ == ImageTyp.Firma) { image = Core.Properties.Resources.realvista_projectmanagment_agency_24; }
                if (typ == ImageTyp.Kontakt) { image = Core.Properties.Resources.windows7_general_administrator_24; }
                if (typ == ImageTyp.Artikel) { image = Core.Properties.Resources.realvista_accounting_inventory_categories_24; }
                if (typ == ImageTyp.Offerte) { image = Core.Properties.Resources.realvista_accounting_order_24; }
                if (typ == ImageTyp.Rechnung) { image = Core.Properties.Resources.realvista_accounting_invoice_24; }
                if (typ == ImageTyp.Esr) { image = Core.Properties.Resources.realvista_accounting_invoice_24_o; }
                if (typ == ImageTyp.Mahnung) { image = Core.Properties.Resources.realvista_accounting_invoice_24_r; }
                if (typ == ImageTyp.Einheit) { image = Core.Properties.Resources.realvista_construction_ruler_24; }
                if (typ == ImageTyp.Waehrung) { image = Core.Properties.Resources.realvista_accounting_money_24; }
                if (typ == ImageTyp.Mwst) { image = Core.Properties.Resources.realvista_accounting_taxes_24; }
                if (typ == ImageTyp.Version) { image = Core.Properties.Resources.document_up_24; }
                if (typ == ImageTyp.Back) { image = Core.Properties.Resources.impressions_general_back_24; }
                if (typ == ImageTyp.Next) { image = Core.Properties.Resources.impressions_general_next_24; }
                if (typ == ImageTyp.Wizard) { image = Core.Properties.Resources.supervista_general_wizard_24; }
                if (typ == ImageTyp.Labor) { image = Core.Properties.Resources.realvista_educationicons_laboratory_24; }
                if (typ == ImageTyp.Search) { image = Core.Properties.Resources.realvista_general_zoom_24; }
                if (typ == StyleFactory.ImageTyp.Clouds) { image = Core.Properties.Resources.realvista_communications_clouds_24; }
                if (typ == StyleFactory.ImageTyp.Tools) { image = Core.Properties.Resources.realvista_mobile_tools_24; }
                if (typ == StyleFactory.ImageTyp.Facebook) { image = Core.Properties.Resources.facebook_24; }
                if (typ == ImageTyp.folder) { image = Core.Properties.Resources.impressions_general_folder_24; }

            }
            // Save, Cancel, Add, Del, Esr and Mahnung have no entry here and return null.
            // Settings, Support, Info, Webseite and Lizenz use resources without a size suffix.
            if (size == ImageSize.Big)
            {
                if (typ == ImageTyp.Copy) { image = Core.Properties.Resources.supervista_general_copy_48; }
                if (typ == ImageTyp.New) { image = Core.Properties.Resources.supervista_general_document_48; }
                if (typ == ImageTyp.Edit) { image = Core.Properties.Resources.supervista_general_edit_48; }
                if (typ == ImageTyp.In) { image = Core.Properties.Resources.realvista_projectmanagment_insource_48; }
                if (typ == ImageTyp.Out) { image = Core.Properties.Resources.realvista_projectmanagment_outsource_48; }
                if (typ == ImageTyp.Up) { image = Core.Properties.Resources.impressions_general_up_48; }
                if (typ == ImageTyp.Down) { image = Core.Properties.Resources.impressions_general_down_48; }
                if (typ == ImageTyp.Close) { image = Core.Properties.Resources.impressions_general_close_48; }
                if (typ == ImageTyp.Mail) { image = Core.Properties.Resources.sigma_general_mail_48; }
                if (typ == ImageTyp.Print) { image = Core.Properties.Resources.realvista_general_printer_48; }
                if (typ == ImageTyp.Dokument) { image = Core.Properties.Resources.realvista_projectmanagment_documents_48; }
                if (typ == ImageTyp.Chart) { image = Core.Properties.Resources.realvista_business_pie_chart_48; }
                if (typ == ImageTyp.Disk) { image = Core.Properties.Resources.sigma_general_diskette_48; }
                if (typ == ImageTyp.Error) { image = Core.Properties.Resources.error_48; }
                if (typ == ImageTyp.Warning) { image = Core.Properties.Resources.warning_48; }
                if (typ == ImageTyp.Door) { image = Core.Properties.Resources.realvista_general_door_48; }
                if (typ == ImageTyp.Book) { image = Core.Properties.Resources.realvista_accounting_accounting_48; }
                if (typ == ImageTyp.Pdf) { image = Core.Properties.Resources.sigma_text_import_export_acrobat_48; }
                if (typ == ImageTyp.Refresh) { image = Core.Properties.Resources.impressions_general_refresh_48; }
                if (typ == ImageTyp.Settings) { image = Core.Properties.Resources.Preference1; }
                if (typ == ImageTyp.Support) { image = Core.Properties.Resources.help; }
                if (typ == ImageTyp.Info) { image = Core.Properties.Resources.info; }
                if (typ == ImageTyp.Webseite) { image = Core.Properties.Resources.Globe1; }
                if (typ == ImageTyp.Lizenz) { image = Core.Properties.Resources.Keys; }
                if (typ == ImageTyp.Lastwagen) { image = Core.Properties.Resources.supervista_accounting_truck_48; }
                if (typ == ImageTyp.Kreditkarte) { image = Core.Properties.Resources.supervista_accounting_credit_cards_48; }
                if (typ == ImageTyp.ListeMitUhr) { image = Core.Properties.Resources.supervista_accounting_time_sheet_48; }
                if (typ == ImageTyp.CheckListe) { image = Core.Properties.Resources.supervista_mailicons_blacklist_48; }
                if (typ == ImageTyp.Database) { image = Core.Properties.Resources.realvista_database_database_48; }
                if (typ == ImageTyp.Liste) { image = Core.Properties.Resources.impressions_database_registry_48; }
                if (typ == ImageTyp.Firma) { image = Core.Properties.Resources.realvista_projectmanagment_agency_48; }
                if (typ == ImageTyp.Kontakt) { image = Core.Properties.Resources.windows7_general_administrator_48; }
                if (typ == ImageTyp.Artikel) { image = Core.Properties.Resources.realvista_accounting_inventory_categories_48; }
                if (typ == ImageTyp.Offerte) { image = Core.Properties.Resources.realvista_accounting_order_48; }
                if (typ == ImageTyp.Rechnung) { image = Core.Properties.Resources.realvista_accounting_invoice_48; }
                if (typ == ImageTyp.Einheit) { image = Core.Properties.Resources.realvista_construction_ruler_48; }
                if (typ == ImageTyp.Waehrung) { image = Core.Properties.Resources.realvista_accounting_money_48; }
                if (typ == ImageTyp.Mwst) { image = Core.Properties.Resources.realvista_accounting_taxes_48; }
                if (typ == ImageTyp.Version) { image = Core.Properties.Resources.document_up_48; }
                if (typ == ImageTyp.Back) { image = Core.Properties.Resources.impressions_general_back_48; }
                if (typ == ImageTyp.Next) { image = Core.Properties.Resources.impressions_general_next_48; }
                if (typ == ImageTyp.Wizard) { image = Core.Properties.Resources.supervista_general_wizard_48; }
                if (typ == ImageTyp.Labor) { image = Core.Properties.Resources.realvista_educationicons_laboratory_48; }
                if (typ == ImageTyp.Search) { image = Core.Properties.Resources.realvista_general_zoom_48; }
                if (typ == StyleFactory.ImageTyp.Clouds) { image = Core.Properties.Resources.realvista_communications_clouds_48; }
                if (typ == StyleFactory.ImageTyp.Tools) { image = Core.Properties.Resources.realvista_mobile_tools_48; }
                if (typ == StyleFactory.ImageTyp.Facebook) { image = Core.Properties.Resources.facebook_48; }
                if (typ == ImageTyp.folder) { image = Core.Properties.Resources.impressions_general_folder_48; }
            }
            return image;
        }
        /// <summary>
        /// Builds a header for a group box from an icon and optional text, adding both to the
        /// parent control rather than to the group box so they can overlap its top edge. They are
        /// found again by "picturebox" or "label" followed by groupbox.Name, so a second call
        /// replaces the image and text instead of adding controls. Group boxes on one parent
        /// therefore need distinct names.
        /// </summary>
        public static void SetGroupBoxStyles(Control control, GroupBox groupbox, ImageTyp typ, string text, ImageSize size = ImageSize.Normal, int offset = 0)
        {
            var pictureboxname = "picturebox" + groupbox.Name;
            // If a control with this name exists but is not a PictureBox, the cast below throws
            // InvalidCastException.
            if (control.Controls.ContainsKey(pictureboxname))
            {
                var picturetemp = (PictureBox)control.Controls[pictureboxname];
                picturetemp.Image = GetImage(typ, size);
                // BringToFront keeps the icon above the group box in z-order, so the group box's
                // border and caption cannot draw over it.
                picturetemp.BringToFront();
            }
            else
            {
                //EIN NEUER ERSTELLEN
                var picture = new PictureBox
                {
                    Name = pictureboxname,
                    Size = new Size(48, 48),
                    SizeMode = PictureBoxSizeMode.AutoSize,
                    Image = GetImage(typ, size),
                };
                // AutoSize makes the PictureBox take the bitmap's dimensions, overriding the 48 x
                // 48 Size set above. SetGroupBoxStylesResize relies on that resulting height being
                // 24 or at least 48.
                control.Controls.Add(picture);
                picture.BringToFront();
            }
            //TEXT
            if (text != string.Empty)
            {
                // Passing an empty text skips the label entirely. No label is created, and a label
                // left from an earlier call keeps its old text and stays visible. The text shown
                // is whatever Utilities.SprachFactory.Get returns for text.
                var labelname = "label" + groupbox.Name;
                if (control.Controls.ContainsKey(labelname))
                {
                    //ALTER LABEL
                    var onwlabel = (Label)control.Controls[labelname];
                    onwlabel.Text = Utilities.SprachFactory.Get(text);
                    onwlabel.BringToFront();
                }
                else
                {
                    //NEUER LABEL
                    var label = new Label
                    {
                        Name = labelname,
                        Text = Utilities.SprachFactory.Get(text),
                        AutoSize = true,
                    };
                    // AutoSize lets the label's width follow its text. This matters because
                    // SetGroupBoxStylesResize sets the label's font afterwards, which can change
                    // its size.
                    control.Controls.Add(label);
                    label.BringToFront();
                }
            }
            // Runs even when only the image changed, so the header always follows the group box's
            // current position and the current shared fonts.
            SetGroupBoxStylesResize(control, groupbox, offset);
        }
        /// <summary>
        /// Both header controls must already exist in controls, because ControlCollection's string
        /// indexer returns null for an unknown name. Calling this for a group box that never
        /// received a non-empty text therefore throws NullReferenceException.
        /// </summary>
        public static void SetGroupBoxIconAndTextVisible(Control.ControlCollection controls, GroupBox groupbox, bool visible)
        {
            controls["picturebox" + groupbox.Name].Visible = visible;
            controls["label" + groupbox.Name].Visible = visible;
        }
        /// <summary>
        /// Only moves the header, so it must be called again whenever the group box moves, because
        /// the header controls are siblings of the group box, not its children. It does nothing
        /// when the picture box is missing. An icon whose height is neither 24 nor at least 48,
        /// such as a Small image, is left where it is together with its label, and the label's font
        /// is not changed.
        /// </summary>
        public static void SetGroupBoxStylesResize(Control control, GroupBox groupbox, int offset = 0)
        {
            if (control.Controls.ContainsKey("picturebox" + groupbox.Name))
            {
                //PICTURE
                var picture = (PictureBox)control.Controls["picturebox" + groupbox.Name];


                // A large icon is raised 18 pixels above the group box's top edge so that it
                // straddles the border. For example, a group box at Top 100 and Left 10 puts the
                // icon at Top 82 and Left 34, and offset shifts only the vertical position.
                if (picture.Height >= 48)
                {
                    picture.Top = groupbox.Top - 18 + offset;
                    picture.Left = groupbox.Left + 24;

                }
                // A 24-pixel icon sits 4 pixels above the top edge and 19 pixels in. With Top 100
                // and Left 10 the icon goes to Top 96 and Left 29.
                if (picture.Height == 24)
                {
                    picture.Top = groupbox.Top - 4 + offset;
                    picture.Left = groupbox.Left + 19;
                }

                //LABEL
                if (control.Controls.ContainsKey("label" + groupbox.Name))
                {
                    var label = (Label)control.Controls["label" + groupbox.Name];

                    // The label sits 5 pixels to the right of a large icon and uses the title
                    // font. Continuing the example with a 48-pixel-wide icon, the label lands at
                    // Top 96 and Left 34 + 48 + 5 = 87.
                    if (picture.Height >= 48)
                    {
                        label.Top = groupbox.Top - 4 + offset;
                        label.Left = picture.Left + picture.Width + 5;
                        label.Font = _fontTitel;
                    }

                    // With a 24-pixel-wide icon at Left 29, the label lands at Top 99 and Left 29
                    // + 24 + 4 = 57. The font is read at this moment, so it reflects any reduction
                    // SetWindowStyles made earlier.
                    if (picture.Height == 24)
                    {
                        label.Top = groupbox.Top - 1 + offset;
                        label.Left = picture.Left + picture.Width + 4;
                        label.Font = _fontRegular;
                    }
                }
            }
        }
        /// <summary>
        /// Puts the image on the left and right-aligns the text, with Overlay letting both share
        /// the same area, so the padding alone decides the space between them. The font is set
        /// before SetButtonPadding measures the text, so the measurement matches the text that gets
        /// drawn.
        /// </summary>
        public static void SetButtonStyles(Button button, ImageTyp typ, ImageSize size = ImageSize.Normal, int offset = 0)
        {
            button.ImageAlign = ContentAlignment.MiddleLeft;
            button.TextAlign = ContentAlignment.MiddleRight;
            button.TextImageRelation = TextImageRelation.Overlay;
            button.Font = _fontSmallRegular;
            button.BackColor = _backgroundButton;
            button.ForeColor = _fontColor;
            button.Image = GetImage(typ, size);
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderColor = _borderButton;
            button.FlatAppearance.BorderSize = 1;
            // Has to come last because the padding depends on Image, Font, Text and Size. Call
            // SetButtonPadding again after changing the button's text or width.
            SetButtonPadding(button, offset);
        }
        /// <summary>
        /// Computes a right padding that pulls the right-aligned text leftwards until it follows
        /// the image with a gap of right pixels. For a button 120 wide with a 24-pixel image and
        /// text measuring 40, the right padding is 120 - (11 + 15 + 24 + 40) = 30. The image then
        /// spans 11 to 35 and the text 50 to 90, leaving a 15-pixel gap. offset adds to the right
        /// padding, moving the text further left by that amount.
        /// </summary>
        public static void SetButtonPadding(Button button, int offset = 0)
        {
            var left = 11;
            var right = 15;
            // Without an image the padding stays as it was, so a button whose kind has no bitmap
            // in the chosen size keeps its previous padding.
            if (button.Image == null) return;
            // A 48-pixel image gets left 17 and right 20, and a 16-pixel image gets left 7 and
            // right 13. Any other width, such as 24, keeps the base values of 11 and 15.
            if (button.Image.Size.Width == 48) { left += 6; right += 5; }
            if (button.Image.Size.Width == 16) { left -= 4; right -= 2; }
            var stringsize = TextRenderer.MeasureText(button.Text, button.Font);
            // The value goes negative when the text is wider than the space left beside the image.
            var xxx = (button.Size.Width - (left + right + button.Image.Size.Width + stringsize.Width));
            button.Padding = new Padding(left, 0, xxx + offset, 0);
        }
        /// <summary>
        /// With the flag cleared the button always returns to _backgroundButton, so any background
        /// it had before the error state is not restored.
        /// </summary>
        public static void SetErrorColor(Button button, bool isError = true)
        {
            if (isError)
            {
                button.BackColor = _errorColor;
            }
            else
            {
                button.BackColor = _backgroundButton;
            }
        }
        /// <summary>
        /// Works the same way for the combo box, restoring _backgroundControl, the colour
        /// SetControlStyles gives to input controls.
        /// </summary>
        public static void SetErrorColor(PrimeMultiColumnComboBox combobox, bool isError = true)
        {
            if (isError)
            {
                combobox.BackColor = _errorColor;
            }
            else
            {
                combobox.BackColor = _backgroundControl;
            }
        }
        /// <summary>
        /// Makes the button blend into the form, with no border and with hover and pressed colours
        /// equal to the form background, so mouse-over and clicks show no change. The image, font
        /// and padding are left as they are.
        /// </summary>
        public static void ClearButtonStyles(Button button)
        {
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseOverBackColor = BackgroundForm;
            button.FlatAppearance.MouseDownBackColor = BackgroundForm;
            button.BackColor = BackgroundForm;
        }
        /// <summary>
        /// Styles the given controls by type, and the first matching branch wins, so a more
        /// specific type must come before its base type. It recurses only into GroupBox children,
        /// so controls inside a Panel or TabControl are reached only if their Controls collection
        /// is passed as well. Fonts are read at call time.
        /// </summary>
        public static void SetControlStyles(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                // This branch comes before the TextBox test, so if this type is also a TextBox it
                // is styled here.
                if (control is PrimeIntegerTextBox textboxNumeric)
                {
                    textboxNumeric.Font = _fontRegular;
                    textboxNumeric.BackColor = _backgroundControl;
                    textboxNumeric.ForeColor = _fontColor;
                }
                else if (control is System.Windows.Forms.TextBox textbox)
                {
                    textbox.Font = _fontRegular;
                    textbox.BackColor = _backgroundControl;
                    textbox.ForeColor = _fontColor;
                }
                else if (control is System.Windows.Forms.GroupBox groupBox)
                {
                    groupBox.Font = _fontRegular;
                    groupBox.ForeColor = _fontColor;
                    // Passes the group box's own Controls, so nested group boxes are styled at any
                    // depth.
                    SetControlStyles(control.Controls);
                }
                else if (control is System.Windows.Forms.ComboBox cmbcontrol)
                {
                    cmbcontrol.Font = _fontRegular;
                    cmbcontrol.BackColor = _backgroundControl;
                    cmbcontrol.ForeColor = _fontColor;
                }
                else if (control is PrimeDateTimePicker dateTimePicker)
                {
                    dateTimePicker.Font = _fontRegular;
                    dateTimePicker.BackColor = _backgroundControl;
                    dateTimePicker.ForeColor = _fontColor;
                }
                else if (control is System.Windows.Forms.CheckBox chkComtrol)
                {
                    chkComtrol.Font = _fontRegular;
                    // A transparent background lets the group box or form colour show behind the
                    // check box instead of the input-control colour.
                    chkComtrol.BackColor = _transparentColor;
                    chkComtrol.ForeColor = _fontColor;
                }
                else if (control is PrimeCheckedListBox chkListComtrol)
                {
                    chkListComtrol.Font = _fontRegular;
                    chkListComtrol.BackColor = _backgroundControl;
                    chkListComtrol.ForeColor = _fontColor;
                }

                else if (control is LinkLabel linklabel)
                {
                    // LinkLabel derives from Label, so its branch must come before the Label
                    // branch to be reached at all. ForeColor covers the text outside links, while
                    // link colours keep their own properties.
                    linklabel.Font = _fontRegular;
                    linklabel.BackColor = _transparentColor;
                    linklabel.ForeColor = _fontColor;
                }
                else if (control is System.Windows.Forms.Label label)
                {
                    label.Font = _fontRegular;
                    label.BackColor = _transparentColor;
                    label.ForeColor = _fontColor;
                }
                else if (control is System.Windows.Forms.Button button)
                {
                    // Buttons get the same colours and border as SetButtonStyles but no image,
                    // alignment or padding, so SetButtonStyles can still be applied afterwards.
                    button.Font = _fontSmallRegular;
                    button.BackColor = _backgroundButton;
                    button.ForeColor = _fontColor;
                    button.FlatStyle = FlatStyle.Flat;
                    button.FlatAppearance.BorderColor = _borderButton;
                    button.FlatAppearance.BorderSize = 1;
                }
                else if (control is System.Windows.Forms.MenuStrip menu)
                {
                    // MenuStrip uses the fixed menu font, which SetWindowStyles never shrinks.
                    menu.Font = _fontMenu;
                    menu.BackColor = _backgroundForm;
                    menu.ForeColor = _fontColor;
                }
            }
        }
        /// <summary>
        /// Children that have no font of their own inherit _fontSmall from the form through ambient
        /// properties.
        /// </summary>
        public static void SetWindowColor(Form control)
        {
            control.Font = _fontSmall;
            control.BackColor = _backgroundForm;
            control.ForeColor = _fontColor;
        }
        /// <summary>
        /// Sizes the form in three bands based on the primary screen's working area, whichever
        /// screen the form is on. AutoScaleMode.None stops Windows Forms from rescaling the layout
        /// when the form font or DPI differs from design time. Call this before the other styling
        /// helpers so they use the fonts chosen here.
        /// </summary>
        public static void SetWindowStyles(Form control)
        {
            control.AutoScaleMode = AutoScaleMode.None;

            // Wide band, leaving 200 pixels at each side and 30 at top and bottom. A 1920 x 1040
            // working area gives Left 200, Top 30, Width 1520 and Height 980, and the fonts keep
            // their initial sizes.
            if (Screen.PrimaryScreen.WorkingArea.Width >= 1900)
            {
                control.WindowState = FormWindowState.Normal;
                control.Top = 30;
                control.Left = 200;
                control.Width = Screen.PrimaryScreen.WorkingArea.Width - 400;
                control.Height = Screen.PrimaryScreen.WorkingArea.Height - 60;
            }
            // Middle band, from 1300 up to 1899 pixels, with half the wide band's margins. A 1600
            // x 860 working area gives Left 100, Top 15, Width 1400 and Height 830.
            if (Screen.PrimaryScreen.WorkingArea.Width >= 1300 && Screen.PrimaryScreen.WorkingArea.Width < 1900)
            {
                control.WindowState = FormWindowState.Normal;
                control.Top = 15;
                control.Left = 100;
                control.Width = Screen.PrimaryScreen.WorkingArea.Width - 200;
                control.Height = Screen.PrimaryScreen.WorkingArea.Height - 30;
                // Shrinks the shared fonts for the whole process, setting the title font to 9.75
                // point and the bold, regular and small regular fonts to 8.25 point. Controls
                // styled before this call keep the old fonts, and nothing here brings back the
                // larger sizes.
                _fontTitel = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular);
                _fontBold = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
                _fontRegular = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
                _fontSmallRegular = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            }
            // Narrow band, below 1300 pixels, where the form is maximized and gets the same font
            // reduction as the middle band.
            if (Screen.PrimaryScreen.WorkingArea.Width < 1300)
            {
                control.WindowState = FormWindowState.Maximized;
                control.Top = 5;
                control.Left = 50;
                control.Width = Screen.PrimaryScreen.WorkingArea.Width - 100;
                control.Height = Screen.PrimaryScreen.WorkingArea.Height - 10;

                _fontTitel = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular);
                _fontBold = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
                _fontRegular = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
                _fontSmallRegular = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            }
            // Runs in every band, so the form's colours and _fontSmall are applied whichever way
            // the size was chosen.
            SetWindowColor(control);
        }
        /// <summary>
        /// Makes the dialog match the control form. A maximized or minimized state is copied
        /// across, and otherwise the dialog takes the control form's exact bounds. CenterParent is
        /// read when the dialog is shown, and since both are the same size, centring keeps the
        /// dialog at the same position.
        /// </summary>
        public static void SetWindowState(Form control, Form dialog)
        {
            if (control.WindowState == FormWindowState.Maximized || control.WindowState == FormWindowState.Minimized)
            {
                dialog.WindowState = control.WindowState;
            }
            else
            {
                dialog.WindowState = FormWindowState.Normal;
                dialog.Top = control.Top;
                dialog.Left = control.Left;
                dialog.Width = control.Width;
                dialog.Height = control.Height;
                dialog.StartPosition = FormStartPosition.CenterParent;
            }
        }
        /// <summary>
        /// Makes the dialog offset pixels narrower and sets its Left to the control form's Left
        /// minus half of offset, using integer division, while its height stays as it was. With
        /// Left 200, Width 1520 and the default offset of 80, the dialog gets Left 160 and Width
        /// 1440. CenterParent can replace that Left when the dialog is shown.
        /// </summary>
        public static void SetWindowWidth(Form control, Form dialog, int offset = 80)
        {
            dialog.Left = control.Left - (offset / 2);
            dialog.Width = control.Width - offset;
            dialog.StartPosition = FormStartPosition.CenterParent;
        }
        /// <summary>
        /// Applies the same rule vertically. A control form at Top 100 with Height 900 and the
        /// default offset gives Top 60 and Height 820, and the width is left untouched.
        /// </summary>
        public static void SetWindowHeight(Form control, Form dialog, int offset = 80)
        {
            dialog.Top = control.Top - (offset / 2);
            dialog.Height = control.Height - offset;
            dialog.StartPosition = FormStartPosition.CenterParent;
        }
        /// <summary>
        /// Anchors the help link, and the optional label, to the top and right, so both follow the
        /// form's right edge when it is resized.
        /// </summary>
        public static void SetWindowHelpLinkPos(LinkLabel link, GroupBox box, Form control, int offset = 0, Label labelslasch = null)
        {
            link.AutoSize = true;
            link.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Centres the link vertically between the parent's top edge and the group box's top,
            // then moves it 3 pixels lower. With box.Top 40 and a link 13 pixels high this gives
            // (27 / 2) + 3 = 16, using integer division.
            link.Top = ((box.Top - link.Height) / 2) + 3;
            var dis_rechts = control.Width - (box.Left + box.Width);
            // The form width cancels out, leaving Left = box.Left + box.Width - link.Width + 4 -
            // offset, so the link ends 4 pixels past the group box's right edge, moved left by
            // offset. With a box at 10 that is 500 wide and a link 60 wide, Left comes to 454.
            // link.Width here relies on AutoSize having already fitted the link to its text.
            link.Left = control.Width - dis_rechts - link.Width + 4 - offset;
            if (labelslasch != null)
            {
                // Places the extra label one pixel higher than the link and 5 pixels to its right,
                // which puts it outside the group box's right edge.
                labelslasch.Top = link.Top - 1;
                labelslasch.Left = link.Left + link.Width + 5;
                labelslasch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            }
        }
    }
}
