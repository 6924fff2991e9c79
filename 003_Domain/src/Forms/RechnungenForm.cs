/*
 * Edits one invoice through a generic field editor bound to a Rechnung entity and an article list
 * control, built like OffertenForm. Every repository here is built on the form's one unit of work,
 * so staged changes are written together only when that unit is saved. In new mode, Load inserts
 * and saves a blank invoice at once so its OID exists for article rows, and leaving without saving
 * deletes it again. Each output action (invoice, reminders, receipt, delivery note, payment slip,
 * picking list) first runs _saveRechnung, which validates and stages field and article data. A
 * change of the payment status to a reminder status adds that level's reminder fee. The _close
 * flag separates closes a button already handled from window closes that must ask about saving.
 */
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
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Domain.Forms
{
    public partial class RechnungenForm : Core.Forms.BaseForm
    {
        /// <summary>
        /// Repository for the invoice record itself; it shares the form's unit of work, so its
        /// changes are committed together with those of every other repository created in this
        /// form.
        /// </summary>
        private readonly RechnungRepository _rep;

        /// <summary>
        /// True when an existing invoice is opened by OID, false when Load creates a new one; on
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
        /// freshly inserted invoice, and every later repository call uses that value.
        /// </summary>
        private Guid _oid;

        /// <summary>
        /// Last recipient and payment status seen by editControl_ComboBoxChanged, so that texts,
        /// discount and reminder fees are only touched when the selection really differs, not on
        /// every combo event.
        /// </summary>
        private Guid? _kontaktOid;
        private Guid? _rechnungStatusOid;

        /// <summary>
        /// Repository and article control receive the form's unit of work before any data is
        /// loaded; styling and texts are applied between SuspendLayout and ResumeLayout so the
        /// controls are laid out once, while loading data waits for the Load event.
        /// </summary>
        public RechnungenForm(bool editmode, Guid oid)
        {
            logKonstruktor();
            _editmode = editmode;
            _oid = oid;
            _rep = new RechnungRepository(_unitOfWork);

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
            StyleFactory.SetButtonStyles(buttonRechnungCreate, StyleFactory.ImageTyp.Rechnung);
            StyleFactory.SetButtonStyles(buttonMahnung, StyleFactory.ImageTyp.Mahnung);
            StyleFactory.SetButtonStyles(buttonQuittung, StyleFactory.ImageTyp.Dokument);
            StyleFactory.SetButtonStyles(buttonLieferschein, StyleFactory.ImageTyp.Lastwagen);
            StyleFactory.SetButtonStyles(buttonEsr, StyleFactory.ImageTyp.Esr);
            StyleFactory.SetButtonStyles(buttonRuestschein, StyleFactory.ImageTyp.CheckListe);

            StyleFactory.SetGroupBoxStyles(this, groupBoxRechnung, StyleFactory.ImageTyp.Rechnung, "Rechnung bearbeiten");
            StyleFactory.SetGroupBoxStyles(groupBoxRechnung, groupBoxRechnungArtikel, StyleFactory.ImageTyp.Artikel, "Artikel dieser Rechnung bearbeiten", StyleFactory.ImageSize.x16);

            StyleFactory.SetWindowHelpLinkPos(linkLabelAnleitung, groupBoxRechnung, this);
            ResumeLayout();

            //HelpFactory
            groupBoxRechnungArtikel.Controls.Add(HelpFactory.AddHelpBox(primeMultiColumnComboBoxArtikel, "Wählen Sie einen Artikel aus und fügen Sie diesen zur Rechnung hinzu.{nl}Mit dem Knopf rechts 'Stammartikel erstellen' können Sie weitere Artikel erfassen."));
        }

        /// <summary>
        /// Runs for every close. When a button has already handled the data (_close true), nothing
        /// happens. Otherwise Yes stages the invoice and commits the unit of work, while No drops
        /// pending changes.
        /// </summary>
        private void RechnungenForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_close)
            {
                if (Core.Forms.PrimeMsgBox.Show("Möchten Sie die Daten speichern?", "Speichern", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (!_saveRechnung())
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
                        // The placeholder invoice was already saved in Load, so rejecting changes
                        // does not remove it; it is deleted explicitly, which also hands its
                        // number back to the counter, and committed so no empty invoice remains.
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
        /// Closes only when _saveRechnung accepts the data; after a validation message the form
        /// stays open for correction. On success, fields and article lines are committed in one
        /// Save.
        /// </summary>
        private void buttonSaveExit_Click(object sender, EventArgs e)
        {
            try
            {
                if (_saveRechnung())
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
        /// Order matters: the lookup lists of the status, payment, delivery and recipient combos
        /// are put into the field list before LoadFields builds the controls, and Data is assigned
        /// only afterwards. Recipient and delivery address get lists of their own, so the two
        /// combos do not share one binding position. The buttons for editing recipients and
        /// master articles are enabled only for users in the matching roles.
        /// </summary>
        private void RechnungenForm_Load(object sender, EventArgs e)
        {
            logLoad();

            var list = FieldFactory.FieldList.Rechnung;
            FieldFactory.UpdateFieldListData(list, "RechnungStatus_OID", new RechnungStatusRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(list, "ZahlungsArt_OID", new ZahlungsArtRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(list, "LieferStatus_OID", new LieferStatusRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(list, "LieferArt_OID", new LieferArtRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(list, "Kontakt_OID", new KontaktRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(list, "Lieferung_OID", new KontaktRepository(_unitOfWork).GetComboView());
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
                // The blank invoice is inserted and saved immediately so _oid points to a stored
                // record that new article rows can reference.
                var item = _rep.Create();
                _rep.Insert(item);
                _rep.Save();

                _oid = item.OID;

                editControl.Data = item;
            }

            // Remembered here so the first ComboBoxChanged carrying the loaded recipient or status
            // is not treated as a change that would overwrite saved texts or add fees.
            _kontaktOid = ((Rechnung)editControl.Data).Kontakt_OID;
            _rechnungStatusOid = ((Rechnung)editControl.Data).RechnungStatus_OID;

            //LoadArtikel
            new RechnungArtikelRepository(_unitOfWork).Get(o => o.Rechnung_OID == _oid, o => o.OrderBy(i => i.Sort), "");
            // Must follow the new-mode branch, because only then does _oid hold the final invoice
            // OID.
            artikelUserControl.SetParentOid(_oid);

            // The mail checkbox starts unticked, so ticking it here raises
            // checkBoxSendMail_CheckedChanged; because Data is already set, that handler may tick
            // the signature box as well.
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Rechnungen, SettingsFactory.Keys.SendPerMail))
            {
                checkBoxSendMail.Checked = true;
            }

            // The invoice report reads this setting for its subtotals after group rows; ticking
            // the box raises CheckBoxSubTotal_CheckedChanged, which finds the setting already true
            // and writes nothing.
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
            // Feeds the invoice-level Skonto, Rabatt and Bauabzug to the article control;
            // editControl_DataChanged repeats these three calls whenever the fields change.
            artikelUserControl.SetSkonto(((Rechnung)editControl.Data).Skonto);
            artikelUserControl.SetTotalRabatt(((Rechnung)editControl.Data).Rabatt);
            artikelUserControl.SetBauabzug(((Rechnung)editControl.Data).Bauabzug);

            editControl.UpdateDataValues();
        }

        /// <summary>
        /// Called after a sub-dialog may have created or changed a recipient or master article. It
        /// rebinds the recipient and delivery address lists and the article combo to fresh combo
        /// views, keeping the previous article selection across the rebind.
        /// </summary>
        private void _initDisplay()
        {
            FieldFactory.UpdateFieldListData(FieldFactory.FieldList.Rechnung, "Kontakt_OID", new KontaktRepository(_unitOfWork).GetComboView());
            FieldFactory.UpdateFieldListData(FieldFactory.FieldList.Rechnung, "Lieferung_OID", new KontaktRepository(_unitOfWork).GetComboView());
            editControl.UpdateDataValues();

            var s = primeMultiColumnComboBoxArtikel.SelectedValue;
            primeMultiColumnComboBoxArtikel.DataSource = new ArtikelRepository(_unitOfWork).GetComboView();
            if (s != null)
            {
                primeMultiColumnComboBoxArtikel.SelectedValue = s;
            }
        }

        /// <summary>
        /// Shared by the document buttons. _saveRechnung stages the data but the unit of work is
        /// not committed before the report is built. The document of the given type and, when
        /// asked, the payment slip are built, and OpenMailOrOpen then mails them together or
        /// merges and opens them according to the mail checkbox. A MsgException shows its own
        /// message and title instead of the error form.
        /// </summary>
        private void _createDokument(RechnungRepository.RechnungTyp typ, bool mitDokument, bool mitEsr, string fehler)
        {
            try
            {
                //Speichern
                if (!_saveRechnung())
                {
                    return;
                }

                var filename = "";
                var filenameEsr = "";

                //Bericht erstellen
                if (mitDokument)
                {
                    filename = _rep.CreateRechnungsReport(_oid, typ, false, checkBoxUnterschrift.Checked, checkBoxSendMail.Checked);
                }
                //Einzahlungsschein erstellen
                if (mitEsr)
                {
                    filenameEsr = _rep.CreateEsrReport(_oid, typ, false);
                }

                _rep.OpenMailOrOpen(_oid, filename, filenameEsr, typ, checkBoxSendMail.Checked);
            }
            catch (MsgException ex)
            {
                Core.Forms.PrimeMsgBox.Show(ex.Message, ex.Titel, MessageBoxButtons.OK, MessageBoxIcon.Hand, SettingsFactory.Keys.OfferteRechnungNoPdfFoundInfo);
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new Core.Forms.ExceptionForm(ex, fehler)) exceptionForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// The invoice, with the payment slip when "Mit Einzahlungsschein" is ticked.
        /// </summary>
        private void buttonRechnungCreate_Click(object sender, EventArgs e)
        {
            _createDokument(RechnungRepository.RechnungTyp.Rechnung, true, checkBoxEsr.Checked, "beim Rechnungs-PDF-Erstellen");
        }

        /// <summary>
        /// Opens the menu of the three reminder levels above the button.
        /// </summary>
        private void buttonMahnung_Click(object sender, EventArgs e)
        {
            contextMenuStripMahnung.Show(buttonMahnung, new Point(0, 0), ToolStripDropDownDirection.AboveRight);
        }

        /// <summary>
        /// The three reminder levels, each with the payment slip when "Mit Einzahlungsschein" is
        /// ticked. The reminder fee comes from the payment status, see editControl_ComboBoxChanged.
        /// </summary>
        private void toolStripMenuItemErsteMahnung_Click(object sender, EventArgs e)
        {
            _createDokument(RechnungRepository.RechnungTyp.ErsteMahnung, true, checkBoxEsr.Checked, "beim Mahnungs-PDF-Erstellen");
        }

        private void toolStripMenuItemZweiteMahnung_Click(object sender, EventArgs e)
        {
            _createDokument(RechnungRepository.RechnungTyp.ZweiteMahnung, true, checkBoxEsr.Checked, "beim Mahnungs-PDF-Erstellen");
        }

        private void toolStripMenuItemDritteMahnung_Click(object sender, EventArgs e)
        {
            _createDokument(RechnungRepository.RechnungTyp.DritteMahnung, true, checkBoxEsr.Checked, "beim Mahnungs-PDF-Erstellen");
        }

        /// <summary>
        /// Receipt and delivery note ask for no payment, so they never get a payment slip.
        /// </summary>
        private void buttonQuittung_Click(object sender, EventArgs e)
        {
            _createDokument(RechnungRepository.RechnungTyp.Quittung, true, false, "beim Quittungs-PDF-Erstellen");
        }

        private void buttonLieferschein_Click(object sender, EventArgs e)
        {
            _createDokument(RechnungRepository.RechnungTyp.Lieferschein, true, false, "beim Lieferschein-PDF-Erstellen");
        }

        /// <summary>
        /// The payment slip alone; OpenMailOrOpen then uses it in place of the document.
        /// </summary>
        private void buttonEsr_Click(object sender, EventArgs e)
        {
            _createDokument(RechnungRepository.RechnungTyp.Esr, false, true, "beim Einzahlungsschein-PDF-Erstellen");
        }

        /// <summary>
        /// The picking list is built from the staged data and opened at once; it is neither mailed
        /// nor registered as a document.
        /// </summary>
        private void buttonRuestschein_Click(object sender, EventArgs e)
        {
            try
            {
                //Speichern
                if (!_saveRechnung())
                {
                    return;
                }

                //Bericht erstellen
                _rep.CreateRüstschein(_oid, true);
            }
            catch (MsgException ex)
            {
                Core.Forms.PrimeMsgBox.Show(ex.Message, ex.Titel, MessageBoxButtons.OK, MessageBoxIcon.Hand, SettingsFactory.Keys.OfferteRechnungNoPdfFoundInfo);
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new Core.Forms.ExceptionForm(ex, "beim Rüstschein-PDF-Erstellen")) exceptionForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// With no selection, it tells two cases apart: an empty list highlights "Stammartikel
        /// erstellen", while an unchosen article highlights the combo. Otherwise the master article
        /// is copied into a new invoice line, and the insert is only staged until a later save.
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
                        StyleFactory.SetErrorColor(buttonStammArtikelAdd, true);
                        Core.Forms.PrimeMsgBox.Show("Bitte fügen Sie einen Stammartikel hinzu," + Environment.NewLine + "auf Stammartikel erstellen klicken.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        StyleFactory.SetErrorColor(primeMultiColumnComboBoxArtikel, true);
                        Core.Forms.PrimeMsgBox.Show("Bitte wählen Sie einen Artikel aus.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    return;
                }

                StyleFactory.SetErrorColor(primeMultiColumnComboBoxArtikel, false);
                var artikel = new ArtikelRepository(_unitOfWork).GetByID((Guid)primeMultiColumnComboBoxArtikel.SelectedValue);
                // The master article is re-read through Reload before copying, so the new line
                // takes its current values rather than ones held earlier in the unit of work.
                new ArtikelRepository(_unitOfWork).Reload(artikel);

                var rep = new RechnungArtikelRepository(_unitOfWork);
                var kontakt = new KontaktRepository(_unitOfWork);
                // The discount comes from the invoice's current recipient; Kontakt_OID is passed
                // as is, even when no recipient is selected.
                var rabatt = kontakt.GetRabatt(((Rechnung)editControl.Data).Kontakt_OID);
                var rechnungArtikel = rep.CopyFromArtikel(_oid, artikel, rabatt);

                rep.Insert(rechnungArtikel);

                //refresh
                artikelUserControl.AddArtikel(rechnungArtikel);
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
        /// returns false before anything is staged. On success it takes the payments received from
        /// the total row and stages the invoice and article data, so callers must call
        /// _unitOfWork.Save to commit.
        /// </summary>
        private bool _saveRechnung()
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
                StyleFactory.SetErrorColor(buttonArtikelAdd, true);
                Core.Forms.PrimeMsgBox.Show("Bitte fügen Sie Artikel hinzu.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            //Kontakt muss vorhanden sein
            if (!new KontaktRepository(_unitOfWork).Any())
            {
                StyleFactory.SetErrorColor(buttonAddKontakt, true);
                Core.Forms.PrimeMsgBox.Show("Bitte erstellen Sie einen Empfänger.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            //Felddaten überprüfen
            if (editControl.ValidateFields(true))
            {
                var item = (Rechnung)editControl.Data;
                // The payments received are edited in the total row of the article control.
                item.ErhalteneZahlungen = artikelUserControl.GetErhalteneZahlungen();
                _rep.Update(item);

                artikelUserControl.UpdateData();

                return true;
            }
            return false;
        }

        private void RechnungenForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            logClosed();
        }

        /// <summary>
        /// The info box carries a key and a false flag that are passed to PrimeMsgBox. The editor
        /// opens the invoice text fields for this same OID in edit mode through _rep, so changes
        /// made there go into the form's unit of work.
        /// </summary>
        private void buttonEditTexte_Click(object sender, EventArgs e)
        {
            PrimeMsgBox.Show("Bitte beachten Sie, dass die Texte nur für diese Rechnung angepasst werden. Sollten Sie die Texte für neue Rechnungen anpassen wollen, passen Sie bitte die Texte unter den Einstellungen an.{nl}Hauptmenü->Verwalten->Einstellungen->Rechnungen", "Globale Texte", MessageBoxButtons.OK, MessageBoxIcon.Information, "TexteBearbeitenInfo", false);

            //EditForm zeigen
            Core.Forms.FormFactory.ShowEditForm(true, false, _oid, this, "Rechnungstexte bearbeiten", StyleFactory.ImageTyp.Rechnung, FieldFactory.FieldList.RechnungTexte, _rep, false);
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
            var oid = Core.Forms.FormFactory.ShowEditForm(false, false, _oid, this, "Stammartikel erstellen", StyleFactory.ImageTyp.Artikel, list, new ArtikelRepository(_unitOfWork), true);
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

                Core.Forms.FormFactory.ShowEditForm(true, false, oid, this, "Stammartikel bearbeiten", StyleFactory.ImageTyp.Artikel, list, new ArtikelRepository(_unitOfWork), true);
                _initDisplay();
                primeMultiColumnComboBoxArtikel.SelectedValue = oid;
            }
            else
            {
                Core.Forms.PrimeMsgBox.Show("Bitte wählen Sie einen Artikel aus.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// A new recipient fills IhreReferenz with its first and last name, Notiz with its note,
        /// and pushes its discount to the article control. A new payment status is set on the
        /// invoice together with its record, and SetMahnungskosten then adds the fee article of a
        /// reminder status (500, 600, 700) and removes those of the other levels; other statuses
        /// change no lines. Clearing a combo (null) changes nothing.
        /// </summary>
        private void editControl_ComboBoxChanged(object sender, EventArgs e)
        {
            var rechnung = (Rechnung)editControl.Data;

            //Kunde des DropDowns geändert? Kontakt neu laden
            var kontaktOid = rechnung.Kontakt_OID;
            if (kontaktOid != null && kontaktOid != _kontaktOid)
            {
                _kontaktOid = rechnung.Kontakt_OID;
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

            //Zahlungsstatus geändert? Mahnungskosten setzen
            var statusOid = rechnung.RechnungStatus_OID;
            if (statusOid != null && statusOid != _rechnungStatusOid)
            {
                _rechnungStatusOid = statusOid;
                rechnung.RechnungStatus = new RechnungStatusRepository(_unitOfWork).GetByID(statusOid);
                _rep.SetMahnungskosten(rechnung, artikelUserControl);
            }
        }

        /// <summary>
        /// Acts only when the invoice has a sender signature; the signature box then follows the
        /// mail checkbox. Without a signature, nothing changes.
        /// </summary>
        private void checkBoxSendMail_CheckedChanged(object sender, EventArgs e)
        {
            if (editControl.Data != null)
            {
                if (!string.IsNullOrWhiteSpace(((Rechnung)editControl.Data).AbsenderUnterschrift))
                {
                    checkBoxUnterschrift.Checked = checkBoxSendMail.Checked;
                }
            }
        }

        /// <summary>
        /// Needs a selected recipient. After editing, the returned OID is selected again once the
        /// lists are rebound, so the changed name appears in the combo.
        /// </summary>
        private void buttonEditKontakt_Click(object sender, EventArgs e)
        {
            if (((Rechnung)editControl.Data).Kontakt_OID != null)
            {
                var oid = (Guid)((Rechnung)editControl.Data).Kontakt_OID;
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
        /// Keeps the article totals in step with the invoice-level Rabatt, Skonto and Bauabzug
        /// fields after every field change.
        /// </summary>
        private void editControl_DataChanged(object sender, EventArgs e)
        {
            artikelUserControl.SetTotalRabatt(((Rechnung)editControl.Data).Rabatt);
            artikelUserControl.SetSkonto(((Rechnung)editControl.Data).Skonto);
            artikelUserControl.SetBauabzug(((Rechnung)editControl.Data).Bauabzug);
        }

        private void linkLabelAnleitung_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starts the help file or address stored under the SuperAdmin settings.
            FileStart.Start(SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlAnleitung));
        }

        /// <summary>
        /// KeyPreview is on, so F12 reaches the form from any focused child control; CleanSort
        /// renumbers the sort order of this invoice's lines in the repository.
        /// </summary>
        private void RechnungenForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                //Artikel ReSortieren
                new RechnungArtikelRepository(_unitOfWork).CleanSort(_oid);
                PrimeMsgBox.Show("Die Artikel wurden neu sortiert.", "Sort", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Writes the setting that Load reads and the invoice report uses for subtotals after group
        /// rows; it writes only when the stored value differs.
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
