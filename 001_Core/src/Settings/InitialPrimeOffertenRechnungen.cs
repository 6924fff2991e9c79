/*
 * Builds the settings store and the lookup tables the quoting and invoicing program reads, in one
 * fixed sequence driven by InitSettings. It creates the menus, then saves and reloads them so each
 * group's OID can be looked up. Next it declares every setting under its menu, attaches choice
 * lists, removes retired keys and writes default values and help texts. It then seeds roles, VAT
 * rates, units, currencies, statuses, a sample contact, quote and invoice, each only while its
 * table is empty. Finally it maps retired report template names to current ones. GetRechnungStatus
 * and GetLieferArt find a row by code or add it from a fixed list, and every write goes through
 * the shared unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DAL;
using DataAccess.Models;
using Core.Login;
using DataAccess;
using Core.Utilities;
using static Core.Settings.SettingsFactory;

namespace Core.Settings
{
    /// <summary>
    /// Subclass of InitSettingsFactory whose InitSettings override does all the work of this class.
    /// It keeps no state of its own apart from the static _context. All reads and writes go through
    /// the inherited _unitOfWork, and its Save calls decide when the rows queued by Insert and the
    /// values written by SettingsFactory.Set are stored.
    /// </summary>
    public class InitialPrimeOffertenRechnungen : InitialSettingsFactory
    {
        #region fields

        /// <summary>
        /// Static, so one value is shared by every instance of this class. InitSettings overwrites
        /// it on each run with the unit of work's context, cast to PrimeOffertenRechnungenModel.
        /// </summary>
        private static PrimeOffertenRechnungenModel _context;

        #endregion

        /// <summary>
        /// Takes the unit of work that every method below uses for repositories, the raw context
        /// and Save. It is handed to the base constructor and also stored in the inherited
        /// _unitOfWork field, so the methods here do not depend on what the base constructor does
        /// with it.
        /// </summary>
        public InitialPrimeOffertenRechnungen(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Runs the whole setup in one pass, and the order of the steps matters. Menus must exist
        /// and be reloaded before GetSettingsMenuOid is called, and settings are declared before
        /// their choice lists, defaults and help texts. Contact, VAT, unit and currency rows must
        /// be seeded before InitOffertenRechnungen looks them up for the sample quote and invoice.
        /// The template migration runs after all defaults, and base.InitSettings runs last.
        /// </summary>
        public override void InitSettings()
        {
            // Numbers the entries within one block and is post-incremented by every call. It
            // starts at 1 here and is reset to 1 before each settings group below, so it counts
            // within a menu, not across the whole store. Example: the Allgemein group uses 1 to 31
            // and the Schrift group starts again at 1.
            var order = 1;
            // Start value only. Every settings group below replaces it with the OID that
            // GetSettingsMenuOid returns for that group's menu, before any InitSetting call
            // receives it.
            Guid? groupOid = Guid.Empty;

            // The cast throws InvalidCastException if the unit of work holds any other context
            // type. That would stop the setup before this method has created a single menu.
            _context = (PrimeOffertenRechnungenModel)_unitOfWork.Context;

            // Creates the eighteen menus, numbered 1 to 18 by the post-increment. The second
            // argument is the Tops value that every later call uses to address the menu, and the
            // third is its German caption. A menu added here also needs its own settings block
            // below, opened by a GetSettingsMenuOid lookup for its Tops value.
            InitSettingMenu(order++, Tops.Allgemein, "Allgemein");
            InitSettingMenu(order++, Tops.Schrift, "Schrift");
            InitSettingMenu(order++, Tops.Kontakte, "Kontakte");
            InitSettingMenu(order++, Tops.Artikel, "Artikel");
            InitSettingMenu(order++, Tops.Offerten, "Offerten");
            InitSettingMenu(order++, Tops.Auftragsbestatigung, "Auftragsbestätigung");
            InitSettingMenu(order++, Tops.Rechnungen, "Rechnungen");
            InitSettingMenu(order++, Tops.Esr, "Einzahlungsschein");
            InitSettingMenu(order++, Tops.Quittung, "Quittung");
            InitSettingMenu(order++, Tops.Lieferscheine, "Lieferscheine");
            InitSettingMenu(order++, Tops.Ruestschein, "Rüstschein");
            InitSettingMenu(order++, Tops.ErsteMahnung, "Erste Mahnung");
            InitSettingMenu(order++, Tops.ZweiteMahnung, "Zweite Mahnung");
            InitSettingMenu(order++, Tops.DritteMahnung, "Dritte Mahnung");
            InitSettingMenu(order++, Tops.SeitenEinrichten, "Seiten einrichten");
            InitSettingMenu(order++, Tops.BenutzerFelder, "Individuelle Felder");
            InitSettingMenu(order++, Tops.Buchhaltung, "Buchhaltung");
            InitSettingMenu(order++, Tops.SuperAdmin, "Prime Software");
            // The menus are saved and LoadSettingMenuData is called before the first
            // GetSettingsMenuOid lookup. Every settings group below is tied to its menu only
            // through the OID that lookup returns, so keep these two calls ahead of the settings
            // blocks.
            _unitOfWork.Save();
            LoadSettingMenuData();


            /*
             * Settings Einträge
             */

            order = 1;
            // Every block from here on follows one pattern: reset order, fetch the menu's OID,
            // then declare its settings. The arguments are the running order, a second number of
            // 1, 2 or 3 that never decreases within a group, the key, the German label, a Boolean
            // flag, an editor type string, an empty string and the group OID. The same key, for
            // example Keys.Firma, is declared again under Esr and SuperAdmin. A setting is
            // therefore addressed by its menu together with its key, as every later DefaultSetting
            // and SettingsFactory call shows.
            groupOid = GetSettingsMenuOid(Tops.Allgemein);

            // The editor types used in this method are Textbox, TextboxInt, TextboxDezi2,
            // TextboxMuli, TextboxMuliSmall, TextboxHtml, TextboxHtmlBig, TextboxFile,
            // TextboxFileJpg, TextboxFilePdf, TextboxFileExe, Combobox, Schriften, YesNo, Checkbox
            // and CheckboxNoSpace. They are plain strings, so the compiler does not catch a
            // misspelt type; copy an existing spelling such as TextboxMuli exactly.
            InitSetting(order++, 1, Keys.Firma, "Firma", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.Adresse, "Adresse", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.Postfach, "Postfach", false, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.Plz, "PLZ", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.Ort, "Ort", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.Land, "Land", false, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.Telefon, "Telefon", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.Mobile, "Mobile", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.Fax, "Fax", false, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.IBAN, "IBAN Ihres Bankkontos", true, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.MWST, "Ihre MWST Nr.", false, "Textbox", "", groupOid);
            // YesNo and checkbox settings get their defaults later as the strings "True" or
            // "False", not as bool values. MwstPflicht, for example, is written as "True" in the
            // Allgemein defaults.
            InitSetting(order++, 2, Keys.MwstPflicht, "MWST ausweisen? MWST-pflichtig?", false, "YesNo", "", groupOid);
            InitSetting(order++, 2, Keys.Email, "Email", true, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.Webseite, "Webseite", false, "Textbox", "", groupOid);
            // Every setting declared with the Combobox type in this method gets its choice list
            // later through SetDataSetting. Its default is always one of that list's Value
            // strings. For ArtikelOrPos the list holds Positionen and Artikel-Nr., and the default
            // is Positionen, so a renamed Value needs the matching default changed as well.
            InitSetting(order++, 2, Keys.ArtikelOrPos, "Artikel-Nr. oder Positionen-Nr?", false, "Combobox", "", groupOid);
            InitSetting(order++, 2, Keys.ArtikelSpace, "Abstand zwischen den Artikelpositionen", false, "Combobox", "", groupOid);
            InitSetting(order++, 2, Keys.PostText, "Absender und PP im Covertfenster", false, "Combobox", "", groupOid);
            InitSetting(order++, 2, Keys.PreisTyp, "Preis pro Einheit", false, "Combobox", "", groupOid);
            InitSetting(order++, 2, Keys.BetragTyp, "Betrag", false, "Combobox", "", groupOid);
            // The rounding rule is only named in the label here. Its default is written later as
            // "True", next to SubTotal and DocID, which start as "False".
            InitSetting(order++, 2, Keys.ChfRunden, "Runden auf 5Rp", false, "YesNo", "", groupOid);
            InitSetting(order++, 2, Keys.SubTotal, "Zwischentotal nach Titel", false, "YesNo", "", groupOid);
            InitSetting(order++, 3, Keys.Slogan, "Slogan", false, "TextboxMuliSmall", "", groupOid);
            // A TextboxFileJpg entry. Its default is built later from Application.StartupPath, the
            // folder of the running executable, plus the file name Musterlogo.jpg, so the sample
            // logo resolves relative to the installed program and not to the current working
            // directory.
            InitSetting(order++, 3, Keys.Logo, "Logo Bild (minimum 300 Pixel)", false, "TextboxFileJpg", "", groupOid);
            // The ranges in these three labels are only text, and nothing in this file checks
            // them. The defaults written later, 63 for the height and 481 for the width, and the
            // height of 83 that the template migration may set, all fall inside the label ranges
            // of 40 - 150 and 100 - 600.
            InitSetting(order++, 3, Keys.LogoAbstand, "Abstand des Logos von links (0 - 400)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 3, Keys.LogoHeight, "Höhe des Logos (40 - 150)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 3, Keys.LogoWidth, "Breite des Logos (100 - 600)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 3, Keys.LogoOnlyFirstPage, "Logo nur auf erster Seite zeigen?", false, "YesNo", "", groupOid);
            InitSetting(order++, 3, Keys.Couvert, "Briefumschlag mit", false, "Combobox", "", groupOid);
            InitSetting(order++, 3, Keys.PapierTyp, "Verwenden Sie eigenes Briefpapier?", false, "Combobox", "", groupOid);
            InitSetting(order++, 3, Keys.DocID, "Dokument-ID darstellen", false, "YesNo", "", groupOid);
            InitSetting(order++, 3, Keys.ShowWaehrungen, "Währung in der Übersicht anzeigen?", false, "YesNo", "", groupOid);

            //schrift
            order = 1;
            // All font sizes in this group are TextboxInt entries, and most labels state that 0
            // hides the element. The defaults written later range from 8 for the slogan and page
            // number up to 14 for the title.
            groupOid = GetSettingsMenuOid(Tops.Schrift);

            // The only entry with the Schriften editor type. Its default is a font file name,
            // arial.ttf, rather than a font family name.
            InitSetting(order++, 1, Keys.Schriftart, "Schriftart", true, "Schriften", "", groupOid);
            InitSetting(order++, 1, Keys.PostAdresseSize, "Schriftgrösse Empfänger-Adresse (0=ausblenden)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.FirmaAdresseSize, "Schriftgrösse Absender-Adresse (0=ausblenden)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.FirmaKontaktSize, "Schriftgrösse Absender-Tel/Fax/Email/WWW", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.OrtDatumSize, "Schriftgrösse Ort/Datum (0=ausblenden)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.SloganTextSize, "Schriftgrösse Slogan (0=ausblenden)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.PageNrTextSize, "Schriftgrösse Seitennummer (0=ausblenden)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 2, Keys.TitelSize, "Schriftgrösse Titel (0=ausblenden)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 2, Keys.HeaderTextSize, "Schriftgrösse Header-Daten (unterhalb Titel)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 2, Keys.ArtikelTextSize, "Schriftgrösse Artikel/Positionen (0=ausblenden)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 2, Keys.StartTextSize, "Schriftgrösse Einleitungstext (0=ausblenden)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 2, Keys.EndTextSize, "Schriftgrösse Abschlusstext (0=ausblenden)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 2, Keys.RuestscheinTextSize, "Schriftgrösse Rüstschein", true, "TextboxInt", "", groupOid);

            //kontakte
            order = 1;
            // Kontakte, Artikel, Offerten and Rechnungen each declare Keys.CounterStart under its
            // own menu, with a different label. The four starting numbers 5000, 9000, 2000 and
            // 4000 are written after the cleanup step, and the sample contact, articles, quote and
            // invoice seeded at the end take exactly these first numbers.
            groupOid = GetSettingsMenuOid(Tops.Kontakte);

            InitSetting(order++, 1, Keys.CounterStart, "Beginn der Kunden Nr.", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.AdresseAnrede, "Anrede in der Empfängeradresse?", false, "YesNo", "", groupOid);

            //artikel
            order = 1;
            groupOid = GetSettingsMenuOid(Tops.Artikel);

            InitSetting(order++, 1, Keys.CounterStart, "Beginn der Artikel Nr.", true, "TextboxInt", "", groupOid);
            // Sorting choice with the list Name and Nummer, whose captions and Values are the
            // same. The default is Name.
            InitSetting(order++, 1, Keys.ArtikelSort, "Sortierung der Artikel nach", true, "Combobox", "", groupOid);
            // Both decimal place counts default to "2". They are stored as strings in TextboxInt
            // entries, like every other number in this settings store.
            InitSetting(order++, 1, Keys.MengeKommastellen, "Anzahl Kommastellen bei der Menge", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.PreisKommastellen, "Anzahl Kommastellen beim Preis", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.MengeLinksOderRechts, "Menge links oder rechtsbündig?", false, "Combobox", "", groupOid);

            //offerten
            order = 1;
            groupOid = GetSettingsMenuOid(Tops.Offerten);

            // Only Offerten and Rechnungen declare DataListTimeRange. Both later receive the same
            // list of day counts and both default to "all".
            InitSetting(order++, 1, Keys.DataListTimeRange, "Auswahl des Anzeige-Zeitraums der Liste", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.Template, "Auswahl der Vorlage", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.Titel, "Titel", true, "Textbox", "", groupOid);
            // The Show* column keys are repeated in the Offerten, Auftragsbestatigung, Rechnungen,
            // Quittung, Lieferscheine and three Mahnung groups. Each group gets its own entry
            // under its own menu, with its own default below, so switching a column on for quotes
            // leaves the invoice value as it is.
            InitSetting(order++, 1, Keys.ShowPosition, "Position/Artikelnr. Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPreis, "Preis Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowMwst, "Mwst-Satz Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowRabatt, "Rabatt Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowBetrag, "Betrag Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowGueltigBis, "Gültig bis zeigen", false, "CheckboxNoSpace", "", groupOid);
            // In every run of column checkboxes in this method, each entry but the last uses
            // CheckboxNoSpace and the last uses Checkbox. ShowVersion closes the Offerten run in
            // this way, ShowBetrag closes the Auftragsbestatigung run, and ShowZahlbarBis closes
            // the Rechnungen run.
            InitSetting(order++, 1, Keys.ShowVersion, "Version zeigen", false, "Checkbox", "", groupOid);
            InitSetting(order++, 1, Keys.CounterStart, "Beginn der Offerten Nr.", true, "TextboxInt", "", groupOid);
            // Validity period in days, written later as "30". It sits next to the Offerten
            // CounterStart, whose default of 2000 is also the number of the sample quote.
            InitSetting(order++, 1, Keys.TageGueltig, "Anzahl Tage gültig", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.UnsereReferenz, "Unsere Referenz", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.AbsenderName, "Unterschrift Name", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.AbsenderFunktion, "Unterschrift Funktion", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.AbsenderUnterschrift, "Unterschrift Bild", false, "TextboxFileJpg", "", groupOid);
            // The only Zahlungsbedingungen entry in this method, and it is declared for Offerten
            // alone. The default closing text of quotes starts with the placeholder
            // {Zahlungsbedingungen}.
            InitSetting(order++, 1, Keys.Zahlungsbedingungen, "Zahlungsbedingungen", false, "TextboxMuliSmall", "", groupOid);
            InitSetting(order++, 2, Keys.SendPerMail, "Checkbox per Mail senden ausgewählt", false, "YesNo", "", groupOid);
            // Declared for Offerten only. Rechnungen once carried the same key, which the cleanup
            // step below removes from that group. Its default is a one-sentence consent text.
            InitSetting(order++, 2, Keys.UnterschriftsText, "Text Unterschriften Kunden", true, "TextboxMuliSmall", "", groupOid);
            InitSetting(order++, 2, Keys.EmailText, "Emailtext", true, "TextboxMuli", "", groupOid);
            // Intro and closing texts hold placeholders in braces such as {AnredeKontakt}. Their
            // defaults are assembled from shared phrases further down, and the help text set for
            // them lists all the placeholders that may be used.
            InitSetting(order++, 2, Keys.EinleitungsText, "Einleitungstext", true, "TextboxHtmlBig", "", groupOid);
            InitSetting(order++, 2, Keys.AbschlussText, "Abschlusstext", true, "TextboxHtmlBig", "", groupOid);

            //AUFTRAG
            order = 1;
            // Auftragsbestatigung, Quittung, Lieferscheine and the three Mahnung groups declare
            // neither CounterStart nor DataListTimeRange. Only the document groups Offerten and
            // Rechnungen declare both.
            groupOid = GetSettingsMenuOid(Tops.Auftragsbestatigung);

            InitSetting(order++, 1, Keys.Template, "Auswahl der Vorlage", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.Titel, "Titel", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPosition, "Position/Artikelnr. Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPreis, "Preis Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowMwst, "Mwst-Satz Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowRabatt, "Rabatt Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowBetrag, "Betrag Spalte zeigen", false, "Checkbox", "", groupOid);
            InitSetting(order++, 1, Keys.EmailText, "Emailtext", true, "TextboxMuli", "", groupOid);
            InitSetting(order++, 2, Keys.EinleitungsText, "Einleitungstext", true, "TextboxHtmlBig", "", groupOid);
            InitSetting(order++, 2, Keys.AbschlussText, "Abschlusstext", true, "TextboxHtmlBig", "", groupOid);

            //rechnungen
            order = 1;
            groupOid = GetSettingsMenuOid(Tops.Rechnungen);

            // Takes the same DataListTimeRange choice list as Offerten, and its default is
            // likewise "all".
            InitSetting(order++, 1, Keys.DataListTimeRange, "Auswahl des Anzeige-Zeitraums der Liste", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.Template, "Auswahl der Vorlage", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.Titel, "Titel", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPosition, "Position/Artikelnr. Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPreis, "Preis Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowMwst, "Mwst-Satz Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowRabatt, "Rabatt Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowBetrag, "Betrag Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowZahlbarBis, "Zahlbar bis zeigen", false, "Checkbox", "", groupOid);
            // Invoice numbering starts at 4000 by default. The sample invoice seeded at the end
            // uses RechnungsNr 4000 and is looked up again by that number.
            InitSetting(order++, 1, Keys.CounterStart, "Beginn der Rechnungs Nr.", true, "TextboxInt", "", groupOid);
            // Payment term in days. The default is "30" here and "10" in all three Mahnung groups,
            // and the sample invoice uses the same 30 days for both ZahlungsTage and Frist.
            InitSetting(order++, 1, Keys.ZahlbarBis, "Zahlbar bis [Tage]", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.UnsereReferenz, "Unsere Referenz", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.AbsenderName, "Unterschrift Name", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.AbsenderFunktion, "Unterschrift Funktion", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.AbsenderUnterschrift, "Unterschrift Bild", false, "TextboxFileJpg", "", groupOid);
            InitSetting(order++, 2, Keys.EmailText, "Emailtext", true, "TextboxMuli", "", groupOid);
            // The only intro or closing text in this method that uses TextboxHtml; every other
            // one, including the Rechnungen closing text below, uses TextboxHtmlBig.
            InitSetting(order++, 2, Keys.EinleitungsText, "Einleitungstext", true, "TextboxHtml", "", groupOid);
            InitSetting(order++, 2, Keys.AbschlussText, "Abschlusstext", true, "TextboxHtmlBig", "", groupOid);
            InitSetting(order++, 2, Keys.SendPerMail, "Checkbox per Mail senden ausgewählt", false, "YesNo", "", groupOid);
            // Written later as "False". It is the last entry of the Rechnungen group, with second
            // number 2.
            InitSetting(order++, 2, Keys.Lieferadresse, "Lieferadresse im Header darstellen?", false, "YesNo", "", groupOid);

            //esr
            order = 1;
            // The Esr group repeats the payee keys Firma, Adresse, Postfach, Plz and Ort with
            // second number 2, separate from the Allgemein entries of the same keys. The defaults
            // give both sets the same sample company and street, but Plz is CH-8080 under
            // Allgemein and 8080 here.
            groupOid = GetSettingsMenuOid(Tops.Esr);

            InitSetting(order++, 1, Keys.Template, "Auswahl der Vorlage", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.BankName, "Bank Name", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.BankPlz, "Bank PLZ", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.BankOrt, "Bank Ort", true, "Textbox", "", groupOid);
            // QR-IBAN and QR-ID are both plain Textbox entries. Their defaults are sample values,
            // and the QR-ID also gets a long help text further down.
            InitSetting(order++, 1, Keys.QrIBAN, "QR-IBAN (Muss bei der Bank bestellt werden!)", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.Bankreferenz, "QR-ID (Wenn von der Bank nicht angegeben 0 eintragen!)", true, "Textbox", "", groupOid);
            // Two layout switches for combining the payment slip with an invoice or a reminder on
            // one page. Both are written later as "False", together with InklEsr.
            InitSetting(order++, 1, Keys.EsrOnePage, "ESR und Rechnung auf einer Seite", false, "YesNo", "", groupOid);
            InitSetting(order++, 1, Keys.EsrMahnungOnePage, "ESR und Mahnung auf einer Seite", false, "YesNo", "", groupOid);
            InitSetting(order++, 1, Keys.EmailText, "Emailtext", true, "TextboxMuli", "", groupOid);
            InitSetting(order++, 2, Keys.Firma, "Firma", true, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.Adresse, "Adresse", true, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.Postfach, "Postfach", false, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.Plz, "PLZ", true, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.Ort, "Ort", true, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.InklEsr, "Checkbox inkl. ESR ausgewählt", false, "YesNo", "", groupOid);
            InitSetting(order++, 2, Keys.Titel, "Titel", true, "Textbox", "", groupOid);
            // The Esr closing text is the only one in this method declared with the flag false and
            // the short label Text. No default is written for it, while the sample invoice stores
            // an empty EsrAbschlussText.
            InitSetting(order++, 2, Keys.AbschlussText, "Text", false, "TextboxHtmlBig", "", groupOid);

            //quittung
            order = 1;
            groupOid = GetSettingsMenuOid(Tops.Quittung);

            InitSetting(order++, 1, Keys.Template, "Auswahl der Vorlage", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.Titel, "Titel", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPosition, "Position/Artikelnr. Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPreis, "Preis Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowMwst, "Mwst-Satz Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowRabatt, "Rabatt Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowBetrag, "Betrag Spalte zeigen", false, "Checkbox", "", groupOid);
            InitSetting(order++, 1, Keys.EmailText, "Emailtext", true, "TextboxMuli", "", groupOid);
            InitSetting(order++, 2, Keys.EinleitungsText, "Einleitungstext", true, "TextboxHtmlBig", "", groupOid);
            InitSetting(order++, 2, Keys.AbschlussText, "Abschlusstext", true, "TextboxHtmlBig", "", groupOid);

            //Lieferschein
            order = 1;
            // Lieferscheine adds ShowZahlungsArt and ShowZahlbarBis to the shared column keys, and
            // a YesNo entry for the recipient's phone number after the checkbox run.
            groupOid = GetSettingsMenuOid(Tops.Lieferscheine);

            InitSetting(order++, 1, Keys.Template, "Auswahl der Vorlage", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.Titel, "Titel", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPosition, "Position/Artikelnr. Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPreis, "Preis Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowMwst, "Mwst-Satz Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowRabatt, "Rabatt Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowBetrag, "Betrag Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowZahlungsArt, "Zahlungsart zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowZahlbarBis, "Zahlbar bis zeigen", false, "Checkbox", "", groupOid);
            InitSetting(order++, 1, Keys.ShowTelefon, "Telefonnr. des Empfängers ausgeben", false, "YesNo", "", groupOid);
            InitSetting(order++, 1, Keys.EmailText, "Emailtext", true, "TextboxMuli", "", groupOid);
            InitSetting(order++, 2, Keys.EinleitungsText, "Einleitungstext", true, "TextboxHtmlBig", "", groupOid);
            InitSetting(order++, 2, Keys.AbschlussText, "Abschlusstext", true, "TextboxHtmlBig", "", groupOid);

            //Ruestschein
            order = 1;
            // Ruestschein declares only a template and a title. Its template list later holds
            // Liste and Paletten instead of .rdlc file names, and its default is Liste.
            groupOid = GetSettingsMenuOid(Tops.Ruestschein);

            InitSetting(order++, 1, Keys.Template, "Auswahl der Vorlage", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.Titel, "Titel", true, "Textbox", "", groupOid);

            //ErsteMahnung
            order = 1;
            // The three Mahnung groups declare the same fourteen keys in the same order and differ
            // only in their defaults below: titles, texts, and MahnArtikelNr Mahn1, Mahn2 and
            // Mahn3.
            groupOid = GetSettingsMenuOid(Tops.ErsteMahnung);

            InitSetting(order++, 1, Keys.Template, "Auswahl der Vorlage", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.Titel, "Titel", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPosition, "Position/Artikelnr. Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPreis, "Preis Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowMwst, "Mwst-Satz Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowRabatt, "Rabatt Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowBetrag, "Betrag Spalte zeigen", false, "Checkbox", "", groupOid);
            InitSetting(order++, 1, Keys.ZahlbarBis, "Zahlbar bis [Tage]", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.EmailText, "Emailtext", true, "TextboxMuli", "", groupOid);
            // A TextboxDezi2 entry, written as "0" in all three reminder groups. The sample
            // article seeded at the end with the name Mahngebühren has its own price of 35.0, and
            // nothing in this file links the two values.
            InitSetting(order++, 1, Keys.Mahngebuhren, "Mahngebühren", true, "TextboxDezi2", "", groupOid);
            InitSetting(order++, 1, Keys.MahnArtikelNr, "Mahngebühren ArtikelNr", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.MahnArtikelText, "Mahngebühren Text", true, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.EinleitungsText, "Einleitungstext", true, "TextboxHtmlBig", "", groupOid);
            InitSetting(order++, 2, Keys.AbschlussText, "Abschlusstext", true, "TextboxHtmlBig", "", groupOid);

            //ZweiteMahnung
            order = 1;
            groupOid = GetSettingsMenuOid(Tops.ZweiteMahnung);

            InitSetting(order++, 1, Keys.Template, "Auswahl der Vorlage", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.Titel, "Titel", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPosition, "Position/Artikelnr. Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPreis, "Preis Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowMwst, "Mwst-Satz Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowRabatt, "Rabatt Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowBetrag, "Betrag Spalte zeigen", false, "Checkbox", "", groupOid);
            InitSetting(order++, 1, Keys.ZahlbarBis, "Zahlbar bis [Tage]", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.EmailText, "Emailtext", true, "TextboxMuli", "", groupOid);
            InitSetting(order++, 1, Keys.Mahngebuhren, "Mahngebühren", true, "TextboxDezi2", "", groupOid);
            InitSetting(order++, 1, Keys.MahnArtikelNr, "Mahngebühren ArtikelNr", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.MahnArtikelText, "Mahngebühren Text", true, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.EinleitungsText, "Einleitungstext", true, "TextboxHtmlBig", "", groupOid);
            InitSetting(order++, 2, Keys.AbschlussText, "Abschlusstext", true, "TextboxHtmlBig", "", groupOid);

            //DritteMahnung
            order = 1;
            groupOid = GetSettingsMenuOid(Tops.DritteMahnung);

            InitSetting(order++, 1, Keys.Template, "Auswahl der Vorlage", true, "Combobox", "", groupOid);
            InitSetting(order++, 1, Keys.Titel, "Titel", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPosition, "Position/Artikelnr. Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowPreis, "Preis Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowMwst, "Mwst-Satz Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowRabatt, "Rabatt Spalte zeigen", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.ShowBetrag, "Betrag Spalte zeigen", false, "Checkbox", "", groupOid);
            InitSetting(order++, 1, Keys.ZahlbarBis, "Zahlbar bis [Tage]", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.EmailText, "Emailtext", true, "TextboxMuli", "", groupOid);
            InitSetting(order++, 1, Keys.Mahngebuhren, "Mahngebühren", true, "TextboxDezi2", "", groupOid);
            InitSetting(order++, 1, Keys.MahnArtikelNr, "Mahngebühren ArtikelNr", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.MahnArtikelText, "Mahngebühren Text", true, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.EinleitungsText, "Einleitungstext", true, "TextboxHtmlBig", "", groupOid);
            InitSetting(order++, 2, Keys.AbschlussText, "Abschlusstext", true, "TextboxHtmlBig", "", groupOid);

            //Benutzerfelder
            order = 1;
            // Eight custom field names each for contacts, quotes and invoices, distinguished by
            // second number 1, 2 and 3. None gets a default value, and each set of eight shares
            // one help text assigned in the loops further down.
            groupOid = GetSettingsMenuOid(Tops.BenutzerFelder);

            InitSetting(order++, 1, Keys.BenutzerFeldKontakt1, "Name Kontakt-Feld 1 (z.B. Automarke)", false, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.BenutzerFeldKontakt2, "Name Kontakt-Feld 2 (z.B. Automodell)", false, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.BenutzerFeldKontakt3, "Name Kontakt-Feld 3 (z.B. Kilometerstand)", false, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.BenutzerFeldKontakt4, "Name Kontakt-Feld 4", false, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.BenutzerFeldKontakt5, "Name Kontakt-Feld 5", false, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.BenutzerFeldKontakt6, "Name Kontakt-Feld 6 [nur Intern]", false, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.BenutzerFeldKontakt7, "Name Kontakt-Feld 7 [nur Intern]", false, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.BenutzerFeldKontakt8, "Name Kontakt-Feld 8 [nur Intern]", false, "Textbox", "", groupOid);
            // The bracketed parts of these labels give the header side of each field: quote and
            // invoice fields 1 to 4 are labelled rechts, and 5 to 8 are labelled links.
            InitSetting(order++, 2, Keys.BenutzerFeldOfferte1, "Name Offerten-Feld 1 [Header rechts]", false, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.BenutzerFeldOfferte2, "Name Offerten-Feld 2 [Header rechts]", false, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.BenutzerFeldOfferte3, "Name Offerten-Feld 3 [Header rechts]", false, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.BenutzerFeldOfferte4, "Name Offerten-Feld 4 [Header rechts]", false, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.BenutzerFeldOfferte5, "Name Offerten-Feld 5 [Header links]", false, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.BenutzerFeldOfferte6, "Name Offerten-Feld 6 [Header links]", false, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.BenutzerFeldOfferte7, "Name Offerten-Feld 7 [Header links]", false, "Textbox", "", groupOid);
            InitSetting(order++, 2, Keys.BenutzerFeldOfferte8, "Name Offerten-Feld 8 [Header links]", false, "Textbox", "", groupOid);
            InitSetting(order++, 3, Keys.BenutzerFeldRechnung1, "Name Rechnungs-Feld 1 [Header rechts]", false, "Textbox", "", groupOid);
            InitSetting(order++, 3, Keys.BenutzerFeldRechnung2, "Name Rechnungs-Feld 2 [Header rechts]", false, "Textbox", "", groupOid);
            InitSetting(order++, 3, Keys.BenutzerFeldRechnung3, "Name Rechnungs-Feld 3 [Header rechts]", false, "Textbox", "", groupOid);
            InitSetting(order++, 3, Keys.BenutzerFeldRechnung4, "Name Rechnungs-Feld 4 [Header rechts]", false, "Textbox", "", groupOid);
            InitSetting(order++, 3, Keys.BenutzerFeldRechnung5, "Name Rechnungs-Feld 5 [Header links]", false, "Textbox", "", groupOid);
            InitSetting(order++, 3, Keys.BenutzerFeldRechnung6, "Name Rechnungs-Feld 6 [Header links]", false, "Textbox", "", groupOid);
            InitSetting(order++, 3, Keys.BenutzerFeldRechnung7, "Name Rechnungs-Feld 7 [Header links]", false, "Textbox", "", groupOid);
            InitSetting(order++, 3, Keys.BenutzerFeldRechnung8, "Name Rechnungs-Feld 8 [Header links]", false, "Textbox", "", groupOid);

            //Seiteneinrichten
            order = 1;
            // All spacing entries use TextboxDezi2, and each label carries the value written as
            // its default later. Example: SeitenrandOben reads normal 3.90cm and defaults to
            // "3.90", and AbsenderSpaceTop reads 0.00cm and defaults to "0.00".
            groupOid = GetSettingsMenuOid(Tops.SeitenEinrichten);

            InitSetting(order++, 1, Keys.SeitenrandLinks, "Seitenrand Links (normal 2.00cm)", true, "TextboxDezi2", "", groupOid);
            InitSetting(order++, 1, Keys.SeitenrandRechts, "Seitenrand Rechts (normal 1.50cm)", true, "TextboxDezi2", "", groupOid);
            InitSetting(order++, 1, Keys.SeitenrandOben, "Seitenrand Oben (normal 3.90cm)", true, "TextboxDezi2", "", groupOid);
            InitSetting(order++, 1, Keys.SeitenrandUnten, "Seitenrand Unten (normal 1.50cm)", true, "TextboxDezi2", "", groupOid);
            InitSetting(order++, 1, Keys.LogoSpaceTop, "Abstand Oben zum Logo (normal 1.00cm)", true, "TextboxDezi2", "", groupOid);
            InitSetting(order++, 1, Keys.AbsenderSpaceTop, "Abstand Oben zum Absender (normal 0.00cm)", true, "TextboxDezi2", "", groupOid);
            InitSetting(order++, 1, Keys.OrtDatumSpaceTop, "Abstand Oben zum Ort, Datum (normal 5.90cm)", true, "TextboxDezi2", "", groupOid);
            InitSetting(order++, 1, Keys.TitelSpaceTop, "Abstand Oben zum Titel (normal 1.00cm)", true, "TextboxDezi2", "", groupOid);
            // The three PDF background entries use TextboxFilePdf and receive no default, unlike
            // the spacing values above them.
            InitSetting(order++, 1, Keys.PdfTemplate1, "Seitenhintergrund PDF-Template erste Seite", false, "TextboxFilePdf", "", groupOid);
            InitSetting(order++, 1, Keys.PdfTemplate2, "Seitenhintergrund PDF-Template folge Seiten", false, "TextboxFilePdf", "", groupOid);
            InitSetting(order++, 1, Keys.PdfTemplate3, "Seitenhintergrund PDF-Template ESR Seite", false, "TextboxFilePdf", "", groupOid);
            // The four Hide flags and PostPrintSend are all written later as "False".
            // PostPrintSend closes the checkbox run and uses Checkbox.
            InitSetting(order++, 1, Keys.HideLogo, "Das Logo verbergen?", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.HideFirmaAdress, "Die Firmenadresse verbergen?", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.HideSlogan, "Den Slogan verbergen?", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.HideSeitenNr, "Die Seitennummer verbergen?", false, "CheckboxNoSpace", "", groupOid);
            InitSetting(order++, 1, Keys.PostPrintSend, "Drucken über Post Print und Send? (post.ch/printandsend)", false, "Checkbox", "", groupOid);

            //Buchhaltung
            order = 1;
            // The account numbers are TextboxInt entries with defaults of 1020, 1100, 3000 and
            // 3805. Keys.MWST is declared again in this group as a plain Textbox for a code,
            // defaulting to F1, and is kept apart from the VAT number stored under the same key in
            // Allgemein.
            groupOid = GetSettingsMenuOid(Tops.Buchhaltung);

            // The program path uses TextboxFileExe and defaults to a fixed path under Program
            // Files (x86). The accounting file uses TextboxFile and gets no default.
            InitSetting(order++, 1, Keys.Programm, "Buchhaltungsprogramm Exe", false, "TextboxFileExe", "", groupOid);
            InitSetting(order++, 1, Keys.File, "Buchhaltungsfile", false, "TextboxFile", "", groupOid);
            InitSetting(order++, 1, Keys.KontoBank, "Konto Bank", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.KontoDebitoren, "Konto Debitoren (Forderungen)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 1, Keys.Vereinnahmt, "Vereinnahmte Buchnungen", true, "Checkbox", "", groupOid);
            InitSetting(order++, 2, Keys.KontoErlöse, "Konto Erlöse", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 2, Keys.KontoDebitorenVerluste, "Konto Debitoren Verluste (Forderungsverluste)", true, "TextboxInt", "", groupOid);
            InitSetting(order++, 2, Keys.MWST, "MWST-Code für Erlöse", true, "Textbox", "", groupOid);

            //firma
            order = 1;
            // All SuperAdmin entries are Textbox settings flagged true. Their values are written
            // at the very end of the default section with a fourth argument of true, unlike the
            // other defaults.
            groupOid = GetSettingsMenuOid(Tops.SuperAdmin);

            InitSetting(order++, 1, Keys.Firma, "Firma", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.Webseite, "Webseite", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.ProduktSeite, "ProduktSeite", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.AGB, "AGB", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlSupport, "Die Support Url", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlError, "Die Error Url", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlUpdate, "Die Update Url", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlDownload, "Die Download Url", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlKauf, "Die Kauf Url", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlKaufVerlaengern, "Die KaufVerlängerungs Url", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlWartungVerlaengern, "Die WartungVerlängerungs Url", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlAktivierung, "Die Aktivierungs Url", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.Email, "Die Email Url", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlEsr, "Die Esr Bestell Url", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlBetreibung, "Die Betreibungs Url", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlEsrSetup, "Die Url zur ESR Einrichtung", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlAnleitung, "Anleitung", true, "Textbox", "", groupOid);
            InitSetting(order++, 1, Keys.UrlReleaseNotes, "Release Notes", true, "Textbox", "", groupOid);

            //templates
            var e = new List<PrimeData>();
            // Each PrimeData pairs the caption Name with the stored Value, and for report layouts
            // the Value is an .rdlc file name. The quote-style list and the invoice-style list
            // both offer ReportOfferteLines.rdlc, ReportRechnungLines.rdlc and ReportBrief.rdlc,
            // with captions that differ by mit or ohne Unterschrift.
            e.Add(new PrimeData { Name = "Tabelle und Rahmen", Value = "ReportOfferte.rdlc" });
            e.Add(new PrimeData { Name = "Tabelle und Linien", Value = "ReportOfferteLines.rdlc" });
            e.Add(new PrimeData { Name = "Tabelle und Linien ohne Unterschrift", Value = "ReportRechnungLines.rdlc" });
            e.Add(new PrimeData { Name = "Tabelle ohne Rahmen/Linien", Value = "ReportOfferteNothing.rdlc" });
            e.Add(new PrimeData { Name = "ohne Tabelle", Value = "ReportBrief.rdlc" });
            // One list object serves five groups. They are the same five quote-style groups that
            // MigrateOffertenTemplates handles, and that method also handles Esr.
            SetDataSetting(Tops.Offerten, Keys.Template, e);
            SetDataSetting(Tops.Auftragsbestatigung, Keys.Template, e);
            SetDataSetting(Tops.ErsteMahnung, Keys.Template, e);
            SetDataSetting(Tops.ZweiteMahnung, Keys.Template, e);
            SetDataSetting(Tops.DritteMahnung, Keys.Template, e);

            //templates2
            e = new List<PrimeData>();
            e.Add(new PrimeData { Name = "Tabelle und Rahmen", Value = "ReportRechnung.rdlc" });
            e.Add(new PrimeData { Name = "Tabelle und Linien", Value = "ReportRechnungLines.rdlc" });
            e.Add(new PrimeData { Name = "Tabelle und Linien mit Unterschrift", Value = "ReportOfferteLines.rdlc" });
            e.Add(new PrimeData { Name = "Tabelle ohne Rahmen/Linien", Value = "ReportRechnungNothing.rdlc" });
            e.Add(new PrimeData { Name = "ohne Tabelle", Value = "ReportBrief.rdlc" });
            // The invoice-style list goes to Rechnungen, Lieferscheine and Quittung, exactly the
            // groups that MigrateRechnungsTemplates handles. Every template name that migration
            // writes appears as a Value in this list.
            SetDataSetting(Tops.Rechnungen, Keys.Template, e);
            SetDataSetting(Tops.Lieferscheine, Keys.Template, e);
            SetDataSetting(Tops.Quittung, Keys.Template, e);

            //templates3
            e = new List<PrimeData>();
            // Ruestschein values are layout names, not .rdlc files, so the template migrations
            // never touch this group.
            e.Add(new PrimeData { Name = "Liste", Value = "Liste" });
            e.Add(new PrimeData { Name = "Paletten", Value = "Paletten" });
            SetDataSetting(Tops.Ruestschein, Keys.Template, e);

            //templates4
            e = new List<PrimeData>();
            // Esr has a single choice, ReportEsr.rdlc. This is also its default and the name
            // MigrateOffertenTemplates writes for ReportEsrBig.rdlc.
            e.Add(new PrimeData { Name = "ESR", Value = "ReportEsr.rdlc" });
            SetDataSetting(Tops.Esr, Keys.Template, e);

            e = new List<PrimeData>();
            e.Add(new PrimeData { Name = "Positionen", Value = "Positionen" });
            e.Add(new PrimeData { Name = "Artikel-Nr.", Value = "Artikel-Nr." });
            SetDataSetting(Tops.Allgemein, Keys.ArtikelOrPos, e);

            e = new List<PrimeData>();
            e.Add(new PrimeData { Name = "Name", Value = "Name" });
            e.Add(new PrimeData { Name = "Nummer", Value = "Nummer" });
            SetDataSetting(Tops.Artikel, Keys.ArtikelSort, e);

            e = new List<PrimeData>();
            // German captions with English Values: Links stores Left and Rechts stores Right. The
            // default written later is Left.
            e.Add(new PrimeData { Name = "Links", Value = "Left" });
            e.Add(new PrimeData { Name = "Rechts", Value = "Right" });
            SetDataSetting(Tops.Artikel, Keys.MengeLinksOderRechts, e);

            e = new List<PrimeData>();
            // The Couvert Values are Right and Left. The default written later is ConstRight, not
            // a string literal.
            e.Add(new PrimeData { Name = "Fenster rechts", Value = "Right" });
            e.Add(new PrimeData { Name = "Fenster links", Value = "Left" });
            SetDataSetting(Tops.Allgemein, Keys.Couvert, e);

            e = new List<PrimeData>();
            // Spacing between item rows, where gross stores Big and klein stores Small. The
            // default is Small.
            e.Add(new PrimeData { Name = "gross", Value = "Big" });
            e.Add(new PrimeData { Name = "klein", Value = "Small" });
            SetDataSetting(Tops.Allgemein, Keys.ArtikelSpace, e);

            e = new List<PrimeData>();
            // Eleven sender-line variants. The caption tells what is printed, and the Value is a
            // compact code such as PPAFirmaOrt for PP, A-PRIORITY, Firma und Ort. The default is
            // Leer.
            e.Add(new PrimeData { Name = "Leer kein Absender", Value = "Leer" });
            e.Add(new PrimeData { Name = "Firma und Ort", Value = "FirmaOrt" });
            e.Add(new PrimeData { Name = "Firma, Adresse und Ort", Value = "FirmaAdresseOrt" });
            e.Add(new PrimeData { Name = "PP, Firma und Ort", Value = "PPFirmaOrt" });
            e.Add(new PrimeData { Name = "PP, Ort und Post", Value = "PPOrtPost" });
            e.Add(new PrimeData { Name = "PP, A-PRIORITY, Firma und Ort", Value = "PPAFirmaOrt" });
            e.Add(new PrimeData { Name = "PP, B-ECONOMY, Firma und Ort", Value = "PPBFirmaOrt" });
            e.Add(new PrimeData { Name = "PP, A-PRIORITY und Ort", Value = "PPAOrt" });
            e.Add(new PrimeData { Name = "PP, B-ECONOMY und Ort", Value = "PPBOrt" });
            e.Add(new PrimeData { Name = "PP, A-PRIORITY, Ort und Post", Value = "PPAOrtPost" });
            e.Add(new PrimeData { Name = "PP, B-ECONOMY, Ort und Post", Value = "PPBOrtPost" });
            SetDataSetting(Tops.Allgemein, Keys.PostText, e);

            e = new List<PrimeData>();
            // One list is shared by PreisTyp and BetragTyp, and both default to ExklusiveMWST.
            // Both calls receive the same list object.
            e.Add(new PrimeData { Name = "inklusive MWST", Value = "InklusiveMWST" });
            e.Add(new PrimeData { Name = "exklusive MWST", Value = "ExklusiveMWST" });
            SetDataSetting(Tops.Allgemein, Keys.PreisTyp, e);
            SetDataSetting(Tops.Allgemein, Keys.BetragTyp, e);

            e = new List<PrimeData>();
            // The Values name the paper, while the captions name what gets printed on it. Example:
            // the default BlankPaper is the caption Ausdruck mit Logo und mit Adresse, and
            // LogoAdressPaper prints neither logo nor address.
            e.Add(new PrimeData { Name = "Ausdruck mit Logo und mit Adresse", Value = "BlankPaper" });
            e.Add(new PrimeData { Name = "Ausdruck mit Logo und ohne Adresse", Value = "AdressPaper" });
            e.Add(new PrimeData { Name = "Ausdruck ohne Logo und mit Adresse", Value = "LogoPaper" });
            e.Add(new PrimeData { Name = "Ausdruck ohne Logo und ohne Adresse", Value = "LogoAdressPaper" });
            SetDataSetting(Tops.Allgemein, Keys.PapierTyp, e);

            e = new List<PrimeData>();
            // Values are day counts kept as strings, with "all" as the one non-numeric value, so a
            // stored value is not always a number. Example: 1 Monat stores "30" and 1 Jahr stores
            // "365".
            e.Add(new PrimeData { Name = "1 Woche", Value = "7" });
            e.Add(new PrimeData { Name = "2 Wochen", Value = "14" });
            e.Add(new PrimeData { Name = "1 Monat", Value = "30" });
            e.Add(new PrimeData { Name = "2 Monate", Value = "60" });
            e.Add(new PrimeData { Name = "3 Monate", Value = "90" });
            e.Add(new PrimeData { Name = "6 Monate", Value = "180" });
            e.Add(new PrimeData { Name = "1 Jahr", Value = "365" });
            e.Add(new PrimeData { Name = "2 Jahre", Value = "730" });
            e.Add(new PrimeData { Name = "Alle", Value = "all" });
            SetDataSetting(Tops.Offerten, Keys.DataListTimeRange, e);
            SetDataSetting(Tops.Rechnungen, Keys.DataListTimeRange, e);

            //CLEAN OLD KEYS
            CleanSetting("Esr", "QrEsr");
            CleanSetting("Esr", "KontoNr");
            CleanSetting("Esr", "OffsetX");
            CleanSetting("Esr", "OffsetY");
            CleanSetting("Offerten", "Konditionen");
            CleanSetting("Offerten", "Abschluss");
            CleanSetting("Rechnungen", "UnterschriftsText");
            CleanSetting("Buchhaltung", "Buchhaltung");

            //write the counter init values in the settings
            DefaultSetting(Tops.Kontakte, Keys.CounterStart, "5000", false);
            DefaultSetting(Tops.Artikel, Keys.CounterStart, "9000", false);
            DefaultSetting(Tops.Offerten, Keys.CounterStart, "2000", false);
            DefaultSetting(Tops.Rechnungen, Keys.CounterStart, "4000", false);

            /* 
             * SETTINGS mit DEFAULT-WERTEN füllen
             */ 

            //allgemein
            DefaultSetting(Tops.Allgemein, Keys.Firma, "Musterfirma AG");
            DefaultSetting(Tops.Allgemein, Keys.Adresse, "Musterstrasse 55");
            DefaultSetting(Tops.Allgemein, Keys.Postfach, "");
            DefaultSetting(Tops.Allgemein, Keys.Plz, "CH-8080");
            DefaultSetting(Tops.Allgemein, Keys.Ort, "Musterhausen");
            DefaultSetting(Tops.Allgemein, Keys.Land, "Schweiz");
            DefaultSetting(Tops.Allgemein, Keys.Telefon, "+41 54 321 67 90"); 
            DefaultSetting(Tops.Allgemein, Keys.Mobile, "");
            DefaultSetting(Tops.Allgemein, Keys.Fax, "");
            // ConstRight and ConstLogoAbstand are the only named constants among the defaults.
            // Every other value in this section is written as a string literal.
            DefaultSetting(Tops.Allgemein, Keys.Couvert, ConstRight);//variable CONST
            DefaultSetting(Tops.Allgemein, Keys.PostText, "Leer");
            DefaultSetting(Tops.Allgemein, Keys.Email, "info@musterfirma.ch");
            DefaultSetting(Tops.Allgemein, Keys.Webseite, "www.musterfirma.ch");
            DefaultSetting(Tops.Allgemein, Keys.Slogan, "");
            // Application.StartupPath is the folder of the running executable, so the sample logo
            // path follows the installed program. The backslash is added here, so StartupPath is
            // used without a trailing separator.
            DefaultSetting(Tops.Allgemein, Keys.Logo, System.Windows.Forms.Application.StartupPath + @"\Musterlogo.jpg");
            DefaultSetting(Tops.Allgemein, Keys.LogoAbstand, ConstLogoAbstand); //variable CONST
            // Height 63 and width 481 are the starting values. Either template migration may later
            // overwrite the height with 83 when a group still uses a Big layout.
            DefaultSetting(Tops.Allgemein, Keys.LogoHeight, "63");
            DefaultSetting(Tops.Allgemein, Keys.LogoWidth, "481");
            DefaultSetting(Tops.Allgemein, Keys.LogoOnlyFirstPage, "False");
            DefaultSetting(Tops.Allgemein, Keys.IBAN, "CH00 0000 0000 0000 0000 0");
            DefaultSetting(Tops.Allgemein, Keys.MWST, "CHE-000.000.000 MWST");
            DefaultSetting(Tops.Allgemein, Keys.MwstPflicht, "True");
            DefaultSetting(Tops.Allgemein, Keys.ArtikelOrPos, "Positionen");
            // Price and amount types both start as ExklusiveMWST, a Value from the shared list
            // above.
            DefaultSetting(Tops.Allgemein, Keys.PreisTyp, "ExklusiveMWST");
            DefaultSetting(Tops.Allgemein, Keys.BetragTyp, "ExklusiveMWST");
            DefaultSetting(Tops.Allgemein, Keys.ChfRunden, "True");
            DefaultSetting(Tops.Allgemein, Keys.SubTotal, "False");
            DefaultSetting(Tops.Allgemein, Keys.DocID, "False");
            DefaultSetting(Tops.Allgemein, Keys.PapierTyp, "BlankPaper");
            DefaultSetting(Tops.Allgemein, Keys.ArtikelSpace, "Small");
            DefaultSetting(Tops.Allgemein, Keys.ShowWaehrungen, "False");

            //schrift
            DefaultSetting(Tops.Schrift, Keys.Schriftart, "arial.ttf");
            DefaultSetting(Tops.Schrift, Keys.PostAdresseSize, "10");
            DefaultSetting(Tops.Schrift, Keys.FirmaAdresseSize, "10");
            DefaultSetting(Tops.Schrift, Keys.FirmaKontaktSize, "9");
            DefaultSetting(Tops.Schrift, Keys.OrtDatumSize, "10");
            DefaultSetting(Tops.Schrift, Keys.TitelSize, "14");
            DefaultSetting(Tops.Schrift, Keys.HeaderTextSize, "9");
            DefaultSetting(Tops.Schrift, Keys.ArtikelTextSize, "9");
            DefaultSetting(Tops.Schrift, Keys.StartTextSize, "11");
            DefaultSetting(Tops.Schrift, Keys.EndTextSize, "11");
            DefaultSetting(Tops.Schrift, Keys.SloganTextSize, "8");
            DefaultSetting(Tops.Schrift, Keys.RuestscheinTextSize, "10");
            DefaultSetting(Tops.Schrift, Keys.PageNrTextSize, "8");

            //kontakt
            DefaultSetting(Tops.Kontakte, Keys.AdresseAnrede, "False");

            //artikel
            DefaultSetting(Tops.Artikel, Keys.ArtikelSort, "Name");
            // Two decimal places for quantity and price, and quantities are left-aligned by
            // default.
            DefaultSetting(Tops.Artikel, Keys.MengeKommastellen, "2");
            DefaultSetting(Tops.Artikel, Keys.PreisKommastellen, "2");
            DefaultSetting(Tops.Artikel, Keys.MengeLinksOderRechts, "Left");

            //seiten einrichten
            DefaultSetting(Tops.SeitenEinrichten, Keys.SeitenrandLinks, "2.00");
            DefaultSetting(Tops.SeitenEinrichten, Keys.SeitenrandRechts, "1.50");
            DefaultSetting(Tops.SeitenEinrichten, Keys.SeitenrandOben, "3.90");
            DefaultSetting(Tops.SeitenEinrichten, Keys.SeitenrandUnten, "1.50");
            DefaultSetting(Tops.SeitenEinrichten, Keys.LogoSpaceTop, "1.00");
            DefaultSetting(Tops.SeitenEinrichten, Keys.AbsenderSpaceTop, "0.00");
            DefaultSetting(Tops.SeitenEinrichten, Keys.OrtDatumSpaceTop, "5.90");
            DefaultSetting(Tops.SeitenEinrichten, Keys.TitelSpaceTop, "1.00");
            DefaultSetting(Tops.SeitenEinrichten, Keys.HideLogo, "False");
            DefaultSetting(Tops.SeitenEinrichten, Keys.HideFirmaAdress, "False");
            DefaultSetting(Tops.SeitenEinrichten, Keys.HideSlogan, "False");
            DefaultSetting(Tops.SeitenEinrichten, Keys.HideSeitenNr, "False");
            DefaultSetting(Tops.SeitenEinrichten, Keys.PostPrintSend, "False");

            //buchhaltung
            DefaultSetting(Tops.Buchhaltung, Keys.Programm, @"C:\Program Files (x86)\Banana90\Banana90.exe");
            DefaultSetting(Tops.Buchhaltung, Keys.KontoBank, "1020");
            DefaultSetting(Tops.Buchhaltung, Keys.KontoDebitoren, "1100");
            DefaultSetting(Tops.Buchhaltung, Keys.KontoErlöse, "3000");
            DefaultSetting(Tops.Buchhaltung, Keys.KontoDebitorenVerluste, "3805");
            DefaultSetting(Tops.Buchhaltung, Keys.MWST, "F1");
            DefaultSetting(Tops.Buchhaltung, Keys.Vereinnahmt, "True");
            //esr
            var zahlungsgrud = "Für allfällige Fragen, stehen wir Ihnen gerne zur Verfügung.";
            var mitfreundlich = "{nl}{nl}Freundliche Grüsse";
            // Before Strnl the text reads {AnredeKontakt}{nl}{nl}Wie gewünscht erhalten Sie im
            // Anhang den Einzahlungsschein.{nl}{nl}, then the zahlungsgrud sentence, then
            // {nl}{nl}Freundliche Grüsse.
            var emailTextEsr = Strnl("{AnredeKontakt}{nl}{nl}Wie gewünscht erhalten Sie im Anhang den Einzahlungsschein.{nl}{nl}" + zahlungsgrud + mitfreundlich);

            DefaultSetting(Tops.Esr, Keys.BankName, "Zürcher Kantonalbank");
            DefaultSetting(Tops.Esr, Keys.BankPlz, "8010");
            DefaultSetting(Tops.Esr, Keys.BankOrt, "Zürich");
            // Sample QR-ID value. The help text set further down describes the real value as
            // digits assigned by the bank.
            DefaultSetting(Tops.Esr, Keys.Bankreferenz, "987654");
            DefaultSetting(Tops.Esr, Keys.QrIBAN, "CH00 0000 0000 0000 0000 0");
            DefaultSetting(Tops.Esr, Keys.Firma, "Musterfirma AG");
            DefaultSetting(Tops.Esr, Keys.Adresse, "Musterstrasse 55");
            DefaultSetting(Tops.Esr, Keys.Postfach, "");
            DefaultSetting(Tops.Esr, Keys.Plz, "8080");
            DefaultSetting(Tops.Esr, Keys.Ort, "Musterhausen");
            DefaultSetting(Tops.Esr, Keys.EmailText, emailTextEsr);
            // Esr's only template choice, which also matches what MigrateOffertenTemplates writes
            // for the retired ReportEsrBig.rdlc.
            DefaultSetting(Tops.Esr, Keys.Template, "ReportEsr.rdlc");
            DefaultSetting(Tops.Esr, Keys.InklEsr, "False");
            DefaultSetting(Tops.Esr, Keys.EsrOnePage, "False");
            DefaultSetting(Tops.Esr, Keys.EsrMahnungOnePage, "False");

            //rechnungen
            var zahlungsbedingungenRE = "Es gelten die allgemeinen Geschäftsbedingungen der Firma {Firmenname}.";
            var unserKontoRE = "Den Rechnungsbetrag überweisen Sie bitte auf folgendes Konto:{nl}IBAN {IBAN}{nl}{nl}";
            var ueberschnittenM = "Hat sich dieses Schreiben mit Ihrer Zahlung überschnitten, bitten wir Sie, dieses als gegenstandslos zu betrachten.";
            var einleitungstextRE = Strnl("{AnredeKontakt}{nl}{nl}Vielen Dank für Ihren Auftrag. Wir stellen Ihnen folgende Positionen in Rechnung.");
            // The closing text is assembled in this order: terms sentence, {nl}, payment term with
            // {TageZahlbar}, {nl}, the bank sentence with {IBAN} and two {nl}, the zahlungsgrud
            // sentence, then greeting and {Firmenname}. The same einleitungstextRE and
            // abschlusstextRE are later stored on the sample invoice.
            var abschlusstextRE = Strnl(zahlungsbedingungenRE + "{nl}Die Zahlungskonditionen betragen {TageZahlbar} Tage netto.{nl}" + unserKontoRE + zahlungsgrud + "{nl}{nl}Freundliche Grüsse{nl}{Firmenname}");
            var hauptemailTextRE = Strnl("{AnredeKontakt}{nl}{nl}Vielen Dank für Ihren Auftrag.{nl}Wir erlauben uns Ihnen die Rechnung per Mail zukommen zu lassen.{nl}{nl}" + zahlungsgrud + mitfreundlich);

            DefaultSetting(Tops.Rechnungen, Keys.DataListTimeRange, "all");
            DefaultSetting(Tops.Rechnungen, Keys.EinleitungsText, einleitungstextRE);
            DefaultSetting(Tops.Rechnungen, Keys.AbschlussText, abschlusstextRE);
            DefaultSetting(Tops.Rechnungen, Keys.ZahlbarBis, "30");
            // Reference, signer name and function come from LoginFactory, each called with a
            // sample value as its argument. Offerten uses the same calls with a different
            // reference name.
            DefaultSetting(Tops.Rechnungen, Keys.UnsereReferenz, LoginFactory.GetUserVornameName("Hans Peter"));
            DefaultSetting(Tops.Rechnungen, Keys.AbsenderName, LoginFactory.GetUserVornameName("Max Muster"));
            DefaultSetting(Tops.Rechnungen, Keys.AbsenderFunktion, LoginFactory.GetUserFunktion("Geschäftsführer"));
            DefaultSetting(Tops.Rechnungen, Keys.Template, "ReportRechnungLines.rdlc");
            DefaultSetting(Tops.Rechnungen, Keys.Titel, "Rechnung");
            DefaultSetting(Tops.Rechnungen, Keys.EmailText, hauptemailTextRE);
            DefaultSetting(Tops.Rechnungen, Keys.SendPerMail, "False");
            DefaultSetting(Tops.Rechnungen, Keys.ShowPosition, "True");
            DefaultSetting(Tops.Rechnungen, Keys.ShowPreis, "True");
            DefaultSetting(Tops.Rechnungen, Keys.ShowMwst, "False");
            DefaultSetting(Tops.Rechnungen, Keys.ShowRabatt, "True");
            DefaultSetting(Tops.Rechnungen, Keys.ShowBetrag, "True");
            DefaultSetting(Tops.Rechnungen, Keys.ShowZahlbarBis, "True");
            DefaultSetting(Tops.Rechnungen, Keys.Lieferadresse, "False");

            //offerten
            var einleitungstext = Strnl("{AnredeKontakt}{nl}{nl}Vielen Dank für Ihre Anfrage, wir unterbreiten Ihnen gerne das gewünschte Angebot.{nl}Wir freuen uns auf Ihren Auftrag.");
            // String.Replace returns a new string, so zahlungsgrud itself keeps the word Fragen
            // for every later use. Only this copy reads Fragen oder Preisauskünfte. The result
            // starts with the {Zahlungsbedingungen} placeholder followed directly by the terms
            // sentence.
            var abschlusstext = Strnl("{Zahlungsbedingungen}" + zahlungsbedingungenRE + "{nl}" + zahlungsgrud.Replace("Fragen", "Fragen oder Preisauskünfte"));
            // Starts from einleitungstext, which has already been through Strnl, and passes the
            // combined string through Strnl again.
            var hauptemailText = Strnl(einleitungstext + "{nl}{nl}" + zahlungsgrud.Replace("Fragen", "Fragen oder Preisauskünfte") + mitfreundlich);

            DefaultSetting(Tops.Offerten, Keys.DataListTimeRange, "all");
            DefaultSetting(Tops.Offerten, Keys.EinleitungsText, einleitungstext);
            DefaultSetting(Tops.Offerten, Keys.AbschlussText, abschlusstext);
            DefaultSetting(Tops.Offerten, Keys.UnterschriftsText, "Wir sind mit dem Angebot und den Konditionen einverstanden.");
            DefaultSetting(Tops.Offerten, Keys.TageGueltig, "30");
            DefaultSetting(Tops.Offerten, Keys.UnsereReferenz, LoginFactory.GetUserVornameName("Ursula Müller"));
            DefaultSetting(Tops.Offerten, Keys.AbsenderName, LoginFactory.GetUserVornameName("Max Muster"));
            DefaultSetting(Tops.Offerten, Keys.AbsenderFunktion, LoginFactory.GetUserFunktion("Geschäftsführer"));
            DefaultSetting(Tops.Offerten, Keys.Template, "ReportOfferteLines.rdlc");
            DefaultSetting(Tops.Offerten, Keys.Titel, "Offerte");
            DefaultSetting(Tops.Offerten, Keys.EmailText, hauptemailText);
            DefaultSetting(Tops.Offerten, Keys.SendPerMail, "False");
            DefaultSetting(Tops.Offerten, Keys.ShowPosition, "True");
            DefaultSetting(Tops.Offerten, Keys.ShowPreis, "True");
            DefaultSetting(Tops.Offerten, Keys.ShowMwst, "False");
            DefaultSetting(Tops.Offerten, Keys.ShowRabatt, "True");
            DefaultSetting(Tops.Offerten, Keys.ShowBetrag, "True");
            DefaultSetting(Tops.Offerten, Keys.ShowGueltigBis, "True");
            DefaultSetting(Tops.Offerten, Keys.ShowVersion, "True");

            //quittung
            var einleitungstextQ = Strnl("{AnredeKontakt}{nl}{nl}Besten Dank für Ihren Einkauf und das Vertrauen in uns und unsere Produkte.");
            // abschlusstextQ and abschlusstextL below are built from the same pieces and hold
            // equal strings, but each is stored as its own setting, so editing one later leaves
            // the other as it is.
            var abschlusstextQ = Strnl(zahlungsbedingungenRE + "{nl}" + zahlungsgrud + "{nl}{nl}Freundliche Grüsse{nl}{Firmenname}");
            var hauptemailTextQ = Strnl("{AnredeKontakt}{nl}{nl}Besten Dank für Ihren Einkauf und das Vertrauen in uns und unsere Produkte.{nl}Wir erlauben uns Ihnen die Quittung per Mail zukommen zu lassen.{nl}{nl}" + zahlungsgrud + mitfreundlich);

            DefaultSetting(Tops.Quittung, Keys.EinleitungsText, einleitungstextQ);
            DefaultSetting(Tops.Quittung, Keys.AbschlussText, abschlusstextQ);
            DefaultSetting(Tops.Quittung, Keys.Template, "ReportRechnungLines.rdlc");
            DefaultSetting(Tops.Quittung, Keys.Titel, "Quittung");
            DefaultSetting(Tops.Quittung, Keys.EmailText, hauptemailTextQ);
            DefaultSetting(Tops.Quittung, Keys.ShowPosition, "True");
            DefaultSetting(Tops.Quittung, Keys.ShowPreis, "True");
            DefaultSetting(Tops.Quittung, Keys.ShowMwst, "False");
            DefaultSetting(Tops.Quittung, Keys.ShowRabatt, "True");
            DefaultSetting(Tops.Quittung, Keys.ShowBetrag, "True");

            //Lieferschein
            var einleitungstextL = Strnl("{AnredeKontakt}{nl}{nl}Vielen Dank für Ihre Bestellung. Diese Lieferung enthält folgende Artikel.");
            var abschlusstextL = Strnl(zahlungsbedingungenRE + "{nl}" + zahlungsgrud + "{nl}{nl}Freundliche Grüsse{nl}{Firmenname}");
            var hauptemailTextL = Strnl("{AnredeKontakt}{nl}{nl}Vielen Dank für Ihren Bestellung.{nl}Wir erlauben uns Ihnen den Lieferschein per Mail zukommen zu lassen.{nl}{nl}" + zahlungsgrud + mitfreundlich);

            DefaultSetting(Tops.Lieferscheine, Keys.EinleitungsText, einleitungstextL);
            DefaultSetting(Tops.Lieferscheine, Keys.AbschlussText, abschlusstextL);
            DefaultSetting(Tops.Lieferscheine, Keys.Template, "ReportRechnungLines.rdlc");
            DefaultSetting(Tops.Lieferscheine, Keys.Titel, "Lieferschein");
            DefaultSetting(Tops.Lieferscheine, Keys.EmailText, hauptemailTextL);
            DefaultSetting(Tops.Lieferscheine, Keys.ShowPosition, "True");
            DefaultSetting(Tops.Lieferscheine, Keys.ShowPreis, "True");
            DefaultSetting(Tops.Lieferscheine, Keys.ShowMwst, "False");
            DefaultSetting(Tops.Lieferscheine, Keys.ShowRabatt, "True");
            DefaultSetting(Tops.Lieferscheine, Keys.ShowBetrag, "True");
            DefaultSetting(Tops.Lieferscheine, Keys.ShowTelefon, "False");
            DefaultSetting(Tops.Lieferscheine, Keys.ShowZahlungsArt, "True");
            DefaultSetting(Tops.Lieferscheine, Keys.ShowZahlbarBis, "True");

            //Auftragsbestätigung
            var einleitungstextA = Strnl("{AnredeKontakt}{nl}{nl}Vielen Dank für Ihr Vertrauen und Ihren Auftrag. Folgende Positionen haben Sie uns in Auftrag gegeben.");
            // The order confirmation closing text has no greeting line, unlike the invoice,
            // receipt and delivery note texts. It is also stored on the sample quote as
            // AufBestAbschlussText.
            var abschlusstextA = Strnl(zahlungsbedingungenRE + "{nl}" + zahlungsgrud);
            var hauptemailTextA = Strnl("{AnredeKontakt}{nl}{nl}Vielen Dank für Ihr Vertrauen und Ihren Auftrag.{nl}Wir erlauben uns Ihnen die Auftragsbestätigung per Mail zukommen zu lassen.{nl}{nl}" + zahlungsgrud + mitfreundlich);

            DefaultSetting(Tops.Auftragsbestatigung, Keys.EinleitungsText, einleitungstextA);
            DefaultSetting(Tops.Auftragsbestatigung, Keys.AbschlussText, abschlusstextA);
            DefaultSetting(Tops.Auftragsbestatigung, Keys.Template, "ReportOfferteLines.rdlc");
            DefaultSetting(Tops.Auftragsbestatigung, Keys.Titel, "Auftragsbestätigung");
            DefaultSetting(Tops.Auftragsbestatigung, Keys.EmailText, hauptemailTextA);
            DefaultSetting(Tops.Auftragsbestatigung, Keys.ShowPosition, "True");
            DefaultSetting(Tops.Auftragsbestatigung, Keys.ShowPreis, "True");
            DefaultSetting(Tops.Auftragsbestatigung, Keys.ShowMwst, "False");
            DefaultSetting(Tops.Auftragsbestatigung, Keys.ShowRabatt, "True");
            DefaultSetting(Tops.Auftragsbestatigung, Keys.ShowBetrag, "True");

            //rüstschein
            DefaultSetting(Tops.Ruestschein, Keys.Template, "Liste");
            DefaultSetting(Tops.Ruestschein, Keys.Titel, "Rüstschein");

            //ersteMahnung
            var einleitungstextM1 = Strnl("{AnredeKontakt}{nl}{nl}Zu der Rechnung Nr. {RechNr} haben wir noch keinen Zahlungseingang feststellen können.{nl}{nl}Wir bitten Sie, um Zahlung innerhalb {TageZahlbar} Tagen.");
            // This closing text is reused unchanged by the second and third reminder. It consists
            // of the overlap notice, the terms sentence, the bank sentence and the zahlungsgrud
            // sentence.
            var abschlusstextM1 = Strnl(ueberschnittenM + "{nl}{nl}" + zahlungsbedingungenRE + "{nl}" + unserKontoRE + zahlungsgrud);
            var hauptemailTextM1 = Strnl(einleitungstextM1 + "{nl}{nl}" + zahlungsgrud + mitfreundlich);

            DefaultSetting(Tops.ErsteMahnung, Keys.EinleitungsText, einleitungstextM1);
            DefaultSetting(Tops.ErsteMahnung, Keys.AbschlussText, abschlusstextM1);
            // Each reminder gives 10 days, against 30 on the invoice itself.
            DefaultSetting(Tops.ErsteMahnung, Keys.ZahlbarBis, "10");
            DefaultSetting(Tops.ErsteMahnung, Keys.Titel, "Zahlungserinnerung der Rechnung");
            DefaultSetting(Tops.ErsteMahnung, Keys.Template, "ReportOfferteLines.rdlc");
            DefaultSetting(Tops.ErsteMahnung, Keys.EmailText, hauptemailTextM1);
            DefaultSetting(Tops.ErsteMahnung, Keys.ShowPosition, "True");
            DefaultSetting(Tops.ErsteMahnung, Keys.ShowPreis, "True");
            DefaultSetting(Tops.ErsteMahnung, Keys.ShowMwst, "False");
            DefaultSetting(Tops.ErsteMahnung, Keys.ShowRabatt, "True");
            DefaultSetting(Tops.ErsteMahnung, Keys.ShowBetrag, "True");
            DefaultSetting(Tops.ErsteMahnung, Keys.Mahngebuhren, "0");
            // Article numbers Mahn1, Mahn2 and Mahn3 separate the fee item of each reminder level.
            // The fee amount itself starts at "0" in all three levels.
            DefaultSetting(Tops.ErsteMahnung, Keys.MahnArtikelNr, "Mahn1");
            DefaultSetting(Tops.ErsteMahnung, Keys.MahnArtikelText, "Mahngebühren erste Mahnung");

            //zweiteMahnung
            var einleitungstextM2 = Strnl("{AnredeKontakt}{nl}{nl}Leider haben Sie auf unsere Zahlungserinnerung nicht reagiert. Wir bitten Sie daher den überfälligen Betrag innerhalb {TageZahlbar} Tagen zu überweisen. Sofern Sie den genannten Termin nicht einhalten, werden wir Ihnen Verzugszinsen und Mahnkosten berechnen müssen.");
            var hauptemailTextM2 = Strnl(einleitungstextM2 + "{nl}{nl}" + zahlungsgrud + mitfreundlich);

            DefaultSetting(Tops.ZweiteMahnung, Keys.EinleitungsText, einleitungstextM2);
            DefaultSetting(Tops.ZweiteMahnung, Keys.AbschlussText, abschlusstextM1);
            DefaultSetting(Tops.ZweiteMahnung, Keys.ZahlbarBis, "10");
            DefaultSetting(Tops.ZweiteMahnung, Keys.Titel, "Mahnung der Rechnung");
            DefaultSetting(Tops.ZweiteMahnung, Keys.Template, "ReportOfferteLines.rdlc");
            DefaultSetting(Tops.ZweiteMahnung, Keys.EmailText, hauptemailTextM2);
            DefaultSetting(Tops.ZweiteMahnung, Keys.ShowPosition, "True");
            DefaultSetting(Tops.ZweiteMahnung, Keys.ShowPreis, "True");
            DefaultSetting(Tops.ZweiteMahnung, Keys.ShowMwst, "False");
            DefaultSetting(Tops.ZweiteMahnung, Keys.ShowRabatt, "True");
            DefaultSetting(Tops.ZweiteMahnung, Keys.ShowBetrag, "True");
            DefaultSetting(Tops.ZweiteMahnung, Keys.Mahngebuhren, "0");
            DefaultSetting(Tops.ZweiteMahnung, Keys.MahnArtikelNr, "Mahn2");
            DefaultSetting(Tops.ZweiteMahnung, Keys.MahnArtikelText, "Mahngebühren zweite Mahnung");

            //dritteMahnung
            var einleitungstextM3 = Strnl("{AnredeKontakt}{nl}{nl}Trotz Zahlungserinnerung und Mahnung konnten wir bis zum heutigen Tag keinen Zahlungseingang feststellen. Wir bitten Sie daher, den fälligen Betrag innerhalb {TageZahlbar} Tagen zu überweisen.{nl}{nl}Sollte die Zahlung auf unserem Konto nicht Termingerecht eingehen, sehen wir uns gezwungen, ohne erneute Aufforderung die Betreibung einzuleiten. Beachten Sie bitte, dass dadurch für Sie erhöhte Kosten entstehen würden.");
            var hauptemailTextM3 = Strnl(einleitungstextM3 + "{nl}{nl}" + zahlungsgrud + mitfreundlich);

            DefaultSetting(Tops.DritteMahnung, Keys.EinleitungsText, einleitungstextM3);
            DefaultSetting(Tops.DritteMahnung, Keys.AbschlussText, abschlusstextM1);
            DefaultSetting(Tops.DritteMahnung, Keys.ZahlbarBis, "10");
            DefaultSetting(Tops.DritteMahnung, Keys.Titel, "3. Mahnung der Rechnung");
            DefaultSetting(Tops.DritteMahnung, Keys.Template, "ReportOfferteLines.rdlc");
            DefaultSetting(Tops.DritteMahnung, Keys.EmailText, hauptemailTextM3);
            DefaultSetting(Tops.DritteMahnung, Keys.ShowPosition, "True");
            DefaultSetting(Tops.DritteMahnung, Keys.ShowPreis, "True");
            DefaultSetting(Tops.DritteMahnung, Keys.ShowMwst, "False");
            DefaultSetting(Tops.DritteMahnung, Keys.ShowRabatt, "True");
            DefaultSetting(Tops.DritteMahnung, Keys.ShowBetrag, "True");
            DefaultSetting(Tops.DritteMahnung, Keys.Mahngebuhren, "0");
            DefaultSetting(Tops.DritteMahnung, Keys.MahnArtikelNr, "Mahn3");
            DefaultSetting(Tops.DritteMahnung, Keys.MahnArtikelText, "Mahngebühren dritte Mahnung");

            //hilfetexte
            SetHelpTextSetting(Tops.Allgemein, Keys.Logo, "Um das Logo zu löschen, klicken Sie in das Feld und drücken 'Delete'.{nl}Ein anderes File wählen Sie aus, indem Sie auf '...' klicken.");
            SetHelpTextSetting(Tops.Allgemein, Keys.Couvert, "Welche Couverts verwenden Sie? Mit dem Fenster rechts oder links?");
            SetHelpTextSetting(Tops.Allgemein, Keys.PreisTyp, "Hier bestimmen Sie, ob zum Beispiel Ihr Stundenansatz mit oder ohne MWST gerechnet wird.");
            SetHelpTextSetting(Tops.Allgemein, Keys.PostText, "Bestimmt ob Ihr Absender im Couvertfenster oberhalb der Adresse sichtbar sein soll.");
            SetHelpTextSetting(Tops.Allgemein, Keys.PapierTyp, "Bestimmt Ihr Papier, damit können Sie Steuern ob Sie das Logo{nl}ausgedruckt haben wollen oder Ihr eigenes Logopapier verwenden.");
            SetHelpTextSetting(Tops.Allgemein, Keys.MWST, "Sind Sie nicht MWST-pflichtig, dann lassen Sie dieses Feld leer.");
            // The QR-ID help text is the longest single help text and is set only for the Esr
            // group.
            SetHelpTextSetting(Tops.Esr, Keys.Bankreferenz, "Die QR-ID besteht nur aus Zahlen und wird von der Bank vergeben.{nl}Diese muss bei der Bank bestellt werden.{nl}Bitte entnehmen Sie diese den Unterlagen der Bank für das Drucken eigener Einzahlungsscheine.{nl}Haben Sie diese VESR Bankreferenznummer noch nicht, dann lassen Sie das Feld leer.");
            SetHelpTextSetting(Tops.Offerten, Keys.AbsenderName, "Dieser Name erscheint{nl}unter der Unterschrift der Offerte.");
            SetHelpTextSetting(Tops.Offerten, Keys.AbsenderFunktion, "Diese Funktion oder Position erscheint{nl}unter dem Namen bei der Unterschrift der Offerte.{nl}Kann auch Leer sein, dann erscheint nur der Name.");
            SetHelpTextSetting(Tops.Offerten, Keys.UnsereReferenz, "Gibt an, wer die Offerte normalerweise bearbeitet.");
            SetHelpTextSetting(Tops.Offerten, Keys.TageGueltig, "Gibt die Anzahl Tage an, an der die Offerte gültig ist.");
            SetHelpTextSetting(Tops.Rechnungen, Keys.AbsenderName, "Dieser Name erscheint{nl}unter der Unterschrift der Rechnung.");
            SetHelpTextSetting(Tops.Rechnungen, Keys.AbsenderFunktion, "Diese Funktion oder Position erscheint{nl}unter dem Namen bei der Unterschrift der Rechnung.{nl}Kann auch Leer sein, dann erscheint nur der Name.");
            SetHelpTextSetting(Tops.Rechnungen, Keys.UnsereReferenz, "Gibt an, wer die Rechnung normalerweise bearbeitet.");
            SetHelpTextSetting(Tops.Rechnungen, Keys.ZahlbarBis, "Gibt die Anzahl Tage an, in der die Rechnung gezahlt werden muss.");

            // Every placeholder used in the default texts above, namely {AnredeKontakt},
            // {Firmenname}, {IBAN}, {RechNr}, {TageZahlbar} and {Zahlungsbedingungen}, appears in
            // this list. A placeholder added to a default text belongs here too.
            var variablenHilfe = "Sie können im Text folgende Variabeln verwenden:{nl}{AnredeKontakt}{nl}{Firmenname}{nl}{IBAN}{nl}{OffertNr}{nl}{RechNr}{nl}{TageZahlbar}{nl}{ZahlbarBis}{nl}{UnsereReferenz}{nl}{IhreReferenz}{nl}{PaketNr}{nl}{KontaktName}{nl}{KontaktVorname}{nl}{Zahlungsbedingungen}{nl}{TotalInklMwst}{nl}{Wahrung}{nl}{Jahr}{nl}{Datum}{nl}{DatumPlusTage0} bis {DatumPlusTage120} (Rechnungsdatum plus x Tage){nl}{Skonto05} bis {Skonto50} (Skonto 0.5% bis 5.0%){nl}<BR> (neue Zeile){nl}<NP> (neue Seite){nl}<TAB> (Tabulator)";
            // Nine text groups each get the same help text on three keys, 27 calls in all. Esr is
            // in the list even though no EinleitungsText is declared for Esr in this method.
            var textTops = new List<Tops>()
            {
                Tops.Rechnungen,
                Tops.Offerten,
                Tops.Auftragsbestatigung,
                Tops.Lieferscheine,
                Tops.Quittung,
                Tops.Esr,
                Tops.ErsteMahnung,
                Tops.ZweiteMahnung,
                Tops.DritteMahnung,
            };
            foreach (var t in textTops)
            {
                SetHelpTextSetting(t, Keys.EinleitungsText, variablenHilfe);
                SetHelpTextSetting(t, Keys.AbschlussText, variablenHilfe);
                SetHelpTextSetting(t, Keys.EmailText, variablenHilfe);
            }

            // One variable is reassigned for the three field kinds. Each loop runs over an inline
            // array of the eight keys of its kind, all of them under the BenutzerFelder menu.
            var feldHilfe = "Dieses individuelle Feld kann verwendet werden um Zusatz-{nl}informationen auf der Offerte oder Rechnungen auszugeben.{nl}Kann unter den Kontakten gefüllt werden.";
            foreach (var key in new[] { Keys.BenutzerFeldKontakt1, Keys.BenutzerFeldKontakt2, Keys.BenutzerFeldKontakt3, Keys.BenutzerFeldKontakt4,
                Keys.BenutzerFeldKontakt5, Keys.BenutzerFeldKontakt6, Keys.BenutzerFeldKontakt7, Keys.BenutzerFeldKontakt8 })
            {
                SetHelpTextSetting(Tops.BenutzerFelder, key, feldHilfe);
            }

            feldHilfe = "Dieses individuelle Feld kann verwendet werden um{nl}Zusatzinformationen auf der Offerte auszugeben.{nl}Kann unter der offenen Offerte unter 'Texte bearbeiten' gefüllt werden.";
            foreach (var key in new[] { Keys.BenutzerFeldOfferte1, Keys.BenutzerFeldOfferte2, Keys.BenutzerFeldOfferte3, Keys.BenutzerFeldOfferte4,
                Keys.BenutzerFeldOfferte5, Keys.BenutzerFeldOfferte6, Keys.BenutzerFeldOfferte7, Keys.BenutzerFeldOfferte8 })
            {
                SetHelpTextSetting(Tops.BenutzerFelder, key, feldHilfe);
            }

            feldHilfe = "Dieses individuelle Feld kann verwendet werden um{nl}Zusatzinformationen auf der Rechnungen auszugeben.{nl}Kann unter der offenen Rechnung unter 'Texte bearbeiten' gefüllt werden.";
            foreach (var key in new[] { Keys.BenutzerFeldRechnung1, Keys.BenutzerFeldRechnung2, Keys.BenutzerFeldRechnung3, Keys.BenutzerFeldRechnung4,
                Keys.BenutzerFeldRechnung5, Keys.BenutzerFeldRechnung6, Keys.BenutzerFeldRechnung7, Keys.BenutzerFeldRechnung8 })
            {
                SetHelpTextSetting(Tops.BenutzerFelder, key, feldHilfe);
            }

            //firma
            DefaultSetting(Tops.SuperAdmin, Keys.Firma, "Prime Software", true);
            DefaultSetting(Tops.SuperAdmin, Keys.Webseite, "https://www.pritaren.ch", true);
            DefaultSetting(Tops.SuperAdmin, Keys.ProduktSeite, "https://www.pritaren.ch/rechnungsprogramm/", true);
            DefaultSetting(Tops.SuperAdmin, Keys.AGB, "https://www.pritaren.ch/allgemeine-geschaeftsbedingungen/", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlSupport, "https://www.pritaren.ch/support/", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlError, "http://127.0.0.1:8099/errorsend.php", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlUpdate, "http://app.pritaren.ch/checkupdate.php?id=", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlDownload, "http://download.pritaren.ch/download.php?update=1&id=", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlKauf, "http://www.pritaren.ch/prime-offerten-rechnungen-lizenz-kaufen/", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlKaufVerlaengern, "http://app.pritaren.ch/lizenzverlangern.php", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlWartungVerlaengern, "http://app.pritaren.ch/wartungkaufen.php", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlAktivierung, "http://127.0.0.1:8099/aktivierung.php", true);
            DefaultSetting(Tops.SuperAdmin, Keys.Email, "info@pritaren.ch", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlEsr, "https://www.brack.ch/elco-rechnungsformular-fuer-qr-rechnungen-1058387", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlBetreibung, "https://www.betreibungsschalter.ch/de/startseite/", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlEsrSetup, "https://www.pritaren.ch/einzahlungsschein-einrichten/", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlAnleitung, "https://www.pritaren.ch/anleitung-prime-offerten-rechnungen/", true);
            DefaultSetting(Tops.SuperAdmin, Keys.UrlReleaseNotes, "https://www.pritaren.ch/release-notes-prime-offerten-rechnungen/", true);

            // Called after every setting, default and help text has been written, and before the
            // seeding and migration steps that read settings back through SettingsFactory.
            LoadDbSettings();

            // Seeding order matters: the contact, VAT rates, units and currencies must exist
            // before InitOffertenRechnungen looks them up. Otherwise the sample quote and invoice
            // are skipped inside their try blocks.
            InitUserRoles();
            InitAllgemein();
            InitKontakt();
            // The eight texts built above are passed on so that the sample quote and invoice store
            // the same intro and closing texts as the settings defaults.
            InitOffertenRechnungen(einleitungstext, abschlusstext, einleitungstextA, abschlusstextA,
                einleitungstextRE, abschlusstextRE, einleitungstextL, abschlusstextL);

            // The two migrations cover different groups and can only set LogoHeight to the same
            // value, 83, so their relative order does not change the result.
            MigrateOffertenTemplates();
            MigrateRechnungsTemplates();

            // The base setup runs only after all of this class's settings, seed rows and
            // migrations are in place.
            base.InitSettings();
        }

        /*
        * Migrate Template Values
        */
        private void MigrateRechnungsTemplates()
        {

            // Handles the three invoice-style groups. Each group's template is read once into
            // template, so at most one branch matches, and the matching branch writes its
            // replacement and saves at once. Big names also set the shared Allgemein LogoHeight to
            // 83, and the plain Big names switch ShowMwst on. Example: a Quittung on
            // ReportRechnungLinesBig.rdlc ends with template ReportRechnungLines.rdlc, ShowMwst
            // True and LogoHeight 83.
            var te = new List<Tops>()
            {
                Tops.Rechnungen,
                Tops.Lieferscheine,
                Tops.Quittung,
            };

            foreach (var t in te)
            {
                // The third argument is an empty string. A template equal to "" matches no branch,
                // and the group is left as it is.
                var template = SettingsFactory.Get(t, Keys.Template, "");
                if (template == "ReportRechnungLinesNoMwst.rdlc")
                {
                    // NoMwst names collapse to the plain layout and leave ShowMwst with whatever
                    // value it already has.
                    SettingsFactory.Set(t, Keys.Template, "ReportRechnungLines.rdlc");
                    _unitOfWork.Save();
                }
                if (template == "ReportRechnungLinesBig.rdlc")
                {
                    // LogoHeight is stored once under Allgemein, so a single group found on a Big
                    // layout changes the logo height for all groups.
                    SettingsFactory.Set(Tops.Allgemein, Keys.LogoHeight, "83");
                    SettingsFactory.Set(t, Keys.ShowMwst, "True");
                    SettingsFactory.Set(t, Keys.Template, "ReportRechnungLines.rdlc");
                    _unitOfWork.Save();
                }
                if (template == "ReportRechnungLinesBigNoMwst.rdlc")
                {
                    SettingsFactory.Set(Tops.Allgemein, Keys.LogoHeight, "83");
                    SettingsFactory.Set(t, Keys.Template, "ReportRechnungLines.rdlc");
                    _unitOfWork.Save();
                }
                // Quote layouts appear in this invoice migration as well, because the
                // invoice-style list also offers ReportOfferteLines.rdlc.
                if (template == "ReportOfferteLinesNoMwst.rdlc")
                {
                    SettingsFactory.Set(t, Keys.Template, "ReportOfferteLines.rdlc");
                    _unitOfWork.Save();
                }
                if (template == "ReportOfferteLinesBig.rdlc")
                {
                    SettingsFactory.Set(Tops.Allgemein, Keys.LogoHeight, "83");
                    SettingsFactory.Set(t, Keys.ShowMwst, "True");
                    SettingsFactory.Set(t, Keys.Template, "ReportOfferteLines.rdlc");
                    _unitOfWork.Save();
                }
                if (template == "ReportOfferteLinesBigNoMwst.rdlc")
                {
                    SettingsFactory.Set(Tops.Allgemein, Keys.LogoHeight, "83");
                    SettingsFactory.Set(t, Keys.Template, "ReportOfferteLines.rdlc");
                    _unitOfWork.Save();
                }
                // The Big letter layout maps to ReportBrief.rdlc and changes only the logo height,
                // not ShowMwst.
                if (template == "ReportBriefBig.rdlc")
                {
                    SettingsFactory.Set(Tops.Allgemein, Keys.LogoHeight, "83");
                    SettingsFactory.Set(t, Keys.Template, "ReportBrief.rdlc");
                    _unitOfWork.Save();
                }
            }
        }

        /// <summary>
        /// Same pattern as MigrateRechnungsTemplates for the quote-style groups, but without the
        /// ReportRechnungLines names, and with an extra case that maps ReportEsrBig.rdlc to
        /// ReportEsr.rdlc.
        /// </summary>
        private void MigrateOffertenTemplates()
        {
            // The five groups that share the quote-style template list, plus Esr, whose only
            // choice is ReportEsr.rdlc.
            var tost = new List<Tops>()
            {
                Tops.Offerten,
                Tops.Auftragsbestatigung,
                Tops.ErsteMahnung,
                Tops.ZweiteMahnung,
                Tops.DritteMahnung,
                Tops.Esr
            };

            foreach (var t in tost)
            {
                // An unset template reads as "" and matches no branch, so the group is left
                // unchanged.
                var template = SettingsFactory.Get(t, Keys.Template, "");
                if (template == "ReportOfferteLinesNoMwst.rdlc")
                {
                    SettingsFactory.Set(t, Keys.Template, "ReportOfferteLines.rdlc");
                    _unitOfWork.Save();
                }
                if (template == "ReportOfferteLinesBig.rdlc")
                {
                    SettingsFactory.Set(Tops.Allgemein, Keys.LogoHeight, "83");
                    SettingsFactory.Set(t, Keys.ShowMwst, "True");
                    SettingsFactory.Set(t, Keys.Template, "ReportOfferteLines.rdlc");
                    _unitOfWork.Save();
                }
                if (template == "ReportOfferteLinesBigNoMwst.rdlc")
                {
                    SettingsFactory.Set(Tops.Allgemein, Keys.LogoHeight, "83");
                    SettingsFactory.Set(t, Keys.Template, "ReportOfferteLines.rdlc");
                    _unitOfWork.Save();
                }
                if (template == "ReportBriefBig.rdlc")
                {
                    SettingsFactory.Set(Tops.Allgemein, Keys.LogoHeight, "83");
                    SettingsFactory.Set(t, Keys.Template, "ReportBrief.rdlc");
                    _unitOfWork.Save();
                }
                // The Esr case resets only the template name and leaves LogoHeight as it is.
                if (template == "ReportEsrBig.rdlc")
                {
                    SettingsFactory.Set(t, Keys.Template, "ReportEsr.rdlc");
                    _unitOfWork.Save();
                }
                
            }
        }

        /*
         * Mwsts, Einheiten und Währungen
         */
        private void InitAllgemein()
        {
            //mwst
            if (!_unitOfWork.Repository<Mwst>().Any())
            {
                // VAT rates are seeded only while the Mwst table is empty, so on later runs this
                // method leaves existing rates as they are. The sample quote and invoice look up a
                // rate equal to MwstFactory.GetMwstNormal, so that rate has to be among these
                // rows.
                var mwstNormal = MwstFactory.GetMwstNormal();
                var mwstReduziert = MwstFactory.GetMwstReduziert();
                var mwstBeherbergung = MwstFactory.GetMwstBeherbergung();

                List<Mwst> mwstsatzes = new List<Mwst>()
                {
                    new Mwst()
                    {
                        // Three rates come from MwstFactory and the fourth is 0.0 for exempt
                        // items.
                        Prozent = mwstNormal,
                        Beschreibung = "MWST Normalsatz",
                    },
                    new Mwst()
                    {
                        Prozent = mwstReduziert,
                        Beschreibung = "MWST Reduzierter Satz",
                    },
                    new Mwst()
                    {
                        Prozent = mwstBeherbergung,
                        Beschreibung = "MWST Sondersatz für Beherbergung",
                    },
                    new Mwst()
                    {
                        Prozent = 0.0M,
                        Beschreibung = "MWST Befreit",
                    },
                };
                // The whole list is inserted in one call and stored by the following Save, before
                // units are checked.
                _unitOfWork.Repository<Mwst>().Insert(mwstsatzes);
                _unitOfWork.Save();
            }

            //einheiten
            if (!_unitOfWork.Repository<Einheit>().Any())
            {
                // Units are seeded only while the table is empty. The sample data later looks up
                // the names " ", "Stk." and "h" exactly, so renaming one of those three causes the
                // sample quote and invoice to be skipped.
                List<Einheit> einheiten = new List<Einheit>()
                {
                    new Einheit() {Name = " ", Beschreibung = " "},
                    new Einheit() {Name = "Stk.", Beschreibung = "Stück"},
                    new Einheit() {Name = "Std.", Beschreibung = "Stunden"},
                    new Einheit() {Name = "h", Beschreibung = "Stunden"},
                    new Einheit() {Name = "pausch.", Beschreibung = "Pauschal"},
                    new Einheit() {Name = "km", Beschreibung = "Kilometer"},
                    new Einheit() {Name = "t", Beschreibung = "Tonne"},
                    new Einheit() {Name = "kg", Beschreibung = "Kilogramm"},
                    new Einheit() {Name = "g", Beschreibung = "Gramm"},
                    new Einheit() {Name = "Fl.", Beschreibung = "Flasche"},
                    new Einheit() {Name = "Tub.", Beschreibung = "Tube"},
                    new Einheit() {Name = "mm", Beschreibung = "Millimeter"},
                    new Einheit() {Name = "cm", Beschreibung = "Zentimeter"},
                    new Einheit() {Name = "m", Beschreibung = "Meter"},
                    new Einheit() {Name = "m2", Beschreibung = "Quadratmeter"},
                    new Einheit() {Name = "m3", Beschreibung = "Kubikmeter"},
                    new Einheit() {Name = "m²", Beschreibung = "Quadratmeter"},
                    new Einheit() {Name = "m³", Beschreibung = "Kubikmeter"},
                    new Einheit() {Name = "%", Beschreibung = "Prozent"},
                    new Einheit() {Name = "Stück", Beschreibung = "Stück"},
                    new Einheit() {Name = "Meter", Beschreibung = "Meter"},
                    new Einheit() {Name = "lfm", Beschreibung = "Laufender Meter"},
                    new Einheit() {Name = "Lfm.", Beschreibung = "Laufender Meter"},
                    new Einheit() {Name = "Liter", Beschreibung = "Liter"},
                    new Einheit() {Name = "l", Beschreibung = "Liter"},
                    new Einheit() {Name = "ml", Beschreibung = "Milliliter"},
                    new Einheit() {Name = "Ster", Beschreibung = "Ster"},
                    new Einheit() {Name = "Pack", Beschreibung = "Pack"},
                    new Einheit() {Name = "Paar", Beschreibung = "Paar"},
                    new Einheit() {Name = "Palett", Beschreibung = "Palett"},
                    new Einheit() {Name = "Palette", Beschreibung = "Palette"},
                    new Einheit() {Name = "kWh", Beschreibung = "Kilowattstunde"},
                    new Einheit() {Name = "Watt", Beschreibung = "Watt"},
                    new Einheit() {Name = "Stunde", Beschreibung = "Stunde"},
                    new Einheit() {Name = "Stunden", Beschreibung = "Stunden"},
                    new Einheit() {Name = "Tube", Beschreibung = "Tube"},
                    new Einheit() {Name = "Tuben", Beschreibung = "Tuben"},
                    new Einheit() {Name = "Pauschal", Beschreibung = "Pauschal"},
                    new Einheit() {Name = "Flasche", Beschreibung = "Flasche"},
                    new Einheit() {Name = "Flaschen", Beschreibung = "Flaschen"},
                    new Einheit() {Name = "Stange", Beschreibung = "Stange"},
                    new Einheit() {Name = "Stangen", Beschreibung = "Stangen"},
                    new Einheit() {Name = "Karton", Beschreibung = "Karton"},
                    new Einheit() {Name = "Kartons", Beschreibung = "Kartons"},
                    new Einheit() {Name = "Kanister", Beschreibung = "Kanister"},
                    new Einheit() {Name = "Rolle", Beschreibung = "Rolle"},
                    new Einheit() {Name = "Rollen", Beschreibung = "Rollen"},
                    new Einheit() {Name = "Set", Beschreibung = "Set"},
                    new Einheit() {Name = "Beutel", Beschreibung = "Beutel"},
                    new Einheit() {Name = "Bund", Beschreibung = "Bund"},
                    new Einheit() {Name = "Sack", Beschreibung = "Sack"},
                    new Einheit() {Name = "Säcke", Beschreibung = "Säcke"},
                    new Einheit() {Name = "Minuten", Beschreibung = "Minuten"},
                    new Einheit() {Name = "Min.", Beschreibung = "Min."},
                    new Einheit() {Name = "min", Beschreibung = "min"},
                    new Einheit() {Name = "Tag", Beschreibung = "Tag"},
                    new Einheit() {Name = "Tage", Beschreibung = "Tage"},
                    new Einheit() {Name = "Woche", Beschreibung = "Woche"},
                    new Einheit() {Name = "Wochen", Beschreibung = "Wochen"},
                    new Einheit() {Name = "Monat", Beschreibung = "Monat"},
                    new Einheit() {Name = "Monate", Beschreibung = "Monate"},
                    new Einheit() {Name = "Jahr", Beschreibung = "Jahr"},
                    new Einheit() {Name = "Jahre", Beschreibung = "Jahre"},
                    new Einheit() {Name = "NV", Beschreibung = "Menge und Einzelpreis verbergen"},
                    new Einheit() {Name = "NVV", Beschreibung = "Menge, Preis und Total verbergen"},
                    new Einheit() {Name = "NVVV", Beschreibung = "Preis und Total verbergen"},
                };

                // All units are stored with one Save, before the currency check runs.
                _unitOfWork.Repository<Einheit>().Insert(einheiten);
                _unitOfWork.Save();
            }

            if (!_unitOfWork.Repository<Waehrung>().Any())
            {
                // Three ISO currency codes. The sample articles, quote lines and invoice lines
                // look up the row whose Name is CHF.
                var waers = new List<Waehrung>()
                                {
                                    new Waehrung() { Name = "CHF", Beschreibung = "Schweizer Franken" },
                                    new Waehrung() { Name = "EUR", Beschreibung = "Euro" },
                                    new Waehrung() { Name = "USD", Beschreibung = "Dollar" },
                                };

                // Stored immediately, so the CHF lookup in InitOffertenRechnungen can find it.
                _unitOfWork.Repository<Waehrung>().Insert(waers);
                _unitOfWork.Save();
            }
        }

        /*
         * USer-Rollen 
         */
        private void InitUserRoles()
        {
            //USerRoles
            Dictionary<LoginFactory.Roles, string> roles =
                new Dictionary<LoginFactory.Roles, string>()
                {
                    //IMMER AUF EIGENER ZEILE LASSEN!
                    {LoginFactory.Roles.FirmaAdmin, "Administrator der Firma hat automatisch alle Rechte"},
                    {LoginFactory.Roles.UserAdmin, "Administrator der User-Verwaltung"},
                    {LoginFactory.Roles.ExportAdmin, "Administrator der Export-Verwaltung"},
                    {LoginFactory.Roles.ImportAdmin, "Administrator der Import-Verwaltung"},
                    {LoginFactory.Roles.OffertenAdmin, "Administrator der Offerten-Verwaltung"},
                    {LoginFactory.Roles.RechnungenAdmin, "Administrator der Rechnungs-Verwaltung"},
                    {LoginFactory.Roles.KontakteAdmin, "Administrator der Kontakte-Verwaltung"},
                    {LoginFactory.Roles.ArtikelAdmin, "Administrator der Artikel-Verwaltung"},
                    {LoginFactory.Roles.StatusAdmin, "Administrator der Status-Verwaltung"},
                    {LoginFactory.Roles.DokumenteAdmin, "Administrator der Dokumente-Verwaltung"},
                    {LoginFactory.Roles.OffeneRechnungenAdmin, "Kann die offenen Rechnungen genauer untersuchen"},
                    {LoginFactory.Roles.SettingsAdmin, "Administrator der Einstellungen."},
                    {LoginFactory.Roles.ListenAdmin, "Administrator der Listen Erstellung."},
                    {LoginFactory.Roles.StatistikAdmin, "Administrator der Statistik Erstellung."},
                    {LoginFactory.Roles.SammelRechnungAdmin, "Administrator der Sammelrechnungs Erstellung."},
                    // von den Menüs der Zahlungseingänge geprüft
                    {LoginFactory.Roles.Bankeinzahlung, "Importiert und verwaltet die Zahlungseingänge."},
                };

            // Role names come from the enum, and descriptions from the dictionary. Roles are
            // checked only when the stored row count differs from the dictionary's entries.
            // Example: with as many rows nothing runs even if a name differs, and with one fewer
            // all are passed to CheckRoleExist. ToList loads every Role row just to count
            // them. A duplicate key in the dictionary initializer would throw ArgumentException.
            if (_unitOfWork.Context.Set<Role>().ToList().Count != roles.Count)
            {
                foreach (var role in roles)
                {
                    // role.Key.ToString() yields the enum member name, for example FirmaAdmin,
                    // which is the name passed on.
                    CheckRoleExist(role.Key.ToString(), role.Value);
                }
            }
        }

        /// <summary>
        /// Seeds one sample contact while the Kontakt table is empty. Its KundenNr 5000 equals the
        /// default Kontakte counter start, and its Email value is the key that the sample quote and
        /// invoice use to find it, so the two must stay identical.
        /// </summary>
        private void InitKontakt()
        {
            //Kontakte
            if (!_unitOfWork.Repository<Kontakt>().Any())
            {
                List<Kontakt> kontakts = new List<Kontakt>()
                {
                    new Kontakt()
                    {
                        // Sample contact data. The Email here must match the GetFirst filters used
                        // later when the sample documents are built.
                        KundenNr = 5000,
                        Firmenname = "Prime Software",
                        Name = "Beispiel",
                        Vorname = "Lukas",
                        Anrede = "Herr",
                        Adresse = "Beispielweg 1",
                        Ort = "Beispielstadt",
                        Plz = "8000",
                        Land = "Schweiz",
                        Email = "info@pritaren.ch",
                        Telefon = "+41 00 000 00 00",
                        Webseite = "www.pritaren.ch",
                    }
                };
                // Saved at once, so that InitOffertenRechnungen, which runs next, can find the
                // contact.
                _unitOfWork.Repository<Kontakt>().Insert(kontakts);
                _unitOfWork.Save();
            }
        }

        /// <summary>
        /// Seeds statuses, delivery and payment types, sample articles and a sample quote and
        /// invoice, each guarded by an emptiness check on its own table. The eight text parameters
        /// are the quote (O), order confirmation (A), invoice (R) and delivery note (L) intro and
        /// closing defaults, stored on the sample documents.
        /// </summary>
        private void InitOffertenRechnungen(string einleitungsTextO, string abschlussTextO, string einleitungsTextA, string abschlussTextA,
            string einleitungsTextR, string abschlussTextR, string einleitungsTextL, string abschlussTextL)
        {
            //Offerten status
            if (!_unitOfWork.Repository<OffertenStatus>().Any())
            {
                // Quote status codes run from 100 to 700 in steps of 100. The sample quote uses
                // code 200.
                List<OffertenStatus> offertStatuss = new List<OffertenStatus>()
                {
                    new OffertenStatus()
                    {
                        Code = 100,
                        Status = "Offerte offen",
                        Beschreibung = @"Die Offerte ist noch nicht fertiggestellt worden.",
                    },
                    new OffertenStatus()
                    {
                        Code = 200,
                        Status = "Offerte verschickt",
                        Beschreibung = @"Die Offerte wurde verschickt.",
                    },
                    new OffertenStatus()
                    {
                        Code = 300,
                        Status = "Offerte in Bearbeitung",
                        Beschreibung = @"Die Offerte ist in Bearbeitung.",
                    },
                    new OffertenStatus()
                    {
                        Code = 400,
                        Status = "Offerte in Verhandlung",
                        Beschreibung = @"Die Offerte ist in Verhandlung.",
                    },
                    new OffertenStatus()
                    {
                        Code = 500,
                        Status = "Auftrag verloren",
                        Beschreibung = @"Der Auftrag wurde leider verloren.",
                    },
                    new OffertenStatus()
                    {
                        Code = 600,
                        Status = "Auftrag bekommen",
                        Beschreibung = @"Der Auftrag wurde erfolgreich abgeschlossen.",
                    },
                    new OffertenStatus()
                    {
                        Code = 700,
                        Status = "Vorlage",
                        Beschreibung = @"Dient als Offertenvorlage.",
                    },
                };
                // Stored before the sample quote looks up status code 200.
                _unitOfWork.Repository<OffertenStatus>().Insert(offertStatuss);
                _unitOfWork.Save();
            }

            //artikel
            if (!_unitOfWork.Repository<Artikel>().Any())
            {
                // Sample articles and the sample quote are created only when both the Artikel and
                // the Offerte tables are empty.
                if (!_unitOfWork.Repository<Offerte>().Any())
                {
                    // If a lookup finds nothing, GetFirst returns null, as the null check in
                    // GetRechnungStatus shows, and reading .OID then throws. The empty catch below
                    // ends the block, and rows already saved inside it, such as the articles,
                    // remain stored.
                    try
                    {
                        // The normal rate is fetched again, so the lookup matches the Mwst row
                        // that InitAllgemein created from the same call.
                        decimal mwstsatz = MwstFactory.GetMwstNormal();
                        Guid kontaktOid = _unitOfWork.Repository<Kontakt>().GetFirst(k => k.Email == "info@pritaren.ch").OID;
                        Guid mwstOid = _unitOfWork.Repository<Mwst>().GetFirst(k => k.Prozent == mwstsatz).OID;
                        Guid einheitStk = _unitOfWork.Repository<Einheit>().GetFirst(k => k.Name == "Stk.").OID;
                        // einheitPausch holds the unit whose Name is a single space, the first
                        // unit seeded. einheitStd holds the one named h.
                        Guid einheitPausch = _unitOfWork.Repository<Einheit>().GetFirst(k => k.Name == " ").OID;
                        Guid einheitStd = _unitOfWork.Repository<Einheit>().GetFirst(k => k.Name == "h").OID;
                        Guid waerCHF = _unitOfWork.Repository<Waehrung>().GetFirst(k => k.Name == "CHF").OID;
                        Guid statukVersendet = _unitOfWork.Repository<OffertenStatus>().GetFirst(k => k.Code == 200).OID;

                        // Article numbers 9000 to 9004 follow the default Artikel counter start of
                        // 9000. The Gutschrift article has the negative price -89.0.
                        List<Artikel> artikels = new List<Artikel>()
                        {
                            new Artikel()
                            {
                                ArtikelNr = "9000",
                                Name = "Arbeitsaufwand XX",
                                Beschreibung = "",
                                Menge = 1,
                                Preis = 110.0M,
                                Mwst_OID = mwstOid,
                                Einheit_OID = einheitStd,
                                Waehrung_OID = waerCHF,
                            },
                            new Artikel()
                            {
                                ArtikelNr = "9001",
                                Name = "Material XX",
                                Beschreibung = "",
                                Menge = 1,
                                Preis = 79.0M,
                                Mwst_OID = mwstOid,
                                Einheit_OID = einheitStk,
                                Waehrung_OID = waerCHF,
                            },
                            new Artikel()
                            {
                                ArtikelNr = "9002",
                                Name = "Dienstleistung XX",
                                Beschreibung = "",
                                Menge = 1,
                                Preis = 190.0M,
                                Mwst_OID = mwstOid,
                                Einheit_OID = einheitStk,
                                Waehrung_OID = waerCHF,
                            },
                            new Artikel()
                            {
                                ArtikelNr = "9003",
                                Name = "Mahngebühren",
                                Beschreibung = "",
                                Menge = 1,
                                Preis = 35.0M,
                                Mwst_OID = mwstOid,
                                Einheit_OID = einheitPausch,
                                Waehrung_OID = waerCHF,
                            },
                            new Artikel()
                            {
                                ArtikelNr = "9004",
                                Name = "Gutschrift",
                                Beschreibung = "",
                                Menge = 1,
                                Preis = -89.0M,
                                Mwst_OID = mwstOid,
                                Einheit_OID = einheitPausch,
                                Waehrung_OID = waerCHF,
                            },
                        };

                        // Articles are saved before the quote is built, so a failure further on
                        // still leaves them stored.
                        _unitOfWork.Repository<Artikel>().Insert(artikels);
                        _unitOfWork.Save();

                        List<Offerte> offertes = new List<Offerte>()
                        {
                            new Offerte()
                            {
                                // OffertenNr 2000 equals the default Offerten counter start.
                                // Betrag is a fixed value, not computed here; the lines below add
                                // up to 50 × 5.50 + 30 × 7.50 − 55.00 = 445.00 before the 10
                                // percent Rabatt.
                                OffertenNr = 2000,
                                Sprache = "DE",
                                Version = 1.0M,
                                Rabatt = 10.00M,
                                Betrag = 432.55M,
                                Waehrung = "CHF",
                                Datum = DateTime.Now,
                                AbsenderName = "Max Mustermann",
                                AbsenderFunktion = "Geschäftsführer",
                                UnsereReferenz = "Ursula Müller",
                                EinleitungsText = einleitungsTextO,
                                AbschlussText = abschlussTextO,
                                AufBestEinleitungsText = einleitungsTextA,
                                AufBestAbschlussText = abschlussTextA,
                                IhreReferenz = "Lukas Beispiel",
                                Ort = "Musterhausen",
                                Kontakt_OID = kontaktOid,
                                OffertenStatus_OID = statukVersendet
                            },
                        };

                        _unitOfWork.Repository<Offerte>().Insert(offertes);
                        _unitOfWork.Save();

                        // The OID is read back from the repository by number and version after
                        // Save, not taken from the object built above.
                        var offertOid = _unitOfWork.Repository<Offerte>().GetFirst(k => k.OffertenNr == 2000 && k.Version == 1.0M).OID;

                        // The first line is a group row, with Gruppe true and zero quantity and
                        // price. Sort orders the lines, and here the values are 1, 2, 3 and 5.
                        List<OffertArtikel> offertArtikels = new List<OffertArtikel>()
                        {
                                new OffertArtikel()
                                {
                                    ArtikelNr = "9000",
                                    Text = "Produkte",
                                    Gruppe = true,
                                    Menge = 0.0M,
                                    Preis = 0.0M,
                                    Rabatt = 0.0M,
                                    Einheit_OID = einheitStk,
                                    Sort = 1,
                                    Waehrung_OID = waerCHF,
                                    Mwst_OID = mwstOid,
                                    Offerte_OID = offertOid,
                                },
                                new OffertArtikel()
                                {
                                    ArtikelNr = "9001",
                                    Text = "Produkt A",
                                    Menge = 50.0M,
                                    Preis = 5.50M,
                                    Rabatt = 0.0M,
                                    Einheit_OID = einheitStk,
                                    Sort = 2,
                                    Waehrung_OID = waerCHF,
                                    Mwst_OID = mwstOid,
                                    Offerte_OID = offertOid,
                                },
                                new OffertArtikel()
                                {
                                    ArtikelNr = "9002",
                                    Text = "Produkt B",
                                    Menge = 30.0M,
                                    Preis = 7.50M,
                                    Rabatt = 0.0M,
                                    Einheit_OID = einheitStk,
                                    Sort = 3,
                                    Waehrung_OID = waerCHF,
                                    Mwst_OID = mwstOid,
                                    Offerte_OID = offertOid,
                                },
                                new OffertArtikel()
                                {
                                    ArtikelNr = "9003",
                                    Text = "Gutschrift",
                                    Menge = 1.0M,
                                    Preis = -55.0M,
                                    Rabatt = 0.0M,
                                    Einheit_OID = einheitPausch,
                                    Sort = 5,
                                    Waehrung_OID = waerCHF,
                                    Mwst_OID = mwstOid,
                                    Offerte_OID = offertOid,
                                },
                            };
                        // The last Save of the sample quote block. If it fails, the quote stays
                        // stored without its lines.
                        _unitOfWork.Repository<OffertArtikel>().Insert(offertArtikels);
                        _unitOfWork.Save();

                    }
                    catch
                    {
                    }
                }
            }

            //rechnungs status
            if (!_unitOfWork.Repository<DataAccess.Models.RechnungStatus>().Any())
            {
                // Each call finds the status with that code or inserts it without saving, and the
                // Save at the end of the block stores all thirteen at once. A code missing from
                // the list in GetRechnungStatus makes that call throw.
                GetRechnungStatus(100);
                GetRechnungStatus(200);
                GetRechnungStatus(300);
                GetRechnungStatus(400);
                GetRechnungStatus(500);
                GetRechnungStatus(600);
                GetRechnungStatus(700);
                GetRechnungStatus(800);
                GetRechnungStatus(900);
                GetRechnungStatus(1000);
                GetRechnungStatus(1100);
                GetRechnungStatus(1200);
                GetRechnungStatus(1300);
                // The one Save for all the statuses that GetRechnungStatus inserted above.
                _unitOfWork.Save();
                
            }

            //lieferscheine
            if (!_unitOfWork.Repository<LieferStatus>().Any())
            {
                // Delivery status codes are 100, 200, 300, 350, 360 and 400 to 800. Code 800 has a
                // single space as status and description, and the sample invoice uses code 200.
                List<LieferStatus> lieferStatus = new List<LieferStatus>()
                {
                    new LieferStatus()
                    {
                        Code = 100,
                        Status = "Lieferung offen",
                        Beschreibung = @"Die Lieferung ist noch nicht versendet worden.",
                    },
                    new LieferStatus()
                    {
                        Code = 200,
                        Status = "Lieferung abgeschlossen",
                        Beschreibung = @"Die Lieferung wurde abgeschlossen.",
                    },
                    new LieferStatus()
                    {
                        Code = 300,
                        Status = "Teillieferung erfolgt",
                        Beschreibung = @"Es wurde ein Teil der Lieferung versendet.",
                    },
                    new LieferStatus()
                    {
                        Code = 350,
                        Status = "Umsetzung der Arbeiten",
                        Beschreibung = @"Die Arbeiten werden umgesetzt.",
                    },
                    new LieferStatus()
                    {
                        Code = 360,
                        Status = "Arbeiten abgeschlossen",
                        Beschreibung = @"Die Arbeiten sind abgeschlossen.",
                    },
                    new LieferStatus()
                    {
                        Code = 400,
                        Status = "Artikel nachbestellt",
                        Beschreibung = @"Es mussten Artikel bestellt werden.",
                    },
                    new LieferStatus()
                    {
                        Code = 500,
                        Status = "Bestellung storniert",
                        Beschreibung = @"Die Bestellung wurde storniert.",
                    },
                    new LieferStatus()
                    {
                        Code = 600,
                        Status = "Lieferung nicht angekommen",
                        Beschreibung = @"Die Lieferung wurde versendet ist aber nicht angekommen.",
                    },
                    new LieferStatus()
                    {
                        Code = 700,
                        Status = "Ware wurde abgeholt",
                        Beschreibung = @"Die Ware wurde abgeholt.",
                    },
                    new LieferStatus()
                    {
                        Code = 800,
                        Status = " ",
                        Beschreibung = @" ",
                    },
                };
                // Stored before the sample invoice looks up delivery status 200.
                _unitOfWork.Repository<LieferStatus>().Insert(lieferStatus);
                _unitOfWork.Save();
            }

            //lieferart
            if (!_unitOfWork.Repository<LieferArt>().Any())
            {
                // The same find-or-insert pattern as the invoice statuses, for codes 100 to 1100,
                // again saved once at the end.
                GetLieferArt(100);
                GetLieferArt(200);
                GetLieferArt(300);
                GetLieferArt(400);
                GetLieferArt(500);
                GetLieferArt(600);
                GetLieferArt(700);
                GetLieferArt(800);
                GetLieferArt(900);
                GetLieferArt(1000);
                GetLieferArt(1100);
                 
                // Stores all delivery types inserted by GetLieferArt above. The sample invoice
                // later looks up code 100.
                _unitOfWork.Save();
            }

            //ZahlungsArt
            if (!_unitOfWork.Repository<ZahlungsArt>().Any())
            {
                // Payment type codes run from 100 to 800 in steps of 100. The sample invoice uses
                // code 100.
                List<ZahlungsArt> zahlarts = new List<ZahlungsArt>()
                {
                    new ZahlungsArt()
                    {
                        Code = 100,
                        Name = "Rechnung",
                        Beschreibung = @"Die Bezahlung erfolgt per Rechnung."
                    },
                    new ZahlungsArt()
                    {
                        Code = 200,
                        Name = "Bar",
                        Beschreibung = @"Die Bezahlung erfolgt per Bargeld."
                    },
                    new ZahlungsArt()
                    {
                        Code = 300,
                        Name = "PayPal",
                        Beschreibung = @"Die Bezahlung erfolgt per PayPal."
                    },
                    new ZahlungsArt()
                    {
                        Code = 400,
                        Name = "Kreditkarte",
                        Beschreibung = @"Die Bezahlung erfolgt per Kreditkarte."
                    },
                    new ZahlungsArt()
                    {
                        Code = 500,
                        Name = "Postcard",
                        Beschreibung = @"Die Bezahlung erfolgt per Postcard."
                    },
                    new ZahlungsArt()
                    {
                        Code = 600,
                        Name = "Vorauskasse",
                        Beschreibung = @"Die Bezahlung erfolgt per Vorauskasse."
                    },
                    new ZahlungsArt()
                    {
                        Code = 700,
                        Name = "Nachname",
                        Beschreibung = @"Die Bezahlung erfolgt per Nachname."
                    },
                    new ZahlungsArt()
                    {
                        Code = 800,
                        Name = "Proformarechnung",
                        Beschreibung = @"Dies ist eine Proformarechnung und wird nicht bezahlt."
                    },
                };

                // Saved before the sample invoice block looks up payment code 100.
                _unitOfWork.Repository<ZahlungsArt>().Insert(zahlarts);
                _unitOfWork.Save();
            }

            //rechnung
            if (!_unitOfWork.Repository<Rechnung>().Any())
            {
                // The sample invoice has its own guard and try block, independent of the quote
                // block. A failed lookup here skips only the invoice.
                try
                {
                    decimal mwstsatz = MwstFactory.GetMwstNormal();
                    Guid kontaktOid = _unitOfWork.Repository<Kontakt>().GetFirst(k => k.Email == "info@pritaren.ch").OID;
                    Guid mwstOid = _unitOfWork.Repository<Mwst>().GetFirst(k => k.Prozent == mwstsatz).OID;
                    Guid einheitStk = _unitOfWork.Repository<Einheit>().GetFirst(k => k.Name == "Stk.").OID;
                    Guid einheitPausch = _unitOfWork.Repository<Einheit>().GetFirst(k => k.Name == " ").OID;
                    Guid waerCHF = _unitOfWork.Repository<Waehrung>().GetFirst(k => k.Name == "CHF").OID;

                    // Unlike the plain lookups, GetRechnungStatus inserts status 200 if it is
                    // absent instead of failing. The Save after the invoice insert then stores
                    // both.
                    Guid statukVersendet = GetRechnungStatus(200).OID;
                    Guid liefStatuk = _unitOfWork.Repository<LieferStatus>().GetFirst(k => k.Code == 200).OID;
                    Guid liefArt = _unitOfWork.Repository<LieferArt>().GetFirst(k => k.Code == 100).OID;
                    Guid zaArt = _unitOfWork.Repository<ZahlungsArt>().GetFirst(k => k.Code == 100).OID;


                    List<Rechnung> rechnungs = new List<Rechnung>()
                    {
                        new Rechnung()
                        {
                            // RechnungsNr 4000 equals the default Rechnungen counter start. Frist
                            // is 30 days after now, matching ZahlungsTage. The invoice also stores
                            // the delivery note texts passed in as einleitungsTextL and
                            // abschlussTextL.
                            RechnungsNr = 4000,
                            ZahlungsTage = 30,
                            Sprache = "DE",
                            Datum = DateTime.Now,
                            Valuta = DateTime.Now,
                            Frist = DateTime.Now.AddDays(30),
                            Rabatt = 10.00M,
                            Betrag = 432.55M,
                            Waehrung = "CHF",
                            AbsenderName = "Max Mustermann",
                            AbsenderFunktion = "Geschäftsführer",
                            UnsereReferenz = "Ursula Müller",
                            EinleitungsText = einleitungsTextR,
                            AbschlussText = abschlussTextR,
                            IhreReferenz = "Lukas Beispiel",
                            Ort = "Musterhausen",
                            Kontakt_OID = kontaktOid,
                            RechnungStatus_OID = statukVersendet,
                            LieferArt_OID = liefArt,
                            ZahlungsArt_OID = zaArt,
                            LieferStatus_OID = liefStatuk,
                            LiefEinleitungsText = einleitungsTextL,
                            LiefAbschlussText = abschlussTextL,
                            EsrAbschlussText = "",
                        },
                    };

                    _unitOfWork.Repository<Rechnung>().Insert(rechnungs);
                    _unitOfWork.Save();

                    // Read back by invoice number alone, after Save, to link the lines that
                    // follow.
                    var rOID = _unitOfWork.Repository<Rechnung>().GetFirst(k => k.RechnungsNr == 4000).OID;

                    // The same four lines as the sample quote, with Sort values 1 to 4 and the
                    // same 445.00 line total before discount.
                    List<RechnungArtikel> artikels = new List<RechnungArtikel>()
                    {
                            new RechnungArtikel()
                            {
                                ArtikelNr = "9000",
                                Text = "Produkte",
                                Gruppe = true,
                                Menge = 0.0M,
                                Preis = 0.0M,
                                Rabatt = 0.0M,
                                Einheit_OID = einheitStk,
                                Sort = 1,
                                Waehrung_OID = waerCHF,
                                Mwst_OID = mwstOid,
                                Rechnung_OID = rOID,
                            },
                            new RechnungArtikel()
                            {
                                ArtikelNr = "9001",
                                Text = "Produkt A",
                                Menge = 50.0M,
                                Preis = 5.5M,
                                Rabatt = 0.0M,
                                Einheit_OID = einheitStk,
                                Sort = 2,
                                Waehrung_OID = waerCHF,
                                Mwst_OID = mwstOid,
                                Rechnung_OID = rOID,
                            },
                            new RechnungArtikel()
                            {
                                ArtikelNr = "9002",
                                Text = "Produkt B",
                                Menge = 30.0M,
                                Preis = 7.5M,
                                Rabatt = 0.0M,
                                Einheit_OID = einheitStk,
                                Sort = 3,
                                Waehrung_OID = waerCHF,
                                Mwst_OID = mwstOid,
                                Rechnung_OID = rOID,
                            },
                            new RechnungArtikel()
                            {
                                ArtikelNr = "9003",
                                Text = "Gutschrift",
                                Menge = 1.0M,
                                Preis = -55.0M,
                                Rabatt = 0.0M,
                                Einheit_OID = einheitPausch,
                                Sort = 4,
                                Waehrung_OID = waerCHF,
                                Mwst_OID = mwstOid,
                                Rechnung_OID = rOID,
                            },
                        };
                    // Final Save of the invoice block.
                    _unitOfWork.Repository<RechnungArtikel>().Insert(artikels);
                    _unitOfWork.Save();

                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns the status with the given code. If none is stored, it builds the fixed list of
        /// thirteen statuses, picks the one with that code, queues it with Insert and returns it
        /// without saving, so the caller must call Save. Example: code 500 yields Mahnung 1
        /// verschickt, while code 150 throws Unbekannter RechnungStatus: 150.
        /// </summary>
        public RechnungStatus GetRechnungStatus(int code)
        {
            IRepository<RechnungStatus> repo = _unitOfWork.Repository<RechnungStatus>();

            // GetFirst returns null when no row matches, which is the case the branch below
            // handles.
            var o = repo.GetFirst(s => s.Code == code);

            if (o == null)
            {
                List<RechnungStatus> rechnungStatus = new List<RechnungStatus>()
                {
                    new RechnungStatus()
                    {
                        // Codes must stay unique in this list, because SingleOrDefault throws
                        // InvalidOperationException when two entries share the requested code.
                        Code = 100,
                        Status = "Rechnung offen",
                        Beschreibung = @"Die Rechnung ist noch nicht beglichen worden."
                    },
                    new RechnungStatus()
                    {
                        Code = 200,
                        Status = "Rechnung beglichen",
                        Beschreibung = @"Die Rechnung wurde beglichen."
                    },
                    new RechnungStatus()
                    {
                        Code = 300,
                        Status = "Rechnung storniert",
                        Beschreibung = @"Die Rechnung wurde storniert."
                    },
                    new RechnungStatus()
                    {
                        Code = 400,
                        Status = "Teilbetrag erhalten",
                        Beschreibung = @"Es wurde nur ein Teilbetrag überwiesen."
                    },
                    new RechnungStatus()
                    {
                        Code = 500,
                        Status = "Mahnung 1 verschickt",
                        Beschreibung = @"Es wurde die Mahnung 1 verschickt."
                    },
                    new RechnungStatus()
                    {
                        Code = 600,
                        Status = "Mahnung 2 verschickt",
                        Beschreibung = @"Es wurde die Mahnung 2 verschickt."
                    },
                    new RechnungStatus()
                    {
                        Code = 700,
                        Status = "Mahnung 3 verschickt",
                        Beschreibung = @"Es wurde die Mahnung 3 verschickt."
                    },
                    new RechnungStatus()
                    {
                        Code = 800,
                        Status = "Betreibung eingeleitet",
                        Beschreibung = @"Es wurde die Betreibung eingeleitet."
                    },
                    new RechnungStatus()
                    {
                        Code = 900,
                        Status = "Betrag abgeschrieben",
                        Beschreibung = @"Der Betrag wurde abgeschrieben."
                    },
                    new RechnungStatus()
                    {
                        Code = 1000,
                        Status = "Betrag zu viel bezahlt",
                        Beschreibung = @"Es wurde zu viel bezahlt."
                    },
                    new RechnungStatus()
                    {
                        Code = 1100,
                        Status = "Ratenzahlung",
                        Beschreibung = @"Der Betrag wird in Ratenzahlung zurückgezahlt."
                    },
                    new RechnungStatus()
                    {
                        Code = 1200,
                        Status = "Sammelrechnung",
                        Beschreibung = @"Wurde zu einer Sammelrechnung zusammengefasst."
                    },
                    new RechnungStatus()
                    {
                        Code = 1300,
                        Status = "Vorlage",
                        Beschreibung = @"Dient als Rechnungvorlage."
                    }
                };

                // Every entry other than the matching one is discarded. Only the requested status
                // is inserted.
                RechnungStatus stat = rechnungStatus.SingleOrDefault(i => i.Code == code);

                if (stat == null)
                {
                    // Reached for any code not listed above, for example 0 or 1400.
                    throw new Exception("Unbekannter RechnungStatus: " + code);
                }

                // Queued only. Because nothing is saved here, calling this twice for the same
                // missing code before a Save can query twice without finding the first insert.
                repo.Insert(stat);
                return stat;
            }
            return o;
        }

        /// <summary>
        /// Same find-or-insert pattern as GetRechnungStatus for delivery types with codes 100 to
        /// 1100. It inserts without saving, returns the new row, and throws Unbekannte LieferArt
        /// for any other code.
        /// </summary>
        public LieferArt GetLieferArt(int code)
        {
            IRepository<LieferArt> repo = _unitOfWork.Repository<LieferArt>();

            // A null result means the code has not been stored yet. The fixed list below then
            // supplies the row to insert.
            var o = repo.GetFirst(s => s.Code == code);


            if (o == null)
            {
                List<LieferArt> lieferArt= new List<LieferArt>()
                {
                    new LieferArt()
                    {
                        Code = 100,
                        Name = "Postversand - PostPac Priority",
                        Beschreibung = @"Versand durch die Post per PostPac Priority.",
                    },
                    new LieferArt()
                    {
                        Code = 200,
                        Name = "Postversand - PostPac Economy",
                        Beschreibung = @"Versand durch die Post per PostPac Economy.",
                    },
                    new LieferArt()
                    {
                        Code = 300,
                        Name = "Abholung der Ware",
                        Beschreibung = @"Die Ware wird vom Kunden abgeholt.",
                    },
                    new LieferArt()
                    {
                        Code = 400,
                        Name = "Lastwagen",
                        Beschreibung = @"Die Ware durch einen Lastwagen geliefert.",
                    },
                    new LieferArt()
                    {
                        Code = 500,
                        Name = "Spedition",
                        Beschreibung = @"Die Ware durch eine Spedition geliefert.",
                    },
                    new LieferArt()
                    {
                        Code = 600,
                        Name = "Download",
                        Beschreibung = @"Die Ware wurde durch einen Download geliefert.",
                    },
                    new LieferArt()
                    {
                        Code = 700,
                        Name = "Installation vor Ort",
                        Beschreibung = @"Die Ware durch uns geliefert und installiert.",
                    },
                    new LieferArt()
                    {
                        Code = 800,
                        Name = "keine",
                        Beschreibung = @"Die Lieferart wird auf den Dokumenten nicht ausgegeben.",
                    },
                    new LieferArt()
                    {
                        Code = 900,
                        Name = "Versand",
                        Beschreibung = @"Versand der Ware.",
                    },
                    new LieferArt()
                    {
                        Code = 1000,
                        Name = "Ab Platz",
                        Beschreibung = @"Die Ware wird vom Kunden abgeholt.",
                    },
                    new LieferArt()
                    {
                        Code = 1100,
                        Name = "Lieferung",
                        Beschreibung = @"Die Ware wird zum Kunden geliefert.",
                    },
                };

                // The codes in this list are unique, so SingleOrDefault returns one entry or null.
                // A duplicate code would make it throw.
                LieferArt stat = lieferArt.SingleOrDefault(i => i.Code == code);

                if (stat == null)
                {
                    throw new Exception("Unbekannte LieferArt: " + code);
                }

                // As in GetRechnungStatus, only the matching entry is inserted, and the caller's
                // Save stores it.
                repo.Insert(stat);
                return stat;
            }
            return o;
        }
    }
}
