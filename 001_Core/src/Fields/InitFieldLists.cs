/*
 * Registers, at start-up, the field definitions that the running product's forms use, all through
 * calls into FieldFactory. Load first starts a fresh set and loads the user-defined field labels.
 * It then reads three general settings that shape the price labels and the currency columns. Next
 * it runs the one block whose product name matches and finally builds the User list, which every
 * product gets. Each block picks a FieldFactory.FieldList value and calls AddFieldList once per
 * field in display order, then attaches help and error texts by field name. The only state held
 * here is UserFields, which the conditional custom-field entries read.
 */
using Core.Settings;
using DataAccess;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Core.Fields
{
    /// <summary>
    /// Static holder with no instance state; nothing is defined until Load has run.
    /// </summary>
    public static class InitFieldLists
    {
        /// <summary>
        /// Maps keys such as KontaktUserField3 to the label for that custom field. It starts as an
        /// empty dictionary, so code that reads it before Load finds no keys. Load replaces it with
        /// the dictionary from FieldFactory.GetUserFields, and because the field is public and
        /// static, other code sees that replacement as well.
        /// </summary>
        public static Dictionary<String, String> UserFields = new Dictionary<string, string>();

        /// <summary>
        /// Takes no arguments and returns nothing; every result lives in FieldFactory. The settings
        /// are read once at the top and turned into label strings at that moment, so a changed VAT
        /// or currency setting shows in the field lists only after Load runs again.
        /// </summary>
        public static void Load()
        {
            // Runs before any list is filled, so every AddFieldList call below writes into the set
            // this call starts.
            FieldFactory.NewFieldList();

            // Must come before the Kontakt, OffertenTexte and RechnungTexte blocks, whose custom
            // fields are added only for keys present in this dictionary.
            UserFields = FieldFactory.GetUserFields();

            // Reassigned before each group of calls. Every AddFieldList, SetFieldHelp and
            // SetFieldErrorText call writes to whatever list this variable holds at that point, so
            // a call moved past the next assignment lands in a different list.
            FieldFactory.FieldList list;
            // True when the general MwstPflicht setting is on. It is used only to choose between
            // inkl. and exkl. below.
            Boolean mwst = SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht);
            // True only when the general PreisTyp setting equals
            // SettingsFactory.ConstExklusiveMWST.
            Boolean preis = SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PreisTyp, SettingsFactory.ConstExklusiveMWST);
            // Decides whether the Offerte, Rechnung and OffeneRechnungen lists get a Waehrung
            // entry. The article and line-item lists keep their currency combobox either way.
            Boolean waehrung = SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.ShowWaehrungen);
            // Spliced into the price and margin labels of Artikel, OffertArtikel and
            // RechnungArtikel. With MwstPflicht on and any other price type, the label stays
            // "Preis inkl. MWST". With MwstPflicht on and the exclusive price type, it becomes
            // "Preis exkl. MWST". With MwstPflicht off, it becomes exkl. whatever PreisTyp holds.
            String MwstExkl = "inkl.";
            // Either condition alone switches the text to exkl. The text stays inkl. only when VAT
            // liability is on and the price type is not the exclusive constant.
            if (preis == true || mwst == false)
            {
                MwstExkl = "exkl.";
            }

            // Application.ProductName is compared with == as an exact, case-sensitive string. The
            // four product names are different literals, so at most one of these blocks runs. A
            // product whose name matches none of them gets only the User list at the end.
            if (Application.ProductName == "PrimeBackup")
            {
                //Verzeichnisse
                list = FieldFactory.FieldList.Verzeichnis;
                // Every list except LizenzKauf opens with an OID entry of type Id. Each call has
                // the same shape: target list, a group number from 1 to 4, field name, label, a
                // flag, a string, the control type, a second flag, null, and two strings. The
                // string after the first flag is empty everywhere except ExcludeName. The last two
                // strings are filled only for Combobox and ComboboxMulti entries.
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "FromDir", "Sicherungsordner", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "ToDir", "Zielordner", true, "", DataFieldType.Textbox, true, null, "", "");

                //Backup Exclude
                list = FieldFactory.FieldList.BackupExclude;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");
                // "_old" is the only non-empty value passed in the slot after the first flag
                // anywhere in this method.
                FieldFactory.AddFieldList(list, 1, "ExcludeName", "Exclude Name", true, "_old", DataFieldType.Textbox, true, null, "", "");

                list = FieldFactory.FieldList.BackupDirRec;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "FromDir", "Backupordner Recursive", true, "", DataFieldType.Textbox, true, null, "", "");
                // The two trailing strings refer to the Verzeichnis list built above: ToDir is the
                // column the combobox lists and OID is the key that fills Verzeichnis_OID.
                // Renaming either field in Verzeichnis has to be matched here and in the three
                // entries below that repeat this pair.
                FieldFactory.AddFieldList(list, 1, "Verzeichnis_OID", "Zielordner", false, "", DataFieldType.Combobox, true, null, "ToDir", "OID");

                list = FieldFactory.FieldList.BackupDir;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "FromDir", "Backupordner", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Verzeichnis_OID", "Zielordner", false, "", DataFieldType.Combobox, true, null, "ToDir", "OID");

                list = FieldFactory.FieldList.BackupFile;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "FromFile", "Backupfile", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Verzeichnis_OID", "Zielordner", false, "", DataFieldType.Combobox, true, null, "ToDir", "OID");

                list = FieldFactory.FieldList.BackupFileMask;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "FromFileMask", "BackupFileMask", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Verzeichnis_OID", "Zielordner", false, "", DataFieldType.Combobox, true, null, "ToDir", "OID");
            }

            // The marketing product builds only the RegisterData list.
            if (Application.ProductName == "PrimeMarketing")
            {
                list = FieldFactory.FieldList.RegisterData;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                // Datum is given the first flag set, while the OID entry above has it cleared, the
                // same split as in every list that starts with an OID entry.
                FieldFactory.AddFieldList(list, 1, "Datum", "Datum", true, "", DataFieldType.DateTimePicker, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Meldungsnr", "Meldungsnummer", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "CHNR", "CH-Nr.", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Kanton", "Kanton", true, "", DataFieldType.Textbox, false, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Firma", "Firma", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "FirmaCo", "c/o", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Rechtsform", "Rechtsform", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Anrede", "Anrede", true, "", DataFieldType.Anrede, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Vorname", "Vorname", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Name", "Name", true, "", DataFieldType.Textbox, false, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Zweck", "Zweck", true, "", DataFieldType.TextboxMuli, false, null, "", "");

                // Adresse, Plz and Ort pass true as the second flag, while the other RegisterData
                // entries pass false. The Kontakt and Mitarbeiter address blocks repeat this
                // split.
                FieldFactory.AddFieldList(list, 1, "Adresse", "Adresse", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Postfach", "Postfach", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Plz", "PLZ", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Ort", "Ort", true, "", DataFieldType.Textbox, true, null, "", "");

                // Land starts group 2. Within a group the fields keep their call order, so moving
                // a call inside the block changes the order only within that group.
                FieldFactory.AddFieldList(list, 2, "Land", "Land", false, "", DataFieldType.Textbox, false, null, "", "");

                FieldFactory.AddFieldList(list, 2, "Telefon", "Telefon", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Fax", "Fax", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Mobile", "Mobile", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Email", "Email", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Webseite", "Webseite", false, "", DataFieldType.Textbox, false, null, "", "");

                FieldFactory.AddFieldList(list, 2, "Notiz", "Interne Notiz", false, "", DataFieldType.TextboxMuli, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Publikation", "Publikation", false, "", DataFieldType.DateTimePicker, false, null, "", "");
            }

            // The quote and invoice product defines most of the lists. HelpText, declared inside
            // this block, is shared by the OffertenTexte and RechnungTexte lists further down.
            if (Application.ProductName == "PrimeOffertenRechnungen")
            {
                //Kauf Lizenzen
                list = FieldFactory.FieldList.LizenzKauf;
                // LizenzKauf has no OID entry and spells its field names in lower case, unlike the
                // other lists. firma is its only entry with the second flag false.
                FieldFactory.AddFieldList(list, 1, "firma", "Firma", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "anrede", "Anrede", true, "", DataFieldType.Anrede, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "vorname", "Vorname", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "name", "Name", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "adresse", "Adresse", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "plz", "PLZ", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "ort", "Ort", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "land", "Land", false, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "email", "Email", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "telefon", "Telefon", true, "", DataFieldType.Textbox, true, null, "", "");
                // The licence count is the only TextboxInt entry in this list.
                FieldFactory.AddFieldList(list, 1, "lizenzen", "Anzahl Lizenzen", true, "", DataFieldType.TextboxInt, true, null, "", "");

                //Kontakt
                list = FieldFactory.FieldList.Kontakt;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                // KundenNr is edited here as an integer. The Offerte, Rechnung and
                // OffeneRechnungen lists carry their own Hidden KundenNr entries.
                FieldFactory.AddFieldList(list, 1, "KundenNr", "Kunden-Nr.", true, "", DataFieldType.TextboxInt, false, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Firmenname", "Firma", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "FirmaAdressZusatz", "Firma Adresszusatz", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Anrede", "Anrede", true, "", DataFieldType.Anrede, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Vorname", "Vorname", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Name", "Name", true, "", DataFieldType.Textbox, false, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Adresse", "Adresse", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Postfach", "Postfach", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Plz", "PLZ", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Ort", "Ort", true, "", DataFieldType.Textbox, true, null, "", "");

                FieldFactory.AddFieldList(list, 2, "Abteilung", "Abteilung", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Co", "c/o", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Land", "Land", false, "", DataFieldType.Textbox, false, null, "", "");

                FieldFactory.AddFieldList(list, 2, "Telefon", "Telefon", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Fax", "Fax", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Mobile", "Mobile", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Email", "Email", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Webseite", "Webseite", false, "", DataFieldType.Textbox, false, null, "", "");

                // The contact discount uses TextboxDezi4. Quote and invoice headers use
                // TextboxDezi6 for Rabatt and line items use TextboxDezi2, so the control type
                // differs per list even for fields with the same name.
                FieldFactory.AddFieldList(list, 2, "Rabatt", "Kundenrabatt %", false, "", DataFieldType.TextboxDezi4, false, null, "", "");

                // Pairs with the Lieferant checkbox below: the Hidden LieferantD has the first
                // flag set and the Checkbox has it cleared. The Mwst, status, repeat-type and User
                // lists repeat this split with their own D- or K-suffixed twins.
                FieldFactory.AddFieldList(list, 2, "LieferantD", "Lieferant", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Lieferant", "Ist Lieferant", false, "", DataFieldType.Checkbox, false, null, "", "");

                // Group 3 holds only the note, and the custom fields follow in group 4.
                FieldFactory.AddFieldList(list, 3, "Notiz", "Interne Notiz", false, "", DataFieldType.TextboxMuliUltra, false, null, "", "");
                // Each of the eight slots is tested on its own, so gaps are allowed. If only
                // KontaktUserField2 and KontaktUserField5 are configured, exactly UserField2 and
                // UserField5 are added, each labelled with its dictionary value. Contact custom
                // fields pass true as the first flag, while the quote and invoice ones pass false.
                if (UserFields.ContainsKey("KontaktUserField1") == true)
                {
                    FieldFactory.AddFieldList(list, 4, "UserField1", UserFields["KontaktUserField1"], true, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("KontaktUserField2") == true)
                {
                    FieldFactory.AddFieldList(list, 4, "UserField2", UserFields["KontaktUserField2"], true, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("KontaktUserField3") == true)
                {
                    FieldFactory.AddFieldList(list, 4, "UserField3", UserFields["KontaktUserField3"], true, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("KontaktUserField4") == true)
                {
                    FieldFactory.AddFieldList(list, 4, "UserField4", UserFields["KontaktUserField4"], true, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("KontaktUserField5") == true)
                {
                    FieldFactory.AddFieldList(list, 4, "UserField5", UserFields["KontaktUserField5"], true, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("KontaktUserField6") == true)
                {
                    FieldFactory.AddFieldList(list, 4, "UserField6", UserFields["KontaktUserField6"], true, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("KontaktUserField7") == true)
                {
                    FieldFactory.AddFieldList(list, 4, "UserField7", UserFields["KontaktUserField7"], true, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("KontaktUserField8") == true)
                {
                    FieldFactory.AddFieldList(list, 4, "UserField8", UserFields["KontaktUserField8"], true, "", DataFieldType.Textbox, false, null, "", "");
                }

                // SetFieldHelp names its field within the list passed in, and Co was added to the
                // Kontakt list above. The help text is kept here rather than in the AddFieldList
                // call.
                FieldFactory.SetFieldHelp(list, "Co", "Adresse eines Untermieters oder Gasts. (c/o oder auch per Adresse)");

                //Dokument
                list = FieldFactory.FieldList.Dokument;
                // The document list has no combobox or Hidden entries; Version and UserModified
                // pass false as the second flag, while the other four fields pass true.
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Datum", "Datum", true, "", DataFieldType.DateTimePicker, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Typ", "Typ", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Name", "Name", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Nummer", "Nummer", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Version", "Version", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "UserModified", "Benutzer", true, "", DataFieldType.Textbox, false, null, "", "");

                //MWST
                list = FieldFactory.FieldList.Mwst;
                // The VAT rates list is the source that the Mwst_OID comboboxes of Artikel,
                // OffertArtikel and RechnungArtikel draw from.
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Prozent", "MWST Prozent", false, "", DataFieldType.TextboxDezi1, true, null, "", "");
                // ProzentD is the Hidden twin of Prozent, and it is ProzentD that the Mwst_OID
                // comboboxes name as their display column. Removing or renaming it here leaves
                // those comboboxes pointing at a column this list no longer defines.
                FieldFactory.AddFieldList(list, 1, "ProzentD", "MWST Prozent", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Beschreibung", "Beschreibung", true, "", DataFieldType.Textbox, true, null, "", "");

                //Einheit
                list = FieldFactory.FieldList.Einheit;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                // Einheit and Waehrung both expose Name plus OID, the pair that the Einheit_OID
                // and Waehrung_OID comboboxes elsewhere name as their display and key columns.
                FieldFactory.AddFieldList(list, 1, "Name", "Einheit", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Beschreibung", "Beschreibung", true, "", DataFieldType.Textbox, true, null, "", "");

                //Währung
                list = FieldFactory.FieldList.Waehrung;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Name", "Währung", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Beschreibung", "Beschreibung", true, "", DataFieldType.Textbox, true, null, "", "");

                //offertenStatus
                list = FieldFactory.FieldList.OffertenStatus;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                // The three status lists share one shape: an integer Code, a Status text and a
                // description. The Offerte and Rechnung comboboxes list the Status column and
                // store OID.
                FieldFactory.AddFieldList(list, 1, "Code", "Code", true, "", DataFieldType.TextboxInt, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Status", "Status", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Beschreibung", "Beschreibung", true, "", DataFieldType.Textbox, true, null, "", "");

                //RechnungStatus
                list = FieldFactory.FieldList.RechnungStatus;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Code", "Code", true, "", DataFieldType.TextboxInt, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Status", "Status", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Beschreibung", "Beschreibung", true, "", DataFieldType.Textbox, true, null, "", "");

                //LieferStatus
                list = FieldFactory.FieldList.LieferStatus;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Code", "Code", true, "", DataFieldType.TextboxInt, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Status", "Status", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Beschreibung", "Beschreibung", true, "", DataFieldType.Textbox, true, null, "", "");

                //ZahlungsArt
                list = FieldFactory.FieldList.ZahlungsArt;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                // ZahlungsArt and LieferArt expose Name rather than Status, and the Rechnung
                // comboboxes that use them name Name as their display column.
                FieldFactory.AddFieldList(list, 1, "Code", "Code", true, "", DataFieldType.TextboxInt, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Name", "Name", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Beschreibung", "Beschreibung", true, "", DataFieldType.Textbox, true, null, "", "");

                //LieferArt
                list = FieldFactory.FieldList.LieferArt;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Code", "Code", true, "", DataFieldType.TextboxInt, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Name", "Name", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Beschreibung", "Beschreibung", true, "", DataFieldType.Textbox, true, null, "", "");

                //Artikel
                list = FieldFactory.FieldList.Artikel;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                // Article number and name pass true as the second flag, while the description, a
                // TextboxMuliBig, passes false.
                FieldFactory.AddFieldList(list, 1, "ArtikelNr", "Artikel-Nr.", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Name", "Artikelname", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Beschreibung", "Beschreibung", false, "", DataFieldType.TextboxMuliBig, false, null, "", "");

                FieldFactory.AddFieldList(list, 2, "Menge", "Menge", true, "", DataFieldType.TextboxDezi4, true, null, "", "");
                // Einheit_OID and the two comboboxes below name Name or ProzentD with OID,
                // matching the columns of the Einheit, Waehrung and Mwst lists above.
                FieldFactory.AddFieldList(list, 2, "Einheit_OID", "Einheit", false, "", DataFieldType.Combobox, true, null, "Name", "OID");

                // The label is fixed by concatenation at this point. For example, with MwstExkl
                // set to exkl. it reads "Verkaufspreis exkl. MWST pro Einheit".
                FieldFactory.AddFieldList(list, 2, "Preis", "Verkaufspreis " + MwstExkl + " MWST pro Einheit", true, "", DataFieldType.TextboxDezi4, true, null, "", "");
                FieldFactory.AddFieldList(list, 2, "EinkauftsPreis", "Einkaufspreis " + MwstExkl + " MWST pro Einheit", false, "", DataFieldType.TextboxDezi4, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Waehrung_OID", "Währung", false, "", DataFieldType.Combobox, true, null, "Name", "OID");
                // Lists ProzentD from the Mwst list, the Hidden twin of Prozent, and stores OID.
                FieldFactory.AddFieldList(list, 2, "Mwst_OID", "MWST", false, "", DataFieldType.Combobox, true, null, "ProzentD", "OID");
                // Kategorie is the only TextboxAutoComplete entry in this method.
                FieldFactory.AddFieldList(list, 2, "Kategorie", "Kategorie", true, "", DataFieldType.TextboxAutoComplete, false, null, "", "");

                FieldFactory.AddFieldList(list, 3, "Lagerbestand", "Lagerbestand", true, "", DataFieldType.TextboxDezi4, true, null, "", "");
                FieldFactory.AddFieldList(list, 3, "MinimumLagerbestand", "Minimum Bestand", false, "", DataFieldType.TextboxDezi4, true, null, "", "");
                FieldFactory.AddFieldList(list, 3, "Lieferant", "Lieferant", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 3, "LieferantArtikelNr", "Artikel-Nr. des Lieferanten", false, "", DataFieldType.Textbox, false, null, "", "");
                // Both margin entries are TextboxReadOnly, and nothing in this method supplies
                // their values. The amount label uses the same inkl./exkl. wording as the prices
                // above.
                FieldFactory.AddFieldList(list, 3, "MargePreis", "Marge " + MwstExkl + " MWST pro Einheit", false, "", DataFieldType.TextboxReadOnly, false, null, "", "");
                FieldFactory.AddFieldList(list, 3, "MargeProzent", "Marge in %", false, "", DataFieldType.TextboxReadOnly, false, null, "", "");

                //Offerte
                list = FieldFactory.FieldList.Offerte;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                // OffertenNr is TextboxReadOnly, while the Version next to it is an editable
                // TextboxDezi1.
                FieldFactory.AddFieldList(list, 1, "OffertenNr", "Offerten-Nr.", true, "", DataFieldType.TextboxReadOnly, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Version", "Version", true, "", DataFieldType.TextboxDezi1, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Datum", "Datum", true, "", DataFieldType.DateTimePicker, true, null, "", "");
                // The Hidden entries from OffertenStatusD through Name all have the first flag set
                // and no editable control. The status itself is chosen through OffertenStatus_OID
                // in group 2.
                FieldFactory.AddFieldList(list, 1, "OffertenStatusD", "Status", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Betrag", "Betrag", true, "", DataFieldType.Hidden, false, null, "", "");
                // With ShowWaehrungen off, the Offerte list has no Waehrung entry at all, so any
                // lookup of that field by name must allow for its absence.
                if (waehrung == true)
                {
                    FieldFactory.AddFieldList(list, 1, "Waehrung", "Währung", true, "", DataFieldType.Hidden, false, null, "", "");
                }

                FieldFactory.AddFieldList(list, 1, "KundenNr", "Kunden-Nr.", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Firma", "Firma", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Name", "Person", true, "", DataFieldType.Hidden, false, null, "", "");

                FieldFactory.AddFieldList(list, 1, "UnsereReferenz", "Unsere Referenz", true, "", DataFieldType.Textbox, false, null, "", "");
                // Kontakt_OID is a ComboboxMulti that lists the Display column and stores OID. Its
                // help and error texts are attached further down.
                FieldFactory.AddFieldList(list, 1, "Kontakt_OID", "Empfänger", false, "", DataFieldType.ComboboxMulti, true, null, "Display", "OID");

                FieldFactory.AddFieldList(list, 2, "OffertenStatus_OID", "Status", false, "", DataFieldType.Combobox, true, null, "Status", "OID");
                FieldFactory.AddFieldList(list, 2, "Objekt", "Objekt", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "AbsenderName", "Unterschrift Name", false, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 2, "AbsenderFunktion", "Unterschrift Funktion", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Notiz", "Interne Notiz", false, "", DataFieldType.TextboxMuliSmall, false, null, "", "");

                FieldFactory.AddFieldList(list, 3, "IhreReferenz", "Referenz Kunde", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 3, "Unterschrift1Name", "Unterschrift 1 Kunde Name", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 3, "Unterschrift1Funktion", "Unterschrift 1 Kunde Funktion, Firma", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 3, "Unterschrift2Name", "Unterschrift 2 Kunde Name", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 3, "Unterschrift2Funktion", "Unterschrift 2 Kunde Funktion, Firma", false, "", DataFieldType.Textbox, false, null, "", "");

                // Rabatt and Bauabzug use TextboxDezi6 while Skonto uses TextboxDezi1. LieferDatum
                // is a plain Textbox, not a date picker, so it takes free text.
                FieldFactory.AddFieldList(list, 4, "Rabatt", "Rabatt in %", false, "", DataFieldType.TextboxDezi6, false, null, "", "");
                FieldFactory.AddFieldList(list, 4, "Skonto", "Skonto in %", false, "", DataFieldType.TextboxDezi1, false, null, "", "");
                FieldFactory.AddFieldList(list, 4, "Bauabzug", "Bauabzug in %", false, "", DataFieldType.TextboxDezi6, false, null, "", "");
                FieldFactory.AddFieldList(list, 4, "Titel", "Offertentitel", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 4, "LieferDatum", "Lieferdatum", false, "", DataFieldType.Textbox, false, null, "", "");

                // Each help call names a field added above to this same Offerte list. The Rechnung
                // list repeats the pattern with invoice wording.
                FieldFactory.SetFieldHelp(list, "OffertenStatus_OID", "Hier kann der Status der Offerte festgelegt werden.{nl}Sollte ein Status fehlen können Sie diesen unter Verwaltung->Offertenstatus hinzufügen.");
                FieldFactory.SetFieldHelp(list, "Kontakt_OID", "Wählen Sie den Empfänger der Offerte{nl}aus den erfassten Kontakten aus.{nl}Erfassen Sie mit dem Knopf rechts einen neuen Empfänger.");
                FieldFactory.SetFieldHelp(list, "AbsenderName", "Dieser Name erscheint{nl}unter der Unterschrift der Offerte.");
                FieldFactory.SetFieldHelp(list, "AbsenderFunktion", "Diese Funktion oder Position erscheint{nl}unter dem Namen bei der Unterschrift der Offerte.");
                FieldFactory.SetFieldHelp(list, "UnsereReferenz", "Gibt an, wer die Offerte bearbeitet aus der eigenen Firma.");
                FieldFactory.SetFieldHelp(list, "IhreReferenz", "Gibt an, wer der Ansprechpartner für die Offerte des Kunden ist.");
                FieldFactory.SetFieldHelp(list, "Unterschrift1Name", "Wenn die Offerte von jemandem unterschrieben werden muss.{nl}Gibt den Namen dieser ersten Person an.");
                FieldFactory.SetFieldHelp(list, "Unterschrift1Funktion", "Wenn die Offerte von jemandem unterschrieben werden muss.{nl}Gibt die Funktion oder Position dieser ersten Person an.");
                FieldFactory.SetFieldHelp(list, "Unterschrift2Name", "Wenn die Offerte von zweien unterschrieben werden muss.{nl}Gibt den Namen dieser zweiten Person an.");
                FieldFactory.SetFieldHelp(list, "Unterschrift2Funktion", "Wenn die Offerte von zweien unterschrieben werden muss.{nl}Gibt die Funktion oder Position dieser zweiten Person an.");

                // Kontakt_OID is the only field in this list given an error text. The Rechnung
                // list uses the same wording for its own Kontakt_OID.
                FieldFactory.SetFieldErrorText(list, "Kontakt_OID", "Bitte einen bestehenden Empfänger auswählen oder einen neuen Empfänger erstellen mit 'Empfänger erstellen' rechts.");

                //OffertenTexte
                list = FieldFactory.FieldList.OffertenTexte;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                // Sprache has its own control type, also used on RechnungTexte and the User list.
                FieldFactory.AddFieldList(list, 1, "Sprache", "Sprache", false, "", DataFieldType.Sprache, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Ort", "Ort", false, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "ExterneNotiz", "Externe Notiz", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "BauabzugText", "Bauabzug Text", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "RabattText", "Rabatt Text", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "SkontoText", "Skonto Text", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Bestellvorgang", "Bestellvorgang", false, "", DataFieldType.Textbox, false, null, "", "");
                // TextboxFileJpg is used for the signature image here and for the same field name
                // on RechnungTexte.
                FieldFactory.AddFieldList(list, 1, "AbsenderUnterschrift", "Unterschrift Bild", false, "", DataFieldType.TextboxFileJpg, false, null, "", "");
                // EinleitungsText and AbschlussText, together with the two order-confirmation
                // texts below, are the four fields here that receive the shared HelpText.
                FieldFactory.AddFieldList(list, 1, "EinleitungsText", "Einleitungstext der Offerte", false, "", DataFieldType.TextboxHtml, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "AbschlussText", "Abschlusstext der Offerte", false, "", DataFieldType.TextboxHtmlBig, false, null, "", "");

                // Quote custom fields go into group 2 ahead of Zahlungsbedingungen, so configured
                // fields come before the payment terms in that group. As with contacts, each slot
                // is tested separately.
                if (UserFields.ContainsKey("OfferteUserField1") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField1", UserFields["OfferteUserField1"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("OfferteUserField2") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField2", UserFields["OfferteUserField2"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("OfferteUserField3") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField3", UserFields["OfferteUserField3"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("OfferteUserField4") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField4", UserFields["OfferteUserField4"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("OfferteUserField5") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField5", UserFields["OfferteUserField5"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("OfferteUserField6") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField6", UserFields["OfferteUserField6"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("OfferteUserField7") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField7", UserFields["OfferteUserField7"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("OfferteUserField8") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField8", UserFields["OfferteUserField8"], false, "", DataFieldType.Textbox, false, null, "", "");
                }

                FieldFactory.AddFieldList(list, 2, "Zahlungsbedingungen", "Zahlungsbedingungen", false, "", DataFieldType.TextboxHtml, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "AufBestEinleitungsText", "Einleitungstext der Auftragsbestätigung", false, "", DataFieldType.TextboxHtmlBig, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "AufBestAbschlussText", "Abschlusstext der Auftragsbestätigung", false, "", DataFieldType.TextboxHtmlBig, false, null, "", "");

                FieldFactory.AddFieldList(list, 2, "Wahrscheinlichkeit", "Abschlusswahrscheinlichkeit", false, "", DataFieldType.TextboxPercent, false, null, "", "");
                // Here KeinPreisMenge uses CheckboxNoSpace, while RechnungTexte uses a plain
                // Checkbox for the same field name.
                FieldFactory.AddFieldList(list, 2, "KeinPreisMenge", "Menge und Einzelpreis verbergen?", false, "", DataFieldType.CheckboxNoSpace, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Devi", "Devi?", false, "", DataFieldType.Checkbox, false, null, "", "");

                // Built once and attached to nine fields across OffertenTexte and RechnungTexte,
                // so editing it changes the help for all of them. The braced names are the
                // placeholders offered to the user. Two ranges are written as endpoints only:
                // DatumPlusTage0 to DatumPlusTage120 and Skonto05 to Skonto50, which the text
                // itself glosses as 0.5% to 5.0%. The final lines list BR, NP and TAB with their
                // meanings.
                String HelpText = "Sie können im Text folgende Variabeln verwenden:{nl}{AnredeKontakt}{nl}{Firmenname}{nl}{IBAN}{nl}{OffertNr}{nl}{RechNr}{nl}" +
                  "{TageZahlbar}{nl}{ZahlbarBis}{nl}{UnsereReferenz}{nl}{IhreReferenz}{nl}{KontaktName}{nl}{KontaktVorname}{nl}{PaketNr}{nl}" +
                  "{Zahlungsbedingungen}{nl}{TotalInklMwst}{nl}{Wahrung}{nl}{Jahr}{nl}{Datum}{nl}{DatumPlusTage0} bis {DatumPlusTage120} (Rechnungsdatum plus x Tage){nl}{Skonto05} bis {Skonto50} (Skonto 0.5% bis 5.0%)" +
                  "{nl}<BR> (neue Zeile){nl}<NP> (neue Seite){nl}<TAB> (Tabulator)";
                // These four fields were added to the OffertenTexte list above, which this
                // variable still holds.
                FieldFactory.SetFieldHelp(list, "EinleitungsText", HelpText);
                FieldFactory.SetFieldHelp(list, "AbschlussText", HelpText);
                FieldFactory.SetFieldHelp(list, "AufBestEinleitungsText", HelpText);
                FieldFactory.SetFieldHelp(list, "AufBestAbschlussText", HelpText);

                //OffertenArtikel
                list = FieldFactory.FieldList.OffertArtikel;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");
                // Each line item has two Id entries, its own OID and Offerte_OID as the link to
                // its quote.
                FieldFactory.AddFieldList(list, 1, "Offerte_OID", "Offerte_OID", false, "", DataFieldType.Id, true, null, "", "");

                FieldFactory.AddFieldList(list, 1, "ArtikelNr", "Artikel-Nr.", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Text", "Text", true, "", DataFieldType.Textbox, true, null, "", "");
                // Quantity, discount and price use TextboxDezi2 on line items, whereas the Artikel
                // list uses TextboxDezi4 for its quantity and prices.
                FieldFactory.AddFieldList(list, 1, "Menge", "Menge", true, "", DataFieldType.TextboxDezi2, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Einheit_OID", "Einheit", true, "", DataFieldType.Combobox, true, null, "Name", "OID");
                FieldFactory.AddFieldList(list, 1, "Rabatt", "Rabatt %", true, "", DataFieldType.TextboxDezi2, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Preis", "Preis " + MwstExkl + " MWST", true, "", DataFieldType.TextboxDezi2, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Waehrung_OID", "Währung", true, "", DataFieldType.Combobox, true, null, "Name", "OID");
                // Unlike the Artikel list, every line-item entry, comboboxes included, passes true
                // for both flags.
                FieldFactory.AddFieldList(list, 1, "Mwst_OID", "MWST", true, "", DataFieldType.Combobox, true, null, "ProzentD", "OID");

                //Rechnung
                list = FieldFactory.FieldList.Rechnung;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                // RechnungsNr is TextboxReadOnly, matching OffertenNr on the quote list.
                FieldFactory.AddFieldList(list, 1, "RechnungsNr", "Rechnung-Nr.", true, "", DataFieldType.TextboxReadOnly, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Datum", "Datum", true, "", DataFieldType.DateTimePicker, true, null, "", "");
                // An invoice has two statuses, payment and delivery, each with a Hidden D-suffixed
                // twin. The editable RechnungStatus_OID sits in group 1 and LieferStatus_OID in
                // group 2.
                FieldFactory.AddFieldList(list, 1, "RechnungStatusD", "Zahlungsstatus", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "RechnungStatus_OID", "Zahlungsstatus", false, "", DataFieldType.Combobox, true, null, "Status", "OID");
                FieldFactory.AddFieldList(list, 1, "LieferStatusD", "Lieferstatus", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Betrag", "Betrag", true, "", DataFieldType.Hidden, false, null, "", "");
                // The same ShowWaehrungen condition as on the Offerte list, so the Waehrung entry
                // may be missing here too.
                if (waehrung == true)
                {
                    FieldFactory.AddFieldList(list, 1, "Waehrung", "Währung", true, "", DataFieldType.Hidden, false, null, "", "");
                }

                // Frist appears only as a Hidden entry, here and on OffeneRechnungen, with no
                // editable control in either list.
                FieldFactory.AddFieldList(list, 1, "Frist", "Frist", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "KundenNr", "Kunden-Nr.", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Firma", "Firma", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Name", "Person", true, "", DataFieldType.Hidden, false, null, "", "");

                FieldFactory.AddFieldList(list, 1, "UnsereReferenz", "Unsere Referenz", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Kontakt_OID", "Empfänger", false, "", DataFieldType.ComboboxMulti, true, null, "Display", "OID");

                FieldFactory.AddFieldList(list, 2, "ZahlungsArt_OID", "Zahlungsart", false, "", DataFieldType.Combobox, true, null, "Name", "OID");
                FieldFactory.AddFieldList(list, 2, "LieferStatus_OID", "Lieferstatus", false, "", DataFieldType.Combobox, true, null, "Status", "OID");
                FieldFactory.AddFieldList(list, 2, "LieferArt_OID", "Lieferart", false, "", DataFieldType.Combobox, true, null, "Name", "OID");
                FieldFactory.AddFieldList(list, 2, "Objekt", "Objekt", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "IhreReferenz", "Referenz Kunde", false, "", DataFieldType.Textbox, false, null, "", "");

                FieldFactory.AddFieldList(list, 3, "AbsenderName", "Unterschrift Name", false, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 3, "AbsenderFunktion", "Unterschrift Funktion", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 3, "Titel", "Rechnungstitel", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 3, "Notiz", "Interne Notiz", false, "", DataFieldType.TextboxMuli, false, null, "", "");

                FieldFactory.AddFieldList(list, 4, "Rabatt", "Rabatt in %", false, "", DataFieldType.TextboxDezi6, false, null, "", "");
                FieldFactory.AddFieldList(list, 4, "Skonto", "Skonto in %", false, "", DataFieldType.TextboxDezi1, false, null, "", "");
                FieldFactory.AddFieldList(list, 4, "Bauabzug", "Bauabzug in %", false, "", DataFieldType.TextboxDezi6, false, null, "", "");
                FieldFactory.AddFieldList(list, 4, "LieferDatum", "Lieferdatum", false, "", DataFieldType.Textbox, false, null, "", "");
                // Lieferung_OID is the only ComboboxMulti in this method with the second flag
                // false. Kontakt_OID and the other ComboboxMulti entries pass true.
                FieldFactory.AddFieldList(list, 4, "Lieferung_OID", "Andere Lieferadresse", false, "", DataFieldType.ComboboxMulti, false, null, "Display", "OID");

                // Help texts for fields added above to this Rechnung list. The IhreReferenz entry
                // they refer to sits in group 2 here rather than group 3 as on the quote list.
                FieldFactory.SetFieldHelp(list, "RechnungStatus_OID", "Hier kann der Status der Rechnung festgelegt werden.{nl}Sollte ein Status fehlen können Sie diesen unter Verwaltung->Rechnungsstatus hinzufügen.");
                FieldFactory.SetFieldHelp(list, "Kontakt_OID", "Wählen Sie den Empfänger der Rechnung{nl}aus den erfassten Kontakten aus.{nl}Erfassen Sie mit dem Knopf rechts einen neuen Empfänger.");
                FieldFactory.SetFieldHelp(list, "AbsenderName", "Dieser Name erscheint{nl}unter der Unterschrift der Rechnung.");
                FieldFactory.SetFieldHelp(list, "AbsenderFunktion", "Diese Funktion oder Position erscheint{nl}unter dem Namen bei der Unterschrift der Rechnung.");
                FieldFactory.SetFieldHelp(list, "UnsereReferenz", "Gibt an, wer die Rechnung bearbeitet aus der eigenen Firma.");
                FieldFactory.SetFieldHelp(list, "IhreReferenz", "Gibt an, wer der Ansprechpartner für die Rechnung des Kunden ist.");

                // The same error wording as on the Offerte list, attached to this list's
                // Kontakt_OID.
                FieldFactory.SetFieldErrorText(list, "Kontakt_OID", "Bitte einen bestehenden Empfänger auswählen oder einen neuen Empfänger erstellen mit 'Empfänger erstellen' rechts.");

                //RechnungTexte
                list = FieldFactory.FieldList.RechnungTexte;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Sprache", "Sprache", false, "", DataFieldType.Sprache, false, null, "", "");
                // Valuta is a date picker, while ZahlungsTage is a TextboxInt that holds a whole
                // number of days.
                FieldFactory.AddFieldList(list, 1, "Valuta", "Zahlungsdatum", false, "", DataFieldType.DateTimePicker, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Ort", "Ort", false, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "ZahlungsTage", "Zahlbar bis [Tage]", false, "", DataFieldType.TextboxInt, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "ExterneNotiz", "Externe Notiz", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "BauabzugText", "Bauabzug Text", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "RabattText", "Rabatt Text", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "SkontoText", "Skonto Text", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "PaketNr", "Paketnummer", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "TextTeilzahlungsabzug", "Text für Teilzahlungsabzug", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Bestellvorgang", "Bestellvorgang", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "AbsenderUnterschrift", "Unterschrift Bild", false, "", DataFieldType.TextboxFileJpg, false, null, "", "");
                // The invoice version of KeinPreisMenge is a plain Checkbox, unlike the
                // CheckboxNoSpace used on OffertenTexte.
                FieldFactory.AddFieldList(list, 1, "KeinPreisMenge", "Menge und Einzelpreis verbergen?", false, "", DataFieldType.Checkbox, false, null, "", "");

                // Invoice custom fields use keys RechnungUserField1 to RechnungUserField8, go into
                // group 2 and pass false as the first flag, like the quote ones.
                if (UserFields.ContainsKey("RechnungUserField1") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField1", UserFields["RechnungUserField1"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("RechnungUserField2") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField2", UserFields["RechnungUserField2"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("RechnungUserField3") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField3", UserFields["RechnungUserField3"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("RechnungUserField4") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField4", UserFields["RechnungUserField4"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("RechnungUserField5") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField5", UserFields["RechnungUserField5"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("RechnungUserField6") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField6", UserFields["RechnungUserField6"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("RechnungUserField7") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField7", UserFields["RechnungUserField7"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                if (UserFields.ContainsKey("RechnungUserField8") == true)
                {
                    FieldFactory.AddFieldList(list, 2, "UserField8", UserFields["RechnungUserField8"], false, "", DataFieldType.Textbox, false, null, "", "");
                }
                // These HTML texts follow the custom fields in group 2, so any configured fields
                // come above them.
                FieldFactory.AddFieldList(list, 2, "EinleitungsText", "Einleitungstext der Rechnung", false, "", DataFieldType.TextboxHtmlBig, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "AbschlussText", "Abschlusstext der Rechnung", false, "", DataFieldType.TextboxHtmlBig, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Glaubiger", "Gläubiger", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Forderung", "Forderung", false, "", DataFieldType.Textbox, false, null, "", "");

                FieldFactory.AddFieldList(list, 3, "LiefEinleitungsText", "Einleitungstext des Lieferscheins", false, "", DataFieldType.TextboxHtmlBig, false, null, "", "");
                FieldFactory.AddFieldList(list, 3, "LiefAbschlussText", "Abschlusstext des Lieferscheins", false, "", DataFieldType.TextboxHtmlBig, false, null, "", "");
                FieldFactory.AddFieldList(list, 3, "EsrAbschlussText", "Text des Einzahlungsscheins", false, "", DataFieldType.TextboxHtml, false, null, "", "");

                // HelpText is still in scope because this list is built inside the same product
                // block that declared it. It is attached to five fields here, against four on
                // OffertenTexte.
                FieldFactory.SetFieldHelp(list, "EinleitungsText", HelpText);
                FieldFactory.SetFieldHelp(list, "AbschlussText", HelpText);
                FieldFactory.SetFieldHelp(list, "LiefEinleitungsText", HelpText);
                FieldFactory.SetFieldHelp(list, "LiefAbschlussText", HelpText);
                FieldFactory.SetFieldHelp(list, "EsrAbschlussText", HelpText);

                //Abos
                list = FieldFactory.FieldList.AboRechnungen;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                // NextDatum and ExecDatum are Hidden entries with the first flag set. This list
                // gives them no editable control, while StartDatum and EndDatum below are date
                // pickers.
                FieldFactory.AddFieldList(list, 1, "NextDatum", "Ausführungsdatum", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "ExecDatum", "Zuletzt Ausgeführt", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Name", "Bezeichnung", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "StartDatum", "Start-Datum", true, "", DataFieldType.DateTimePicker, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "EndDatum", "End-Datum", true, "", DataFieldType.DateTimePicker, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "RepeatTypeD", "Wiederholungstyp", true, "", DataFieldType.Hidden, false, null, "", "");
                // RepeatType is the only combobox whose key column is Value rather than OID. It
                // pairs with the Hidden RepeatTypeD above.
                FieldFactory.AddFieldList(list, 1, "RepeatType", "Wiederholungstyp", false, "", DataFieldType.Combobox, false, null, "Name", "Value");

                // This field name contains an umlaut, and any lookup by name must use exactly this
                // spelling.
                FieldFactory.AddFieldList(list, 2, "Empfänger", "Empfänger", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "RechnungDisplay", "Rechnung", true, "", DataFieldType.Hidden, false, null, "", "");
                // Both the recipient and the invoice to repeat are picked through ComboboxMulti
                // entries that list Display and store OID.
                FieldFactory.AddFieldList(list, 2, "Kontakt_OID", "Empfänger", false, "", DataFieldType.ComboboxMulti, true, null, "Display", "OID");
                FieldFactory.AddFieldList(list, 2, "Rechnung_OID", "Rechnung", false, "", DataFieldType.ComboboxMulti, true, null, "Display", "OID");

                //OffeneRechnungen
                list = FieldFactory.FieldList.OffeneRechnungen;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                FieldFactory.AddFieldList(list, 1, "RechnungsNr", "Rechnung-Nr.", true, "", DataFieldType.TextboxReadOnly, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Datum", "Datum", true, "", DataFieldType.DateTimePicker, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "RechnungStatusD", "Zahlungsstatus", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "LieferStatusD", "Lieferstatus", true, "", DataFieldType.Hidden, false, null, "", "");
                // On the Rechnung list Betrag is Hidden, but here it is a TextboxDezi2, shown
                // together with OffenerBetrag and FaelligerBetrag.
                FieldFactory.AddFieldList(list, 1, "Betrag", "Betrag", true, "", DataFieldType.TextboxDezi2, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "OffenerBetrag", "Offen", true, "", DataFieldType.TextboxDezi2, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "FaelligerBetrag", "Fällig", true, "", DataFieldType.TextboxDezi2, false, null, "", "");
                // The same ShowWaehrungen condition as on Offerte and Rechnung.
                if (waehrung == true)
                {
                    FieldFactory.AddFieldList(list, 1, "Waehrung", "Währung", true, "", DataFieldType.Hidden, false, null, "", "");
                }

                FieldFactory.AddFieldList(list, 1, "Frist", "Frist", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "KundenNr", "Kunden-Nr.", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Firma", "Firma", true, "", DataFieldType.Hidden, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Name", "Person", true, "", DataFieldType.Hidden, false, null, "", "");

                //RechnungArtikel
                list = FieldFactory.FieldList.RechnungArtikel;
                // Mirrors the OffertArtikel list field for field, with Rechnung_OID as the parent
                // link.
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Rechnung_OID", "Rechnung_OID", false, "", DataFieldType.Id, true, null, "", "");

                FieldFactory.AddFieldList(list, 1, "ArtikelNr", "Artikel-Nr.", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Text", "Text", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Menge", "Menge", true, "", DataFieldType.TextboxDezi2, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Einheit_OID", "Einheit", true, "", DataFieldType.Combobox, true, null, "Name", "OID");
                FieldFactory.AddFieldList(list, 1, "Rabatt", "Rabatt %", true, "", DataFieldType.TextboxDezi2, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Preis", "Preis " + MwstExkl + " MWST", true, "", DataFieldType.TextboxDezi2, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Waehrung_OID", "Währung", true, "", DataFieldType.Combobox, true, null, "Name", "OID");
                FieldFactory.AddFieldList(list, 1, "Mwst_OID", "MWST", true, "", DataFieldType.Combobox, true, null, "ProzentD", "OID");

                //Gutschriften
                list = FieldFactory.FieldList.Gutschriften;
                // Every entry is TextboxReadOnly, including Datum, which here is not a date
                // picker. Text is the only one with the second flag false.
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Datum", "Datum", true, "", DataFieldType.TextboxReadOnly, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "RechnungNr", "Rechnung-Nr.", true, "", DataFieldType.TextboxReadOnly, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Betrag", "Betrag", true, "", DataFieldType.TextboxReadOnly, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Referenznummer", "Referenz-Nr.", true, "", DataFieldType.TextboxReadOnly, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Text", "Text", false, "", DataFieldType.TextboxReadOnly, false, null, "", "");
            }

            // The payroll product builds only the Mitarbeiter list.
            if (Application.ProductName == "PrimeLohnbuchhaltung")
            {
                //Mitarbeiter
                list = FieldFactory.FieldList.Mitarbeiter;
                FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

                FieldFactory.AddFieldList(list, 1, "MitarbeiterNr", "Mitarbeiter-Nr.", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Anrede", "Anrede", true, "", DataFieldType.Anrede, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Vorname", "Vorname", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Name", "Name", true, "", DataFieldType.Textbox, false, null, "", "");

                FieldFactory.AddFieldList(list, 1, "Adresse", "Adresse", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Postfach", "Postfach", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Plz", "PLZ", true, "", DataFieldType.Textbox, true, null, "", "");
                FieldFactory.AddFieldList(list, 1, "Ort", "Ort", true, "", DataFieldType.Textbox, true, null, "", "");

                // Titel is the last group 1 entry and has the first flag set; the rest of the
                // contact details move to group 2.
                FieldFactory.AddFieldList(list, 1, "Titel", "Titel", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Abteilung", "Abteilung", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Funktion", "Funktion", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Co", "c/o", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Land", "Land", false, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Telefon", "Telefon", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Mobile", "Mobile", true, "", DataFieldType.Textbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Email", "Email", true, "", DataFieldType.Textbox, false, null, "", "");
                // Pensioniert and Quellensteuer are plain Checkbox entries with no Hidden twin,
                // unlike Lieferant on the Kontakt list.
                FieldFactory.AddFieldList(list, 2, "Pensioniert", "Pensioniert", false, "", DataFieldType.Checkbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Quellensteuer", "Quellensteuer", false, "", DataFieldType.Checkbox, false, null, "", "");
                FieldFactory.AddFieldList(list, 2, "Lohn", "Monatslohn", false, "", DataFieldType.TextboxDezi2, false, null, "", "");

                // Group 3 holds only the note, using the same TextboxMuliUltra type as the Kontakt
                // list. This list has no custom fields.
                FieldFactory.AddFieldList(list, 3, "Notiz", "Interne Notiz", false, "", DataFieldType.TextboxMuliUltra, false, null, "", "");
            }

            //User
            list = FieldFactory.FieldList.User;
            FieldFactory.AddFieldList(list, 1, "OID", "OID", false, "", DataFieldType.Id, true, null, "", "");

            FieldFactory.AddFieldList(list, 1, "Email", "Email", true, "", DataFieldType.Textbox, true, null, "", "");
            FieldFactory.AddFieldList(list, 1, "Vorname", "Vorname", true, "", DataFieldType.Textbox, true, null, "", "");
            FieldFactory.AddFieldList(list, 1, "Name", "Name", true, "", DataFieldType.Textbox, true, null, "", "");
            FieldFactory.AddFieldList(list, 1, "Funktion", "Funktion", true, "", DataFieldType.Textbox, true, null, "", "");
            FieldFactory.AddFieldList(list, 1, "Sprache", "Sprache", true, "", DataFieldType.Sprache, true, null, "", "");
            // DeaktiviertK is the Hidden twin of the YesNo entry below, following the same
            // Hidden-plus-editable split as the D-suffixed fields.
            FieldFactory.AddFieldList(list, 1, "DeaktiviertK", "Deaktiviert", true, "", DataFieldType.Hidden, false, null, "", "");
            // The only YesNo entry in this method, and the last call Load makes.
            FieldFactory.AddFieldList(list, 1, "DeaktiviertKunde", "Deaktiviert", false, "", DataFieldType.YesNo, true, null, "", "");

            // Listen, welche die Formulare unter einem zweiten Namen lesen
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_AboRechnung, FieldFactory.FieldList.AboRechnungen);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_Artikel, FieldFactory.FieldList.Artikel);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_BackupDir, FieldFactory.FieldList.BackupDir);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_BackupDirRec, FieldFactory.FieldList.BackupDirRec);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_BackupExclude, FieldFactory.FieldList.BackupExclude);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_BackupFile, FieldFactory.FieldList.BackupFile);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_BackupFileMask, FieldFactory.FieldList.BackupFileMask);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_Einheit, FieldFactory.FieldList.Einheit);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_Gutschrift, FieldFactory.FieldList.Gutschriften);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_Kontakt, FieldFactory.FieldList.Kontakt);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_LieferArt, FieldFactory.FieldList.LieferArt);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_LieferStatus, FieldFactory.FieldList.LieferStatus);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_Mitarbeiter, FieldFactory.FieldList.Mitarbeiter);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_Mwst, FieldFactory.FieldList.Mwst);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_OffertenStatus, FieldFactory.FieldList.OffertenStatus);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_RechnungStatus, FieldFactory.FieldList.RechnungStatus);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_User, FieldFactory.FieldList.User);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_Verzeichnis, FieldFactory.FieldList.Verzeichnis);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_Waehrung, FieldFactory.FieldList.Waehrung);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.Admin_ZahlungsArt, FieldFactory.FieldList.ZahlungsArt);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.BelegView, FieldFactory.FieldList.OffeneRechnungen);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.OffertenForm, FieldFactory.FieldList.Offerte);
            FieldFactory.SetSameFieldList(FieldFactory.FieldList.RechnungSammelList, FieldFactory.FieldList.Rechnung);
        }
    }
}
