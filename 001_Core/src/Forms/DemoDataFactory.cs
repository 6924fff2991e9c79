/*
 * Writes sample company settings, empties the customer, article, quote, invoice and document
 * tables, then refills them with generated demo records. Every record starts in createEntity,
 * which creates an entity through the shared unit of work. It then uses reflection to fill each
 * property whose name matches a DemoTyp member, using a type-specific generator keyed by a running
 * index. Records are inserted and saved one at a time, in an order where contacts come before the
 * quotes and invoices that look them up by name. The articles come before the line items that
 * attach to each document by its OID.
 */
using DataAccess.DAL;
using DataAccess.Models;
using Core.Settings;
using Core.Utilities;
using System;
using System.Data.Entity.Core.Objects;

namespace Core.Forms
{
    /// <summary>
    /// Demo values are derived from a running index i, so the same index always yields the same
    /// text, number and date. The exceptions are a few fields drawn at random from fixed lists.
    /// </summary>
    public class DemoDataFactory
    {
        /// <summary>
        /// Every repository lookup, insert, delete and save in this class goes through this one
        /// unit of work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        public DemoDataFactory(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// The steps must run in this order: settings, clearing, contacts, articles, quotes, then
        /// invoices. Quotes and invoices look up contacts by name, and their line items need the
        /// saved parent OID.
        /// </summary>
        public void InsertOffertenRechnungenData()
        {
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Firma, "Musterfirma GmbH");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MWST, "CHE-987.654.321 MWST");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Logo, "http://app.demo.example/Musterlogo.jpg");

            SettingsFactory.Set(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.AbsenderUnterschrift, "http://app.demo.example/UnterschriftMuster.jpg");
            SettingsFactory.Set(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.AbsenderUnterschrift, "http://app.demo.example/UnterschriftMuster.jpg");

            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Plz, "8080");
            SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PostText, "FirmaOrt");
            SettingsFactory.Set(SettingsFactory.Tops.Esr, SettingsFactory.Keys.InklEsr, "False");
            SettingsFactory.Set(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.SendPerMail, "False");
            SettingsFactory.Set(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.SendPerMail, "False");

            // Persists pending changes before the table deletes are queued.
            _unitOfWork.Save();

            // These deletes are only queued on the repositories and are written by saveAll below.
            deleteTabelle<Artikel>();
            deleteTabelle<OffertArtikel>();
            deleteTabelle<Offerte>();
            deleteTabelle<RechnungArtikel>();
            deleteTabelle<Rechnung>();
            deleteTabelle<Kontakt>();
            deleteTabelle<DataAccess.Models.Document>();

            saveAll();

            // Indices 0 to 10 give contacts named "Name A" to "Name K". Quotes and invoices later
            // find their contact through these names.
            for (int i = 0; i < 11; i++)
            {
                var kontakt = createEntity<Kontakt>(i);
                saveEntity(kontakt);//11
            }

            // Index 11 is generated as usual, and then its names are overwritten. The quote and
            // invoice below locate it by the surname set here.
            var kontaktHans = createEntity<Kontakt>(11);
            kontaktHans.Firmenname = "Kunde Demo AG";
            kontaktHans.Name = "Mustermann";
            kontaktHans.Vorname = "Hans";
            saveEntity(kontaktHans);

            // The article name is overwritten after generation, so index 0 becomes "Artikel A" and
            // index 9 becomes "Artikel J".
            for (int i = 0; i < 10; i++)
            {
                var art = createEntity<Artikel>(i);
                art.Name = "Artikel " + getDemoChar(i);
                saveEntity(art);
            }

            // saveEntity returns the new quote's OID, and that OID becomes the parent key of its
            // five line items.
            for (int i = 0; i < 21; i++)
            {
                var off = createEntity<Offerte>(i);
                var paraid = saveEntity(off);
                addAllArtikelOfferte(paraid);
            }

            // Index 21 gives this quote numbers and dates after the loop's. The contact, reference
            // and signature chosen by the generator are then replaced.
            var offHans = createEntity<Offerte>(21);
            offHans.IhreReferenz = "Hans Mustermann";
            offHans.AbsenderUnterschrift = "http://app.demo.example/UnterschriftMuster.jpg";
            // Searches by the surname set on the special contact, so the lookup needs that contact
            // to be saved first.
            offHans.Kontakt_OID = _unitOfWork.Repository<Kontakt>().GetFirst(f => f.Name == "Mustermann").OID;
            var paramHOffID = saveEntity(offHans);
            addAllArtikelOfferte(paramHOffID);

            // Index i runs from 0 to 23, which gives RechnungsNr values 4000 to 4023. Each
            // invoice's contact is "Name " plus the letter for i / 3 rounded down, so index 23
            // uses "Name H".
            for (int i = 0; i < 24; i++)
            {
                var rec = createEntity<Rechnung>(i);
                var paraid = saveEntity(rec);
                addAllArtikelRechnung(paraid);
            }

            // createEntity has already drawn random invoice, payment and delivery codes here. The
            // lines below replace them with the records whose code is 100.
            var recHans = createEntity<Rechnung>(24);
            recHans.IhreReferenz = "Hans Mustermann";
            recHans.AbsenderUnterschrift = "http://app.demo.example/UnterschriftMuster.jpg";
            recHans.Kontakt_OID = _unitOfWork.Repository<Kontakt>().GetFirst(f => f.Name == "Mustermann").OID;
            recHans.RechnungStatus_OID = _unitOfWork.Repository<RechnungStatus>().GetFirst(f => f.Code == 100).OID;
            recHans.ZahlungsArt_OID = _unitOfWork.Repository<ZahlungsArt>().GetFirst(f => f.Code == 100).OID;
            recHans.LieferStatus_OID = _unitOfWork.Repository<LieferStatus>().GetFirst(f => f.Code == 100).OID;
            var recHansID = saveEntity(recHans);
            addAllArtikelRechnung(recHansID);
        }

        /// <summary>
        /// Adds two group headers, each followed by its items, with Sort values 0 to 4. The VAT
        /// rows are found by the percentages of MwstFactory, as in the invoice version.
        /// </summary>
        private void addAllArtikelOfferte(Guid parantoid)
        {
            var oihEinheit_OID = _unitOfWork.Repository<Einheit>().GetFirst(k => k.Name == "Fl.").OID;
            var bohnenEinheit_OID = _unitOfWork.Repository<Einheit>().GetFirst(k => k.Name == "Tub.").OID;

            var mwst = new { norm = MwstFactory.GetMwstNormal(), redu = MwstFactory.GetMwstReduziert() };
            Guid Mwst_OIDnormal = _unitOfWork.Repository<global::DataAccess.Models.Mwst>().GetFirst(k => k.Prozent == mwst.norm).OID;
            Guid Mwst_OIDreduz = _unitOfWork.Repository<global::DataAccess.Models.Mwst>().GetFirst(k => k.Prozent == mwst.redu).OID;

            // Group header rows carry a quantity, price and discount of zero and only label the
            // items that follow.
            addArtikelOfferte(0, parantoid, "Medikamente", true, 0, 0, 0, Mwst_OIDnormal, oihEinheit_OID);
            addArtikelOfferte(1, parantoid, "Medikament A", false, 50, 5.15M, 30, Mwst_OIDreduz, oihEinheit_OID);
            addArtikelOfferte(2, parantoid, "Medikament B", false, 30, 7.2M, 30, Mwst_OIDreduz, oihEinheit_OID);

            addArtikelOfferte(3, parantoid, "Kosmetik", true, 0, 0, 0, Mwst_OIDnormal, oihEinheit_OID);
            addArtikelOfferte(4, parantoid, "Nagellack", false, 40, 5.5M, 35, Mwst_OIDnormal, oihEinheit_OID);
        }

        /// <summary>
        /// Builds one quote line, with nr as its index. The generated Sort therefore equals nr, and
        /// the text, amounts, VAT and unit passed in overwrite the generated values.
        /// </summary>
        private void addArtikelOfferte(int nr, Guid parantoid, string text, bool gruppe, int menge, decimal preis, int rabatt, Guid mwst, Guid einheit)
        {
            var newA = createEntity<OffertArtikel>(nr);
            newA.Offerte_OID = parantoid;
            newA.Text = text;
            newA.Menge = menge;
            newA.Preis = preis;
            newA.Rabatt = rabatt;
            newA.Mwst_OID = mwst;
            newA.Einheit_OID = einheit;
            newA.Gruppe = gruppe;

            saveEntity(newA);
        }

        /// <summary>
        /// Builds the same five lines as the quote version and attaches them to the invoice with
        /// the given OID.
        /// </summary>
        private void addAllArtikelRechnung(Guid parantoid)
        {
            // The normal and reduced percentages come from MwstFactory. The VAT rows are matched
            // on those values, so a Mwst row must exist for each of them.
            var mwst = new { norm = MwstFactory.GetMwstNormal(), redu = MwstFactory.GetMwstReduziert() };

            var oihEinheit_OID = _unitOfWork.Repository<Einheit>().GetFirst(k => k.Name == "Fl.").OID;
            var bohnenEinheit_OID = _unitOfWork.Repository<Einheit>().GetFirst(k => k.Name == "Tub.").OID;

            Guid Mwst_OIDnormal = _unitOfWork.Repository<global::DataAccess.Models.Mwst>().GetFirst(k => k.Prozent == mwst.norm).OID;
            Guid Mwst_OIDreduz = _unitOfWork.Repository<global::DataAccess.Models.Mwst>().GetFirst(k => k.Prozent == mwst.redu).OID;

            addArtikelRechnung(0, parantoid, "Medikamente", true, 0, 0, 0, Mwst_OIDnormal, oihEinheit_OID);
            addArtikelRechnung(1, parantoid, "Medikament A", false, 50, 5.15M, 30, Mwst_OIDreduz, oihEinheit_OID);
            addArtikelRechnung(2, parantoid, "Medikament B", false, 30, 7.2M, 30, Mwst_OIDreduz, oihEinheit_OID);

            addArtikelRechnung(3, parantoid, "Kosmetik", true, 0, 0, 0, Mwst_OIDnormal, oihEinheit_OID);
            addArtikelRechnung(4, parantoid, "Nagellack", false, 40, 5.5M, 35, Mwst_OIDnormal, oihEinheit_OID);
        }

        private void addArtikelRechnung(int nr, Guid parantoid, string text, bool gruppe, int menge, decimal preis, int rabatt, Guid mwst, Guid einheit)
        {
            var newA = createEntity<RechnungArtikel>(nr);
            newA.Rechnung_OID = parantoid;
            newA.Text = text;
            newA.Menge = menge;
            newA.Preis = preis;
            newA.Rabatt = rabatt;
            newA.Mwst_OID = mwst;
            newA.Einheit_OID = einheit;
            newA.Gruppe = gruppe;

            saveEntity(newA);
        }

        /// <summary>
        /// An index of -1 returns the bare created entity. Any other index fills every property
        /// whose name equals a DemoTyp member, using the generator for that property's type.
        /// </summary>
        private T createEntity<T>(int i) where T : class
        {
            var newE = _unitOfWork.Repository<T>().Create();
            // ObjectContext.GetObjectType maps an Entity Framework proxy type back to the entity
            // type. This makes names like "Rechnung" comparable in the checks below.
            string entityName = ObjectContext.GetObjectType(newE.GetType()).Name;
            if (i == -1) return newE;

            // Properties whose type has no matching branch keep the values the repository gave
            // them.
            foreach (var f in newE.GetType().GetProperties())
            {
                string fieldname = f.Name;
                Type fieldtype = f.PropertyType;

                // A property name can equal at most one enum name, so each property is written at
                // most once in this loop.
                foreach (DemoTyp dt in Enum.GetValues(typeof(DemoTyp)))
                {
                    if (fieldname == dt.ToString())
                    {
                        if (fieldtype == typeof(Guid))
                            f.SetValue(newE, getDemoDataGuid(i, entityName, dt));
                        if (fieldtype == typeof(Guid?))
                            f.SetValue(newE, getDemoDataGuid(i, entityName, dt));

                        if (fieldtype == typeof(decimal))
                            f.SetValue(newE, getDemoDataDezi(i, entityName, dt));

                        if (fieldtype == typeof(int))
                            f.SetValue(newE, getDemoDataInt(i, entityName, dt));
                        if (fieldtype == typeof(short))
                            f.SetValue(newE, getDemoDataInt(i, entityName, dt));
                        if (fieldtype == typeof(int))
                            f.SetValue(newE, getDemoDataInt(i, entityName, dt));
                        if (fieldtype == typeof(long))
                            f.SetValue(newE, getDemoDataInt(i, entityName, dt));
                        if (fieldtype == typeof(DateTime))
                            f.SetValue(newE, getDemoDataDate(i, entityName, dt));

                        if (fieldtype == typeof(bool))
                            f.SetValue(newE, getDemoDataBool(i, entityName, dt));

                        if (fieldtype == typeof(string))
                            f.SetValue(newE, getDemoData(i, entityName, dt));
                    }
                }

                // These overrides run after the enum loop and replace its values. A contact's
                // Notiz gets the NotizName text, and a quote's or invoice's Ort becomes the OrtMH
                // value instead of the generic Ort value.
                if (fieldname == "Notiz" && entityName == "Kontakt")
                    f.SetValue(newE, getDemoData(i, entityName, DemoTyp.NotizName));

                if (fieldname == "Ort" && entityName == "Offerte")
                    f.SetValue(newE, getDemoData(i, entityName, DemoTyp.OrtMH));

                if (fieldname == "Ort" && entityName == "Rechnung")
                    f.SetValue(newE, getDemoData(i, entityName, DemoTyp.OrtMH));
            }

            //zusätzliche ergänzungen
            if(entityName == "Rechnung")
            {
                // The property loop has already set RechnungStatus_OID, so the chosen status is
                // read back here and its Code taken.
                string RechnungStatus_OIDvalue = newE.GetType().GetProperty("RechnungStatus_OID")?.GetValue(newE).ToString();
                var rs2 = _unitOfWork.Repository<RechnungStatus>().GetFirst(f => f.OID.ToString() == RechnungStatus_OIDvalue);
                int code = rs2.Code;
                // The delivery status gets the same code as the invoice status. For example, if
                // invoice status code 200 was drawn, the LieferStatus with code 200 is used.
                Guid LieferStatus_OID = _unitOfWork.Repository<LieferStatus>().GetFirst(f => f.Code == code).OID;
                newE.GetType().GetProperty("LieferStatus_OID")?.SetValue(newE, LieferStatus_OID);
            }
            return newE;
        }

        /// <summary>
        /// Inserts and saves at once, so each row exists before the next entity is generated and
        /// looked up.
        /// </summary>
        private Guid saveEntity<T>(T insert) where T : class
        {
            _unitOfWork.Repository<T>().Insert(insert);
            _unitOfWork.Save();

            // The key is read by reflection so that any entity type works. Types without an OID
            // property return Guid.Empty.
            var p = insert.GetType().GetProperty("OID");
            if (p != null)
                return (Guid)p.GetValue(insert);

            return Guid.Empty;
        }

        enum DemoTyp { Name, Vorname, Adresse, Ort, Plz, Telefon, Kunde, Email, Fax, Mobile, Webseite, Land, KundenNr, NotizKunde, NotizName, Anrede, ArtikelNr, OffertenNr, RechnungsNr, Menge, OrtMH, AbsenderName, AbsenderFunktion, Version, Preis, Notiz, Beschreibung, Datum, Mwst_OID, Waehrung_OID, Einheit_OID, Kontakt_OID, IhreReferenz, Frist, Betrag, UnsereReferenz, EinleitungsText, AbschlussText, PaketNr, RechnungStatus_OID, LieferStatus_OID, LieferArt_OID, ZahlungsArt_OID, Rabatt, Sort, Text, OID, Firmenname, OffertenStatus_OID, Lieferant, EinkauftsPreis, AufBestEinleitungsText, LiefAbschlussText, LiefEinleitungsText, AufBestAbschlussText, AbsenderUnterschrift, Valuta };

        /// <summary>
        /// Returns the string value for a DemoTyp, and an empty string for types it does not
        /// handle. Letters come from getDemoChar, so index 2 gives "Name C" and "Firma C".
        /// </summary>
        private string getDemoData(int i, string tn, DemoTyp typ)
        {
            var text = getDemoChar(i);
            // These groupings keep related fields aligned. Three consecutive documents share a
            // customer reference letter, and four share a staff reference letter. For example, i =
            // 9 gives "Kunde Demo D" and "Mitarbeiter C".
            var iguid = Convert.ToInt16(Math.Floor(i/ 3f));
            var rguid = Convert.ToInt16(Math.Floor(i/ 4f));

            if (typ == DemoTyp.Kunde) return "Kunde " + text;
            if (typ == DemoTyp.Text) return "Text " + text;
            if (typ == DemoTyp.Anrede) return "Herr";
            if (typ == DemoTyp.Name) return "Name " + text;
            if (typ == DemoTyp.Firmenname) return "Firma " + text;
            if (typ == DemoTyp.Vorname) return "Demo";
            // Index 4 gives "Hauptstrasse 104", postcode "8004" and phone numbers ending in "14".
            if (typ == DemoTyp.Adresse) return "Hauptstrasse " + (100 + i).ToString();
            if (typ == DemoTyp.Plz) return (8000 + i).ToString();
            if (typ == DemoTyp.Email) return "info@kunde.example";
            if (typ == DemoTyp.Telefon) return "+41 44 555 44 " + (10 + i).ToString();
            if (typ == DemoTyp.Fax) return "+41 44 555 43 " + (10 + i).ToString();
            if (typ == DemoTyp.Mobile) return "+41 79 555 22 " + (10 + i).ToString();
            if (typ == DemoTyp.Ort) return "Zürich";
            if (typ == DemoTyp.OrtMH) return "Musterhausen";
            if (typ == DemoTyp.Webseite) return "www.webseitekunde.example";
            if (typ == DemoTyp.Land) return "Schweiz";
            if (typ == DemoTyp.PaketNr) return "99.854.541.247.1" + (10 + i).ToString();
            if (typ == DemoTyp.Beschreibung) return "Dies ist der Beschreibungstext von " + tn + " " + text;
            if (typ == DemoTyp.AbsenderFunktion) return "Geschäftsführer";
            if (typ == DemoTyp.AbsenderName) return "Max Mustermann";
            // Uses the same i / 3 grouping as the Kontakt_OID lookup, so the reference letter
            // matches the letter of the linked contact's name.
            if (typ == DemoTyp.IhreReferenz) return "Kunde Demo " + getDemoChar(iguid);
            if (typ == DemoTyp.UnsereReferenz) return "Mitarbeiter " + getDemoChar(rguid);
            if (typ == DemoTyp.NotizKunde) return "Notiz von Kunde " + text;
            if (typ == DemoTyp.NotizName) return "Notiz von Name " + text;
            if (typ == DemoTyp.Notiz) return "Notiz von " + tn;
            if (typ == DemoTyp.AbsenderUnterschrift) return "http://app.demo.example/UnterschriftMuster.jpg";

            // Intro and closing texts are copied from the stored settings for the document kind,
            // rather than generated.
            if (typ == DemoTyp.EinleitungsText) return getSetting(tn, typ);
            if (typ == DemoTyp.AbschlussText) return getSetting(tn, typ);

            if (typ == DemoTyp.AufBestEinleitungsText) return getSetting(tn, typ);
            if (typ == DemoTyp.AufBestAbschlussText) return getSetting(tn, typ);

            if (typ == DemoTyp.LiefEinleitungsText) return getSetting(tn, typ);
            if (typ == DemoTyp.LiefAbschlussText) return getSetting(tn, typ);

            if (typ == DemoTyp.ArtikelNr) return "Art" + (9000 + i).ToString();

            return "";
        }

        /// <summary>
        /// Document numbers are offsets of the index. For example, i = 3 gives KundenNr 5003,
        /// OffertenNr 2003 and RechnungsNr 4003.
        /// </summary>
        private int getDemoDataInt(int i, string tn, DemoTyp typ)
        {
            if (typ == DemoTyp.KundenNr) return 5000 + i;
            if (typ == DemoTyp.OffertenNr) return 2000 + i;
            if (typ == DemoTyp.RechnungsNr) return 4000 + i;
            if (typ == DemoTyp.Menge) return 1;
            if (typ == DemoTyp.Version) return 1;
            // Each call draws 0, 5 or 10, independently of i.
            if (typ == DemoTyp.Rabatt) return int.Parse(getRandom(new string[] { "0", "5", "10" })); //random
            if (typ == DemoTyp.Sort) return i;

            return 0;
        }

        /// <summary>
        /// Returns decimal demo values. Any type not listed here gets 0.
        /// </summary>
        private decimal getDemoDataDezi(int i, string tn, DemoTyp typ)
        {
            if (typ == DemoTyp.Menge) return 1.00M;
            if (typ == DemoTyp.Version) return 1.00M;
            // For i = 2, Preis is 12 + 0.30 + 1.40 = 13.70, EinkauftsPreis is 6 + 0.14 + 0.60 =
            // 6.74, and Betrag is 36 + 0.30 + 200.40 = 236.70.
            if (typ == DemoTyp.Preis) return (i * 6) + (i * 0.15m) + 1.40m;
            if (typ == DemoTyp.EinkauftsPreis) return (i * 3) + (i * 0.07m) + 0.60m;
            if (typ == DemoTyp.Betrag) return (i * 18) + (i * 0.15m) + 200.40m;

            return 0.00M;
        }

        /// <summary>
        /// Dates are relative to the current time, so a later index lies later in time.
        /// </summary>
        private DateTime getDemoDataDate(int i, string tn, DemoTyp typ)
        {
            // For i = 5, Datum is 25 days back, 3 hours earlier and 10 minutes later. Frist uses
            // the same shift but starts 10 days back.
            if (typ == DemoTyp.Datum)
            {
                var demoDate = DateTime.Now;
                demoDate = demoDate.AddDays(-30 + i);
                demoDate = demoDate.AddHours(-8 + i);
                demoDate = demoDate.AddMinutes(i * 2);
                return demoDate;
            }
            // Valuta always gets this fixed date, whatever the index.
            if (typ == DemoTyp.Valuta)
                return DateTime.Parse("1900-01-01");
            if (typ == DemoTyp.Frist)
            {
                var demoDate = DateTime.Now;
                demoDate = demoDate.AddDays(-10 + i);
                demoDate = demoDate.AddHours(-8 + i);
                demoDate = demoDate.AddMinutes(i * 2);
                return demoDate;
            }
            // Date properties without a rule get DateTime.MinValue.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Only Lieferant is set, and it is a coin flip. Every other bool stays false.
        /// </summary>
        private bool getDemoDataBool(int i, string tn, DemoTyp typ)
        {
            if (typ == DemoTyp.Lieferant)
                return bool.Parse(getRandom(new string[] { "true", "false" }));

            return false;
        }

        /// <summary>
        /// Resolves foreign keys by looking up existing rows by name, code or percentage. OID gets
        /// a fresh Guid, and any unlisted type gets Guid.Empty.
        /// </summary>
        private Guid getDemoDataGuid(int i, string tn, DemoTyp typ, string value = "")
        {
            // The Kontakt_OID lookup turns i into a letter with i / 3 rounded down. For example, i
            // = 7 gives "Name C". The contacts "Name A" to "Name K" therefore cover indices up to
            // 32.
            var iguid = Convert.ToInt16(Math.Floor(i / 3f));
            string text = getDemoChar(iguid);

            var kundnr = getDemoDataInt(iguid, tn, DemoTyp.KundenNr);
            var offnr = getDemoDataInt(iguid, tn, DemoTyp.OffertenNr);
            var recnr = getDemoDataInt(iguid, tn, DemoTyp.RechnungsNr);
            // These draws happen on every call, whatever typ is. Invoice status, delivery type and
            // payment type use codes 100 or 200, and quote status uses 100, 500 or 600.
            var verand = int.Parse(getRandom(new string[] { "100", "200" })); //random
            var versch = int.Parse(getRandom(new string[] { "100", "500", "600" })); //random

            // A new Guid here means each generated entity gets its own key before it is inserted.
            if (typ == DemoTyp.OID) return Guid.NewGuid();
            if (typ == DemoTyp.Einheit_OID) return _unitOfWork.Repository<Einheit>().GetFirst(f => f.Name == "Stk.").OID;            
            if (typ == DemoTyp.Waehrung_OID) return _unitOfWork.Repository<Waehrung>().GetFirst(f => f.Name == "CHF").OID;
            var mwstNormal = MwstFactory.GetMwstNormal();
            if (typ == DemoTyp.Mwst_OID) return _unitOfWork.Repository<global::DataAccess.Models.Mwst>().GetFirst(f => f.Prozent == mwstNormal).OID;
            if (typ == DemoTyp.Kontakt_OID) return _unitOfWork.Repository<Kontakt>().GetFirst(f => f.Name == "Name " + text).OID;
            if (typ == DemoTyp.RechnungStatus_OID) return _unitOfWork.Repository<RechnungStatus>().GetFirst(f => f.Code == verand).OID;
            if (typ == DemoTyp.LieferArt_OID) return _unitOfWork.Repository<LieferArt>().GetFirst(f => f.Code == verand).OID;
            if (typ == DemoTyp.ZahlungsArt_OID) return _unitOfWork.Repository<ZahlungsArt>().GetFirst(f => f.Code == verand).OID;
            if (typ == DemoTyp.OffertenStatus_OID) return _unitOfWork.Repository<OffertenStatus>().GetFirst(f => f.Code == versch).OID;

            return Guid.Empty;
        }

        /// <summary>
        /// Chooses the settings section from the entity name, with Allgemein otherwise, and the key
        /// from the text type.
        /// </summary>
        private string getSetting(string tn, DemoTyp typ)
        {
            var top = SettingsFactory.Tops.Allgemein;
            var key = SettingsFactory.Keys.Name;

            if (tn == "Offerte") top = SettingsFactory.Tops.Offerten;
            if (tn == "Rechnung") top = SettingsFactory.Tops.Rechnungen;
            
            if (typ == DemoTyp.EinleitungsText) key = SettingsFactory.Keys.EinleitungsText;
            if (typ == DemoTyp.AbschlussText) key = SettingsFactory.Keys.AbschlussText;

            // Order-confirmation and delivery-note texts always use their own section, whatever
            // the entity name.
            if (typ == DemoTyp.AufBestEinleitungsText) { top = SettingsFactory.Tops.Auftragsbestatigung; key = SettingsFactory.Keys.EinleitungsText; }
            if (typ == DemoTyp.AufBestAbschlussText) { top = SettingsFactory.Tops.Auftragsbestatigung; key = SettingsFactory.Keys.AbschlussText; }

            if (typ == DemoTyp.LiefEinleitungsText) { top = SettingsFactory.Tops.Lieferscheine; key = SettingsFactory.Keys.EinleitungsText; }
            if (typ == DemoTyp.LiefAbschlussText) { top = SettingsFactory.Tops.Lieferscheine; key = SettingsFactory.Keys.AbschlussText; }

            string ret = SettingsFactory.Get(top, key);
            return ret;
        }

        /// <summary>
        /// Queues a delete for every row of T. The deletes take effect only when the unit of work
        /// is next saved.
        /// </summary>
        private void deleteTabelle<T>() where T : class
        {
            // When IsCloud reports true, nothing is deleted and the demo rows are added to the
            // existing ones.
            if (DataAccess.DAL.UnitOfWork.IsCloud())
                return;

            var list = _unitOfWork.Repository<T>().GetAll();
            foreach (var item in list)
            {
                _unitOfWork.Repository<T>().Delete(item);
            }
        }

        /// <summary>
        /// Commits the queued table deletes before any demo rows are inserted.
        /// </summary>
        private void saveAll()
        {
            _unitOfWork.Save();
        }

        private static readonly Random _random = new Random();

        /// <summary>
        /// Returns one entry with equal chance per index. All calls share one Random instance.
        /// </summary>
        private string getRandom(string[] data)
        {
            return data[_random.Next(data.Length)];
        }

        /// <summary>
        /// Maps the index to a letter from code point 65 onward, so 0 gives "A" and 10 gives "K".
        /// </summary>
        private string getDemoChar(int i)
        {
            return char.ConvertFromUtf32(65 + i);
        }
    }
}
