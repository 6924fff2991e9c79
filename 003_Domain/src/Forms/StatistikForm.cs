/*
 * Builds a revenue statistic from the user's choices and hands it to an Excel export. On load the
 * form fills the statistic-type and date-type lists, binds the currencies from the repository and
 * restores the last saved choices. The statistic type decides which grouping entries
 * comboBoxSkalierung offers. On export the checked status boxes become an array of status codes,
 * and one of four RechnungRepository queries runs with the dates, grouping text, currency id and
 * date-type text. ExcelFactory writes the sheet to a temp path and FileStart opens it. Closing, by
 * button or after a successful export, saves all choices back.
 */
namespace Domain.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Forms;
    using Core.Forms;
    using Core.IO;
    using Core.Settings;
    using Core.Utilities;
    using DataAccess.DAL;
    using Domain.Domains;
    using ExceptionForm = Core.Forms.ExceptionForm;

    public partial class StatistikForm : BaseForm
    {
        #region Konstruktor

        public StatistikForm()
        {
            logKonstruktor();
            InitializeComponent();
        }

        #endregion

        #region Load/Closed

        /// <summary>
        /// Every list is filled before its saved value is restored, because a restored selection
        /// can only match an entry that already exists.
        /// </summary>
        private void StatistikForm_Load(object sender, EventArgs e)
        {
            logLoad();
            Core.Controls.StyleFactory.SetWindowColor(this);
            SuspendLayout();
            SprachFactory.SetControlText(Controls);
            Core.Controls.StyleFactory.SetControlStyles(Controls);
            Core.Controls.StyleFactory.SetButtonStyles(buttonClose, Core.Controls.StyleFactory.ImageTyp.Close, Core.Controls.StyleFactory.ImageSize.Normal);
            Core.Controls.StyleFactory.SetButtonStyles(buttonExport, Core.Controls.StyleFactory.ImageTyp.Export, Core.Controls.StyleFactory.ImageSize.Big);
            ResumeLayout();
            comboBoxStatistikArt.Items.Add("Umsatz Gesamt");
            comboBoxStatistikArt.Items.Add("Umsatz pro Kunde");
            comboBoxStatistikArt.Items.Add("Umsatz pro Artikel");
            comboBoxStatistikArt.Items.Add("Umsatz pro Kategorie");
            // Setting SelectedIndex raises SelectedIndexChanged through the designer's handler, so
            // comboBoxSkalierung gets its entries here; the next call runs the handler once more
            // for the same selection.
            comboBoxStatistikArt.SelectedIndex = 0;
            comboBoxStatistikArt_SelectedIndexChanged(this, null);
            comboBoxDateType.Items.Add("Rechnungsdatum");
            comboBoxDateType.Items.Add("Valutadatum");
            comboBoxDateType.SelectedIndex = 0;
            // The export casts SelectedValue to Guid, so the OID values bound here must be Guids.
            comboBoxWaehrung.DataSource = new WaehrungRepository(_unitOfWork).GetComboView();
            comboBoxWaehrung.DisplayMember = "Name";
            comboBoxWaehrung.ValueMember = "OID";
            loadDateTimePickerValue(primeDateTimePickerStart);
            loadDateTimePickerValue(primeDateTimePickerEnd);
            // The statistic type is restored before the grouping. If the restore changes its
            // selection, the handler refills comboBoxSkalierung, and only then can the saved
            // grouping be found among the new entries.
            loadComboboxValue(comboBoxStatistikArt);
            loadComboboxValue(comboBoxSkalierung);
            loadComboboxValue(comboBoxWaehrung);
            loadComboboxValue(comboBoxDateType);
            // The second argument is true for Bezahlt and Teilbetrag and false for Offen, the same
            // as the designer's initial Checked states.
            loadCheckBoxValue(checkBoxBezahlt, true);
            loadCheckBoxValue(checkBoxOffen, false);
            loadCheckBoxValue(checkBoxTeilbetrag, true);
            // Erstellen is also the form's AcceptButton, so Enter starts the export.
            buttonExport.Select();
        }

        private void StatistikForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            logClosed();
        }

        #endregion

        #region Export

        /// <summary>
        /// Runs the whole export synchronously on the UI thread under a wait cursor: query, sheet,
        /// opening the file, then closing the dialog.
        /// </summary>
        private void ButtonExport_Click(object sender, EventArgs e)
        {
            try
            {
                if (comboBoxStatistikArt.Text != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    var repository = new RechnungRepository(_unitOfWork);
                    DateTime dateStart = primeDateTimePickerStart.Value;
                    DateTime dateEnd = primeDateTimePickerEnd.Value;
                    var cname = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Firma);
                    // For example, "Umsatz pro Kunde von " plus the company name from the Allgemein
                    // settings. The date line joins both short dates with " - " in the current
                    // culture's format.
                    var kopfZeile = comboBoxStatistikArt.Text + " von " + cname;
                    var kopfZeileDate = dateStart.ToShortDateString() + " - " + dateEnd.ToShortDateString();
                    var path = FileFactory.GetTempPathWithFile("Statistik.xlsx");
                    //Prüfen
                    var statList = new List<int>();
                    // Each checked box adds a fixed group of status codes in this order: Bezahlt
                    // adds two, Teilbetrag two and Offen five. With all three unchecked, the array
                    // is empty and is still passed to the query.
                    if (checkBoxBezahlt.Checked)
                    {
                        statList.Add(200);
                    }
                    if (checkBoxBezahlt.Checked)
                    {
                        statList.Add(1000);
                    }
                    if (checkBoxTeilbetrag.Checked)
                    {
                        statList.Add(400);
                    }
                    if (checkBoxTeilbetrag.Checked)
                    {
                        statList.Add(1100);
                    }
                    if (checkBoxOffen.Checked)
                    {
                        statList.Add(100);
                    }
                    if (checkBoxOffen.Checked)
                    {
                        statList.Add(500);
                    }
                    if (checkBoxOffen.Checked)
                    {
                        statList.Add(600);
                    }
                    if (checkBoxOffen.Checked)
                    {
                        statList.Add(700);
                    }
                    if (checkBoxOffen.Checked)
                    {
                        statList.Add(800);
                    }
                    // Typing is blocked in comboBoxStatistikArt, so Text is one of the four list
                    // entries and exactly one branch runs. The grouping text, such as "pro
                    // Quartal", goes to the repository as it is shown. A null SelectedValue makes
                    // the Guid cast throw, which ends in the general catch.
                    if (comboBoxStatistikArt.Text == "Umsatz Gesamt")
                    {
                        var list = repository.GetStatistikGesamt(dateStart, dateEnd, comboBoxSkalierung.Text, (Guid) comboBoxWaehrung.SelectedValue, statList.ToArray(), comboBoxDateType.Text);
                        // Only the total statistic labels the first column "Monat" and passes
                        // false as the last argument; the other three branches pass true.
                        new ExcelFactory().GetStatistik(path, kopfZeile, kopfZeileDate, "Monat", "Umsatz in " + comboBoxWaehrung.Text, list, false);
                        // Two 200 ms sleeps around DoEvents let pending window messages run before
                        // the file is opened. The UI does not respond during this time.
                        Thread.Sleep(200);
                        Application.DoEvents();
                        Thread.Sleep(200);
                        FileStart.Start(path);
                    }
                    if (comboBoxStatistikArt.Text == "Umsatz pro Kategorie")
                    {
                        var list = repository.GetStatistikKategrie(dateStart, dateEnd, comboBoxSkalierung.Text, (Guid) comboBoxWaehrung.SelectedValue, statList.ToArray(), comboBoxDateType.Text);
                        new ExcelFactory().GetStatistik(path, kopfZeile, kopfZeileDate, "Kategorie", "Umsatz in " + comboBoxWaehrung.Text, list, true);
                        Thread.Sleep(200);
                        Application.DoEvents();
                        Thread.Sleep(200);
                        FileStart.Start(path);
                    }
                    if (comboBoxStatistikArt.Text == "Umsatz pro Kunde")
                    {
                        var list = repository.GetStatistikKunde(dateStart, dateEnd, comboBoxSkalierung.Text, (Guid) comboBoxWaehrung.SelectedValue, statList.ToArray(), comboBoxDateType.Text);
                        new ExcelFactory().GetStatistik(path, kopfZeile, kopfZeileDate, "Kunde", "Umsatz in " + comboBoxWaehrung.Text, list, true);
                        Thread.Sleep(200);
                        Application.DoEvents();
                        Thread.Sleep(200);
                        FileStart.Start(path);
                    }
                    if (comboBoxStatistikArt.Text == "Umsatz pro Artikel")
                    {
                        var list = repository.GetStatistikArtikel(dateStart, dateEnd, comboBoxSkalierung.Text, (Guid) comboBoxWaehrung.SelectedValue, statList.ToArray(), comboBoxDateType.Text);
                        new ExcelFactory().GetStatistik(path, kopfZeile, kopfZeileDate, "Artikel", "Umsatz in " + comboBoxWaehrung.Text, list, true);
                        Thread.Sleep(200);
                        Application.DoEvents();
                        Thread.Sleep(200);
                        FileStart.Start(path);
                    }
                    Cursor.Current = Cursors.Default;
                }
                // Reached only when no exception occurs. It saves the choices and closes the form,
                // so a failed export leaves the dialog open with its values.
                buttonClose_Click(this, null);
            }
            catch (MsgException msg)
            {
                // The cursor is reset here because a throwing branch skips the reset after the
                // branches.
                Cursor.Current = Cursors.Default;
                logError(msg.ToString());
                PrimeMsgBox.Show(msg.Message, msg.Titel, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                logError(ex.ToString());
                // Other exceptions, for example from the Guid cast or the query, are shown modally
                // in ExceptionForm over this form.
                using (var exceptionForm = new ExceptionForm(ex, "beim Statistik abrufen", string.Empty, false)) exceptionForm.ShowDialog(this);
            }
        }

        #endregion

        /// <summary>
        /// Marking every key press as handled stops typing in comboBoxStatistikArt. Its Text
        /// therefore stays one of the four exact strings that the export and the grouping handler
        /// compare against.
        /// </summary>
        private void comboBoxFormat_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        #region Close

        /// <summary>
        /// The save order mirrors the load order. The designer also sets this button as
        /// CancelButton, so Escape runs the same saving path before closing.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            saveDateTimePickerValue(primeDateTimePickerStart);
            saveDateTimePickerValue(primeDateTimePickerEnd);
            saveComboboxValue(comboBoxStatistikArt);
            saveComboboxValue(comboBoxSkalierung);
            saveComboboxValue(comboBoxWaehrung);
            saveComboboxValue(comboBoxDateType);
            saveCheckBoxValue(checkBoxBezahlt);
            saveCheckBoxValue(checkBoxOffen);
            saveCheckBoxValue(checkBoxTeilbetrag);
            Close();
        }

        #endregion

        /// <summary>
        /// Each branch clears comboBoxSkalierung and selects its first entry, so the grouping falls
        /// back to index 0 whenever the type changes. Only "Umsatz Gesamt" offers more than one
        /// grouping, with four time periods.
        /// </summary>
        private void comboBoxStatistikArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxStatistikArt.Text == "Umsatz Gesamt")
            {
                comboBoxSkalierung.Items.Clear();
                comboBoxSkalierung.Items.Add("pro Monat");
                comboBoxSkalierung.Items.Add("pro Quartal");
                comboBoxSkalierung.Items.Add("pro Semester");
                comboBoxSkalierung.Items.Add("pro Jahr");
                comboBoxSkalierung.SelectedIndex = 0;
            }
            if (comboBoxStatistikArt.Text == "Umsatz pro Kunde")
            {
                comboBoxSkalierung.Items.Clear();
                comboBoxSkalierung.Items.Add("pro Kunde");
                comboBoxSkalierung.SelectedIndex = 0;
            }
            if (comboBoxStatistikArt.Text == "Umsatz pro Artikel")
            {
                comboBoxSkalierung.Items.Clear();
                comboBoxSkalierung.Items.Add("pro Artikel");
                comboBoxSkalierung.SelectedIndex = 0;
            }
            if (comboBoxStatistikArt.Text == "Umsatz pro Kategorie")
            {
                comboBoxSkalierung.Items.Clear();
                comboBoxSkalierung.Items.Add("pro Kategorie");
                comboBoxSkalierung.SelectedIndex = 0;
            }
        }
    }
}
