/*
 * Offers two actions for contacts or articles: writing an empty template file that holds only the
 * header row, and importing rows from such a file into the database. The caller sets the kind,
 * caption and icon through SetImportType before the form loads. Template and import use the same
 * DTO types as the export dialog, so the columns match. Import reads the whole file, passes each
 * row with the existing records to the repository's Import, collects the results in SqlFactory and
 * executes them together after the loop; for articles, missing units are created first. On any
 * error, pending unit-of-work changes are rejected.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DataAccess.DTO;
using Domain.Domains;
using DataAccess.Utilities;

using Core.Controls;
using Core.Forms;
using Core.IO;
using Core.Utilities;
using SqlFactory = Core.Utilities.SqlFactory;

#endregion

namespace Domain.Forms
{
    public class ImportForm : BaseForm
    {
        public ImportForm()
        {
            logKonstruktor();
            InitializeComponent();
        }

        #region Declarations

        /// <summary>
        /// Used by both the template and the import handler, and kept in a field so their catch
        /// blocks can dispose it.
        /// </summary>
        private CsvFactory _csv;
        /// <summary>
        /// Contacts are the default when SetImportType is never called.
        /// </summary>
        private ImportType _type = ImportType.Kontakte;
        private string _titel;
        private StyleFactory.ImageTyp _icon;

        /// <summary>
        /// Only these two kinds are supported; each value selects one branch in both the template
        /// and the import handler.
        /// </summary>
        public enum ImportType
        {
            Kontakte,
            Artikel
        };

        #endregion


        #region Load

        /// <summary>
        /// Same setup as the export dialog, plus the open icon for the template button and the
        /// single CSV entry in the format combo.
        /// </summary>
        private void ImportForm_Load(object sender, EventArgs e)
        {
            logLoad();
            Text = _titel;
            StyleFactory.SetWindowColor(this);
            SuspendLayout();
            SprachFactory.SetControlText(Controls);
            StyleFactory.SetControlStyles(Controls);
            StyleFactory.SetButtonStyles(buttonVorlageOpen, StyleFactory.ImageTyp.Oeffnen, StyleFactory.ImageSize.Image32);
            StyleFactory.SetButtonStyles(buttonClose, StyleFactory.ImageTyp.Schliessen, StyleFactory.ImageSize.Image32);
            StyleFactory.SetButtonStyles(buttonImport, _icon, StyleFactory.ImageSize.Image48);
            ResumeLayout();
            comboBoxFormat.Items.Add("CSV");
            comboBoxFormat.SelectedIndex = 0;
            buttonImport.Select();
        }

        #endregion

        #region Closed

        private void ImportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            logClosed();
        }

        #endregion


        /// <summary>
        /// Must run before the form is shown, since the Load handler reads _titel and _icon.
        /// </summary>
        public void SetImportType(ImportType typ, string titel, StyleFactory.ImageTyp icon)
        {
            _type = typ;
            _titel = titel;
            _icon = icon;
        }


        #region Vorlage öffnen

        /// <summary>
        /// Uses a save dialog because the template is created here: the chosen file is replaced by
        /// one containing only the DTO header row, then opened so the user can fill it in.
        /// </summary>
        private void buttonVorlageOpen_Click(object sender, EventArgs e)
        {
            try
            {
                using SaveFileDialog od = new SaveFileDialog()
                {
                    InitialDirectory = Application.StartupPath,
                    CheckFileExists = false,
                    CheckPathExists = true,
                    Title = "Vorlage öffnen",
                    FileName = "Vorlage",
                    Filter = "Csvfile (*.csv)|*.csv"
                };
                if (od.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    var filename = od.FileName;
                    try
                    {
                        // Any failure deleting an existing file becomes a message asking the user
                        // to close it.
                        if (System.IO.File.Exists(filename)) System.IO.File.Delete(filename);
                    }
                    catch
                    {
                        throw new MsgException(string.Format("Bitte schliessen Sie offene Datei:[nl]'{0}'", System.IO.Path.GetFileName(filename)),
                                        "Datei schliessen");
                    }
                    // Uses the same semicolon separator as the import reader, so a filled template
                    // can be read back by buttonImport_Click.
                    _csv = new CsvFactory(";");
                    _csv.InitWrite(filename);

                    if (_type == ImportType.Kontakte)
                    {
                        _csv.WriteHeader<KontaktExportDTO>();
                    }
                    if (_type == ImportType.Artikel)
                    {
                        _csv.WriteHeader<ArtikelExportDTO>();
                    }

                    _csv.Dispose();
                    Cursor.Current = Cursors.Default;
                    FileStart.Start(filename);


                }
            }
            catch (MsgException ex)
            {
                Cursor.Current = Cursors.Default;
                _csv?.Dispose();
                logError(ex.ToString());
                PrimeMsgBox.Show(ex.Message, ex.Titel, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                _csv?.Dispose();
                logError(ex.ToString());
                using (var exceptionForm = new ExceptionForm(ex, "beim Export der Vorlage")) exceptionForm.ShowDialog(this);
            }
        }

        #endregion





        #region Import

        /// <summary>
        /// Does nothing if the open dialog is cancelled; the success message is reached only when
        /// no exception was thrown.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Shared by both kinds and raised when the file yields an empty list.
                string vorlageError = "In der Datei wurden keine Daten gefunden.[nl]Bitte klicken Sie auf den Vorlagen-Knopf und fügen Sie[nl]im Excel die Daten in die entsprechenden Kolonen ein.[nl]Jetzt Speichern klicken und unter dem Import-Knopf[nl]diese Datei auswählen.";
                using OpenFileDialog od = new OpenFileDialog()
                {
                    InitialDirectory = Application.StartupPath,
                    CheckFileExists = false,
                    CheckPathExists = true,
                    Multiselect = false,
                    Title = _titel,
                    FileName = "Import",
                    Filter = "Csvfile (*.csv)|*.csv"
                };
                if (od.ShowDialog() == DialogResult.OK)
                {
                    // Paired with getTimerEnd after the import, so only the work after file
                    // selection is timed.
                    setTimerStart();
                    Cursor.Current = Cursors.WaitCursor;
                    var filename = od.FileName;
                    // Checks the lock before reading, so a file still open elsewhere produces a
                    // message box instead of an ExceptionForm.
                    if (FileFactory.IsFileLocked(filename))
                    {
                        throw new MsgException(string.Format("Auf die Datei '{0}' kann nicht zugegriffen werden.[nl]Bitte schliessen Sie die Datei, falls diese geöffnet ist[nl]und führen Sie den Vorgang erneut aus.",
                            System.IO.Path.GetFileName(filename)),"Datei-Fehler");
                    }
                    _csv = new CsvFactory(";",false);
                    _csv.InitRead(filename);

                    if (_type == ImportType.Kontakte)
                    {
                        KontaktRepository rep = new KontaktRepository(_unitOfWork);
                        // Current contacts are loaded before the file is read and passed to every
                        // Import call alongside each row.
                        List<KontaktExportDTO> oldlist = rep.Export();
                        List<KontaktExportDTO> list = _csv.ReadAll<KontaktExportDTO>();
                        // A null list skips the branch without error, and the success message
                        // still appears; an empty list raises vorlageError.
                        if (list!=null)
                        {
                            SqlFactory.InitSql();
                            if (list.Count == 0) throw new MsgException(vorlageError, "Import-Fehler");
                            foreach (KontaktExportDTO k in list)
                            {
                                // Each row adds what rep.Import returns; nothing is executed until
                                // ExecSql after the loop.
                                SqlFactory.AddSql(rep.Import(k, oldlist));
                            }
                            SqlFactory.ExecSql();
                        }
                    }
                    if (_type == ImportType.Artikel)
                    {
                        ArtikelRepository rep = new ArtikelRepository(_unitOfWork);
                        List<ArtikelExportDTO> oldlist = rep.Export();
                        List<ArtikelExportDTO> list = _csv.ReadAll<ArtikelExportDTO>();
                        if (list!=null)
                        {
                            if (list.Count == 0) throw new MsgException(vorlageError, "Import-Fehler");

                            // pre-check einheit
                            EinheitRepository repEinh = new EinheitRepository(_unitOfWork);
                            // Each distinct unit name is checked once: rows using "Stk" three
                            // times and "kg" once give two ImportIfNotExist calls. Save runs
                            // whenever a call returns true.
                            foreach (string einheit in list.AsEnumerable().Select(s => s.Einheit).Distinct().ToList())
                            {
                                if (repEinh.ImportIfNotExist(einheit)) _unitOfWork.Save();
                            }

                            // Import
                            List<EinheitDTO> einhlist = new EinheitRepository(_unitOfWork).GetComboView();
                            List<WaehrungDTO> wähllist = new WaehrungRepository(_unitOfWork).GetComboView();
                            List<MwstDTO> mwstlist = new MwstRepository(_unitOfWork).GetComboView();

                            SqlFactory.InitSql();
                            foreach (ArtikelExportDTO a in list)
                            {
                                SqlFactory.AddSql(rep.Import(a, oldlist, einhlist, wähllist, mwstlist));
                            }
                            SqlFactory.ExecSql();
                        }
                    }
                    // Disposing here releases the reader before the success message is shown.
                    _csv.Dispose();
                    Cursor.Current = Cursors.Default;
                    getTimerEnd("Import");
                    PrimeMsgBox.Show("Der Import wurde erfolgreich durchgeführt.", _titel, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (MsgException ex)
            {
                Cursor.Current = Cursors.Default;
                // Discards pending unit-of-work changes before the error is shown.
                _unitOfWork.RejectChanges();
                _csv?.Dispose();
                logError(ex.ToString());
                PrimeMsgBox.Show(ex.Message, ex.Titel, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                // Same rollback as above for unexpected exceptions, which are then shown in
                // ExceptionForm.
                _unitOfWork.RejectChanges();
                _csv?.Dispose();
                logError(ex.ToString());
                using (var exceptionForm = new ExceptionForm(ex, "beim Import")) exceptionForm.ShowDialog(this);
            }
        }

        #endregion


        #region Csv-Format-Combo

        /// <summary>
        /// Swallows typed characters so the format can only be picked from the list.
        /// </summary>
        private void comboBoxFormat_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        #endregion




        #region Designer

        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxImport;
		private System.Windows.Forms.Button buttonVorlageOpen;
		private System.Windows.Forms.ComboBox comboBoxFormat;
        private System.Windows.Forms.Label labelFormat;
        protected override void Dispose(bool disposing)
		{
			if(disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The template button sits between the format combo and the import button; AcceptButton
		/// makes Enter start an import, and buttonClose with DialogResult Cancel closes the dialog.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonImport = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.groupBoxImport = new System.Windows.Forms.GroupBox();
			this.labelFormat = new System.Windows.Forms.Label();
			this.comboBoxFormat = new System.Windows.Forms.ComboBox();
			this.buttonVorlageOpen = new System.Windows.Forms.Button();
			this.groupBoxImport.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonImport
			// 
			this.buttonImport.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.buttonImport.Location = new System.Drawing.Point(36, 178);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new System.Drawing.Size(187, 74);
			this.buttonImport.TabIndex = 14;
			this.buttonImport.Text = "Importieren";
			this.buttonImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonImport.UseVisualStyleBackColor = false;
			this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.buttonClose.Location = new System.Drawing.Point(150, 299);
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
			this.groupBoxImport.Controls.Add(this.buttonImport);
			this.groupBoxImport.Controls.Add(this.buttonVorlageOpen);
			this.groupBoxImport.Location = new System.Drawing.Point(12, 7);
			this.groupBoxImport.Name = "groupBoxImport";
			this.groupBoxImport.Size = new System.Drawing.Size(265, 283);
			this.groupBoxImport.TabIndex = 16;
			this.groupBoxImport.TabStop = false;
			// 
			// labelFormat
			// 
			this.labelFormat.AutoSize = true;
			this.labelFormat.Location = new System.Drawing.Point(33, 34);
			this.labelFormat.Name = "labelFormat";
			this.labelFormat.Size = new System.Drawing.Size(129, 13);
			this.labelFormat.TabIndex = 20;
			this.labelFormat.Text = "Dateiformat für den Import";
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
			// buttonVorlageOpen
			// 
			this.buttonVorlageOpen.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.buttonVorlageOpen.Location = new System.Drawing.Point(36, 94);
			this.buttonVorlageOpen.Name = "buttonVorlageOpen";
			this.buttonVorlageOpen.Size = new System.Drawing.Size(160, 62);
			this.buttonVorlageOpen.TabIndex = 15;
			this.buttonVorlageOpen.Text = "Vorlage öffnen";
			this.buttonVorlageOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonVorlageOpen.UseVisualStyleBackColor = false;
			this.buttonVorlageOpen.Click += new System.EventHandler(this.buttonVorlageOpen_Click);
			// 
			// ImportForm
			// 
			this.AcceptButton = this.buttonImport;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(290, 349);
			this.Controls.Add(this.groupBoxImport);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "ImportForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Daten importieren";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImportForm_FormClosed);
			this.Load += new System.EventHandler(this.ImportForm_Load);
			this.groupBoxImport.ResumeLayout(false);
			this.groupBoxImport.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
