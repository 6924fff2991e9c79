/*
 * Exports the bookings of a chosen date range in the one format the combo box offers. Load applies
 * styles and translated texts, fills the format list and restores the previously saved dates and
 * format. The close handler saves them again, so the last choices reappear next time. Export reads
 * bookings from midnight of the start day through the last second of the end day, ordered by date,
 * passes them to the repository's export and then closes through that same handler. Any exception
 * is logged and shown in an error dialog, and the form stays open.
 */
namespace Domain.Forms {
  #region

  using System;
  using System.Linq;
  using System.Windows.Forms;
  using Core.Controls;
  using Core.Forms;
  using DataAccess.Models;
  using Domain.Domains;

  #endregion

  public class BuchhaltungForm : BaseForm {
		#region constructors and destructors

    public BuchhaltungForm() {
      logKonstruktor();
      InitializeComponent();
    }

		#endregion	

		#region methods

    private void BuchhaltungForm_Load(Object sender, EventArgs e) {
      logLoad();
			StyleFactory.SetWindowColor(this);
			
			SuspendLayout();
			Core.Utilities.SprachFactory.SetControlText(Controls);
			StyleFactory.SetControlStyles(Controls);
			StyleFactory.SetButtonStyles(buttonClose, StyleFactory.ImageTyp.Rot, StyleFactory.ImageSize.Small);
			StyleFactory.SetButtonStyles(buttonExport, StyleFactory.ImageTyp.Blau, StyleFactory.ImageSize.Big);
			ResumeLayout();
			
      // SelectedIndex 0 makes the single format the default before any saved value is loaded.
      comboBoxFormat.Items.Add("Banana Buchhaltung");
      comboBoxFormat.SelectedIndex = 0;
      // Each {0} becomes a line break, so the warning is shown over several lines.
      labelWarning.Text = string.Format("Achtung:{0}Der Buchhaltungsexport funktioniert{0}nur richtig, wenn Sie die Zahlungen{0}über das Bankfile Camt054 einlesen.", Environment.NewLine);
			
			loadDateTimePickerValue(primeDateTimePickerStart);
			loadDateTimePickerValue(primeDateTimePickerEnd);
			loadComboboxValue(comboBoxFormat);
			buttonExport.Select();
		}

		private void ExportForm_FormClosed(Object sender, FormClosedEventArgs e) {
			logClosed();
		}

		private void ButtonExport_Click(Object sender, EventArgs e) {
			try {
				if(comboBoxFormat.Text != null) {
					var domain = new BuchungRepository(_unitOfWork);
				  // The round trip through the short date string drops the time of day, so a
				  // picker value of 11:11 on a given day becomes 00:00 on that day.
				  DateTime start = DateTime.Parse(primeDateTimePickerStart.Value.ToShortDateString());
				  // The end is moved to 23:59:59 of the chosen day so that bookings on that day
				  // are included; if the end day is before the start day, the list is empty.
				  DateTime end = DateTime.Parse(primeDateTimePickerEnd.Value.ToShortDateString()).AddHours(23).AddMinutes(59).AddSeconds(59);
          var buchungen = domain.Get(b => b.Datum >= start && b.Datum <= end, y => y.OrderBy(k => k.Datum)).ToList();
          // The combo box text must match the added item exactly; any other text exports nothing
          // but still closes the form.
          if(comboBoxFormat.Text == "Banana Buchhaltung") {
						domain.ExportBanana(buchungen);
					}
					// Null EventArgs are passed because the close handler ignores its arguments.
					ButtonClose_Click(this, null);
				}
			} catch(Exception ex) {
        logError(ex.ToString());
        using (var exceptionForm = new ExceptionForm(ex, "beim Buchhaltungs-Export", "")) exceptionForm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Marking every key press as handled blocks typing, so the format can only be picked from
		/// the list.
		/// </summary>
		private void ComboBoxFormat_KeyPress(Object sender, KeyPressEventArgs e) {
			e.Handled = true;
		}

		/// <summary>
		/// Values are saved only when this handler runs: through this button, Escape via
		/// CancelButton, or a finished export. Closing from the title bar skips it.
		/// </summary>
		private void ButtonClose_Click(Object sender, EventArgs e) {
			saveDateTimePickerValue(primeDateTimePickerStart);
			saveDateTimePickerValue(primeDateTimePickerEnd);
			saveComboboxValue(comboBoxFormat);
			Close();
		}

		#endregion methods

		#region dispose & init

		private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button buttonExport;
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.GroupBox groupBoxImport;
    private System.Windows.Forms.ComboBox comboBoxFormat;
    private System.Windows.Forms.Label labelFormat;
		private System.Windows.Forms.Label labelDateEnd;
    private System.Windows.Forms.Label labelDateStart;
    private PrimeDateTimePicker primeDateTimePickerEnd;
    private PrimeDateTimePicker primeDateTimePickerStart;
    private System.Windows.Forms.Label labelWarning;

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
    protected override void Dispose(Boolean disposing) {
      if (disposing && components != null) components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      buttonExport = new System.Windows.Forms.Button();
      buttonClose = new System.Windows.Forms.Button();
      groupBoxImport = new System.Windows.Forms.GroupBox();
      labelWarning = new System.Windows.Forms.Label();
      labelDateEnd = new System.Windows.Forms.Label();
      labelDateStart = new System.Windows.Forms.Label();
      primeDateTimePickerEnd = new Core.Controls.PrimeDateTimePicker();
      primeDateTimePickerStart = new Core.Controls.PrimeDateTimePicker();
      labelFormat = new System.Windows.Forms.Label();
      comboBoxFormat = new System.Windows.Forms.ComboBox();
      groupBoxImport.SuspendLayout();
      primeDateTimePickerEnd.BeginInit();
      primeDateTimePickerStart.BeginInit();
      SuspendLayout();
      // 
      // buttonExport
      // 
      buttonExport.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
      buttonExport.Location = new System.Drawing.Point(36, 189);
      buttonExport.Name = "buttonExport";
      buttonExport.Size = new System.Drawing.Size(187, 74);
      buttonExport.TabIndex = 14;
      buttonExport.Text = "Exportieren";
      buttonExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      buttonExport.UseVisualStyleBackColor = false;
			buttonExport.Click += new System.EventHandler(ButtonExport_Click);
      // 
      // buttonClose
      // 
      buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      buttonClose.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
      buttonClose.Location = new System.Drawing.Point(352, 303);
      buttonClose.Name = "buttonClose";
      buttonClose.Size = new System.Drawing.Size(127, 41);
      buttonClose.TabIndex = 15;
      buttonClose.Text = "Schliessen";
      buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      buttonClose.UseVisualStyleBackColor = true;
			buttonClose.Click += new System.EventHandler(ButtonClose_Click);
      // 
      // groupBoxImport
      // 
      groupBoxImport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      groupBoxImport.Controls.Add(labelWarning);
      groupBoxImport.Controls.Add(labelDateEnd);
      groupBoxImport.Controls.Add(labelDateStart);
      groupBoxImport.Controls.Add(primeDateTimePickerEnd);
      groupBoxImport.Controls.Add(primeDateTimePickerStart);
      groupBoxImport.Controls.Add(labelFormat);
      groupBoxImport.Controls.Add(comboBoxFormat);
      groupBoxImport.Controls.Add(buttonExport);
      groupBoxImport.Location = new System.Drawing.Point(12, 7);
      groupBoxImport.Name = "groupBoxImport";
      groupBoxImport.Size = new System.Drawing.Size(467, 287);
      groupBoxImport.TabIndex = 16;
      groupBoxImport.TabStop = false;
      // 
      // labelWarning
      // 
      labelWarning.AutoSize = true;
      labelWarning.Location = new System.Drawing.Point(236, 194);
      labelWarning.Name = "labelWarning";
      labelWarning.Size = new System.Drawing.Size(53, 13);
      labelWarning.TabIndex = 25;
      labelWarning.Text = "Achtung: ";
      // 
      // labelDateEnd
      // 
      labelDateEnd.AutoSize = true;
      labelDateEnd.Location = new System.Drawing.Point(33, 130);
      labelDateEnd.Name = "labelDateEnd";
      labelDateEnd.Size = new System.Drawing.Size(90, 13);
      labelDateEnd.TabIndex = 24;
      labelDateEnd.Text = "Export bis und mit";
      // 
      // labelDateStart
      // 
      labelDateStart.AutoSize = true;
      labelDateStart.Location = new System.Drawing.Point(33, 83);
      labelDateStart.Name = "labelDateStart";
      labelDateStart.Size = new System.Drawing.Size(60, 13);
      labelDateStart.TabIndex = 23;
      labelDateStart.Text = "Export vom";
      // 
      // primeDateTimePickerEnd
      // 
      primeDateTimePickerEnd.BackColor = System.Drawing.Color.FromArgb(234, 242, 248);
      primeDateTimePickerEnd.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
      primeDateTimePickerEnd.BorderColor = System.Drawing.Color.Empty;
      primeDateTimePickerEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      primeDateTimePickerEnd.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      primeDateTimePickerEnd.CalendarSize = new System.Drawing.Size(189, 176);
      primeDateTimePickerEnd.CalendarTitleBackColor = System.Drawing.Color.FromArgb(179, 209, 252);
      primeDateTimePickerEnd.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
      primeDateTimePickerEnd.Culture = new System.Globalization.CultureInfo("de-CH");
      primeDateTimePickerEnd.Cursor = System.Windows.Forms.Cursors.IBeam;
      primeDateTimePickerEnd.CustomFormat = "dd.MM.yyyy";
      primeDateTimePickerEnd.DropDownImage = null;
      primeDateTimePickerEnd.DropDownNormalColor = System.Drawing.Color.FromArgb(181, 203, 232);
      primeDateTimePickerEnd.EnableNullDate = false;
      primeDateTimePickerEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      primeDateTimePickerEnd.ForeColor = System.Drawing.Color.Black;
      primeDateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      primeDateTimePickerEnd.Location = new System.Drawing.Point(36, 147);
      primeDateTimePickerEnd.MetroColor = System.Drawing.Color.FromArgb(22, 165, 220);
      primeDateTimePickerEnd.MinValue = new System.DateTime(((long)(0)));
      primeDateTimePickerEnd.Name = "primeDateTimePickerEnd";
      primeDateTimePickerEnd.NoneButtonVisible = false;
      primeDateTimePickerEnd.NullString = "Bitte Datum auswählen.";
      primeDateTimePickerEnd.ShowCheckBox = false;
      primeDateTimePickerEnd.Size = new System.Drawing.Size(232, 20);
      primeDateTimePickerEnd.Style = Syncfusion.Windows.Forms.VisualStyle.Metro;
      primeDateTimePickerEnd.TabIndex = 22;
      primeDateTimePickerEnd.Value = new System.DateTime(2016, 7, 7, 11, 11, 20, 938);
      // 
      // primeDateTimePickerStart
      // 
      primeDateTimePickerStart.BackColor = System.Drawing.Color.FromArgb(234, 242, 248);
      primeDateTimePickerStart.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
      primeDateTimePickerStart.BorderColor = System.Drawing.Color.Empty;
      primeDateTimePickerStart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      primeDateTimePickerStart.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      primeDateTimePickerStart.CalendarSize = new System.Drawing.Size(189, 176);
      primeDateTimePickerStart.CalendarTitleBackColor = System.Drawing.Color.FromArgb(179, 209, 252);
      primeDateTimePickerStart.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
      primeDateTimePickerStart.Culture = new System.Globalization.CultureInfo("de-CH");
      primeDateTimePickerStart.Cursor = System.Windows.Forms.Cursors.IBeam;
      primeDateTimePickerStart.CustomFormat = "dd.MM.yyyy";
      primeDateTimePickerStart.DropDownImage = null;
      primeDateTimePickerStart.DropDownNormalColor = System.Drawing.Color.FromArgb(181, 203, 232);
      primeDateTimePickerStart.EnableNullDate = false;
      primeDateTimePickerStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      primeDateTimePickerStart.ForeColor = System.Drawing.Color.Black;
      primeDateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      primeDateTimePickerStart.Location = new System.Drawing.Point(36, 100);
      primeDateTimePickerStart.MetroColor = System.Drawing.Color.FromArgb(22, 165, 220);
      primeDateTimePickerStart.MinValue = new System.DateTime(((long)(0)));
      primeDateTimePickerStart.Name = "primeDateTimePickerStart";
      primeDateTimePickerStart.NoneButtonVisible = false;
      primeDateTimePickerStart.NullString = "Bitte Datum auswählen.";
      primeDateTimePickerStart.ShowCheckBox = false;
      primeDateTimePickerStart.Size = new System.Drawing.Size(232, 20);
      primeDateTimePickerStart.Style = Syncfusion.Windows.Forms.VisualStyle.Metro;
      primeDateTimePickerStart.TabIndex = 21;
      primeDateTimePickerStart.Value = new System.DateTime(2016, 7, 7, 11, 11, 20, 938);
      // 
      // labelFormat
      // 
      labelFormat.AutoSize = true;
      labelFormat.Location = new System.Drawing.Point(33, 34);
      labelFormat.Name = "labelFormat";
      labelFormat.Size = new System.Drawing.Size(86, 13);
      labelFormat.TabIndex = 20;
      labelFormat.Text = "Exportart wählen";
      // 
      // comboBoxFormat
      // 
      comboBoxFormat.BackColor = System.Drawing.SystemColors.Window;
      comboBoxFormat.FormattingEnabled = true;
      comboBoxFormat.Location = new System.Drawing.Point(36, 51);
      comboBoxFormat.Name = "comboBoxFormat";
      comboBoxFormat.Size = new System.Drawing.Size(387, 21);
      comboBoxFormat.TabIndex = 19;
      comboBoxFormat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(ComboBoxFormat_KeyPress);
      // 
      // BuchhaltungForm
      // 
      AcceptButton = buttonExport;
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      CancelButton = buttonClose;
      ClientSize = new System.Drawing.Size(492, 353);
      Controls.Add(groupBoxImport);
      Controls.Add(buttonClose);
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      MaximizeBox = false;
      Name = "BuchhaltungForm";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Text = "Buchhaltungsdaten exportieren";
      FormClosed += new System.Windows.Forms.FormClosedEventHandler(ExportForm_FormClosed);
      Load += new System.EventHandler(BuchhaltungForm_Load);
      groupBoxImport.ResumeLayout(false);
      groupBoxImport.PerformLayout();
      primeDateTimePickerEnd.EndInit();
      primeDateTimePickerStart.EndInit();
      ResumeLayout(false);

    }

    #endregion dispose & init
  }
}
