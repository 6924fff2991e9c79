/*
 * Manages quotes and their order confirmations on top of the generic repository: listing,
 * creating, saving, copying and deleting them, and turning one into a PDF. Every list query
 * filters by the current UserView, and only users in the OffertenAdmin role see other users' records.
 * Saving recalculates the total through GetOffertenBetrag, which walks the quote's article lines
 * grouped by VAT rate. CreateOffertenReport fills a ReportingDataSet in a fixed order: recipient,
 * sender, document row, texts, article rows, discount rows, VAT rows and column flags, then saves
 * and registers the PDF. The PDF path it returns is then handed to OpenMailOrOpen or OpenMail.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using AutoMapper.QueryableExtensions;
using Core.Document;
using Core.Fields;
using Core.Forms;
using Core.Login;
using Core.Settings;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using PdfFactory = Core.Document.PdfFactory;

namespace Domain.Domains
{
    /// <summary>
    /// Repository for Offerte; the same record serves as quote and as order confirmation, chosen
    /// per call through OffertTyp.
    /// </summary>
    public class OfferteRepository : Repository<Offerte>
    {
        /// <summary>
        /// Passes the unit of work's context to the base repository, so this repository's queries
        /// and saves run in that context.
        /// </summary>
        public OfferteRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            // Kept so that the status, article, contact, counter, VAT and document helpers created
            // later run in the same unit of work as this repository.
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Returns projected DTOs for the list grid, newest quote number first, limited to records
        /// dated on or after a cut-off chosen by view.
        /// </summary>
        public List<OfferteDTO> GetListView(string view)
        {
            // Any view string not matched below leaves the cut-off at DateTime.MinValue, so every
            // record passes the date filter. For example, "30" gives one calendar month before now
            // and "365" gives one year, not a fixed count of days.
            DateTime seit = DateTime.MinValue;
            if (view == "7")
                seit = DateTime.Now.AddDays(-7);
            if (view == "14")
                seit = DateTime.Now.AddDays(-14);
            if (view == "30")
                seit = DateTime.Now.AddMonths(-1);
            if (view == "60")
                seit = DateTime.Now.AddMonths(-2);
            if (view == "90")
                seit = DateTime.Now.AddMonths(-3);
            if (view == "180")
                seit = DateTime.Now.AddMonths(-6);
            if (view == "365")
                seit = DateTime.Now.AddYears(-1);
            if (view == "730")
                seit = DateTime.Now.AddYears(-2);
            // OffertenAdmin users see every quote of the current UserView; everyone else also needs
            // UserCreated to equal their login name.
            if (LoginFactory.IsUserRole(LoginFactory.Roles.OffertenAdmin))
            {
                var ds1 = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Datum >= seit);
                // ProjectTo maps to OfferteDTO inside the query, so only the DTO columns are
                // loaded and the entities are not materialized.
                return ds1
                    .OrderByDescending(o => new { o.OffertenNr, o.Version, o.Datum })
                    .ProjectTo<OfferteDTO>()
                    .ToList();
            }
            var ds = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.Datum >= seit && o.UserCreated == UnitOfWork.LoginUserName);
            return ds
                .OrderByDescending(o => new { o.OffertenNr, o.Version, o.Datum })
                .ProjectTo<OfferteDTO>()
                .ToList();
        }

        /// <summary>
        /// Same visibility rule as GetListView but with no date limit, and it returns tracked
        /// entities that can be edited and saved.
        /// </summary>
        public override List<Offerte> GetAll()
        {
            if (LoginFactory.IsUserRole(LoginFactory.Roles.OffertenAdmin))
            {
                var ds1 = _dbSet.Where(o => o.UserView == UnitOfWork.UserView);
                return ds1.OrderByDescending(o => new { o.OffertenNr, o.Version, o.Datum })
                          .ToList();
            }
            var ds = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.UserCreated == UnitOfWork.LoginUserName);
            return ds.OrderByDescending(o => new { o.OffertenNr, o.Version, o.Datum })
                     .ToList();
        }

        /// <summary>
        /// Same filter and order as GetAll, but with AsNoTracking, so the returned entities are not
        /// change-tracked and edits to them are not saved by the context.
        /// </summary>
        public override List<Offerte> GetAllReadOnly()
        {
            if (LoginFactory.IsUserRole(LoginFactory.Roles.OffertenAdmin))
            {
                var ds1 = _dbSet.AsNoTracking()
                                .Where(o => o.UserView == UnitOfWork.UserView);
                return ds1.OrderByDescending(o => new { o.OffertenNr, o.Version, o.Datum })
                          .ToList();
            }
            var ds = _dbSet.AsNoTracking()
                           .Where(o => o.UserView == UnitOfWork.UserView && o.UserCreated == UnitOfWork.LoginUserName);
            return ds.OrderByDescending(o => new { o.OffertenNr, o.Version, o.Datum })
                     .ToList();
        }

        /// <summary>
        /// Export list with the same visibility rule and ordering as GetAll, projected to
        /// OfferteExportDTO.
        /// </summary>
        public List<OfferteExportDTO> Export()
        {
            if (LoginFactory.IsUserRole(LoginFactory.Roles.OffertenAdmin))
            {
                var ds1 = _dbSet.Where(o => o.UserView == UnitOfWork.UserView);
                return ds1.OrderByDescending(o => new { o.OffertenNr, o.Version, o.Datum })
                          .ProjectTo<OfferteExportDTO>().ToList();
            }
            var ds = _dbSet.Where(o => o.UserView == UnitOfWork.UserView && o.UserCreated == UnitOfWork.LoginUserName);
            return ds.OrderByDescending(o => new { o.OffertenNr, o.Version, o.Datum })
                     .ProjectTo<OfferteExportDTO>().ToList();
        }

        /// <summary>
        /// Runs on every save of a quote: it makes sure the quote has a number, refreshes the
        /// stored total and currency, and handles a language change before handing over to the base
        /// Update.
        /// </summary>
        public override void Update(Offerte entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(Offerte));

            // A zero number means none has been assigned yet, so the next value is drawn from the
            // Offers counter.
            if (entity.OffertenNr == 0)
                entity.OffertenNr = GetNextOffertenNr();

            var waehrung = "";
            // The total is recalculated from the current article lines with the quote's own
            // skonto, discount and construction deduction. The currency is that of the last line
            // visited, or empty when the quote has no lines.
            entity.Betrag = GetOffertenBetrag(entity.OID, entity.Skonto, entity.Rabatt, entity.Bauabzug, out waehrung);
            entity.Waehrung = waehrung;

            // Changing the language overwrites all four texts, so the user must confirm first.
            if (IsChanged(entity, nameof(entity.Sprache)))
            {
                if (PrimeMsgBox.Show("Es werden die Texte mit der neuen Sprache überschrieben.{nl}" +
                                     "Möchten Sie die Sprache umstellen?", "Sprache", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Only EN, FR and IT have translated default texts; any other language, DE
                    // included, falls back to the texts stored in settings.
                    if (entity.Sprache == "EN" || entity.Sprache == "FR" || entity.Sprache == "IT")
                    {
                        entity.EinleitungsText = SprachFactory.GetNoDefault("OfferteEinleitungsText", entity.Sprache);
                        entity.AbschlussText = SprachFactory.GetNoDefault("OfferteAbschlussText", entity.Sprache);
                        entity.AufBestEinleitungsText = SprachFactory.GetNoDefault("AuftragsbestätigungEinleitungsText",
                            entity.Sprache);
                        entity.AufBestAbschlussText =
                            SprachFactory.GetNoDefault("AuftragsbestätigungAbschlussText", entity.Sprache);
                    }
                    else
                    {
                        entity.EinleitungsText =
                            SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.EinleitungsText);
                        entity.AbschlussText =
                            SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.AbschlussText);
                        entity.AufBestEinleitungsText = SettingsFactory.Get(SettingsFactory.Tops.Auftragsbestatigung,
                            SettingsFactory.Keys.EinleitungsText);
                        entity.AufBestAbschlussText = SettingsFactory.Get(SettingsFactory.Tops.Auftragsbestatigung,
                            SettingsFactory.Keys.AbschlussText);
                    }
                }
                else
                {
                    // When the user declines, the previous language is restored, so the texts and
                    // the language stay consistent.
                    entity.Sprache = GetOriginalValue(entity, nameof(entity.Sprache)).ToString();
                }
            }

            // Blank language defaults to DE, which the PDF and text lookups rely on.
            if (string.IsNullOrWhiteSpace(entity.Sprache))
                entity.Sprache = "DE";

            base.Update(entity);
        }

        /// <summary>
        /// Builds a new quote filled with default values from settings: today's date, version 1.0,
        /// probability 0, language DE and the status with the lowest code.
        /// </summary>
        public override Offerte Create()
        {
            var ds = base.Create();
            ds.OID = Guid.NewGuid();
            ds.Datum = DateTime.Now;
            ds.KeinPreisMenge = false;
            ds.Sprache = "DE";
            // GetFirst ordered by Code picks the status with the lowest code as the starting
            // status.
            ds.OffertenStatus = new OffertenStatusRepository(_unitOfWork).GetFirst(null, o => o.OrderBy(x => x.Code), "");
            ds.Ort = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Ort);
            ds.Version = 1.0m;
            ds.Wahrscheinlichkeit = 0;
            ds.Zahlungsbedingungen = SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.Zahlungsbedingungen);
            ds.AbsenderName = SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.AbsenderName);
            ds.AbsenderFunktion = SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.AbsenderFunktion);
            ds.AbsenderUnterschrift = SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.AbsenderUnterschrift);
            ds.EinleitungsText = SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.EinleitungsText);
            ds.AbschlussText = SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.AbschlussText);
            ds.AufBestEinleitungsText = SettingsFactory.Get(SettingsFactory.Tops.Auftragsbestatigung, SettingsFactory.Keys.EinleitungsText);
            ds.AufBestAbschlussText = SettingsFactory.Get(SettingsFactory.Tops.Auftragsbestatigung, SettingsFactory.Keys.AbschlussText);
            ds.UnsereReferenz = SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.UnsereReferenz);

            // The number is reserved at creation time, so a new quote shows its number before it
            // is first saved.
            if (ds.OffertenNr == 0)
                ds.OffertenNr = GetNextOffertenNr();

            return ds;
        }

        /// <summary>
        /// A null entity is ignored. Otherwise the quote's number is handed back to the Offers
        /// counter before the record is removed.
        /// </summary>
        public override void Delete(Offerte entity)
        {
            if (entity == null)
                return;
            new CounterFactory(_unitOfWork).UndoValue(CounterFactory.Keys.Offerten, entity.OffertenNr);
            base.Delete(entity);
        }

        /// <summary>
        /// Duplicates a quote with all its article lines as a fresh first version. It reloads the
        /// context first, so the source is read from the database and not from stale tracked state.
        /// </summary>
        public Offerte CopyWithChild(Guid oid)
        {
            RefreshContext();
            var data = GetByID(oid);
            var offerte = Copy(data);
            offerte.Datum = DateTime.Now;
            // The copy restarts at the lowest-coded status. The foreign key is set together with
            // the navigation property so that both agree.
            offerte.OffertenStatus = new OffertenStatusRepository(_unitOfWork).GetFirst(null, o => o.OrderBy(x => x.Code), "");
            offerte.OffertenStatus_OID = offerte.OffertenStatus.OID;
            offerte.Version = 1.0m;
            offerte.Wahrscheinlichkeit = 0;
            Insert(offerte);
            //Otherwise the Update Offertennr would not work
            Save();
            var offArtikelRep = new OffertArtikelRepository(_unitOfWork);
            // The article lines are read by the source quote's OID and reattached to the copy
            // through both the foreign key and the navigation property. Each line is saved on its
            // own.
            foreach (
                var offArtikel in offArtikelRep.Get(o => o.Offerte_OID == data.OID))
            {
                var artikel = offArtikelRep.Copy(offArtikel);
                // ArticleNr is set from the source line explicitly after Copy.
                artikel.ArtikelNr = offArtikel.ArtikelNr;
                artikel.Offerte_OID = offerte.OID;
                artikel.Offerte = offerte;
                offArtikelRep.Insert(artikel);
                offArtikelRep.Save();
            }
            return offerte;
        }

        /// <summary>
        /// Computes the gross total of a quote from its lines as held in the context. Lines are
        /// grouped by VAT rate; the VAT and the net amount of each line are added up per group.
        /// Each group sum is rounded to two decimals before it is added, and the grand total is
        /// then rounded by the VAT rounding setting. No lines gives 0 and an empty currency.
        /// </summary>
        public decimal GetOffertenBetrag(Guid oid, decimal skonto, decimal rabatt, decimal bauabzug, out string waehrung)
        {
            waehrung = "";
            var totalbetrag = (decimal)0;
            foreach (
                var gr in
                _unitOfWork.Repository<OffertArtikel>()
                    .GetLocal(o => o.Offerte_OID == oid, o => o.OrderBy(i => i.Sort))
                    .OrderByDescending(x => x.Mwst?.Prozent)
                    .GroupBy(o => o.Mwst_OID))
            {
                decimal groupwert = 0;
                foreach (var o in gr)
                {
                    // Overwritten on every line, so the currency returned is that of the last line
                    // processed; it is null when that line has no currency.
                    waehrung = o.Waehrung?.Name;
                    groupwert += MwstRepository.CalcOffertMwst(o, skonto, rabatt, bauabzug);
                    groupwert += OffertArtikelRepository.CalcBetragExklMwst(o, skonto, rabatt, bauabzug);
                }
                // Rounding per group and not per line: two lines of 10.004 in one group give
                // 20.008, which becomes 20.01, not 20.00.
                totalbetrag = totalbetrag + RoundFactory.Decimal2(groupwert);
            }
            return MwstRepository.RoundBySettings(totalbetrag);
        }

        /// <summary>
        /// Currency of the first line by Sort order, or an empty string when the quote has no
        /// lines.
        /// </summary>
        public string GetWahrung(Guid oid)
        {
            var offArtikel =
                _unitOfWork.Repository<OffertArtikel>()
                    .GetFirstLocal(o => o.Offerte_OID == oid, o => o.OrderBy(i => i.Sort));
            if (offArtikel != null)
                return offArtikel.Waehrung.Name;
            return "";
        }

        /// <summary>
        /// Draws the next quote number from the shared Offers counter. Delete gives a number back
        /// through UndoValue.
        /// </summary>
        public long GetNextOffertenNr()
        {
            return new CounterFactory(_unitOfWork).GetNext(CounterFactory.Keys.Offerten);
        }

        /// <summary>
        /// Chooses between quote and order confirmation for titles, texts, templates, folders and
        /// column settings. Its name is also passed to PdfFactory.Save as the document type.
        /// </summary>
        public enum OffertTyp
        {
            Offerte,
            Auftragsbestatigung
        }

        /// <summary>
        /// Builds the PDF for a quote or an order confirmation and returns the saved file's path.
        /// unterschrift requires a signature image, and email is passed on negated to
        /// CheckEinstellungen. The quote and its lines are read from the context, so unsaved edits
        /// held there are included. After saving, the file is registered with DocumentFactory, and
        /// old VAT data on the lines is checked.
        /// </summary>
        public string CreateOffertenReport(Guid oid, OffertTyp typ, bool unterschrift, bool email)
        {
            var data = GetLocalByID(oid);

            // The PdfFactory is created with the quote's language, so the data set and the
            // translated labels follow that language.
            var pdfFactory = new PdfFactory(data.Sprache);
            var dsRep = pdfFactory.NewDataSet();
            var sprache = data.Sprache;
            var showCol9 = SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht);

            // The contact is reloaded before its data is copied, so the recipient block and the
            // customer number reflect the stored contact.
            new KontaktRepository(_unitOfWork).Reload(data.Kontakt);
            new KontaktRepository(_unitOfWork).SetEmpfaengerDataSet(data.Kontakt, dsRep, sprache);

            SettingsFactory.SetAbsenderDataSet(dsRep);

            var doc = pdfFactory.GetDocumentRow();
            // The original DocID is kept for registering the document, even when it is cleared on
            // the printed document row just below.
            var docId = doc.DocID;
            if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.DocID))
                doc.DocID = "";
            doc.Ort = data.Ort;
            doc.Sprache = data.Sprache;
            doc.Datum = data.Datum.ToShortDateString();

            // An order confirmation is dated on the day it is printed; a quote keeps its own date.
            if (typ == OffertTyp.Auftragsbestatigung)
                doc.Datum = DateTime.Now.ToShortDateString();

            // The title is followed by the translated "Nr." and the quote number, separated by
            // spaces.
            doc.Titel = GetTitel(typ, data) + " " + SprachFactory.Get("Nr.", sprache) + " " + data.OffertenNr;

            // Expects at least one recipient row, written by SetEmpfaengerDataSet above. The
            // placeholder is replaced with that contact's first and last name, joined by a space.
            var ihreReferenz = data.IhreReferenz.Replace("{KontaktVornameName}", $"{dsRep.Empfänger[0].Vorname} {dsRep.Empfänger[0].Name}").Trim();
            var kundenNummer = new KontaktRepository(_unitOfWork).GetKundenNummer(data.Kontakt).Trim();
            var version = $"{data.Version:N1}";
            // The validity period defaults to 30 days when the setting is missing; a non-numeric
            // setting makes int.Parse throw. A quote dated day D with 30 days is valid until D
            // plus 30 days.
            var gueltigTage = int.Parse(SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.TageGueltig, "30"));
            var gueltigBis = data.Datum.AddDays(gueltigTage).ToShortDateString();
            var unsereReferenz = data.UnsereReferenz;
            SettingsFactory.Get(SettingsFactory.Tops.Basis, SettingsFactory.Keys.AbsenderKTreditor, "");

            // Each header row is only added when its setting is on or its value is not blank. The
            // last argument, 1 or 2, is passed through as shown; "Gültig bis" appears on quotes
            // only.
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.ShowVersion))
                pdfFactory.AddHeaderRow(SprachFactory.Get("Version", sprache), version, 1);
            if (!string.IsNullOrWhiteSpace(kundenNummer))
                pdfFactory.AddHeaderRow(SprachFactory.Get("Ihre Kunden Nr.", sprache), kundenNummer, 2);
            if (!string.IsNullOrWhiteSpace(ihreReferenz))
                pdfFactory.AddHeaderRow(SprachFactory.Get("Ihre Referenz", sprache), ihreReferenz, 2);
            if (typ == OffertTyp.Offerte && SettingsFactory.IsTrue(
                    SettingsFactory.Tops.Offerten, SettingsFactory.Keys.ShowGueltigBis))
                pdfFactory.AddHeaderRow(SprachFactory.Get("Gültig bis", sprache), gueltigBis, 1);
            if (!string.IsNullOrWhiteSpace(data.Bestellvorgang))
                pdfFactory.AddHeaderRow(SprachFactory.Get("Bestellvorgang", sprache), data.Bestellvorgang, 2);
            if (!string.IsNullOrWhiteSpace(data.LieferDatum))
                pdfFactory.AddHeaderRow(SprachFactory.Get("Lieferdatum", sprache), data.LieferDatum, 2);
            if (!string.IsNullOrWhiteSpace(data.Objekt))
                pdfFactory.AddHeaderRow(SprachFactory.Get("Objekt", sprache), data.Objekt, 2);
            if (!string.IsNullOrWhiteSpace(data.ExterneNotiz))
                pdfFactory.AddHeaderRow(SprachFactory.Get("Notiz", sprache), data.ExterneNotiz, 2);
            if (!string.IsNullOrWhiteSpace(unsereReferenz))
                pdfFactory.AddHeaderRow(SprachFactory.Get("Unsere Referenz", sprache), unsereReferenz, 1);

            //UserFields Kontakt
            FieldFactory.SetUserFieldsData(data.Kontakt.UserField1,
                FieldFactory.UserField.KontaktUserField1, ref dsRep, 2, sprache);
            FieldFactory.SetUserFieldsData(data.Kontakt.UserField2,
                FieldFactory.UserField.KontaktUserField2, ref dsRep, 2, sprache);
            FieldFactory.SetUserFieldsData(data.Kontakt.UserField3,
                FieldFactory.UserField.KontaktUserField3, ref dsRep, 2, sprache);
            FieldFactory.SetUserFieldsData(data.Kontakt.UserField4,
                FieldFactory.UserField.KontaktUserField4, ref dsRep, 2, sprache);
            FieldFactory.SetUserFieldsData(data.Kontakt.UserField5,
                FieldFactory.UserField.KontaktUserField5, ref dsRep, 2, sprache);

            //Userfields Offert
            FieldFactory.SetUserFieldsData(data.UserField1,
                FieldFactory.UserField.OfferteUserField1, ref dsRep, 2, sprache);
            FieldFactory.SetUserFieldsData(data.UserField2,
                FieldFactory.UserField.OfferteUserField2, ref dsRep, 2, sprache);
            FieldFactory.SetUserFieldsData(data.UserField3,
                FieldFactory.UserField.OfferteUserField3, ref dsRep, 2, sprache);
            FieldFactory.SetUserFieldsData(data.UserField4,
                FieldFactory.UserField.OfferteUserField4, ref dsRep, 2, sprache);
            FieldFactory.SetUserFieldsData(data.UserField5,
                FieldFactory.UserField.OfferteUserField5, ref dsRep, 1, sprache);
            FieldFactory.SetUserFieldsData(data.UserField6,
                FieldFactory.UserField.OfferteUserField6, ref dsRep, 1, sprache);
            FieldFactory.SetUserFieldsData(data.UserField7,
                FieldFactory.UserField.OfferteUserField7, ref dsRep, 1, sprache);
            FieldFactory.SetUserFieldsData(data.UserField8,
                FieldFactory.UserField.OfferteUserField8, ref dsRep, 1, sprache);
            FieldFactory.SetExtraHeaderFields(ref dsRep);

            // The sender's function is left blank when it repeats the sender's name, so the same
            // text is not printed twice.
            doc.Kontakt = data.AbsenderName.Trim();
            doc.Funktion = SprachFactory.Get(data.AbsenderFunktion.Trim(), sprache);
            if (data.AbsenderName.Trim() == data.AbsenderFunktion.Trim())
                doc.Funktion = "";

            //Unterschrift freundliche Grüsse
            doc.Unterschrift = "";
            // When a signature is asked for but none is stored, MsgException stops the report
            // before any file is written.
            if (unterschrift)
            {
                if (data.AbsenderUnterschrift != null)
                    doc.Unterschrift = data.AbsenderUnterschrift;
                if (string.IsNullOrWhiteSpace(doc.Unterschrift))
                    throw new MsgException("Bitte fügen Sie ein Unterschriftsbild unter 'Texte bearbeiten' hinzu.",
                        "Unterschriftsbild fehlt");
            }

            // Both texts go through ReplaceTextVars, so placeholders are already filled in before
            // they reach the document row.
            doc.TextStart = GetEinleitungsText(typ, data);
            doc.TextEnd = GetAbschlussText(typ, data);
            dsRep.Dokument.AddDokumentRow(doc);

            // Only quotes get two signature rows for the customer to sign. The first carries the
            // configured, translated caption; the second has an empty caption.
            if (typ == OffertTyp.Offerte)
            {
                //Zwei Unterschriften für Offert dazu
                var un = dsRep.Unterschrift.NewUnterschriftRow();
                un.Text = SprachFactory.Get(SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.UnterschriftsText), sprache);
                un.Name = (data.Unterschrift1Name + Environment.NewLine + data.Unterschrift1Funktion).Trim();
                dsRep.Unterschrift.AddUnterschriftRow(un);

                un = dsRep.Unterschrift.NewUnterschriftRow();
                un.Text = "";
                un.Name = (data.Unterschrift2Name + Environment.NewLine + data.Unterschrift2Funktion).Trim();
                dsRep.Unterschrift.AddUnterschriftRow(un);
            }
            // Column 1 shows the running position unless the ArtikelOrPos setting is exactly
            // "Artikel-Nr.", in which case it shows the article number.
            var showArtNr = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.ArtikelOrPos, "") !=
                            "Artikel-Nr.";

            var text = dsRep.Texte.NewTexteRow();
            if (showArtNr)
                text.Tabelle1Col1 = SprachFactory.Get("Position", sprache);
            else
                text.Tabelle1Col1 = SprachFactory.Get("Artikel-Nr.", sprache);
            text.Tabelle1Col2 = SprachFactory.Get("Beschreibung", sprache);
            text.Tabelle1Col3 = SprachFactory.Get("Menge", sprache);
            text.Tabelle1Col4 = SprachFactory.Get("Preis", sprache);
            text.Tabelle1Col5 = SprachFactory.Get("Rabatt", sprache);
            text.Tabelle1Col6 = SprachFactory.Get("MWST", sprache);
            text.Tabelle1Col7 = SprachFactory.Get("Betrag", sprache);
            text.Tabelle1Col8 = SprachFactory.Get("inkl. MWST", sprache);
            text.TotalExklMwst = SprachFactory.Get("Total exkl. MWST in", sprache);
            text.TotalInklMwst = SprachFactory.Get("Total inkl. MWST in", sprache);
            text.TextGruss = SprachFactory.Get("Freundliche Grüsse", sprache);

            text.TextDatum = SprachFactory.Get("Datum", sprache);
            text.TextOrt = SprachFactory.Get("Ort", sprache);

            text.TextUnterschrift = SprachFactory.Get("Unterschrift", sprache);
            text.TextSeite = SprachFactory.Get("Seite", sprache);
            text.TextVon = SprachFactory.Get("von", sprache);

            //MWST Settings also to be used for offer/Auftrag
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PreisTyp, 
                                                                  SettingsFactory.ConstExklusiveMWST))
                text.Tabelle1Col8 = SprachFactory.Get("exkl. MWST", sprache);
            text.Tabelle1Col9 = SprachFactory.Get("inkl. MWST", sprache);
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.BetragTyp,
                                  SettingsFactory.ConstExklusiveMWST))
                text.Tabelle1Col9 = SprachFactory.Get("exkl. MWST", sprache);

            // With the VAT column turned off, both VAT headings and the net total label are
            // cleared, and the gross total label becomes a plain "Total in".
            if (!showCol9)
            {
                text.Tabelle1Col8 = "";
                text.Tabelle1Col9 = "";
                text.TotalExklMwst = "";
                text.TotalInklMwst = SprachFactory.Get("Total in", sprache);
            }

            dsRep.Texte.AddTexteRow(text);

            // betragTotal collects net amounts without discounts and is the base for the discount
            // rows and the net total. artPos is the decimal position counter; hasArt records
            // whether any line shows a discount.
            decimal betragTotal = 0;

            decimal artPos = 1;
            var hasArt = false;
            var offArtikelRep = new OffertArtikelRepository(_unitOfWork);
            // When any line is a group heading, positions count in steps of 0.01 inside groups;
            // otherwise they count 1, 2, 3.
            var hasGruppen = offArtikelRep.AnyLocal(o => o.Offerte_OID == oid && o.Gruppe);
            var offArtikel = offArtikelRep.GetLocal(o => o.Offerte_OID == oid, o => o.OrderBy(i => i.Sort));

            var showColExklMWST = SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.BetragTyp,
                SettingsFactory.ConstExklusiveMWST);

            // artCount detects the last line, so no extra spacing is added after it.
            // subtotalgroupwert collects the displayed amounts since the last group subtotal.
            var artCount = 0;
            decimal subtotalgroupwert = 0;
            foreach (var art in offArtikel)
            {
                artCount = artCount + 1;
                var dsArtikel = dsRep.Artikel.NewArtikelRow();
                // The displayed line amount is taken before discounts, net or gross according to
                // the BetragTyp setting. The same amount is added to the running group
                // subtotal.
                if (showColExklMWST)
                {
                    dsArtikel.Betrag = OffertArtikelRepository.CalcBetragExklMwst(art, 0, 0, 0).ToString("N2");
                    subtotalgroupwert = subtotalgroupwert + OffertArtikelRepository.CalcBetragExklMwst(art, 0, 0, 0);
                }
                else
                { 
                    dsArtikel.Betrag = OffertArtikelRepository.CalcBetragInklMwst(art, 0, 0, 0).ToString("N2");
                    subtotalgroupwert = subtotalgroupwert + OffertArtikelRepository.CalcBetragInklMwst(art, 0, 0, 0);
                }

                // KeinPreisMenge, or a unit named NV, hides unit, quantity, price and discount but
                // keeps the amount and the VAT rate. The unit names are compared after trimming
                // and in upper case.
                if (data.KeinPreisMenge || art.Einheit.Name.Trim().ToUpper() == "NV")
                {
                    dsArtikel.Einheit = "";
                    dsArtikel.Menge = "";
                    dsArtikel.Preis = "";
                    dsArtikel.Rabatt = "";
                    dsArtikel.MWST = art.Mwst.ProzentD;
                }
                else if (art.Einheit.Name.Trim().ToUpper() == "NVV")
                {
                    dsArtikel.Einheit = "";
                    dsArtikel.Menge = "";
                    dsArtikel.Preis = "";
                    dsArtikel.Betrag = "";
                    dsArtikel.Rabatt = "";
                    dsArtikel.MWST = "";
                }
                else if (art.Einheit.Name.Trim().ToUpper() == "NVVV")
                {
                    dsArtikel.Einheit = "";
                    dsArtikel.Menge = ArtikelRepository.GetMenge(art.Menge);
                    dsArtikel.Preis = "";
                    dsArtikel.Betrag = "";
                    dsArtikel.Rabatt = "";
                    dsArtikel.MWST = "";
                }
                else
                {
                    dsArtikel.Einheit = SprachFactory.Get(art.Einheit.Name, sprache);
                    dsArtikel.Menge = ArtikelRepository.GetMenge(art.Menge);
                    dsArtikel.Preis = ArtikelRepository.GetPreis(art.Preis);
                    dsArtikel.MWST = art.Mwst.ProzentD;

                    dsArtikel.Rabatt = ArtikelRepository.GetRabatt(art.Rabatt);
                }

                // When Devi is set, price and amount are replaced by PdfFactory.DeviStr, whatever
                // the unit rules above produced.
                if (data.Devi)
                {
                    dsArtikel.Preis = PdfFactory.DeviStr;
                    dsArtikel.Betrag = PdfFactory.DeviStr;
                }

                // An empty or "0%" discount is blanked. Any other discount marks the discount
                // column as used.
                if (dsArtikel.Rabatt == "0%" || dsArtikel.Rabatt == "")
                {
                    dsArtikel.Rabatt = "";
                }
                else
                {
                    hasArt = true;
                }

                // Line breaks become <BR> for the report's text rendering. With the "big" spacing
                // setting, every line but the last gets one extra break.
                dsArtikel.Text = art.Text.Replace(Environment.NewLine, "<BR>");
                if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.ArtikelSpace,
                                                                          SettingsFactory.ConstBig) &&
                    offArtikel.Count() != artCount)
                    dsArtikel.Text += "<BR>";

                // A group heading closes the previous group: when it is not at position 1 and
                // subtotals are on, a bold subtotal row for the amounts collected so far is
                // inserted before the heading, and the sum restarts at zero.
                if (art.Gruppe)
                {
                    if (artPos != 1 && SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.SubTotal))
                    { 
                        var sArtikel = dsRep.Artikel.NewArtikelRow();
                        sArtikel.Nummer = "";
                        sArtikel.Betrag = "<B>" + ArtikelRepository.GetPreis(subtotalgroupwert) + "</B>";
                        sArtikel.Einheit = "";
                        sArtikel.Menge = "";
                        sArtikel.MWST = "";
                        sArtikel.Preis = "<B>" + SprachFactory.Get("Zwischentotal", sprache) + "</B>";
                        sArtikel.Rabatt = "";
                        sArtikel.Text = "";
                        if (data.Devi)
                            sArtikel.Betrag = PdfFactory.DeviStr;
                        dsRep.Artikel.AddArtikelRow(sArtikel);
                        subtotalgroupwert = 0;
                    }

                    if (Math.Floor(artPos) == artPos)
                        artPos = Math.Floor(artPos);
                    else
                        artPos = Math.Floor(artPos) + 1; //if not whole as for example 4.5 set to 5
                    // Heading rows show only bold text and no figures.
                    dsArtikel.Betrag = "";
                    dsArtikel.Einheit = "";
                    dsArtikel.Menge = "";
                    dsArtikel.MWST = "";
                    dsArtikel.Preis = "";
                    dsArtikel.Rabatt = "";
                    dsArtikel.Text = "<B>" + dsArtikel.Text + "</B>";
                }

                // Commas become points and ".0" becomes ".", so the first line of group 1 reads
                // "1.1" (from 1.01). Whole positions such as 2 stay "2".
                if (showArtNr)
                    dsArtikel.Nummer = artPos.ToString().Replace(",", ".").Replace(".0", ".");
                else
                    dsArtikel.Nummer = art.ArtikelNr;

                if (art.Gruppe)
                {
                    dsArtikel.Nummer = "<B>" + dsArtikel.Nummer + "</B>";
                }

                dsRep.Artikel.AddArtikelRow(dsArtikel);

                // The net total always uses the net amount without discounts, even when the lines
                // are displayed gross.
                betragTotal += OffertArtikelRepository.CalcBetragExklMwst(art, 0, 0, 0);

                // The document currency is overwritten on every line, so the last line's currency
                // is the one printed.
                dsRep.Dokument[0].Waehrung = art.Waehrung.Name;
                // The decimal is parsed from a string literal so the step is exactly 0.01.
                if (hasGruppen)
                    artPos = artPos + decimal.Parse("0.01", System.Globalization.CultureInfo.InvariantCulture); //Untergruppen mit hundert
                else
                    artPos = artPos + 1;
            }

            // With no discount on any line, the discount column heading is cleared as well.
            if (!hasArt)
                dsRep.Texte[0].Tabelle1Col5 = "";

            // Closes the last group: when any line is a group heading and subtotals are on, one
            // more subtotal row is added after the last line.
            if (offArtikel.Any(g => g.Gruppe) && SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.SubTotal))
            {
                var sArtikel = dsRep.Artikel.NewArtikelRow();
                sArtikel.Nummer = "";
                sArtikel.Betrag = "<B>" + ArtikelRepository.GetPreis(subtotalgroupwert) + "</B>";
                sArtikel.Einheit = "";
                sArtikel.Menge = "";
                sArtikel.MWST = "";
                sArtikel.Preis = "<B>" + SprachFactory.Get("Zwischentotal", sprache) + "</B>";
                sArtikel.Rabatt = "";
                sArtikel.Text = "";
                if (data.Devi)
                    sArtikel.Betrag = PdfFactory.DeviStr;
                dsRep.Artikel.AddArtikelRow(sArtikel);
                subtotalgroupwert = 0;
            }



            var mwstRep = new MwstRepository(_unitOfWork);

            // Discounts are chained, each applied to what is left after the previous one, and
            // shown as negative rows. For example, net 1000 with 10% discount gives 100; 2% skonto
            // gives (1000-100)*2% = 18; 5% deduction gives (1000-100-18)*5% = 44.10.
            decimal totalInklMwst = 0;
            decimal skontoWert = 0;
            decimal Rabattwert = 0;
            if (data.Rabatt != 0)
            {
                // Math.Abs makes a negative percentage deduct the same as a positive one. A custom
                // RabattText replaces the generated label.
                Rabattwert = (betragTotal / 100) * (Math.Abs(data.Rabatt));
                var mwstRowRabatt = dsRep.Mwst.NewMwstRow();
                mwstRowRabatt.Total = "";
                mwstRowRabatt.Mwst = data.Rabatt.ToString("N1") + "% " + SprachFactory.Get("Rabatt", sprache);
                if (!string.IsNullOrWhiteSpace(data.RabattText))
                    mwstRowRabatt.Mwst = data.RabattText;
                mwstRowRabatt.Betrag = (Rabattwert * -1).ToString("N2");
                if (data.Devi)
                    mwstRowRabatt.Betrag = PdfFactory.DeviStr;
                dsRep.Mwst.AddMwstRow(mwstRowRabatt);
            }

            if (data.Skonto != 0)
            {
                skontoWert = ((betragTotal - Rabattwert) / 100) * (Math.Abs(data.Skonto));
                var mwstRowSkonto = dsRep.Mwst.NewMwstRow();
                mwstRowSkonto.Total = "";
                mwstRowSkonto.Mwst = data.Skonto.ToString("N1") + "% " + SprachFactory.Get("Skonto", sprache);
                if (!string.IsNullOrWhiteSpace(data.SkontoText))
                    mwstRowSkonto.Mwst = data.SkontoText;
                mwstRowSkonto.Betrag = (skontoWert * -1).ToString("N2");
                if (data.Devi)
                    mwstRowSkonto.Betrag = PdfFactory.DeviStr;
                dsRep.Mwst.AddMwstRow(mwstRowSkonto);
            }

            // Check for AbzugDavon
            decimal abzugDavonwert = 0;
            if (data.Bauabzug != 0)
            {
                abzugDavonwert = ((betragTotal - Rabattwert - skontoWert) / 100) * (Math.Abs(data.Bauabzug));
                var mwstRow = dsRep.Mwst.NewMwstRow();
                mwstRow.Total = "";
                mwstRow.Mwst = data.Bauabzug.ToString("N1") + "% " + SprachFactory.Get("Bauabzug", sprache);
                if (!string.IsNullOrWhiteSpace(data.BauabzugText))
                    mwstRow.Mwst = data.BauabzugText;
                mwstRow.Betrag = (abzugDavonwert*-1).ToString("N2");
                if (data.Devi)
                    mwstRow.Betrag = PdfFactory.DeviStr;
                dsRep.Mwst.AddMwstRow(mwstRow);
            }


            // AddOffertMwstToDataSet receives the same three percentages and returns the gross
            // total through totalInklMwst. That total is rounded by the VAT setting, while the net
            // total is shown before discounts and rounded to two decimals.
            mwstRep.AddOffertMwstToDataSet(oid, dsRep, sprache, data.Devi, data.Skonto, data.Rabatt, data.Bauabzug, out totalInklMwst);
            dsRep.Dokument[0].TotalInklMwst = MwstRepository.RoundBySettings(totalInklMwst).ToString("N2");
            dsRep.Dokument[0].TotalOhneMwst = RoundFactory.Decimal2(betragTotal).ToString("N2");
            // Devi masks both totals with the same placeholder string as the line amounts.
            if (data.Devi)
                dsRep.Dokument[0].TotalInklMwst = PdfFactory.DeviStr;
            if (data.Devi)
                dsRep.Dokument[0].TotalOhneMwst = PdfFactory.DeviStr;


            var path = "";

            // Column visibility is set only after all rows exist, because it writes to the
            // document row added earlier.
            SetTabellenSpalten(typ, dsRep);
            pdfFactory.CheckEinstellungen(dsRep, !email);
            // The file is stored under the type's folder with the translated title, template,
            // number and version. The returned path is then registered with the title, number,
            // formatted version and original DocID.
            path = pdfFactory.Save(GetDir(typ), GetTitel(typ, data), typ.ToString(), GetTemplate(typ), "ReportOfferte.rdlc", data.OffertenNr, data.Version);
            new DocumentFactory(_unitOfWork).Add(GetTitel(typ, data), data.OffertenNr, version, docId, path);
            //Migration to new MWST Artikel
            mwstRep.CheckOldMWSTOfferte(offArtikelRep.GetLocal(o => o.Offerte_OID == oid));
            return path;
        }

        /// <summary>
        /// Prepares an email to the quote's contact with a copy of the PDF attached and a body
        /// filled in from the settings text. Without an email address it only shows an error and
        /// returns.
        /// </summary>
        public void OpenMail(Guid oid, string pdfDoc, OffertTyp typ)
        {
            var data = GetLocalByID(oid);
            if (data.Kontakt?.Email == null || data.Kontakt.Email.Trim() == "")
            {
                PrimeMsgBox.Show(
                    "Bei diesem Kontakt ist keine Email gespeichert." + "{nl}" +
                    "Bitte fügen Sie diese unter Kontakte hinzu.", "Fehler", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            var mail = new MailFactory();
            mail.AddRecipientTo(data.Kontakt.Email);
            // The subject matches the PDF title: translated title, "Nr." and the quote number.
            var subject = GetTitel(typ, data) + " " + SprachFactory.Get("Nr.", data.Sprache) + " " +
                          data.OffertenNr;
            var msg = "";

            // The attachment is a copy named after the cleaned subject, so the recipient sees a
            // meaningful file name and not the stored file's name.
            var pdfAttach = FileFactory.GetTempPathWithFile(FileFactory.CleanName(subject) + ".pdf", false);
            System.IO.File.Copy(pdfDoc, pdfAttach);
            mail.AddAttachment(pdfAttach);

            // Order confirmations use their own email text. Both texts go through ReplaceTextVars
            // with the quote's data.
            msg = SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.EmailText);
            if (typ == OffertTyp.Auftragsbestatigung)
                msg = SettingsFactory.Get(SettingsFactory.Tops.Auftragsbestatigung, SettingsFactory.Keys.EmailText);
            mail.SendMailPopup(subject, ReplaceTextVars(msg, typ, data));
        }

        /// <summary>
        /// Sends by email when mail is true; otherwise opens the PDF. When the PostPrintSend
        /// setting is on, a hint telling the user which printer to use is shown before the file
        /// opens.
        /// </summary>
        public void OpenMailOrOpen(Guid oid, string pdfDoc, OffertTyp typ, bool mail)
        {
            if (mail)
            {
                OpenMail(oid, pdfDoc, typ);
                return;
            }
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PostPrintSend))
            {

                PrimeMsgBox.Show(
                    "Bitte drucken Sie das PDF, welches sich gleich öffnet" + "{nl}" +
                    "über den Drucker 'ePost Print&Send'", "Post Print&Send", MessageBoxButtons.OK,
                    MessageBoxIcon.Error, "SettingsPostPrintSend");
                PdfFactory.OpenFile(pdfDoc);
            }
            else
            {
                PdfFactory.OpenFile(pdfDoc);
            }
        }

        /// <summary>
        /// Replaces the placeholders of quote texts with contact, company, bank, date and amount
        /// values. Throws when data is null. Every quoted amount is recalculated from the current
        /// lines through GetOffertenBetrag.
        /// </summary>
        public string ReplaceTextVars(string text, OffertTyp typ, Offerte data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(Offerte));

            text = text.Replace("{AnredeKontakt}",
                AdressFactory.GetAnrede(data.Kontakt.Anrede, data.Kontakt.Vorname, data.Kontakt.Name, data.Sprache));
            // The firm name setting uses {nl} for line breaks, which are turned into <BR> here.
            text = text.Replace("{Firmenname}",
                SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Firma).Replace("{nl}", "<BR>"));
            // The IBAN is printed in groups of four characters separated by spaces.
            text = text.Replace("{IBAN}",
                StringFactory.SplitInGroups(SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.IBAN), " ", 4));
            text = text.Replace("{OffertNr}", data.OffertenNr.ToString());
            text = text.Replace("{TageZahlbar}",
                SettingsFactory.Get(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.ZahlbarBis));
            text = text.Replace("{UnsereReferenz}", data.UnsereReferenz);
            text = text.Replace("{IhreReferenz}", data.IhreReferenz);
            text = text.Replace("{Zahlungsbedingungen}", data.Zahlungsbedingungen);

            // The contact placeholders are only replaced when the value is not null; otherwise the
            // placeholder text stays in the output.
            if (data.Kontakt?.Name != null)
                text = text.Replace("{KontaktName}", data.Kontakt.Name);
            if (data.Kontakt?.Vorname != null)
                text = text.Replace("{KontaktVorname}", data.Kontakt.Vorname);
            text = text.Replace("{Datum}", data.Datum.ToShortDateString());
            text = text.Replace("{Jahr}", data.Datum.Year.ToString());
            // Fills {DatumPlusTage0} up to {DatumPlusTage120}, each being the quote date plus that
            // many days, so {DatumPlusTage10} is the date ten days later.
            for (int i = 0; i < 121; i++)
            {
                text = text.Replace("{DatumPlusTage" + i + "}", data.Datum.AddDays(i).ToShortDateString());
            }

            var waehrung = "";
            text = text.Replace("{TotalInklMwst}",
                (GetOffertenBetrag(data.OID, data.Skonto, data.Rabatt, data.Bauabzug, out waehrung)).ToString("#0.00"));
            // Each {SkontoNN} placeholder is the full total recalculated with NN tenths of a
            // percent as skonto, in place of the quote's own: {Skonto05} uses 0.5%, {Skonto25}
            // uses 2.5%.
            text = text.Replace("{Skonto05}",
                (GetOffertenBetrag(data.OID, (decimal)0.5, data.Rabatt, data.Bauabzug, out waehrung)).ToString("#0.00"));
            text = text.Replace("{Skonto10}",
                (GetOffertenBetrag(data.OID, (decimal)1, data.Rabatt, data.Bauabzug, out waehrung)).ToString("#0.00"));
            text = text.Replace("{Skonto15}",
                (GetOffertenBetrag(data.OID, (decimal)1.5, data.Rabatt, data.Bauabzug, out waehrung)).ToString("#0.00"));
            text = text.Replace("{Skonto20}",
                (GetOffertenBetrag(data.OID, (decimal)2, data.Rabatt, data.Bauabzug, out waehrung)).ToString("#0.00"));
            text = text.Replace("{Skonto25}",
                (GetOffertenBetrag(data.OID, (decimal)2.5, data.Rabatt, data.Bauabzug, out waehrung)).ToString("#0.00"));
            text = text.Replace("{Skonto30}",
                (GetOffertenBetrag(data.OID, (decimal)3, data.Rabatt, data.Bauabzug, out waehrung)).ToString("#0.00"));
            text = text.Replace("{Skonto35}",
                (GetOffertenBetrag(data.OID, (decimal)3.5, data.Rabatt, data.Bauabzug, out waehrung)).ToString("#0.00"));
            text = text.Replace("{Skonto40}",
                (GetOffertenBetrag(data.OID, (decimal)4, data.Rabatt, data.Bauabzug, out waehrung)).ToString("#0.00"));
            text = text.Replace("{Skonto45}",
                (GetOffertenBetrag(data.OID, (decimal)4.5, data.Rabatt, data.Bauabzug, out waehrung)).ToString("#0.00"));
            text = text.Replace("{Skonto50}",
                (GetOffertenBetrag(data.OID, (decimal)5, data.Rabatt, data.Bauabzug, out waehrung)).ToString("#0.00"));
            text = text.Replace("{Wahrung}", GetWahrung(data.OID));

            //Replace Enter with <BR>
            text = text.Replace(Environment.NewLine, "<BR>");
            text = text.Replace("</LI><BR>", "</LI>");

            return text;
        }

        /// <summary>
        /// Copies the column visibility flags for the given type onto the first document row.
        /// Missing settings fall back to the defaults shown; any value other than true or false
        /// makes bool.Parse throw.
        /// </summary>
        public void SetTabellenSpalten(OffertTyp typ, ReportingDataSet ds)
        {
            var tops = SettingsFactory.Tops.Offerten;
            if (typ == OffertTyp.Auftragsbestatigung)
                tops = SettingsFactory.Tops.Auftragsbestatigung;

            ds.Dokument[0].ShowColPosition = bool.Parse(SettingsFactory.Get(tops, SettingsFactory.Keys.ShowPosition, "true"));
            ds.Dokument[0].ShowColPreis = bool.Parse(SettingsFactory.Get(tops, SettingsFactory.Keys.ShowPreis, "true"));
            ds.Dokument[0].ShowColMwst = bool.Parse(SettingsFactory.Get(tops, SettingsFactory.Keys.ShowMwst, "false"));
            // The VAT column can only be shown when the MwstPflicht setting is on, whatever
            // the type's own flag says.
            if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht))
                ds.Dokument[0].ShowColMwst = false;
            ds.Dokument[0].ShowColRabatt = bool.Parse(SettingsFactory.Get(tops, SettingsFactory.Keys.ShowRabatt, "true"));
            ds.Dokument[0].ShowColBetrag = bool.Parse(SettingsFactory.Get(tops, SettingsFactory.Keys.ShowBetrag, "true"));
        }

        /// <summary>
        /// Returns the folder name for the file: "Offerten" for quotes, "Auftragsbestätigung" for
        /// confirmations.
        /// </summary>
        public string GetDir(OffertTyp typ)
        {
            var dir = "Offerten";
            if (typ == OffertTyp.Auftragsbestatigung)
                dir = "Auftragsbestätigung";
            return dir;
        }

        /// <summary>
        /// A quote uses its own title when one is set and the configured title otherwise. An order
        /// confirmation always uses the configured confirmation title. The result is translated
        /// into the quote's language.
        /// </summary>
        public string GetTitel(OffertTyp typ, Offerte data)
        {
            var titel = SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.Titel);
            if (!string.IsNullOrWhiteSpace(data.Titel))
                titel = data.Titel;
            if (typ == OffertTyp.Auftragsbestatigung)
                titel = SettingsFactory.Get(SettingsFactory.Tops.Auftragsbestatigung, SettingsFactory.Keys.Titel);
            titel = SprachFactory.Get(titel, data.Sprache);
            return titel;
        }

        /// <summary>
        /// Returns the report template configured for the given type, quote or order confirmation.
        /// </summary>
        public string GetTemplate(OffertTyp typ)
        {
            var template = SettingsFactory.Get(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.Template);
            if (typ == OffertTyp.Auftragsbestatigung)
                template = SettingsFactory.Get(SettingsFactory.Tops.Auftragsbestatigung, SettingsFactory.Keys.Template);
            return template;
        }

        /// <summary>
        /// Picks the quote or confirmation intro text stored on the record and fills its
        /// placeholders. Throws when data is null.
        /// </summary>
        public string GetEinleitungsText(OffertTyp typ, Offerte data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(Offerte));

            var text = data.EinleitungsText;
            if (typ == OffertTyp.Auftragsbestatigung)
                text = data.AufBestEinleitungsText;

            return ReplaceTextVars(text, typ, data);
        }

        /// <summary>
        /// Same as GetEinleitungsText for the closing text: it picks the quote or confirmation
        /// closing text and fills its placeholders.
        /// </summary>
        public string GetAbschlussText(OffertTyp typ, Offerte data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(Offerte));

            var text = data.AbschlussText;
            if (typ == OffertTyp.Auftragsbestatigung)
                text = data.AufBestAbschlussText;

            return ReplaceTextVars(text, typ, data);
        }
    }
}
