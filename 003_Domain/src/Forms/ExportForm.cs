/*
 * Lets the user pick a target file and writes one kind of business data to it as
 * semicolon-separated text, then opens the result. A caller first sets the kind, caption and
 * button icon through SetExportType, because the Load handler copies those values into the window.
 * On export, any existing file at the chosen path is deleted. A CsvFactory then writes the header
 * for the matching DTO type and all rows from that repository's Export, and the file is handed to
 * FileStart. On any error the cursor is reset, the writer is disposed and the problem is shown.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DataAccess.DTO;
using Domain.Domains;

using Core.Controls;
using Core.Forms;
using Core.IO;
using Core.Utilities;

#endregion

namespace Domain.Forms
{
    public class ExportForm : BaseForm
    {
        #region Declarations

        /// <summary>
        /// Created anew on each export click and kept in a field so both catch blocks can dispose
        /// it if writing fails midway.
        /// </summary>
        private CsvFactory _csv;
        /// <summary>
        /// Contacts are exported when SetExportType is never called.
        /// </summary>
        private ExportType _type = ExportType.Kontakte;
        private string _titel;
        private StyleFactory.ImageTyp _icon;

        /// <summary>
        /// Each value selects exactly one repository and DTO type in buttonExport_Click.
        /// </summary>
        public enum ExportType
        {
            Kontakte,
            Artikel,
            Offerten,
            Rechnungen
        };

        #endregion

        public ExportForm()
        {
            logKonstruktor();
            InitializeComponent();
        }


        #region Load

        /// <summary>
        /// Applies caption, colors, translated texts and button images inside one layout
        /// suspension, then adds the only format entry so SelectedIndex 0 is valid.
        /// </summary>
        private void ExportForm_Load(object sender, EventArgs e)
        {
            logLoad();
            Text = _titel;
            StyleFactory.SetWindowColor(this);
            SuspendLayout();
            SprachFactory.SetControlText(Controls);
            StyleFactory.SetControlStyles(Controls);
            StyleFactory.SetButtonStyles(buttonClose, StyleFactory.ImageTyp.Schliessen, StyleFactory.ImageSize.Image32);
            StyleFactory.SetButtonStyles(buttonExport, _icon, StyleFactory.ImageSize.Image48);
            ResumeLayout();
            comboBoxFormat.Items.Add("CSV");
            comboBoxFormat.SelectedIndex = 0;
            buttonExport.Select();
        }

        #endregion

        #region Closed

        private void ExportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            logClosed();
        }

        #endregion

        /// <summary>
        /// Must run before the form is shown; _titel and _icon are only read in the Load handler
        /// and the export click.
        /// </summary>
        public void SetExportType(ExportType typ, string titel, StyleFactory.ImageTyp icon)
        {
            _type = typ;
            _titel = titel;
            _icon = icon;
        }







        #region Export

        /// <summary>
        /// Does nothing if the save dialog is cancelled; otherwise the whole export runs
        /// synchronously in this handler.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            try
            {
                using SaveFileDialog od = new SaveFileDialog
                {
                    InitialDirectory = Application.StartupPath,
                    CheckFileExists = false,
                    CheckPathExists = true,
                    Title = _titel,
                    FileName = "Export",
                    Filter = "Csvfile (*.csv)|*.csv"
                };
                if (od.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    var filename = od.FileName;
                    try
                    {
                        // Any failure deleting an existing file is turned into a MsgException
                        // asking the user to close it, which the outer catch shows as a plain
                        // message box.
                        if (System.IO.File.Exists(filename)) System.IO.File.Delete(filename);
                    }
                    catch
                    {
                        throw new MsgException(string.Format("Bitte schliessen Sie offene Datei:[nl]'{0}'", System.IO.Path.GetFileName(filename)),
                                        "Datei schliessen");
                    }
                    // WriteHeader takes only the DTO type, so the header row follows the same type
                    // whose list WriteAll writes next.
                    _csv = new CsvFactory(";");
                    _csv.InitWrite(filename);

                    // These are independent ifs, but _type holds a single value, so exactly one
                    // branch writes data.
                    if (_type == ExportType.Kontakte)
                    {
                        KontaktRepository rep = new KontaktRepository(_unitOfWork);
                        List<KontaktExportDTO> list = rep.Export();
                        _csv.WriteHeader<KontaktExportDTO>();
                        _csv.WriteAll(list);
                    }
                    if (_type == ExportType.Artikel)
                    {
                        ArtikelRepository rep = new ArtikelRepository(_unitOfWork);
                        List<ArtikelExportDTO> list = rep.Export();
                        _csv.WriteHeader<ArtikelExportDTO>();
                        _csv.WriteAll(list);
                    }
                    if (_type == ExportType.Offerten)
                    {
                        OfferteRepository rep = new OfferteRepository(_unitOfWork);
                        List<OfferteExportDTO> list = rep.Export();
                        _csv.WriteHeader<OfferteExportDTO>();
                        _csv.WriteAll(list);
                    }
                    if (_type == ExportType.Rechnungen)
                    {
                        RechnungRepository rep = new RechnungRepository(_unitOfWork);
                        List<RechnungExportDTO> list = rep.Export();
                        _csv.WriteHeader<RechnungExportDTO>();
                        _csv.WriteAll(list);
                    }

                    // Disposed before FileStart opens the file, so writing is finished by the time
                    // it is opened.
                    _csv.Dispose();
                    Cursor.Current = Cursors.Default;
                    FileStart.Start(filename);

                }
            }
            catch (MsgException ex)
            {
                // Expected errors, such as the locked-file case above, show only their message and
                // title.
                Cursor.Current = Cursors.Default;
                _csv?.Dispose();
                logError(ex.ToString());
                PrimeMsgBox.Show(ex.Message, ex.Titel, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Any other exception is logged and shown with full details in ExceptionForm.
                Cursor.Current = Cursors.Default;
                _csv?.Dispose();
                logError(ex.ToString());
                using (var exceptionForm = new ExceptionForm(ex, "beim Export")) exceptionForm.ShowDialog(this);
            }
        }

        #endregion

        #region Csv-Format-Combo

        /// <summary>
        /// Swallows every typed character so the combo text cannot be edited; its value can only
        /// come from the list, which holds just CSV.
        /// </summary>
        private void comboBoxFormat_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        #endregion




        #region Designer

        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxImport;
		private System.Windows.Forms.ComboBox comboBoxFormat;
        private System.Windows.Forms.Label labelFormat;
        protected override void Dispose(bool disposing)
		{
			if(disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// buttonClose has DialogResult Cancel and is the CancelButton, so it and Escape close the
		/// dialog without a handler; AcceptButton makes Enter start the export.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonExport = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.groupBoxImport = new System.Windows.Forms.GroupBox();
			this.labelFormat = new System.Windows.Forms.Label();
			this.comboBoxFormat = new System.Windows.Forms.ComboBox();
			this.groupBoxImport.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonExport
			// 
			this.buttonExport.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.buttonExport.Location = new System.Drawing.Point(36, 100);
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Size = new System.Drawing.Size(187, 74);
			this.buttonExport.TabIndex = 14;
			this.buttonExport.Text = "Exportieren";
			this.buttonExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonExport.UseVisualStyleBackColor = false;
			this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.buttonClose.Location = new System.Drawing.Point(150, 224);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(127, 41);
			this.buttonClose.TabIndex = 15;
			this.buttonClose.Text = "Schliessen";
			this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonClose.UseVisualStyleBackColor = true;
			// 
			// groupBoxImport
			// 
			this.groupBoxImport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxImport.Controls.Add(this.labelFormat);
			this.groupBoxImport.Controls.Add(this.comboBoxFormat);
			this.groupBoxImport.Controls.Add(this.buttonExport);
			this.groupBoxImport.Location = new System.Drawing.Point(12, 7);
			this.groupBoxImport.Name = "groupBoxImport";
			this.groupBoxImport.Size = new System.Drawing.Size(265, 208);
			this.groupBoxImport.TabIndex = 16;
			this.groupBoxImport.TabStop = false;
			// 
			// labelFormat
			// 
			this.labelFormat.AutoSize = true;
			this.labelFormat.Location = new System.Drawing.Point(33, 34);
			this.labelFormat.Name = "labelFormat";
			this.labelFormat.Size = new System.Drawing.Size(130, 13);
			this.labelFormat.TabIndex = 20;
			this.labelFormat.Text = "Dateiformat für den Export";
			// 
			// comboBoxFormat
			// 
			this.comboBoxFormat.BackColor = System.Drawing.SystemColors.Window;
			this.comboBoxFormat.FormattingEnabled = true;
			this.comboBoxFormat.Location = new System.Drawing.Point(36, 51);
			this.comboBoxFormat.Name = "comboBoxFormat";
			this.comboBoxFormat.Size = new System.Drawing.Size(187, 21);
			this.comboBoxFormat.TabIndex = 19;
			this.comboBoxFormat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxFormat_KeyPress);
			// 
			// ExportForm
			// 
			this.AcceptButton = this.buttonExport;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(290, 274);
			this.Controls.Add(this.groupBoxImport);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "ExportForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Daten exportieren";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExportForm_FormClosed);
			this.Load += new System.EventHandler(this.ExportForm_Load);
			this.groupBoxImport.ResumeLayout(false);
			this.groupBoxImport.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
