/*
 * Edits one quote through a generic field editor bound to an Offerte entity and an article list
 * control. Every repository here is built on the form's one unit of work, so staged changes are
 * written together only when that unit is saved. In new mode, Load inserts and saves a blank quote
 * at once so its OID exists for article rows, and leaving without saving deletes it again. Each
 * output action (quote PDF, order confirmation, invoice) first runs _saveOfferte, which validates
 * and stages field and article data. The _close flag separates closes a button already handled
 * from window closes that must ask about saving.
 */
using AutoMapper.Mappers;
using Core.Controls;
using Core.Fields;
using Core.Forms;
using Core.IO;
using Core.Login;
using Core.Settings;
using Core.Utilities;
using DataAccess.Models;
using Domain.Domains;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Domain.Forms
{
    public partial class OffertenForm : Core.Forms.BaseForm
    {
        /// <summary>
        /// Repository for the quote record itself; it shares the form's unit of work, so its
        /// changes are committed together with those of every other repository created in this
        /// form.
        /// </summary>
        private readonly OfferteRepository _rep;

        /// <summary>
        /// True when an existing quote is opened by OID, false when Load creates a new one; on
        /// discard it decides whether the stored record is deleted.
        /// </summary>
        private readonly bool _editmode;
        /// <summary>
        /// Set just before a button calls Close after it has already saved or discarded the data,
        /// so FormClosing skips its prompt; it stays false for closes through the window frame.
        /// </summary>
        private bool _close;
        /// <summary>
        /// In new mode the value passed to the constructor is replaced in Load by the OID of the
        /// freshly inserted quote, and every later repository call uses that value.
        /// </summary>
        private Guid _oid;

        /// <summary>
        /// Last recipient seen by editControl_ComboBoxChanged, so that reference text, note and
        /// discount are only refilled when the selected recipient really differs, not on every
        /// combo event.
        /// </summary>
        private Guid? _kontaktOid;

        /// <summary>
        /// Repository and article control receive the form's unit of work before any data is
        /// loaded; styling and texts are applied between SuspendLayout and ResumeLayout so the
        /// controls are laid out once, while loading data waits for the Load event.
        /// </summary>
        public OffertenForm(bool editmode, Guid oid)
        {
            logKonstruktor();
            _editmode = editmode;
            _oid = oid;
            _rep = new OfferteRepository(_unitOfWork);

            InitializeComponent();
            // Mono closes a modal form (FormClosing) as soon as a button's DialogResult is set, before
            // the button's Click handler has run; buttonCancel_Click closes the form itself.
            buttonCancel.DialogResult = DialogResult.None;
            artikelUserControl.Init(_unitOfWork);

            StyleFactory.SetWindowStyles(this);
            SuspendLayout();
            SprachFactory.SetControlText(Controls);

            StyleFactory.SetControlStyles(Controls);
            StyleFactory.SetButtonStyles(buttonCancel, StyleFactory.ImageTyp.Close);
            StyleFactory.SetButtonStyles(buttonSaveExit, StyleFactory.ImageTyp.Save);
            StyleFactory.SetButtonStyles(buttonArtikelAdd, StyleFactory.ImageTyp.Add, StyleFactory.ImageSize.x12);
            StyleFactory.SetButtonStyles(buttonOfferteCreate, StyleFactory.ImageTyp.Offerte);
            StyleFactory.SetButtonStyles(buttonAuftragsbestaetigung, StyleFactory.ImageTyp.Offerte);
            StyleFactory.SetButtonStyles(buttonRechnungCreate, StyleFactory.ImageTyp.Rechnung);

            StyleFactory.SetGroupBoxStyles(this, groupBoxOfferte, StyleFactory.ImageTyp.Offerte, "Offerte bearbeiten");
            StyleFactory.SetGroupBoxStyles(groupBoxOfferte, groupBoxOffertArtikel, StyleFactory.ImageTyp.offerteArtikel, "Artikel dieser Offerte bearbeiten", StyleFactory.ImageSize.x16);

            StyleFactory.SetWindowHelpLinkPos(linkLabelAnleitung, groupBoxOfferte, this);
            ResumeLayout();

            //HelpFactory
            groupBoxOffertArtikel.Controls.Add(HelpFactory.AddHelpBox(primeMultiColumnComboBoxArtikel, "Wählen Sie einen Artikel aus und fügen Sie diesen zur Offerte hinzu.{nl}Mit dem Knopf rechtes 'Stammartikel erstellen' können Sie weitere Artikel erfassen."));
        }

        /// <summary>
        /// Runs for every close. When a button has already handled the data (_close true), nothing
        /// happens. Otherwise Yes stages the quote and commits the unit of work, while No drops
        /// pending changes.
        /// </summary>
        private void OffertenForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_close)
            {
                if (Core.Forms.PrimeMsgBox.Show("Möchten Sie die Daten speichern?", "Speichern", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (!_saveOfferte())
                    {
                        e.Cancel = true;
                        return;
                    }
                    _unitOfWork.Save();
                }
                else
                {
                    _unitOfWork.RejectChanges();
                    if (!_editmode)
                    {
                        // The placeholder quote was already saved in Load, so rejecting changes
                        // does not remove it; it is deleted explicitly and committed so no empty
                        // quote remains.
                        _rep.Delete(_oid);
                        _unitOfWork.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Same discard path as answering No on close, then sets _close so FormClosing does not ask
        /// again. The button is also the form's CancelButton, so Escape runs this handler; an
        /// exception keeps the form open and shows the error.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _unitOfWork.RejectChanges();
                if (!_editmode)
                {
                    _rep.Delete(_oid);
                    _unitOfWork.Save();
                }
                _close = true;
                Close();
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new Core.Forms.ExceptionForm(ex, "beim Abbrechen")) exceptionForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Closes only when _saveOfferte accepts the data; after a validation message the form
        /// stays open for correction. On success, fields and article lines are committed in one
        /// Save.
        /// </summary>
        private void buttonSaveExit_Click(object sender, EventArgs e)
        {
            try
            {
                if (_saveOfferte())
                {
                    _unitOfWork.Save();
                    _close = true;
                    Close();
                }
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new Core.Forms.ExceptionForm(ex, "beim Speichern und Verlassen")) exceptionForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Order matters: the status and recipient combo lists are put into the field list before
        /// LoadFields builds the controls, and Data is assigned only afterwards. The buttons for
        /// editing recipients and master articles are enabled only for users in the matching roles.
        /// </summary>
        private void OffertenForm_Load(object sender, EventArgs e)
        {
            logLoad();

            var list = FieldFactory.FieldList.OffertenForm;
            FieldFactory.UpdateFieldListData(list, "OffertenStatus_OID", new OffertenStatusRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(list, "Kontakt_OID", new KontaktRepository(_unitOfWork).GetComboView());
            editControl.LoadFields(FieldFactory.GetFieldList(list));

            buttonEditKontakt.Enabled = false;
            if (LoginFactory.IsUserRole(LoginFactory.Roles.KontakteAdmin))
            {
                buttonEditKontakt.Enabled = true;
            }

            buttonStammArtikelEdit.Enabled = false;
            if (LoginFactory.IsUserRole(LoginFactory.Roles.ArtikelAdmin))
            {
                buttonStammArtikelEdit.Enabled = true;
            }

            if (_editmode)
            {
                editControl.Data = _rep.GetByID(_oid);
            }
            else
            {
                // The blank quote is inserted and saved immediately so _oid points to a stored
                // record that new article rows can reference.
                var item = _rep.Create();
                _rep.Insert(item);
                _rep.Save();

                _oid = item.OID;

                editControl.Data = item;
            }

            // Remembered here so the first ComboBoxChanged carrying the loaded recipient is not
            // treated as a change that would overwrite saved texts.
            _kontaktOid = ((Offerte)editControl.Data).Kontakt_OID;

            //LoadArtikel
            new OffertArtikelRepository(_unitOfWork).Get(o => o.Offerte_OID == _oid, o => o.OrderBy(i => i.Sort), "");
            // Must follow the new-mode branch, because only then does _oid hold the final quote
            // OID.
            artikelUserControl.SetParentOid(_oid);

            // The mail checkbox starts unticked, so ticking it here raises
            // checkBoxSendMail_CheckedChanged; because Data is already set, that handler may tick
            // the signature box as well.
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Offerten, SettingsFactory.Keys.SendPerMail))
            {
                checkBoxSendMail.Checked = true;
            }

            // Ticking the box raises CheckBoxSubTotal_CheckedChanged, which finds the setting
            // already true and writes nothing.
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.SubTotal))
            {
                checkBoxSubTotal.Checked = true;
            }

            primeMultiColumnComboBoxArtikel.DataSource = new ArtikelRepository(_unitOfWork).GetComboView();
            primeMultiColumnComboBoxArtikel.DisplayMember = "Name";
            primeMultiColumnComboBoxArtikel.ValueMember = "OID";
            // Preselects the first master article so Add works without choosing one first.
            if (primeMultiColumnComboBoxArtikel.Items.Count > 0)
            {
                primeMultiColumnComboBoxArtikel.SelectedIndex = 0;
            }

            //Artikeltabelle laden
            artikelUserControl.InitDisplay();
            // Feeds the quote-level Skonto, Rabatt and Bauabzug to the article control;
            // editControl_DataChanged repeats these three calls whenever the fields change.
            artikelUserControl.SetSkonto(((Offerte)editControl.Data).Skonto);
            artikelUserControl.SetTotalRabatt(((Offerte)editControl.Data).Rabatt);
            artikelUserControl.SetBauabzug(((Offerte)editControl.Data).Bauabzug);

            editControl.UpdateDataValues();
        }

        /// <summary>
        /// Called after a sub-dialog may have created or changed a recipient or master article. It
        /// rebinds the recipient list and the article combo to fresh combo views, keeping the
        /// previous article selection across the rebind.
        /// </summary>
        private void _initDisplay()
        {
            FieldFactory.UpdateFieldListData(FieldFactory.FieldList.OffertenForm, "Kontakt_OID", new KontaktRepository(_unitOfWork).GetComboView());
            editControl.UpdateDataValues();

            var s = primeMultiColumnComboBoxArtikel.SelectedValue;
            primeMultiColumnComboBoxArtikel.DataSource = new ArtikelRepository(_unitOfWork).GetComboView();
            if (s != null)
            {
                primeMultiColumnComboBoxArtikel.SelectedValue = s;
            }
        }

        /// <summary>
        /// _saveOfferte stages the data but this handler does not commit the unit of work before
        /// the report is built. The report gets the OID plus the signature and mail flags, and
        /// OpenMailOrOpen then mails or opens the file according to the mail checkbox. A
        /// MsgException shows its own message and title instead of the error form.
        /// </summary>
        private void buttonOfferteCreate_Click(object sender, EventArgs e)
        {
            try
            {
                //Speichern
                if (!_saveOfferte())
                {
                    return;
                }

                var filename = "";

                //Bericht erstellen
                filename = _rep.CreateOffertenReport(_oid, OfferteRepository.OffertTyp.Offerte, checkBoxUnterschrift.Checked, checkBoxSendMail.Checked);

                _rep.OpenMailOrOpen(_oid, filename, OfferteRepository.OffertTyp.Offerte, checkBoxSendMail.Checked);
            }
            catch (MsgException ex)
            {
                Core.Forms.PrimeMsgBox.Show(ex.Message, ex.Titel, MessageBoxButtons.OK, MessageBoxIcon.Hand, SettingsFactory.Keys.OfferteRechnungNoPdfFoundInfo);
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new Core.Forms.ExceptionForm(ex, "beim Offerten-PDF-Erstellen")) exceptionForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same flow as the quote button, but with OffertTyp.Auftragsbestatigung for both the
        /// report and the mail-or-open step.
        /// </summary>
        private void buttonAuftragsbestaetigung_Click(object sender, EventArgs e)
        {
            try
            {
                //Speichern
                if (!_saveOfferte())
                {
                    return;
                }

                var filename = "";

                //Bericht erstellen
                filename = _rep.CreateOffertenReport(_oid, OfferteRepository.OffertTyp.Auftragsbestatigung, checkBoxUnterschrift.Checked, checkBoxSendMail.Checked);

                _rep.OpenMailOrOpen(_oid, filename, OfferteRepository.OffertTyp.Auftragsbestatigung, checkBoxSendMail.Checked);
            }
            catch (MsgException ex)
            {
                Core.Forms.PrimeMsgBox.Show(ex.Message, ex.Titel, MessageBoxButtons.OK, MessageBoxIcon.Hand, SettingsFactory.Keys.OfferteRechnungNoPdfFoundInfo);
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new Core.Forms.ExceptionForm(ex, "beim Auftrag-PDF-Erstellen")) exceptionForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// With no selection, it tells two cases apart: an empty list highlights "Stammartikel
        /// erstellen", while an unchosen article highlights the combo. Otherwise the master article
        /// is copied into a new quote line, and the insert is only staged until a later save.
        /// </summary>
        private void buttonArtikelAdd_Click(object sender, EventArgs e)
        {
            try
            {
                StyleFactory.SetErrorColor(buttonArtikelAdd, false);
                if (primeMultiColumnComboBoxArtikel.SelectedValue == null)
                {
                    if (primeMultiColumnComboBoxArtikel.Items.Count == 0)
                    {
                        StyleFactory.SetErrorColor(buttonStammArtikelAdd);
                        Core.Forms.PrimeMsgBox.Show("Bitte fügen Sie einen Stammartikel hinzu," + Environment.NewLine + "auf Stammartikel erstellen klicken.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        StyleFactory.SetErrorColor(primeMultiColumnComboBoxArtikel);
                        Core.Forms.PrimeMsgBox.Show("Bitte wählen Sie einen Artikel aus.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    return;
                }

                StyleFactory.SetErrorColor(primeMultiColumnComboBoxArtikel, false);
                var artikel = new ArtikelRepository(_unitOfWork).GetByID((Guid)primeMultiColumnComboBoxArtikel.SelectedValue);
                // The master article is re-read through Reload before copying, so the new line
                // takes its current values rather than ones held earlier in the unit of work.
                new ArtikelRepository(_unitOfWork).Reload(artikel);

                var rep = new OffertArtikelRepository(_unitOfWork);
                var kontakt = new KontaktRepository(_unitOfWork);
                // The discount comes from the quote's current recipient; Kontakt_OID is passed as
                // is, even when no recipient is selected.
                var rabatt = kontakt.GetRabatt(((Offerte)editControl.Data).Kontakt_OID);
                var offertArtikel = rep.CopyFromArtikel(_oid, artikel, rabatt);

                rep.Insert(offertArtikel);

                //refresh
                artikelUserControl.AddArtikel(offertArtikel);
            }
            catch (MsgException ex)
            {
                Core.Forms.PrimeMsgBox.Show(ex.Message, ex.Titel, MessageBoxButtons.OK, MessageBoxIcon.Hand, SettingsFactory.Keys.OfferteRechnungNoPdfFoundInfo);
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new Core.Forms.ExceptionForm(ex, "beim Hinzufügen")) exceptionForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Checks in this order: same currency on all lines, at least one line, at least one
        /// recipient existing at all, then field validation. Each failure shows a message and
        /// returns false before anything is staged. On success it only stages the quote and article
        /// data, so callers must call _unitOfWork.Save to commit.
        /// </summary>
        private bool _saveOfferte()
        {
            //Währungscheck
            if (!artikelUserControl.ValidateValues())
            {
                Core.Forms.PrimeMsgBox.Show("Die Währungen müssen bei allen Artikeln gleich sein.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            //Artikel muss vorhanden sein
            if (artikelUserControl.Count() == 0)
            {
                StyleFactory.SetErrorColor(buttonArtikelAdd);
                Core.Forms.PrimeMsgBox.Show("Bitte fügen Sie Artikel hinzu.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            //Kontakt muss vorhanden sein
            if (!new KontaktRepository(_unitOfWork).Any())
            {
                StyleFactory.SetErrorColor(buttonAddKontakt);
                Core.Forms.PrimeMsgBox.Show("Bitte erstellen Sie einen Empfänger.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            //Felddaten überprüfen
            if (editControl.ValidateFields(true))
            {
                var item = (Offerte)editControl.Data;
                _rep.Update(item);

                artikelUserControl.UpdateData();

                return true;
            }
            return false;
        }

        private void OffertenForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            logClosed();
        }

        /// <summary>
        /// Commits the quote first so the invoice copy is built from stored data. It then creates
        /// the invoice from this quote, opens it in edit mode, and closes and disposes this form
        /// without the save prompt.
        /// </summary>
        private void buttonRechnungCreate_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                try
                {
                    //Speichern
                    if (_saveOfferte())
                    {
                        _unitOfWork.Save();

                        // The article control is unloaded inside a layout suspension so it redraws
                        // only once.
                        artikelUserControl.SuspendLayout();
                        artikelUserControl.Unload();
                        artikelUserControl.ResumeLayout();

                        //RechnungErstellen
                        var r = new RechnungRepository(_unitOfWork).CopyFromOfferte(_oid);

                        var frm = new RechnungenForm(true, r.OID);
                        // Owned by Application.OpenForms[0], the first open form, rather than by
                        // this form, which is closed and disposed right after.
                        frm.Show(Application.OpenForms[0]);
                        StyleFactory.SetWindowState(Application.OpenForms[0], frm);

                        _close = true;
                        Close();
                        Dispose();
                    }
                }
                catch (Exception ex)
                {
                    using (var exceptionForm = new Core.Forms.ExceptionForm(ex, "beim Erstellen der Rechnung von der Offerte")) exceptionForm.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// The info box carries a key and a false flag that are passed to PrimeMsgBox. The editor
        /// opens the Offerte text fields for this same OID in edit mode through _rep, so changes
        /// made there go into the form's unit of work.
        /// </summary>
        private void buttonEditTexte_Click(object sender, EventArgs e)
        {
            PrimeMsgBox.Show("Bitte beachten Sie, dass die Texte nur für diese Offerte angepasst werden. Sollten Sie die Texte für neue Offerten anpassen wollen, passen Sie bitte die Texte unter den Einstellungen an.{nl}Hauptmenü->Verwalten->Einstellungen->Offerten", "Globale Texte", MessageBoxButtons.OK, MessageBoxIcon.Information, "TexteBearbeitenInfo", false);

            //EditForm zeigen
            Core.Forms.FormFactory.ShowEditForm(true, false, _oid, this, "Offertentexte bearbeiten", StyleFactory.ImageTyp.Offerte, FieldFactory.FieldList.OffertenTexte, _rep, false);
        }

        /// <summary>
        /// Opens the generic editor in create mode and gets back an OID. Only when a recipient with
        /// that OID exists, meaning one was created, is it selected, so a cancelled dialog leaves
        /// the current selection untouched.
        /// </summary>
        private void buttonAddKontakt_Click(object sender, EventArgs e)
        {
            StyleFactory.SetErrorColor(buttonAddKontakt, false);

            var list = FieldFactory.FieldList.Kontakt;
            var oid = Core.Forms.FormFactory.ShowEditForm(false, false, _oid, this, "Empfänger erstellen", StyleFactory.ImageTyp.Kontakt, list, new KontaktRepository(_unitOfWork), true);
            _initDisplay();
            if (new KontaktRepository(_unitOfWork).GetByID(oid) != null)
            {
                editControl.SetDataValueMultiComboBox("Kontakt_OID", oid);
            }
        }

        /// <summary>
        /// Fills the VAT, unit, currency and category lookup lists before the editor opens.
        /// Afterwards it selects the new article if one was created, and otherwise restores the
        /// earlier selection s.
        /// </summary>
        private void buttonStammArtikelAdd_Click(object sender, EventArgs e)
        {
            StyleFactory.SetErrorColor(buttonStammArtikelAdd, false);

            var list = FieldFactory.FieldList.Artikel;
            FieldFactory.UpdateFieldListData(list, "Mwst_OID", new MwstRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(list, "Einheit_OID", new EinheitRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(list, "Waehrung_OID", new WaehrungRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(list, "Kategorie", new ArtikelRepository(_unitOfWork).GetKategorieAutoComplete());

            var s = primeMultiColumnComboBoxArtikel.SelectedValue;
            var oid = Core.Forms.FormFactory.ShowEditForm(false, false, _oid, this, "Stammartikel erstellen", StyleFactory.ImageTyp.offerteArtikel, list, new ArtikelRepository(_unitOfWork), true);
            _initDisplay();
            if (new ArtikelRepository(_unitOfWork).GetByID(oid) != null)
            {
                primeMultiColumnComboBoxArtikel.SelectedValue = oid;
            }
            else if (s != null)
            {
                primeMultiColumnComboBoxArtikel.SelectedValue = s;
            }
        }

        /// <summary>
        /// Needs a selected article; the same lookup lists are filled, the master article is edited
        /// in place, and after the rebind the same article is selected again.
        /// </summary>
        private void buttonStammArtikelEdit_Click(object sender, EventArgs e)
        {
            if (primeMultiColumnComboBoxArtikel.SelectedValue != null)
            {
                var oid = (Guid)primeMultiColumnComboBoxArtikel.SelectedValue;

                var list = FieldFactory.FieldList.Artikel;
                FieldFactory.UpdateFieldListData(list, "Mwst_OID", new MwstRepository(_unitOfWork).GetComboView());
                FieldFactory.UpdateFieldListData(list, "Einheit_OID", new EinheitRepository(_unitOfWork).GetComboView());
                FieldFactory.UpdateFieldListData(list, "Waehrung_OID", new WaehrungRepository(_unitOfWork).GetComboView());
                FieldFactory.UpdateFieldListData(list, "Kategorie", new ArtikelRepository(_unitOfWork).GetKategorieAutoComplete());

                Core.Forms.FormFactory.ShowEditForm(true, false, oid, this, "Stammartikel bearbeiten", StyleFactory.ImageTyp.offerteArtikel, list, new ArtikelRepository(_unitOfWork), true);
                _initDisplay();
                primeMultiColumnComboBoxArtikel.SelectedValue = oid;
            }
            else
            {
                Core.Forms.PrimeMsgBox.Show("Bitte wählen Sie einen Artikel aus.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Example: switching from recipient A to recipient B fills IhreReferenz with B's first and
        /// last name, Notiz with B's note, and pushes B's discount to the article control. Clearing
        /// the recipient (null) changes nothing and leaves _kontaktOid on the last recipient.
        /// </summary>
        private void editControl_ComboBoxChanged(object sender, EventArgs e)
        {
            //Kunde des DropDowns geändert? Kontakt neu laden
            var kontaktOid = ((Offerte)editControl.Data).Kontakt_OID;
            if (kontaktOid != null && kontaktOid != _kontaktOid)
            {
                _kontaktOid = ((Offerte)editControl.Data).Kontakt_OID;
                var kontakt = new KontaktRepository(_unitOfWork).GetByID(_kontaktOid);
                if (kontakt != null)
                {
                    // A null Vorname becomes empty in the concatenation, so " Name" trims to just
                    // "Name".
                    var title = (kontakt.Vorname + " " + kontakt.Name).Trim();
                    editControl.SetDataValueTextbox("IhreReferenz", title);

                    // Appending a space before Trim turns a null note into an empty string instead
                    // of null.
                    var anrede = (kontakt.Notiz + " ").Trim();
                    editControl.SetDataValueTextbox("Notiz", anrede);

                    var rabatt = new KontaktRepository(_unitOfWork).GetRabatt(_kontaktOid);
                    artikelUserControl.SetRabatt(rabatt);
                }
            }
        }

        /// <summary>
        /// Acts only when the quote has a sender signature. The always-on setting forces the
        /// signature box to be ticked; otherwise it follows the mail checkbox. Without a signature,
        /// nothing changes.
        /// </summary>
        private void checkBoxSendMail_CheckedChanged(object sender, EventArgs e)
        {
            if (editControl.Data != null)
            {
                if (!string.IsNullOrWhiteSpace(((Offerte)editControl.Data).AbsenderUnterschrift))
                {
                    if (SettingsFactory.IsTrue(SettingsFactory.Tops.Unterschrift, SettingsFactory.Keys.OfferteUnterschriftImmerAn))
                    {
                        checkBoxUnterschrift.Checked = true;
                    }
                    else
                    {
                        checkBoxUnterschrift.Checked = checkBoxSendMail.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Needs a selected recipient. After editing, the returned OID is selected again once the
        /// lists are rebound, so the changed name appears in the combo.
        /// </summary>
        private void buttonEditKontakt_Click(object sender, EventArgs e)
        {
            if (((Offerte)editControl.Data).Kontakt_OID != null)
            {
                var oid = (Guid)((Offerte)editControl.Data).Kontakt_OID;
                var list = FieldFactory.FieldList.Kontakt;
                var guid = Core.Forms.FormFactory.ShowEditForm(true, false, oid, this, "Empfänger bearbeiten", StyleFactory.ImageTyp.Kontakt, list, new KontaktRepository(_unitOfWork), true);
                _initDisplay();
                if (new KontaktRepository(_unitOfWork).GetByID(guid) != null)
                {
                    editControl.SetDataValueMultiComboBox("Kontakt_OID", guid);
                }
            }
            else
            {
                Core.Forms.PrimeMsgBox.Show("Bitte wählen Sie einen Empfänger aus.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Keeps the article totals in step with the quote-level Rabatt, Skonto and Bauabzug fields
        /// after every field change.
        /// </summary>
        private void editControl_DataChanged(object sender, EventArgs e)
        {
            artikelUserControl.SetTotalRabatt(((Offerte)editControl.Data).Rabatt);
            artikelUserControl.SetSkonto(((Offerte)editControl.Data).Skonto);
            artikelUserControl.SetBauabzug(((Offerte)editControl.Data).Bauabzug);
        }

        private void linkLabelAnleitung_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starts the help file or address stored under the SuperAdmin settings.
            FileStart.Start(SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlAnleitung));
        }

        /// <summary>
        /// KeyPreview is on, so F12 reaches the form from any focused child control; CleanSort
        /// renumbers the sort order of this quote's lines in the repository.
        /// </summary>
        private void OffertenForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                //Artikel ReSortieren
                new OffertArtikelRepository(_unitOfWork).CleanSort(_oid);
                PrimeMsgBox.Show("Die Artikel wurden neu sortiert.", "Sort", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Writes the global setting that Load reads, so the choice becomes the default for the
        /// next quote form; it writes only when the stored value differs.
        /// </summary>
        private void CheckBoxSubTotal_CheckedChanged(object sender, EventArgs e)
        {
            //Speichern
            if (checkBoxSubTotal.Checked)
            {
                if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.SubTotal))
                {
                    SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.SubTotal, true.ToString());
                }
            }
            else
            {
                if (SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.SubTotal))
                {
                    SettingsFactory.Set(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.SubTotal, false.ToString());
                }
            }
        }
    }
}
