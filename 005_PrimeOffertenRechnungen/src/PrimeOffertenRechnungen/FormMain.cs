/*
 * Main window of the offers-and-invoices application: it shows three lists (offers, invoices,
 * documents), each filtered by its own time-range combo box, and only one of the three group boxes
 * is visible at a time, chosen by the topic buttons on the left. Load runs the login, loads texts,
 * settings and field definitions, enables buttons by user role, then fills the lists and sets the
 * init flag that the combo handlers wait for. Shown then runs the license, update, migration and
 * subscription-invoice checks. The action buttons open modal editors or change data through the
 * shared unit of work, and most of them reload the lists afterwards through InitDataList. Two
 * timers reload the lists and re-check for updates, and the window can be hidden behind a tray
 * icon.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using Core.Forms;
using Core.Utilities;
using Core.Login;
using Core.License;
using Core.Controls;
using Core.Settings;
using Core.Update;
using Core.Document;
using Core.IO;
using Core.Fields;

using Domain.Domains;
using Domain.Forms;
using Domain.Utilities;

using DataAccess.Models;
using DataAccess.DAL;

namespace PrimeOffertenRechnungen
{
    /// <summary>
    /// Main form built on BaseForm, which supplies the shared _unitOfWork, the static _log, the
    /// window-position helpers and the timing helpers used during Load.
    /// </summary>
    public class FormMain : BaseForm
    {
        /// <summary>
        /// Stays false until the end of FormMain_Load; the three SelectedIndexChanged handlers
        /// query nothing while it is false, because setting DataSource and SelectedValue during
        /// Load already raises that event.
        /// </summary>
        private bool init = false;
        /// <summary>
        /// Last window state seen by the Resize handler; it starts at the enum default Normal, so
        /// the first Resize only acts once the state actually differs from that.
        /// </summary>
        private FormWindowState graphStateChk;

        /// <summary>
        /// Container that owns the tray icon and both timers, so that Dispose releases them
        /// together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip msMenu;
        private System.Windows.Forms.Button tsButtonArtikel;
        private System.Windows.Forms.Button btnEinzahlungImport;
        private System.Windows.Forms.Button tsButtonKontakte;
        /// <summary>
        /// Grid of offers; its columns come from the offer field list in Load and its rows from
        /// OfferteRepository.GetListView.
        /// </summary>
        private Core.Controls.ListControl lstControlOffers;
        private System.Windows.Forms.Button btnOffersNeu;
        private System.Windows.Forms.Button btnOffersCopy;
        private System.Windows.Forms.Button btnOffersOpen;
        private System.Windows.Forms.Button btnOffersDel;
        private System.Windows.Forms.GroupBox grpOffers;
        private System.Windows.Forms.Button btnOffersVersion;
        private System.Windows.Forms.Button btnOffers;
        private System.Windows.Forms.Button btnRech;
        private System.Windows.Forms.GroupBox grpRechnungen;
        private System.Windows.Forms.Button btnRechNeu;
        private System.Windows.Forms.Button btnRechCopy;
        private System.Windows.Forms.Button btnRechOpen;
        private System.Windows.Forms.Button btnRechDel;
        private Core.Controls.ListControl lstControlRechnungen;
        private System.Windows.Forms.Button btnDocTopic;
        private System.Windows.Forms.GroupBox grpDocs;
        private System.Windows.Forms.Button btnDocDefault;
        private System.Windows.Forms.Button btnDocExport;
        private System.Windows.Forms.Button btnDocMail;
        private System.Windows.Forms.Button btnDocDel;
        private Core.Controls.ListControl lstControlDoc;
        private System.Windows.Forms.Button btnOffeneRech;
        private System.Windows.Forms.Button btnStatistik;
        private System.Windows.Forms.Panel panelMenu;
        /// <summary>
        /// Time-range filter for the invoice list; its selected Value is passed as a string to
        /// RechnungRepository.GetListView.
        /// </summary>
        private System.Windows.Forms.ComboBox cbRechnungZeitraum;
        private System.Windows.Forms.Label lblRechnungZeitraum;
        private System.Windows.Forms.Label lblOffertenZeitraum;
        private System.Windows.Forms.ComboBox cbOffertenZeitraum;
        private System.Windows.Forms.Label lblDocsZeitraum;
        private System.Windows.Forms.ComboBox cbDocsZeitraum;
        /// <summary>
        /// Tray icon, shown only while the form is hidden by MinimizeToNotifyIcon; a double click
        /// brings the window back.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        /// <summary>
        /// Reloads all three lists on each tick; Load sets its interval to 300000 ms, which is 5
        /// minutes.
        /// </summary>
        private System.Windows.Forms.Timer timerUpdate;
        /// <summary>
        /// Runs the periodic user and update check; Load sets its interval to 10800000 ms, which is
        /// 3 hours.
        /// </summary>
        private System.Windows.Forms.Timer timerRefresh;

        /// <summary>
        /// BaseForm has already created the form's unit of work; the rest happens in Load and
        /// Shown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        /// <summary>
        /// Builds the window and styles it as the other forms do; texts, menu and data follow in
        /// the Load event. The three group boxes get their icon and title here, which the topic
        /// buttons show and hide.
        /// </summary>
        public FormMain()
        {
            // Logs construction before InitializeComponent, so the entry is written even if
            // building the controls throws.
            logKonstruktor();
            InitializeComponent();

            StyleFactory.SetWindowStyles(this);
            // Layout is suspended while many controls are restyled, so the form lays out once at
            // ResumeLayout instead of after every style change.
            SuspendLayout();
            StyleFactory.SetControlStyles(Controls);
            StyleFactory.SetButtonStyles(tsButtonKontakte, StyleFactory.ImageTyp.Kontakt);
            StyleFactory.SetButtonStyles(tsButtonArtikel, StyleFactory.ImageTyp.Artikel);
            StyleFactory.SetButtonStyles(btnOffers, StyleFactory.ImageTyp.Offerte);
            StyleFactory.SetButtonStyles(btnRech, StyleFactory.ImageTyp.Rechnung);
            StyleFactory.SetButtonStyles(btnEinzahlungImport, StyleFactory.ImageTyp.Esr);
            StyleFactory.SetButtonStyles(btnDocTopic, StyleFactory.ImageTyp.Dokument);
            StyleFactory.SetButtonStyles(btnStatistik, StyleFactory.ImageTyp.Chart);
            StyleFactory.SetButtonStyles(btnOffersNeu, StyleFactory.ImageTyp.New);
            StyleFactory.SetButtonStyles(btnOffersOpen, StyleFactory.ImageTyp.Edit);
            StyleFactory.SetButtonStyles(btnOffersCopy, StyleFactory.ImageTyp.Copy);
            StyleFactory.SetButtonStyles(btnOffersVersion, StyleFactory.ImageTyp.Version);
            StyleFactory.SetButtonStyles(btnOffersDel, StyleFactory.ImageTyp.Del);
            StyleFactory.SetButtonStyles(btnRechNeu, StyleFactory.ImageTyp.New);
            StyleFactory.SetButtonStyles(btnRechOpen, StyleFactory.ImageTyp.Edit);
            StyleFactory.SetButtonStyles(btnRechCopy, StyleFactory.ImageTyp.Copy);
            StyleFactory.SetButtonStyles(btnRechDel, StyleFactory.ImageTyp.Del);
            StyleFactory.SetButtonStyles(btnOffeneRech, StyleFactory.ImageTyp.ListeMitUhr);
            StyleFactory.SetButtonStyles(btnDocDefault, StyleFactory.ImageTyp.Edit);
            StyleFactory.SetButtonStyles(btnDocMail, StyleFactory.ImageTyp.Mail);
            StyleFactory.SetButtonStyles(btnDocExport, StyleFactory.ImageTyp.Out);
            StyleFactory.SetButtonStyles(btnDocDel, StyleFactory.ImageTyp.Del);

            // The group boxes are styled after the buttons, and the form itself is passed so the
            // icon and title can be placed on it; the topic-button handlers toggle them later
            // through SetGroupBoxIconAndTextVisible.
            StyleFactory.SetGroupBoxStyles(this, grpOffers, StyleFactory.ImageTyp.Offerte, "Offerten");
            StyleFactory.SetGroupBoxStyles(this, grpRechnungen, StyleFactory.ImageTyp.Rechnung, "Rechnungen");
            StyleFactory.SetGroupBoxStyles(this, grpDocs, StyleFactory.ImageTyp.Dokument, "Dokumente");
            ResumeLayout();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void RefreshView()
        {
            // Reloads all three lists with the current combo selections; it is the override that
            // BaseForm callers use to refresh this form.
            InitDataList();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void MinimizeToNotifyIcon()
        {
            // The position is saved while the window is still visible, so that
            // notifyIcon1_MouseDoubleClick can restore it with loadWindowsPos; the icon takes the
            // window title as its tooltip.
            this.saveWindowPos();
            notifyIcon1.Visible = true;
            notifyIcon1.Text = this.Text;
            this.Visible = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FormMain_Load(object sender, EventArgs e)
        {
            // Load runs in a fixed order: login, texts, menu, initial settings, field lists, list
            // columns, time-range combos, role rights, first data load, and only then init = true.
            _log.Info("Application start");

            //--------------------------------------------------

            this.saveInstallDirToReg();
            // The form is restored to its saved position but kept hidden until the login succeeds.
            this.loadWindowsPos();
            this.Visible = false;
            this.setTimerStart();
            // If the login fails, Load returns at once: texts, settings, lists and role rights are
            // not set, the splash screen is not closed by this method, and init stays false.
            if (!LoginFactory.CheckLogin()) { return; }
            // Records the time spent since setTimerStart under the given label; the same is done
            // after later steps.
            this.getTimerEnd("CheckLogin");
            this.Visible = true;

            //--------------------------------------------------
            SprachFactory.Load();
            // Replaces control texts with the loaded language texts, so it must come after
            // SprachFactory.Load.
            SprachFactory.SetControlText(this.Controls);

            StyleFactory.SetButtonPadding(btnRech, 11);
            StyleFactory.SetButtonPadding(btnDocTopic, 8);
            // Builds the menu strip through the form's unit of work; this needs the login above to
            // have succeeded.
            MenuFactory.SetMenuStyles(this._unitOfWork, this, this.msMenu);
            this.getTimerEnd("MenuFactory");

            //--------------------------------------------------
            InitialPrimeOffertenRechnungen initSettings = new InitialPrimeOffertenRechnungen(this._unitOfWork);
            // Writes the initial settings for this application through the unit of work, then
            // Reload makes SettingsFactory read them, so the SettingsFactory.Get calls for the
            // combo defaults below see the new values.
            initSettings.InitSettings();
            SettingsFactory.Reload();
            this.getTimerEnd("InitialSettings ausgeführt");

            //--------------------------------------------------
            InitFieldLists.Load();
            // The field lists must be loaded before GetFieldList is asked for the offer, invoice
            // and document columns below.
            this.getTimerEnd("InitFieldLists");

            FieldFactory.FieldList listOfferte = FieldFactory.FieldList.Offerte;
            // Only defines the columns; rows are assigned later through the Data property.
            this.lstControlOffers.LoadFields(FieldFactory.GetFieldList(listOfferte), false);

            FieldFactory.FieldList listRechnung = FieldFactory.FieldList.Rechnung;
            this.lstControlRechnungen.LoadFields(FieldFactory.GetFieldList(listRechnung), false);
            // Tells the invoice list to colour rows that match the SRD.RechnungStornoMahnung
            // condition in OrangeRed.
            this.lstControlRechnungen.SetConditionalColor(SRD.RechnungStornoMahnung, Color.OrangeRed);


            FieldFactory.FieldList listDoc = FieldFactory.FieldList.Dokument;
            this.lstControlDoc.LoadFields(FieldFactory.GetFieldList(listDoc), false);

            //--------------------------------------------------
            var zeitraum = new[]
            {
                new PrimeData() { Name=SRD.LblSearchfieldPeriodWeek, Value=SRD.PeriodeSearch7 },
                new PrimeData() { Name=SRD.LblSearchfieldPeriodTwoWeeks, Value=SRD.PeriodeSearch14 },
                new PrimeData() { Name=SRD.LblSearchfieldPeriodMonth, Value=SRD.PeriodeSearch30 },
                new PrimeData() { Name=SRD.LblSearchfieldPeriodTwoMonth, Value=SRD.PeriodeSearch60 },
                new PrimeData() { Name=SRD.LblSearchfieldPeriodThreeMonth, Value=SRD.PeriodeSearch90 },
                new PrimeData() { Name=SRD.LblSearchfieldPeriodHalfYear, Value=SRD.PeriodeSearch180 },
                new PrimeData() { Name=SRD.LblSearchfieldPeriodYear, Value=SRD.PeriodeSearch360 },
                new PrimeData() { Name=SRD.LblSearchfieldPeriodTwoYears, Value=SRD.PeriodeSearch720 },
                new PrimeData() { Name=SRD.LblSearchfieldPeriodAll, Value=SRD.PeriodeSearchAll  }
            };

            // Each combo gets its own copy of the array, because WinForms controls bound to the
            // same data source within one BindingContext share a CurrencyManager, and then
            // changing one combo's range would also change the other two.
            this.cbRechnungZeitraum.DataSource = zeitraum.ToArray();
            this.cbRechnungZeitraum.DisplayMember = "Name";
            this.cbRechnungZeitraum.ValueMember = "Value";
            // Restores the invoice range saved under the Rechnungen settings key, or uses
            // SRD.PeriodeSearchAll when none is stored; the offer combo below does the same with
            // its own key.
            this.cbRechnungZeitraum.SelectedValue = SettingsFactory.Get(
                SettingsFactory.Tops.Rechnungen,
                SettingsFactory.Keys.DataListTimeRange,
                SRD.PeriodeSearchAll);

            this.cbOffertenZeitraum.DataSource = zeitraum.ToArray();
            this.cbOffertenZeitraum.DisplayMember = "Name";
            this.cbOffertenZeitraum.ValueMember = "Value";
            this.cbOffertenZeitraum.SelectedValue = SettingsFactory.Get(
                SettingsFactory.Tops.Offerten,
                SettingsFactory.Keys.DataListTimeRange,
                SRD.PeriodeSearchAll);

            this.cbDocsZeitraum.DataSource = zeitraum.ToArray();
            this.cbDocsZeitraum.DisplayMember = "Name";
            this.cbDocsZeitraum.ValueMember = "Value";
            // The document range is not read from the settings; every start shows the 90-day
            // entry.
            this.cbDocsZeitraum.SelectedValue = SRD.PeriodeSearch90;

            //--------------------------------------------------
            this.btnOffeneRech.Visible = false;
            // Payment import and the open-invoices button are turned off first and turned back on
            // only for the OffeneRechnungenAdmin role, so a user without that role keeps them off.
            this.btnEinzahlungImport.Enabled = false;

            // Each role check follows the same pattern: disable first, then enable if LoginFactory
            // reports the role for the logged-in user.
            if (LoginFactory.IsUserRole(LoginFactory.Roles.OffeneRechnungenAdmin))
            {
                this.btnOffeneRech.Visible = true;
                this.btnEinzahlungImport.Enabled = true;
            }

            this.tsButtonArtikel.Enabled = false;
            if (LoginFactory.IsUserRole(LoginFactory.Roles.ArtikelAdmin))
            {
                this.tsButtonArtikel.Enabled = true;
            }

            this.tsButtonKontakte.Enabled = false;
            if (LoginFactory.IsUserRole(LoginFactory.Roles.KontakteAdmin))
            {
                this.tsButtonKontakte.Enabled = true;
            }

            this.btnStatistik.Enabled = false;
            if (LoginFactory.IsUserRole(LoginFactory.Roles.StatistikAdmin))
            {
                this.btnStatistik.Enabled = true;
            }

            // Starts with the keyboard focus on the contacts button, even when the role check
            // above has left it disabled.
            this.tsButtonKontakte.Focus();

            //--------------------------------------------------
            this.btnRech_Click(this, null);
            // btnRech_Click above has already made the invoice group visible and loaded its list;
            // InitDataList then loads all three lists, including the invoices again.
            this.InitDataList();

            // Replaces the 600000 ms set in InitializeComponent: the list reload becomes 5 minutes
            // (300000 / 60000).
            this.timerUpdate.Interval = 300000;
            // The refresh check becomes 10800000 / 3600000 = 3 hours instead of 10 minutes.
            this.timerRefresh.Interval = 10800000;

            //--------------------------------------------------
            FormFactory.CloseSplashScreen();

            //--------------------------------------------------
            init = true;
        }

        /// <summary>
        /// Assigns fresh repository results to all three lists, each filtered by its combo's
        /// SelectedValue; every combo must already be bound with a selected value, because ToString
        /// is called on it directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitDataList()
        {
            //------------------------------------------
            lstControlOffers.Data = new OfferteRepository(this._unitOfWork).GetListView(cbOffertenZeitraum.SelectedValue.ToString());

            //------------------------------------------
            lstControlRechnungen.Data = new RechnungRepository(this._unitOfWork).GetListView(cbRechnungZeitraum.SelectedValue.ToString());
            //------------------------------------------
            lstControlDoc.Data = new DocumentRepository(this._unitOfWork).GetListView(cbDocsZeitraum.SelectedValue.ToString());

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FormMain_Shown(object sender, EventArgs e)
        {

            //--------------------------------------------------
            SettingsFactory.CheckImport();
            // Runs after the window is first shown, once Load is complete;
            // SettingsFactory.CheckImport comes first, then the license forms, then the initial
            // wizard (called with false here and with true from F3).
            LicenseFactory.ShowLicenseForms(true, true, true);
            SettingsFactory.ShowInitialWizard(false);

            //--------------------------------------------------
            UpdateFactory.SetMainForm(this);
            // The update factory is given this form before ShowUpdate is called, and
            // timerRefresh_Tick later calls ShowUpdate with the same arguments.
            UpdateFactory.ShowUpdate(true, false, false);
            WebClient.ShowFacebookShare(false);

            //--------------------------------------------------
            MwstRepository mwstRepo = new MwstRepository(this._unitOfWork);
            // Runs the VAT migration step on startup, before the subscription invoices are
            // checked.
            mwstRepo.MwstMigrateStartup();

            AboRechnungRepository repo = new AboRechnungRepository(this._unitOfWork);
            // Checks subscription invoices once at startup; the same check runs again when the
            // window is restored from the tray or changes to Maximized or Normal.
            repo.CheckAboRechnung();
        }

        //Events Menu-------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void tsButtonArtikel_Click(object sender, EventArgs e)
        {
            // Articles, contacts and statistics delegate to MenuFactory with this form as sender,
            // so the side buttons act like the matching menu entries.
            MenuFactory.ArtikelClick(this, null);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnEinzahlungImport_Click(object sender, EventArgs e)
        {
            // Switches to the invoice view and reloads it before the import starts.
            btnRech_Click(this, null);
            // Two rounds of a 250 ms pause followed by DoEvents block the UI thread for 500 ms in
            // total while letting it process pending messages twice, so the switched view is drawn
            // before the import dialog opens.
            System.Threading.Thread.Sleep(250); System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(250); System.Windows.Forms.Application.DoEvents();
            MenuFactory.ImportBankeinzahlungenClick(this, null);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void tsButtonKontakte_Click(object sender, EventArgs e)
        {
            MenuFactory.KontakteClick(this, null);
        }

        //Btn-Events OFFERTEN-----------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOffersNeu_Click(object sender, EventArgs e)
        {
            // Opens the offer editor for a new record: false with Guid.Empty, while the Open
            // button passes true and the selected ID.
            OffertenForm frmOfferte = new OffertenForm(false, Guid.Empty);
            StyleFactory.SetWindowState(this, frmOfferte);
            // The editor is modal, so the list reload below runs only after it closes, whatever
            // the user did in it.
            frmOfferte.ShowDialog(this);
            frmOfferte.Dispose();

            // Reloads all three lists, not only offers, with the current combo ranges.
            this.InitDataList();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOffersOpen_Click(object sender, EventArgs e)
        {
            // GetSelectedOID returns null when no row is selected, and the handler then does
            // nothing.
            Guid? oid = lstControlOffers.GetSelectedOID();

            if (oid.HasValue)
            {
                // Opens the selected offer in the same editor in edit mode; disposal and reload
                // follow once the modal dialog closes.
                OffertenForm frmOfferte = new OffertenForm(true, (Guid)oid);
                StyleFactory.SetWindowState(this, frmOfferte);
                frmOfferte.ShowDialog(this);
                frmOfferte.Dispose();

                this.InitDataList();

            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOffersDel_Click(object sender, EventArgs e)
        {
            try
            {
                // The confirmation comes before the selection is read, so with no row selected the
                // user is still asked but nothing is deleted.
                if (PrimeMsgBox.Show(SRD.QueryMsgSureToDelete, SRD.QueryTitelSureToDelete, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Guid? oid = lstControlOffers.GetSelectedOID();
                    if (oid.HasValue)
                    {
                        OfferteRepository repo = new OfferteRepository(this._unitOfWork);
                        // The repository only marks the offer for deletion; the unit of work's
                        // Save writes it, and any failure there is shown in ExceptionForm instead
                        // of being thrown to the caller.
                        repo.Delete(oid);
                        this._unitOfWork.Save();

                        this.InitDataList();

                    }
                }
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new ExceptionForm(ex, SRD.ErrorMsgDataPageSaveTitle, "", false)) exceptionForm.ShowDialog(this);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOffersCopy_Click(object sender, EventArgs e)
        {
            // Holds the form's monitor for the whole copy and the modal editor; the monitor is
            // re-entrant for the thread that owns it.
            lock (this)
            {
                try
                {
                    Guid? oid = lstControlOffers.GetSelectedOID();
                    if (oid.HasValue)
                    {
                        // CopyWithChild creates the copy together with its child records and
                        // returns it; the editor then opens that copy in edit mode.
                        Offerte cope = new OfferteRepository(this._unitOfWork).CopyWithChild((Guid)oid);

                        OffertenForm frmOfferte = new OffertenForm(true, cope.OID);
                        StyleFactory.SetWindowState(this, frmOfferte);
                        frmOfferte.ShowDialog(this);
                        frmOfferte.Dispose();

                        this.InitDataList();
                        // After the reload the new copy is selected again, so it can be found at
                        // once in the list.
                        lstControlOffers.SetSelectedOID(cope.OID);
                    }
                }
                catch (Exception ex)
                {
                    using (var exceptionForm = new ExceptionForm(ex, SRD.ActionDataPageCopyError, "", false)) exceptionForm.ShowDialog(this);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOffersVersion_Click(object sender, EventArgs e)
        {
            // Builds a new version of the selected offer: same offer number, version raised by
            // 0.1, article lines copied, then the editor opens on it.
            lock (this)
            {
                try
                {
                    Guid? oid = lstControlOffers.GetSelectedOID();
                    if (oid.HasValue)
                    {
                        OfferteRepository repo = new OfferteRepository(this._unitOfWork);
                        // Refreshes the repository context before reading, so that GetByID reads
                        // the stored offer rather than an older cached entity.
                        repo.RefreshContext();

                        Offerte cope1 = repo.GetByID((Guid)oid);
                        // The copy's OffertenNr is handed back to the offer counter with UndoValue
                        // and then replaced by the original number, so the version keeps its offer
                        // number.
                        Offerte cope2 = repo.Copy(cope1);

                        new CounterFactory(this._unitOfWork).UndoValue(CounterFactory.Keys.Offerten, cope2.OffertenNr);

                        // Decimal addition is exact: version 1.0 becomes 1.1, and 1.9 becomes 2.0.
                        cope2.Version = cope2.Version + (decimal)0.1;
                        cope2.OffertenNr = cope1.OffertenNr;

                        // If this number and version already exist (say 1.1 for the same offer
                        // number), a message is shown and the handler returns before the copy is
                        // inserted or any article line is copied.
                        if (repo.Exists(o => o.OffertenNr == cope2.OffertenNr && o.Version == cope2.Version))
                        {
                            PrimeMsgBox.Show(SRD.QueryMsgVersionExists, SRD.QueryTitelVersionExists, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        else
                        {
                            // The copy is saved before its lines are copied, so cope2.OID can be
                            // used as the parent key of every line.
                            repo.Insert(cope2);
                            repo.Save();
                        }

                        OffertArtikelRepository DArtRepo = new OffertArtikelRepository(this._unitOfWork);
                        // Each article line of the original is copied, kept with its ArtikelNr,
                        // attached to the new version by OID and navigation property, and saved
                        // one line at a time.
                        foreach (OffertArtikel art in DArtRepo.Get(o => o.Offerte_OID == cope1.OID))
                        {
                            OffertArtikel cope = DArtRepo.Copy(art);
                            cope.ArtikelNr = art.ArtikelNr;
                            cope.Offerte_OID = cope2.OID;
                            cope.Offerte = cope2;

                            DArtRepo.Insert(cope);
                            DArtRepo.Save();
                        }

                        // The new version opens in edit mode, then the lists are reloaded and the
                        // new version is selected.
                        OffertenForm frmOfferte = new OffertenForm(true, cope2.OID);
                        StyleFactory.SetWindowState(this, frmOfferte);
                        frmOfferte.ShowDialog(this);
                        frmOfferte.Dispose();

                        this.InitDataList();
                        lstControlOffers.SetSelectedOID(cope2.OID);
                    }
                }
                catch (Exception ex)
                {
                    using (var exceptionForm = new ExceptionForm(ex, SRD.ActionDataPageVersionError, "", false)) exceptionForm.ShowDialog(this);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void lstControlOffers_DataGridViewDoubleClick(object sender, EventArgs e)
        {
            // A double click in the grid behaves like the Open button; sender and event args are
            // not used.
            btnOffersOpen_Click(this, null);
        }

        //Hide events-------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The user session is ended through the unit of work before the window position is
            // saved, so the session also ends if saving the position throws.
            this._unitOfWork.EndUserSession();
            this.saveWindowPos();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A new logger for this form is assigned to the static BaseForm._log before the exit
            // entry is written.
            BaseForm._log = new LogFactory("PrimeOffertenRechnungen.FormMain");
            _log.Info("Application pAppExit");
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOffers_Click(object sender, EventArgs e)
        {
            // Only one of the three stacked group boxes is visible at a time; each topic button
            // shows its own and hides the other two.
            grpOffers.Visible = true;
            grpRechnungen.Visible = false;
            grpDocs.Visible = false;

            // The group-box icon and title, which the constructor placed on the form, are shown or
            // hidden to match the visible box.
            StyleFactory.SetGroupBoxIconAndTextVisible(this.Controls, grpOffers, true);
            StyleFactory.SetGroupBoxIconAndTextVisible(this.Controls, grpRechnungen, false);
            StyleFactory.SetGroupBoxIconAndTextVisible(this.Controls, grpDocs, false);

            // Only the list of the chosen topic is reloaded, using its own time range, and then
            // redrawn.
            this.lstControlOffers.Data = new OfferteRepository(this._unitOfWork).GetListView(cbOffertenZeitraum.SelectedValue.ToString());
            this.lstControlOffers.Refresh();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnRech_Click(object sender, EventArgs e)
        {
            // Also called from Load and from the payment import to force the invoice view.
            grpOffers.Visible = false;
            grpRechnungen.Visible = true;
            grpDocs.Visible = false;

            StyleFactory.SetGroupBoxIconAndTextVisible(this.Controls, grpOffers, false);
            StyleFactory.SetGroupBoxIconAndTextVisible(this.Controls, grpRechnungen, true);
            StyleFactory.SetGroupBoxIconAndTextVisible(this.Controls, grpDocs, false);

            // Reloads only the invoice list with the invoice range.
            this.lstControlRechnungen.Data = new RechnungRepository(this._unitOfWork).GetListView(cbRechnungZeitraum.SelectedValue.ToString());
            this.lstControlRechnungen.Refresh();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnDocTopic_Click(object sender, EventArgs e)
        {
            // Shows the document group and reloads only the document list with its own time range.
            grpOffers.Visible = false;
            grpRechnungen.Visible = false;
            grpDocs.Visible = true;

            StyleFactory.SetGroupBoxIconAndTextVisible(this.Controls, grpOffers, false);
            StyleFactory.SetGroupBoxIconAndTextVisible(this.Controls, grpRechnungen, false);
            StyleFactory.SetGroupBoxIconAndTextVisible(this.Controls, grpDocs, true);

            this.lstControlDoc.Data = new DocumentRepository(this._unitOfWork).GetListView(cbDocsZeitraum.SelectedValue.ToString());
            this.lstControlDoc.Refresh();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void tsButtonStatistik_Click(object sender, EventArgs e)
        {
            // Opened through MenuFactory in the same way as the menu entry.
            MenuFactory.StatistikClick(this, null);
        }

        //Btn-Events RECHNUNGEN--------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnRechDel_Click(object sender, EventArgs e)
        {
            try
            {
                // Same flow as deleting an offer: confirm, read the selection, mark for deletion,
                // save through the unit of work, reload.
                if (PrimeMsgBox.Show(SRD.QueryMsgSureToDelete, SRD.QueryTitelSureToDelete, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Guid? oid = lstControlRechnungen.GetSelectedOID();
                    if (oid.HasValue)
                    {
                        RechnungRepository repo = new RechnungRepository(this._unitOfWork);
                        repo.Delete(oid);
                        // The delete only reaches the database here; an exception from Save is
                        // shown in ExceptionForm.
                        this._unitOfWork.Save();

                        this.InitDataList();
                    }
                }
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new ExceptionForm(ex, SRD.ErrorMsgDataPageSaveTitle, "", false)) exceptionForm.ShowDialog(this);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnRechCopy_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                try
                {
                    Guid? oid = lstControlRechnungen.GetSelectedOID();
                    if (oid.HasValue)
                    {
                        // The invoice copy is made with its child records and opened in edit mode,
                        // like the offer copy.
                        Rechnung cope = new RechnungRepository(this._unitOfWork).CopyWithChild((Guid)oid);

                        RechnungenForm frmRech = new RechnungenForm(true, cope.OID);
                        StyleFactory.SetWindowState(this, frmRech);
                        frmRech.ShowDialog(this);
                        frmRech.Dispose();

                        this.InitDataList();
                        // Selects the copy again after the list reload.
                        lstControlRechnungen.SetSelectedOID(cope.OID);
                    }
                }
                catch (Exception ex)
                {
                    using (var exceptionForm = new ExceptionForm(ex, SRD.ActionDataPageCopyError, "", false)) exceptionForm.ShowDialog(this);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnRechOpen_Click(object sender, EventArgs e)
        {
            // Without a selected invoice nothing opens and the lists are not reloaded.
            Guid? oid = lstControlRechnungen.GetSelectedOID();
            if (oid.HasValue)
            {
                RechnungenForm frmRech = new RechnungenForm(true, (Guid)oid);
                StyleFactory.SetWindowState(this, frmRech);
                frmRech.ShowDialog(this);
                frmRech.Dispose();

                this.InitDataList();
            }

        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnRechNeu_Click(object sender, EventArgs e)
        {
            // New invoice: false and Guid.Empty, followed by a reload of all lists after the modal
            // editor closes.
            RechnungenForm frmRech = new RechnungenForm(false, Guid.Empty);
            StyleFactory.SetWindowState(this, frmRech);
            frmRech.ShowDialog(this);
            frmRech.Dispose();

            this.InitDataList();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void lstControlRechnungen_DataGridViewDoubleClick(object sender, EventArgs e)
        {
            // A double click on an invoice row acts like the Open button.
            btnRechOpen_Click(this, null);
        }

        //Btn-Events Docs-------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnDocDefault_Click(object sender, EventArgs e)
        {
            try
            {
                // The document actions open, mail or export the selected document through
                // DocumentFactory and show errors in ExceptionForm; none of them reloads the list.
                Guid? oid = lstControlDoc.GetSelectedOID();
                if (oid.HasValue)
                {
                    new DocumentFactory(this._unitOfWork).Open((Guid)oid);
                }
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new ExceptionForm(ex, SRD.InfoDocumentOpen, "", false)) exceptionForm.ShowDialog(this);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnDocMail_Click(object sender, EventArgs e)
        {
            try
            {
                Guid? oid = lstControlDoc.GetSelectedOID();
                if (oid.HasValue)
                {
                    // Mail and Open report errors with the same title text, SRD.InfoDocumentOpen.
                    new DocumentFactory(this._unitOfWork).Mail((Guid)oid);
                }
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new ExceptionForm(ex, SRD.InfoDocumentOpen, "", false)) exceptionForm.ShowDialog(this);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnDocExport_Click(object sender, EventArgs e)
        {
            try
            {
                Guid? oid = lstControlDoc.GetSelectedOID();
                if (oid.HasValue)
                {
                    // Export uses its own error title, SRD.InfoDocumentExport.
                    new DocumentFactory(this._unitOfWork).Export((Guid)oid);
                }
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new ExceptionForm(ex, SRD.InfoDocumentExport, "", false)) exceptionForm.ShowDialog(this);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnDocDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (PrimeMsgBox.Show(SRD.QueryMsgSureToDelete, SRD.QueryTitelSureToDelete, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Guid? oid = lstControlDoc.GetSelectedOID();
                    if (oid.HasValue)
                    {
                        // The document is deleted through DocumentFactory, saved through the
                        // form's unit of work, and then all lists are reloaded.
                        new DocumentFactory(this._unitOfWork).Del((Guid)oid);
                        this._unitOfWork.Save();
                        this.InitDataList();
                    }
                }
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new ExceptionForm(ex, SRD.ErrorMsgDataPageSaveTitle, "", false)) exceptionForm.ShowDialog(this);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void lstControlDoc_DataGridViewDoubleClick(object sender, EventArgs e)
        {
            // A double click on a document opens it like the Open button.
            btnDocDefault_Click(this, null);
        }

        //-----------------------------------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOffeneRech_Click(object sender, EventArgs e)
        {
            OffeneRechnungenForm form = new OffeneRechnungenForm();
            // The open-invoices dialog is sized relative to this form with the value 80 and is
            // disposed after it closes.
            StyleFactory.SetWindowWidth(this, form, 80);
            form.ShowDialog(this);
            form.Dispose();
        }

        //-----------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            //-------------------------------------
            if (e.KeyCode == Keys.F10 && LicenseFactory.GetInstance().IsSuperAdmin())
            {
                // F10, F11 and F12 act only when LicenseFactory reports a super admin; KeyPreview
                // is set, so the form sees these keys before the focused control.
                LogoForm form = new LogoForm();
                StyleFactory.SetWindowWidth(this, form, 0);
                // The logo dialog gets width offset 0 and height offset -10 relative to this form.
                StyleFactory.SetWindowHeight(this, form, -10);
                form.ShowDialog(this);
                form.Dispose();
            }
            //-------------------------------------
            if (e.KeyCode == Keys.F11 && LicenseFactory.GetInstance().IsSuperAdmin())
            {
                // F11 acts on whichever list is visible; the two checks are independent, but the
                // topic buttons keep only one group visible.
                if (grpRechnungen.Visible)
                {
                    Guid? oid = lstControlRechnungen.GetSelectedOID();
                    if (oid.HasValue)
                    {
                        Rechnung rech = new RechnungRepository(this._unitOfWork).GetByID((Guid)oid);

                        // Builds the salutation from the contact's title, first name and name,
                        // with SRD.SalutionAnredeFamily passed as an extra argument, and places it
                        // in front of the mail text.
                        string anrede = AdressFactory.GetAnrede(rech.Kontakt.Anrede, rech.Kontakt.Vorname, rech.Kontakt.Name, SRD.SalutionAnredeFamily);

                        MailFactory mf = new MailFactory();
                        mf.AddRecipientTo(rech.Kontakt.Email);
                        // Opens a mail popup addressed to the contact's e-mail, with an empty
                        // first argument and the salutation followed by SRD.StringMailText as the
                        // text.
                        mf.SendMailPopup("", String.Concat(anrede, SRD.StringMailText));
                    }
                }
                if (grpOffers.Visible)
                {
                    Guid? oid = lstControlOffers.GetSelectedOID();
                    if (oid.HasValue)
                    {
                        Offerte offe = new OfferteRepository(this._unitOfWork).GetByID((Guid)oid);

                        string anrede = AdressFactory.GetAnrede(offe.Kontakt.Anrede, offe.Kontakt.Vorname, offe.Kontakt.Name, SRD.SalutionAnredeFamily);

                        MailFactory mf = new MailFactory();
                        mf.AddRecipientTo(offe.Kontakt.Email);
                        mf.SendMailPopup("", String.Concat(anrede, SRD.StringMailText));
                    }
                }
            }
            //-------------------------------------
            if (e.KeyCode == Keys.F12 && LicenseFactory.GetInstance().IsSuperAdmin())
            {
                if (grpRechnungen.Visible)
                {
                    Guid? oid = lstControlRechnungen.GetSelectedOID();
                    if (oid.HasValue)
                    {
                        Rechnung rech = new RechnungRepository(this._unitOfWork).GetByID((Guid)oid);
                        // F12 copies the selected contact's e-mail address to the clipboard
                        // without opening anything.
                        StringFactory.SetClipboard(rech.Kontakt.Email);
                    }
                }
                //-------------------------------------
                if (grpOffers.Visible)
                {
                    Guid? oid = lstControlOffers.GetSelectedOID();
                    if (oid.HasValue)
                    {
                        Offerte offe = new OfferteRepository(this._unitOfWork).GetByID((Guid)oid);
                        StringFactory.SetClipboard(offe.Kontakt.Email);
                    }
                }
            }

            //-------------------------------------
            if (e.KeyCode == Keys.F3)
            {
                // F3 opens the initial settings wizard, with true instead of the false used at
                // startup in Shown.
                SettingsFactory.ShowInitialWizard(true);
            }
            //-------------------------------------
            if (e.KeyCode == Keys.F5)
            {
                // F5 reloads all three lists, as the refresh timer does.
                this.InitDataList();
            }
        }

        // -----comboBox search fields--------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbRechnungZeitraum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking every key press as handled keeps the user from typing into the combo, so
            // only list entries can be chosen.
            e.Handled = true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbRechnungZeitraum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads only the invoice list when the range changes, and only after Load has
            // finished; the offer and document handlers below follow the same rule.
            if (init)
            {
                this.lstControlRechnungen.Data = new RechnungRepository(this._unitOfWork).GetListView(cbRechnungZeitraum.SelectedValue.ToString());
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbOffertenZeitraum_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbOffertenZeitraum_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init)
            {
                this.lstControlOffers.Data = new OfferteRepository(this._unitOfWork).GetListView(cbOffertenZeitraum.SelectedValue.ToString());
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbDocsZeitraum_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbDocsZeitraum_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init)
            {
                this.lstControlDoc.Data = new DocumentRepository(this._unitOfWork).GetListView(cbDocsZeitraum.SelectedValue.ToString());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbRechnungZeitraum_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key is swallowed so that it cannot clear the combo text.
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// A click opens the drop-down at once, because typing is blocked; the same is done for the
        /// other two combos.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbRechnungZeitraum_Click(object sender, EventArgs e)
        {
            ((ComboBox)sender).DroppedDown = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbOffertenZeitraum_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                return;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbOffertenZeitraum_Click(object sender, EventArgs e)
        {
            ((ComboBox)sender).DroppedDown = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbDocsZeitraum_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                return;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbDocsZeitraum_Click(object sender, EventArgs e)
        {
            ((ComboBox)sender).DroppedDown = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Restores the saved position and shows the form before the tray icon is hidden.
            this.loadWindowsPos();
            this.Visible = true;
            // A 100 ms pause between showing the window and hiding the tray icon.
            System.Threading.Thread.Sleep(100);
            notifyIcon1.Visible = false;

            // Restoring from the tray also runs the subscription-invoice check.
            AboRechnungRepository repo = new AboRechnungRepository(this._unitOfWork);
            repo.CheckAboRechnung();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FormMainn_Resize(object sender, EventArgs e)
        {
            // The check runs only when the window state actually changes, not on every resize
            // while the size is dragged.
            if (this.WindowState != graphStateChk)
            {
                graphStateChk = this.WindowState;
                // Only Maximized and Normal run the subscription-invoice check; a change to
                // Minimized only updates graphStateChk.
                if (this.WindowState == FormWindowState.Maximized)
                {
                    AboRechnungRepository aboRepo = new AboRechnungRepository(this._unitOfWork);
                    aboRepo.CheckAboRechnung();
                }

                if (this.WindowState == FormWindowState.Normal)
                {
                    AboRechnungRepository aboRepo = new AboRechnungRepository(this._unitOfWork);
                    aboRepo.CheckAboRechnung();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            this.InitDataList();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            // The check is skipped while any other form is open, for example a modal editor, since
            // this main form is then not the only one.
            if (Application.OpenForms.Count > 1)
            {
                return;  //wenn Formulare offen sind, dann update deaktivieren
            }
            // With no open form at all there is nothing to check.
            if (Application.OpenForms.Count < 1)
            {
                return;  //wenn RealTime: kein visibles Form geöffnet
            }
            // When the first open form is hidden, for example after MinimizeToNotifyIcon, the tick
            // is skipped as well.
            if (Application.OpenForms[0].Visible == false)
            {
                return;  //wenn Real Time: kein visibles Form geöffnet
            }

            //---------------------------------------------------------
            this.timerRefresh.Enabled = false;

            //Dauerhaft aktualisieren. Wenn benutzer inzwischen aus system gelöscht, dann PrimeOR schliessen
            if (UnitOfWork.IsCloud())
            {
                // The timer is disabled above so that no new tick starts while this work runs; in
                // cloud mode the logged-in user is checked, and the application exits if that user
                // is reported as deactivated.
                string userName = LoginFactory.GetUser()?.Username;
                if (userName != null && new LoginFactory(this._unitOfWork).IsUserDeaktiviert(userName))
                {
                    // Exits through AppExitFactory with true; the check is skipped when no user
                    // name is available.
                    AppExitFactory.ApplicationExit(true);
                }
            }

            // Same update check as in Shown, repeated every 3 hours.
            UpdateFactory.ShowUpdate(true, false, false);
            // The timer is enabled again only after the checks return, which counts the next 3
            // hours from this point.
            this.timerRefresh.Enabled = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Disposes the container, and with it the tray icon and both timers, before the base
            // form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places all controls: the three group boxes share the same location and size
        /// (218,54 and 842x680) and are stacked, so only Visible decides which one shows; the
        /// action buttons are anchored bottom-right; the timers start enabled at 600000 ms, which
        /// Load changes; KeyPreview routes the keys to FormMain_KeyDown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.msMenu = new System.Windows.Forms.MenuStrip();
            this.tsButtonArtikel = new System.Windows.Forms.Button();
            this.btnEinzahlungImport = new System.Windows.Forms.Button();
            this.tsButtonKontakte = new System.Windows.Forms.Button();
            this.btnOffersNeu = new System.Windows.Forms.Button();
            this.btnOffersCopy = new System.Windows.Forms.Button();
            this.btnOffersOpen = new System.Windows.Forms.Button();
            this.btnOffersDel = new System.Windows.Forms.Button();
            this.grpOffers = new System.Windows.Forms.GroupBox();
            this.lblOffertenZeitraum = new System.Windows.Forms.Label();
            this.cbOffertenZeitraum = new System.Windows.Forms.ComboBox();
            this.btnOffersVersion = new System.Windows.Forms.Button();
            this.lstControlOffers = new Core.Controls.ListControl();
            this.btnOffers = new System.Windows.Forms.Button();
            this.btnRech = new System.Windows.Forms.Button();
            this.grpRechnungen = new System.Windows.Forms.GroupBox();
            this.lblRechnungZeitraum = new System.Windows.Forms.Label();
            this.cbRechnungZeitraum = new System.Windows.Forms.ComboBox();
            this.btnOffeneRech = new System.Windows.Forms.Button();
            this.btnRechNeu = new System.Windows.Forms.Button();
            this.btnRechCopy = new System.Windows.Forms.Button();
            this.btnRechOpen = new System.Windows.Forms.Button();
            this.btnRechDel = new System.Windows.Forms.Button();
            this.lstControlRechnungen = new Core.Controls.ListControl();
            this.btnDocTopic = new System.Windows.Forms.Button();
            this.grpDocs = new System.Windows.Forms.GroupBox();
            this.lblDocsZeitraum = new System.Windows.Forms.Label();
            this.cbDocsZeitraum = new System.Windows.Forms.ComboBox();
            this.btnDocDefault = new System.Windows.Forms.Button();
            this.btnDocExport = new System.Windows.Forms.Button();
            this.btnDocMail = new System.Windows.Forms.Button();
            this.btnDocDel = new System.Windows.Forms.Button();
            this.lstControlDoc = new Core.Controls.ListControl();
            this.btnStatistik = new System.Windows.Forms.Button();
            this.panelMenu = new System.Windows.Forms.Panel();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.grpOffers.SuspendLayout();
            this.grpRechnungen.SuspendLayout();
            this.grpDocs.SuspendLayout();
            this.panelMenu.SuspendLayout();
            this.SuspendLayout();
            //
            // msMenu
            //
            this.msMenu.Location = new System.Drawing.Point(0, 0);
            this.msMenu.Name = "msMenu";
            this.msMenu.Size = new System.Drawing.Size(1084, 24);
            this.msMenu.TabIndex = 0;
            this.msMenu.Text = "msMenu";
            //
            // tsButtonArtikel
            //
            this.tsButtonArtikel.Location = new System.Drawing.Point(18, 103);
            this.tsButtonArtikel.Name = "tsButtonArtikel";
            this.tsButtonArtikel.Size = new System.Drawing.Size(170, 75);
            this.tsButtonArtikel.TabIndex = 2;
            this.tsButtonArtikel.Text = "Artikel";
            this.tsButtonArtikel.UseVisualStyleBackColor = true;
            this.tsButtonArtikel.Click += new System.EventHandler(this.tsButtonArtikel_Click);
            //
            // btnEinzahlungImport
            //
            this.btnEinzahlungImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEinzahlungImport.Location = new System.Drawing.Point(18, 358);
            this.btnEinzahlungImport.Name = "btnEinzahlungImport";
            this.btnEinzahlungImport.Size = new System.Drawing.Size(170, 75);
            this.btnEinzahlungImport.TabIndex = 5;
            this.btnEinzahlungImport.Text = "Einzahlungen importieren";
            this.btnEinzahlungImport.UseVisualStyleBackColor = true;
            this.btnEinzahlungImport.Click += new System.EventHandler(this.btnEinzahlungImport_Click);
            //
            // tsButtonKontakte
            //
            this.tsButtonKontakte.Location = new System.Drawing.Point(18, 18);
            this.tsButtonKontakte.Name = "tsButtonKontakte";
            this.tsButtonKontakte.Size = new System.Drawing.Size(170, 75);
            this.tsButtonKontakte.TabIndex = 1;
            this.tsButtonKontakte.Text = "Kontakte";
            this.tsButtonKontakte.UseVisualStyleBackColor = true;
            this.tsButtonKontakte.Click += new System.EventHandler(this.tsButtonKontakte_Click);
            //
            // btnOffersNeu
            //
            this.btnOffersNeu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOffersNeu.Location = new System.Drawing.Point(122, 616);
            this.btnOffersNeu.Name = "btnOffersNeu";
            this.btnOffersNeu.Size = new System.Drawing.Size(135, 45);
            this.btnOffersNeu.TabIndex = 6;
            this.btnOffersNeu.Text = "Neu";
            this.btnOffersNeu.UseVisualStyleBackColor = true;
            this.btnOffersNeu.Click += new System.EventHandler(this.btnOffersNeu_Click);
            //
            // btnOffersCopy
            //
            this.btnOffersCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOffersCopy.Location = new System.Drawing.Point(545, 616);
            this.btnOffersCopy.Name = "btnOffersCopy";
            this.btnOffersCopy.Size = new System.Drawing.Size(135, 45);
            this.btnOffersCopy.TabIndex = 8;
            this.btnOffersCopy.Text = "Kopieren";
            this.btnOffersCopy.UseVisualStyleBackColor = true;
            this.btnOffersCopy.Click += new System.EventHandler(this.btnOffersCopy_Click);
            //
            // btnOffersOpen
            //
            this.btnOffersOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOffersOpen.Location = new System.Drawing.Point(263, 616);
            this.btnOffersOpen.Name = "btnOffersOpen";
            this.btnOffersOpen.Size = new System.Drawing.Size(135, 45);
            this.btnOffersOpen.TabIndex = 5;
            this.btnOffersOpen.Text = "Öffnen";
            this.btnOffersOpen.UseVisualStyleBackColor = true;
            this.btnOffersOpen.Click += new System.EventHandler(this.btnOffersOpen_Click);
            //
            // btnOffersDel
            //
            this.btnOffersDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOffersDel.Location = new System.Drawing.Point(686, 616);
            this.btnOffersDel.Name = "btnOffersDel";
            this.btnOffersDel.Size = new System.Drawing.Size(135, 45);
            this.btnOffersDel.TabIndex = 7;
            this.btnOffersDel.Text = SRD.QueryTitelSureToDelete;
            this.btnOffersDel.UseVisualStyleBackColor = true;
            this.btnOffersDel.Click += new System.EventHandler(this.btnOffersDel_Click);
            //
            // grpOffers
            //
            this.grpOffers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOffers.Controls.Add(this.lblOffertenZeitraum);
            this.grpOffers.Controls.Add(this.cbOffertenZeitraum);
            this.grpOffers.Controls.Add(this.btnOffersVersion);
            this.grpOffers.Controls.Add(this.btnOffersNeu);
            this.grpOffers.Controls.Add(this.btnOffersCopy);
            this.grpOffers.Controls.Add(this.btnOffersOpen);
            this.grpOffers.Controls.Add(this.btnOffersDel);
            this.grpOffers.Controls.Add(this.lstControlOffers);
            this.grpOffers.Location = new System.Drawing.Point(218, 54);
            this.grpOffers.Name = "grpOffers";
            this.grpOffers.Size = new System.Drawing.Size(842, 680);
            this.grpOffers.TabIndex = 13;
            this.grpOffers.TabStop = false;
            //
            // lblOffertenZeitraum
            //
            this.lblOffertenZeitraum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOffertenZeitraum.Location = new System.Drawing.Point(404, 13);
            this.lblOffertenZeitraum.Name = "lblOffertenZeitraum";
            this.lblOffertenZeitraum.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblOffertenZeitraum.Size = new System.Drawing.Size(228, 18);
            this.lblOffertenZeitraum.TabIndex = 23;
            this.lblOffertenZeitraum.Text = "Zeitraum";
            //
            // cbOffertenZeitraum
            //
            this.cbOffertenZeitraum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOffertenZeitraum.BackColor = System.Drawing.SystemColors.Window;
            this.cbOffertenZeitraum.FormattingEnabled = true;
            this.cbOffertenZeitraum.Location = new System.Drawing.Point(634, 10);
            this.cbOffertenZeitraum.Name = "cbOffertenZeitraum";
            this.cbOffertenZeitraum.Size = new System.Drawing.Size(187, 21);
            this.cbOffertenZeitraum.TabIndex = 22;
            this.cbOffertenZeitraum.SelectedIndexChanged += new System.EventHandler(this.cbOffertenZeitraum_SelectedIndexChanged);
            this.cbOffertenZeitraum.Click += new System.EventHandler(this.cbOffertenZeitraum_Click);
            this.cbOffertenZeitraum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbOffertenZeitraum_KeyDown);
            this.cbOffertenZeitraum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbOffertenZeitraum_KeyPress);
            //
            // btnOffersVersion
            //
            this.btnOffersVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOffersVersion.Location = new System.Drawing.Point(404, 616);
            this.btnOffersVersion.Name = "btnOffersVersion";
            this.btnOffersVersion.Size = new System.Drawing.Size(135, 45);
            this.btnOffersVersion.TabIndex = 16;
            this.btnOffersVersion.Text = "Neue Version";
            this.btnOffersVersion.UseVisualStyleBackColor = true;
            this.btnOffersVersion.Click += new System.EventHandler(this.btnOffersVersion_Click);
            //
            // lstControlOffers
            //
            this.lstControlOffers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstControlOffers.AutoScroll = true;
            this.lstControlOffers.Data = null;
            this.lstControlOffers.Location = new System.Drawing.Point(21, 36);
            this.lstControlOffers.Margin = new System.Windows.Forms.Padding(2);
            this.lstControlOffers.Name = "lstControlOffers";
            this.lstControlOffers.Size = new System.Drawing.Size(800, 562);
            this.lstControlOffers.TabIndex = 2;
            this.lstControlOffers.DataGridViewDoubleClick += new System.EventHandler(this.lstControlOffers_DataGridViewDoubleClick);
            //
            // btnOffers
            //
            this.btnOffers.Location = new System.Drawing.Point(18, 188);
            this.btnOffers.Name = "btnOffers";
            this.btnOffers.Size = new System.Drawing.Size(170, 75);
            this.btnOffers.TabIndex = 3;
            this.btnOffers.Text = "Offerten";
            this.btnOffers.UseVisualStyleBackColor = true;
            this.btnOffers.Click += new System.EventHandler(this.btnOffers_Click);
            //
            // btnRech
            //
            this.btnRech.Location = new System.Drawing.Point(18, 273);
            this.btnRech.Name = "btnRech";
            this.btnRech.Size = new System.Drawing.Size(170, 75);
            this.btnRech.TabIndex = 4;
            this.btnRech.Text = "Rechnungen";
            this.btnRech.UseVisualStyleBackColor = true;
            this.btnRech.Click += new System.EventHandler(this.btnRech_Click);
            //
            // grpRechnungen
            //
            this.grpRechnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpRechnungen.Controls.Add(this.lblRechnungZeitraum);
            this.grpRechnungen.Controls.Add(this.cbRechnungZeitraum);
            this.grpRechnungen.Controls.Add(this.btnOffeneRech);
            this.grpRechnungen.Controls.Add(this.btnRechNeu);
            this.grpRechnungen.Controls.Add(this.btnRechCopy);
            this.grpRechnungen.Controls.Add(this.btnRechOpen);
            this.grpRechnungen.Controls.Add(this.btnRechDel);
            this.grpRechnungen.Controls.Add(this.lstControlRechnungen);
            this.grpRechnungen.Location = new System.Drawing.Point(218, 54);
            this.grpRechnungen.Name = "grpRechnungen";
            this.grpRechnungen.Size = new System.Drawing.Size(842, 680);
            this.grpRechnungen.TabIndex = 16;
            this.grpRechnungen.TabStop = false;
            //
            // lblRechnungZeitraum
            //
            this.lblRechnungZeitraum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRechnungZeitraum.Location = new System.Drawing.Point(429, 13);
            this.lblRechnungZeitraum.Name = "lblRechnungZeitraum";
            this.lblRechnungZeitraum.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblRechnungZeitraum.Size = new System.Drawing.Size(203, 18);
            this.lblRechnungZeitraum.TabIndex = 21;
            this.lblRechnungZeitraum.Text = "Zeitraum";
            //
            // cbRechnungZeitraum
            //
            this.cbRechnungZeitraum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRechnungZeitraum.BackColor = System.Drawing.SystemColors.Window;
            this.cbRechnungZeitraum.FormattingEnabled = true;
            this.cbRechnungZeitraum.Location = new System.Drawing.Point(634, 10);
            this.cbRechnungZeitraum.Name = "cbRechnungZeitraum";
            this.cbRechnungZeitraum.Size = new System.Drawing.Size(187, 21);
            this.cbRechnungZeitraum.TabIndex = 20;
            this.cbRechnungZeitraum.SelectedIndexChanged += new System.EventHandler(this.cbRechnungZeitraum_SelectedIndexChanged);
            this.cbRechnungZeitraum.Click += new System.EventHandler(this.cbRechnungZeitraum_Click);
            this.cbRechnungZeitraum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbRechnungZeitraum_KeyDown);
            this.cbRechnungZeitraum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbRechnungZeitraum_KeyPress);
            //
            // btnOffeneRech
            //
            this.btnOffeneRech.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOffeneRech.Location = new System.Drawing.Point(122, 616);
            this.btnOffeneRech.Name = "btnOffeneRech";
            this.btnOffeneRech.Size = new System.Drawing.Size(135, 45);
            this.btnOffeneRech.TabIndex = 12;
            this.btnOffeneRech.Text = "Offene Rechnungen";
            this.btnOffeneRech.UseVisualStyleBackColor = true;
            this.btnOffeneRech.Visible = false;
            this.btnOffeneRech.Click += new System.EventHandler(this.btnOffeneRech_Click);
            //
            // btnRechNeu
            //
            this.btnRechNeu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRechNeu.Location = new System.Drawing.Point(263, 616);
            this.btnRechNeu.Name = "btnRechNeu";
            this.btnRechNeu.Size = new System.Drawing.Size(135, 45);
            this.btnRechNeu.TabIndex = 8;
            this.btnRechNeu.Text = "Neu";
            this.btnRechNeu.UseVisualStyleBackColor = true;
            this.btnRechNeu.Click += new System.EventHandler(this.btnRechNeu_Click);
            //
            // btnRechCopy
            //
            this.btnRechCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRechCopy.Location = new System.Drawing.Point(545, 616);
            this.btnRechCopy.Name = "btnRechCopy";
            this.btnRechCopy.Size = new System.Drawing.Size(135, 45);
            this.btnRechCopy.TabIndex = 10;
            this.btnRechCopy.Text = "Kopieren";
            this.btnRechCopy.UseVisualStyleBackColor = true;
            this.btnRechCopy.Click += new System.EventHandler(this.btnRechCopy_Click);
            //
            // btnRechOpen
            //
            this.btnRechOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRechOpen.Location = new System.Drawing.Point(404, 616);
            this.btnRechOpen.Name = "btnRechOpen";
            this.btnRechOpen.Size = new System.Drawing.Size(135, 45);
            this.btnRechOpen.TabIndex = 9;
            this.btnRechOpen.Text = "Öffnen";
            this.btnRechOpen.UseVisualStyleBackColor = true;
            this.btnRechOpen.Click += new System.EventHandler(this.btnRechOpen_Click);
            //
            // btnRechDel
            //
            this.btnRechDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRechDel.Location = new System.Drawing.Point(686, 616);
            this.btnRechDel.Name = "btnRechDel";
            this.btnRechDel.Size = new System.Drawing.Size(135, 45);
            this.btnRechDel.TabIndex = 11;
            this.btnRechDel.Text = SRD.QueryTitelSureToDelete;
            this.btnRechDel.UseVisualStyleBackColor = true;
            this.btnRechDel.Click += new System.EventHandler(this.btnRechDel_Click);
            //
            // lstControlRechnungen
            //
            this.lstControlRechnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstControlRechnungen.AutoScroll = true;
            this.lstControlRechnungen.Data = null;
            this.lstControlRechnungen.Location = new System.Drawing.Point(21, 36);
            this.lstControlRechnungen.Margin = new System.Windows.Forms.Padding(2);
            this.lstControlRechnungen.Name = "lstControlRechnungen";
            this.lstControlRechnungen.Size = new System.Drawing.Size(800, 562);
            this.lstControlRechnungen.TabIndex = 2;
            this.lstControlRechnungen.DataGridViewDoubleClick += new System.EventHandler(this.lstControlRechnungen_DataGridViewDoubleClick);
            //
            // btnDocTopic
            //
            this.btnDocTopic.Location = new System.Drawing.Point(18, 443);
            this.btnDocTopic.Name = "btnDocTopic";
            this.btnDocTopic.Size = new System.Drawing.Size(170, 75);
            this.btnDocTopic.TabIndex = 6;
            this.btnDocTopic.Text = "Dokumente";
            this.btnDocTopic.UseVisualStyleBackColor = true;
            this.btnDocTopic.Click += new System.EventHandler(this.btnDocTopic_Click);
            //
            // grpDocs
            //
            this.grpDocs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDocs.Controls.Add(this.lblDocsZeitraum);
            this.grpDocs.Controls.Add(this.cbDocsZeitraum);
            this.grpDocs.Controls.Add(this.btnDocDefault);
            this.grpDocs.Controls.Add(this.btnDocExport);
            this.grpDocs.Controls.Add(this.btnDocMail);
            this.grpDocs.Controls.Add(this.btnDocDel);
            this.grpDocs.Controls.Add(this.lstControlDoc);
            this.grpDocs.Location = new System.Drawing.Point(218, 54);
            this.grpDocs.Name = "grpDocs";
            this.grpDocs.Size = new System.Drawing.Size(842, 680);
            this.grpDocs.TabIndex = 18;
            this.grpDocs.TabStop = false;
            //
            // lblDocsZeitraum
            //
            this.lblDocsZeitraum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDocsZeitraum.Location = new System.Drawing.Point(429, 13);
            this.lblDocsZeitraum.Name = "lblDocsZeitraum";
            this.lblDocsZeitraum.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblDocsZeitraum.Size = new System.Drawing.Size(203, 18);
            this.lblDocsZeitraum.TabIndex = 25;
            this.lblDocsZeitraum.Text = "Zeitraum";
            //
            // cbDocsZeitraum
            //
            this.cbDocsZeitraum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDocsZeitraum.BackColor = System.Drawing.SystemColors.Window;
            this.cbDocsZeitraum.FormattingEnabled = true;
            this.cbDocsZeitraum.Location = new System.Drawing.Point(634, 10);
            this.cbDocsZeitraum.Name = "cbDocsZeitraum";
            this.cbDocsZeitraum.Size = new System.Drawing.Size(187, 21);
            this.cbDocsZeitraum.TabIndex = 24;
            this.cbDocsZeitraum.SelectedIndexChanged += new System.EventHandler(this.cbDocsZeitraum_SelectedIndexChanged);
            this.cbDocsZeitraum.Click += new System.EventHandler(this.cbDocsZeitraum_Click);
            this.cbDocsZeitraum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbDocsZeitraum_KeyDown);
            this.cbDocsZeitraum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbDocsZeitraum_KeyPress);
            //
            // btnDocDefault
            //
            this.btnDocDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDocDefault.Location = new System.Drawing.Point(263, 616);
            this.btnDocDefault.Name = "btnDocDefault";
            this.btnDocDefault.Size = new System.Drawing.Size(135, 45);
            this.btnDocDefault.TabIndex = 6;
            this.btnDocDefault.Text = "Öffnen";
            this.btnDocDefault.UseVisualStyleBackColor = true;
            this.btnDocDefault.Click += new System.EventHandler(this.btnDocDefault_Click);
            //
            // btnDocExport
            //
            this.btnDocExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDocExport.Location = new System.Drawing.Point(545, 616);
            this.btnDocExport.Name = "btnDocExport";
            this.btnDocExport.Size = new System.Drawing.Size(135, 45);
            this.btnDocExport.TabIndex = 8;
            this.btnDocExport.Text = "Exportieren";
            this.btnDocExport.UseVisualStyleBackColor = true;
            this.btnDocExport.Click += new System.EventHandler(this.btnDocExport_Click);
            //
            // btnDocMail
            //
            this.btnDocMail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDocMail.Location = new System.Drawing.Point(404, 616);
            this.btnDocMail.Name = "btnDocMail";
            this.btnDocMail.Size = new System.Drawing.Size(135, 45);
            this.btnDocMail.TabIndex = 5;
            this.btnDocMail.Text = "Mailen";
            this.btnDocMail.UseVisualStyleBackColor = true;
            this.btnDocMail.Click += new System.EventHandler(this.btnDocMail_Click);
            //
            // btnDocDel
            //
            this.btnDocDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDocDel.Location = new System.Drawing.Point(686, 616);
            this.btnDocDel.Name = "btnDocDel";
            this.btnDocDel.Size = new System.Drawing.Size(135, 45);
            this.btnDocDel.TabIndex = 7;
            this.btnDocDel.Text = SRD.QueryTitelSureToDelete;
            this.btnDocDel.UseVisualStyleBackColor = true;
            this.btnDocDel.Click += new System.EventHandler(this.btnDocDel_Click);
            //
            // lstControlDoc
            //
            this.lstControlDoc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstControlDoc.AutoScroll = true;
            this.lstControlDoc.Data = null;
            this.lstControlDoc.Location = new System.Drawing.Point(21, 36);
            this.lstControlDoc.Margin = new System.Windows.Forms.Padding(2);
            this.lstControlDoc.Name = "lstControlDoc";
            this.lstControlDoc.Size = new System.Drawing.Size(800, 562);
            this.lstControlDoc.TabIndex = 2;
            this.lstControlDoc.DataGridViewDoubleClick += new System.EventHandler(this.lstControlDoc_DataGridViewDoubleClick);
            //
            // btnStatistik
            //
            this.btnStatistik.Location = new System.Drawing.Point(18, 528);
            this.btnStatistik.Name = "btnStatistik";
            this.btnStatistik.Size = new System.Drawing.Size(170, 75);
            this.btnStatistik.TabIndex = 7;
            this.btnStatistik.Text = "Statistik";
            this.btnStatistik.UseVisualStyleBackColor = true;
            this.btnStatistik.Click += new System.EventHandler(this.tsButtonStatistik_Click);
            //
            // panelMenu
            //
            this.panelMenu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelMenu.AutoScroll = true;
            this.panelMenu.Controls.Add(this.tsButtonKontakte);
            this.panelMenu.Controls.Add(this.btnStatistik);
            this.panelMenu.Controls.Add(this.tsButtonArtikel);
            this.panelMenu.Controls.Add(this.btnDocTopic);
            this.panelMenu.Controls.Add(this.btnEinzahlungImport);
            this.panelMenu.Controls.Add(this.btnOffers);
            this.panelMenu.Controls.Add(this.btnRech);
            this.panelMenu.Location = new System.Drawing.Point(6, 41);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(211, 698);
            this.panelMenu.TabIndex = 19;
            //
            // notifyIcon1
            //
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "PrimeOR";
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            //
            // timerUpdate
            //
            this.timerUpdate.Enabled = true;
            this.timerUpdate.Interval = 600000;
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            //
            // timerRefresh
            //
            this.timerRefresh.Enabled = true;
            this.timerRefresh.Interval = 600000;
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            //
            // FormMain
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1084, 761);
            this.Controls.Add(this.panelMenu);
            this.Controls.Add(this.msMenu);
            this.Controls.Add(this.grpRechnungen);
            this.Controls.Add(this.grpOffers);
            this.Controls.Add(this.grpDocs);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.msMenu;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrimeOffertenRechnungen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.Resize += new System.EventHandler(this.FormMainn_Resize);
            this.grpOffers.ResumeLayout(false);
            this.grpRechnungen.ResumeLayout(false);
            this.grpDocs.ResumeLayout(false);
            this.panelMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
