namespace Domain.Forms
{
    using System.Windows.Forms;

    partial class StatistikForm : Core.Forms.BaseForm
    {
        #region Private Fields

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxImport;
        private System.Windows.Forms.ComboBox comboBoxStatistikArt;
        private System.Windows.Forms.Label labelFormat;
        private Label labelDateEnd;
        private Label labelDateStart;
        private Core.Controls.PrimeDateTimePicker primeDateTimePickerEnd;
        private Core.Controls.PrimeDateTimePicker primeDateTimePickerStart;
        private Label labelWaehrung;
        private ComboBox comboBoxWaehrung;
        private Label labelSkalierung;
        private ComboBox comboBoxSkalierung;
        private CheckBox checkBoxTeilbetrag;
        private CheckBox checkBoxBezahlt;
        private Label labelDatumArt;
        private ComboBox comboBoxDateType;
        private CheckBox checkBoxOffen;
        private GroupBox groupBoxRechStatus;
        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxImport = new System.Windows.Forms.GroupBox();
            this.groupBoxRechStatus = new System.Windows.Forms.GroupBox();
            this.checkBoxBezahlt = new System.Windows.Forms.CheckBox();
            this.checkBoxOffen = new System.Windows.Forms.CheckBox();
            this.checkBoxTeilbetrag = new System.Windows.Forms.CheckBox();
            this.labelDatumArt = new System.Windows.Forms.Label();
            this.comboBoxDateType = new System.Windows.Forms.ComboBox();
            this.labelSkalierung = new System.Windows.Forms.Label();
            this.comboBoxSkalierung = new System.Windows.Forms.ComboBox();
            this.labelWaehrung = new System.Windows.Forms.Label();
            this.comboBoxWaehrung = new System.Windows.Forms.ComboBox();
            this.labelDateEnd = new System.Windows.Forms.Label();
            this.labelDateStart = new System.Windows.Forms.Label();
            this.primeDateTimePickerEnd = new Core.Controls.PrimeDateTimePicker();
            this.primeDateTimePickerStart = new Core.Controls.PrimeDateTimePicker();
            this.labelFormat = new System.Windows.Forms.Label();
            this.comboBoxStatistikArt = new System.Windows.Forms.ComboBox();
            this.groupBoxImport.SuspendLayout();
            this.groupBoxRechStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primeDateTimePickerEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.primeDateTimePickerStart)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExport.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonExport.Location = new System.Drawing.Point(12, 396);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(195, 41);
            this.buttonExport.TabIndex = 14;
            this.buttonExport.Text = "Erstellen";
            this.buttonExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonExport.UseVisualStyleBackColor = false;
            this.buttonExport.Click += new System.EventHandler(this.ButtonExport_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonClose.Location = new System.Drawing.Point(213, 396);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(127, 41);
            this.buttonClose.TabIndex = 15;
            this.buttonClose.Text = "Schliessen";
            this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxImport
            // 
            this.groupBoxImport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxImport.Controls.Add(this.groupBoxRechStatus);
            this.groupBoxImport.Controls.Add(this.labelDatumArt);
            this.groupBoxImport.Controls.Add(this.comboBoxDateType);
            this.groupBoxImport.Controls.Add(this.labelSkalierung);
            this.groupBoxImport.Controls.Add(this.comboBoxSkalierung);
            this.groupBoxImport.Controls.Add(this.labelWaehrung);
            this.groupBoxImport.Controls.Add(this.comboBoxWaehrung);
            this.groupBoxImport.Controls.Add(this.labelDateEnd);
            this.groupBoxImport.Controls.Add(this.labelDateStart);
            this.groupBoxImport.Controls.Add(this.primeDateTimePickerEnd);
            this.groupBoxImport.Controls.Add(this.primeDateTimePickerStart);
            this.groupBoxImport.Controls.Add(this.labelFormat);
            this.groupBoxImport.Controls.Add(this.comboBoxStatistikArt);
            this.groupBoxImport.Location = new System.Drawing.Point(12, 7);
            this.groupBoxImport.Name = "groupBoxImport";
            this.groupBoxImport.Size = new System.Drawing.Size(328, 380);
            this.groupBoxImport.TabIndex = 16;
            this.groupBoxImport.TabStop = false;
            // 
            // groupBoxRechStatus
            // 
            this.groupBoxRechStatus.Controls.Add(this.checkBoxBezahlt);
            this.groupBoxRechStatus.Controls.Add(this.checkBoxOffen);
            this.groupBoxRechStatus.Controls.Add(this.checkBoxTeilbetrag);
            this.groupBoxRechStatus.Location = new System.Drawing.Point(36, 308);
            this.groupBoxRechStatus.Name = "groupBoxRechStatus";
            this.groupBoxRechStatus.Size = new System.Drawing.Size(250, 54);
            this.groupBoxRechStatus.TabIndex = 36;
            this.groupBoxRechStatus.TabStop = false;
            this.groupBoxRechStatus.Text = "Rechnungsstatus";
            // 
            // checkBoxBezahlt
            // 
            this.checkBoxBezahlt.AutoSize = true;
            this.checkBoxBezahlt.Checked = true;
            this.checkBoxBezahlt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBezahlt.Location = new System.Drawing.Point(11, 22);
            this.checkBoxBezahlt.Name = "checkBoxBezahlt";
            this.checkBoxBezahlt.Size = new System.Drawing.Size(61, 17);
            this.checkBoxBezahlt.TabIndex = 31;
            this.checkBoxBezahlt.Text = "Bezahlt";
            this.checkBoxBezahlt.UseVisualStyleBackColor = true;
            // 
            // checkBoxOffen
            // 
            this.checkBoxOffen.AutoSize = true;
            this.checkBoxOffen.Location = new System.Drawing.Point(184, 22);
            this.checkBoxOffen.Name = "checkBoxOffen";
            this.checkBoxOffen.Size = new System.Drawing.Size(52, 17);
            this.checkBoxOffen.TabIndex = 35;
            this.checkBoxOffen.Text = "Offen";
            this.checkBoxOffen.UseVisualStyleBackColor = true;
            // 
            // checkBoxTeilbetrag
            // 
            this.checkBoxTeilbetrag.AutoSize = true;
            this.checkBoxTeilbetrag.Checked = true;
            this.checkBoxTeilbetrag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTeilbetrag.Location = new System.Drawing.Point(90, 22);
            this.checkBoxTeilbetrag.Name = "checkBoxTeilbetrag";
            this.checkBoxTeilbetrag.Size = new System.Drawing.Size(73, 17);
            this.checkBoxTeilbetrag.TabIndex = 32;
            this.checkBoxTeilbetrag.Text = "Teilbetrag";
            this.checkBoxTeilbetrag.UseVisualStyleBackColor = true;
            // 
            // labelDatumArt
            // 
            this.labelDatumArt.AutoSize = true;
            this.labelDatumArt.Location = new System.Drawing.Point(33, 216);
            this.labelDatumArt.Name = "labelDatumArt";
            this.labelDatumArt.Size = new System.Drawing.Size(87, 13);
            this.labelDatumArt.TabIndex = 30;
            this.labelDatumArt.Text = "Datumart wählen";
            // 
            // comboBoxDateType
            // 
            this.comboBoxDateType.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxDateType.FormattingEnabled = true;
            this.comboBoxDateType.Location = new System.Drawing.Point(36, 233);
            this.comboBoxDateType.Name = "comboBoxDateType";
            this.comboBoxDateType.Size = new System.Drawing.Size(250, 21);
            this.comboBoxDateType.TabIndex = 29;
            // 
            // labelSkalierung
            // 
            this.labelSkalierung.AutoSize = true;
            this.labelSkalierung.Location = new System.Drawing.Point(33, 170);
            this.labelSkalierung.Name = "labelSkalierung";
            this.labelSkalierung.Size = new System.Drawing.Size(102, 13);
            this.labelSkalierung.TabIndex = 28;
            this.labelSkalierung.Text = "Gruppierung wählen";
            // 
            // comboBoxSkalierung
            // 
            this.comboBoxSkalierung.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxSkalierung.FormattingEnabled = true;
            this.comboBoxSkalierung.Location = new System.Drawing.Point(36, 187);
            this.comboBoxSkalierung.Name = "comboBoxSkalierung";
            this.comboBoxSkalierung.Size = new System.Drawing.Size(250, 21);
            this.comboBoxSkalierung.TabIndex = 24;
            // 
            // labelWaehrung
            // 
            this.labelWaehrung.AutoSize = true;
            this.labelWaehrung.Location = new System.Drawing.Point(33, 262);
            this.labelWaehrung.Name = "labelWaehrung";
            this.labelWaehrung.Size = new System.Drawing.Size(88, 13);
            this.labelWaehrung.TabIndex = 26;
            this.labelWaehrung.Text = "Währung wählen";
            // 
            // comboBoxWaehrung
            // 
            this.comboBoxWaehrung.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxWaehrung.FormattingEnabled = true;
            this.comboBoxWaehrung.Location = new System.Drawing.Point(36, 279);
            this.comboBoxWaehrung.Name = "comboBoxWaehrung";
            this.comboBoxWaehrung.Size = new System.Drawing.Size(250, 21);
            this.comboBoxWaehrung.TabIndex = 25;
            // 
            // labelDateEnd
            // 
            this.labelDateEnd.AutoSize = true;
            this.labelDateEnd.Location = new System.Drawing.Point(33, 126);
            this.labelDateEnd.Name = "labelDateEnd";
            this.labelDateEnd.Size = new System.Drawing.Size(91, 13);
            this.labelDateEnd.TabIndex = 24;
            this.labelDateEnd.Text = "Datum bis und mit";
            // 
            // labelDateStart
            // 
            this.labelDateStart.AutoSize = true;
            this.labelDateStart.Location = new System.Drawing.Point(33, 80);
            this.labelDateStart.Name = "labelDateStart";
            this.labelDateStart.Size = new System.Drawing.Size(59, 13);
            this.labelDateStart.TabIndex = 23;
            this.labelDateStart.Text = "Datum von";
            // 
            // primeDateTimePickerEnd
            // 
            this.primeDateTimePickerEnd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.primeDateTimePickerEnd.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.primeDateTimePickerEnd.BorderColor = System.Drawing.Color.Empty;
            this.primeDateTimePickerEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.primeDateTimePickerEnd.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.primeDateTimePickerEnd.CalendarForeColor = System.Drawing.SystemColors.ControlText;
            this.primeDateTimePickerEnd.CalendarSize = new System.Drawing.Size(189, 176);
            this.primeDateTimePickerEnd.CalendarTitleBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(209)))), ((int)(((byte)(252)))));
            this.primeDateTimePickerEnd.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
            this.primeDateTimePickerEnd.Culture = new System.Globalization.CultureInfo("de-CH");
            this.primeDateTimePickerEnd.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.primeDateTimePickerEnd.CustomFormat = "dd.MM.yyyy";
            this.primeDateTimePickerEnd.DropDownImage = null;
            this.primeDateTimePickerEnd.DropDownNormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(203)))), ((int)(((byte)(232)))));
            this.primeDateTimePickerEnd.EnableNullDate = false;
            this.primeDateTimePickerEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.primeDateTimePickerEnd.ForeColor = System.Drawing.Color.Black;
            this.primeDateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.primeDateTimePickerEnd.Location = new System.Drawing.Point(36, 143);
            this.primeDateTimePickerEnd.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.primeDateTimePickerEnd.MinValue = new System.DateTime(((long)(0)));
            this.primeDateTimePickerEnd.Name = "primeDateTimePickerEnd";
            this.primeDateTimePickerEnd.NoneButtonVisible = false;
            this.primeDateTimePickerEnd.NullString = "Bitte Datum auswählen.";
            this.primeDateTimePickerEnd.ShowCheckBox = false;
            this.primeDateTimePickerEnd.Size = new System.Drawing.Size(250, 20);
            this.primeDateTimePickerEnd.Style = Syncfusion.Windows.Forms.VisualStyle.Metro;
            this.primeDateTimePickerEnd.TabIndex = 22;
            this.primeDateTimePickerEnd.Value = new System.DateTime(2016, 7, 7, 11, 11, 20, 938);
            // 
            // primeDateTimePickerStart
            // 
            this.primeDateTimePickerStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.primeDateTimePickerStart.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.primeDateTimePickerStart.BorderColor = System.Drawing.Color.Empty;
            this.primeDateTimePickerStart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.primeDateTimePickerStart.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.primeDateTimePickerStart.CalendarForeColor = System.Drawing.SystemColors.ControlText;
            this.primeDateTimePickerStart.CalendarSize = new System.Drawing.Size(189, 176);
            this.primeDateTimePickerStart.CalendarTitleBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(209)))), ((int)(((byte)(252)))));
            this.primeDateTimePickerStart.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
            this.primeDateTimePickerStart.Culture = new System.Globalization.CultureInfo("de-CH");
            this.primeDateTimePickerStart.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.primeDateTimePickerStart.CustomFormat = "dd.MM.yyyy";
            this.primeDateTimePickerStart.DropDownImage = null;
            this.primeDateTimePickerStart.DropDownNormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(203)))), ((int)(((byte)(232)))));
            this.primeDateTimePickerStart.EnableNullDate = false;
            this.primeDateTimePickerStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.primeDateTimePickerStart.ForeColor = System.Drawing.Color.Black;
            this.primeDateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.primeDateTimePickerStart.Location = new System.Drawing.Point(36, 97);
            this.primeDateTimePickerStart.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.primeDateTimePickerStart.MinValue = new System.DateTime(((long)(0)));
            this.primeDateTimePickerStart.Name = "primeDateTimePickerStart";
            this.primeDateTimePickerStart.NoneButtonVisible = false;
            this.primeDateTimePickerStart.NullString = "Bitte Datum auswählen.";
            this.primeDateTimePickerStart.ShowCheckBox = false;
            this.primeDateTimePickerStart.Size = new System.Drawing.Size(250, 20);
            this.primeDateTimePickerStart.Style = Syncfusion.Windows.Forms.VisualStyle.Metro;
            this.primeDateTimePickerStart.TabIndex = 21;
            this.primeDateTimePickerStart.Value = new System.DateTime(2016, 7, 7, 11, 11, 20, 938);
            // 
            // labelFormat
            // 
            this.labelFormat.AutoSize = true;
            this.labelFormat.Location = new System.Drawing.Point(33, 33);
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.Size = new System.Drawing.Size(81, 13);
            this.labelFormat.TabIndex = 20;
            this.labelFormat.Text = "Statistik wählen";
            // 
            // comboBoxStatistikArt
            // 
            this.comboBoxStatistikArt.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxStatistikArt.FormattingEnabled = true;
            this.comboBoxStatistikArt.Location = new System.Drawing.Point(36, 50);
            this.comboBoxStatistikArt.Name = "comboBoxStatistikArt";
            this.comboBoxStatistikArt.Size = new System.Drawing.Size(250, 21);
            this.comboBoxStatistikArt.TabIndex = 19;
            this.comboBoxStatistikArt.SelectedIndexChanged += new System.EventHandler(this.comboBoxStatistikArt_SelectedIndexChanged);
            this.comboBoxStatistikArt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxFormat_KeyPress);
            // 
            // StatistikForm
            // 
            this.AcceptButton = this.buttonExport;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(353, 446);
            this.Controls.Add(this.groupBoxImport);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "StatistikForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Statistik abrufen";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StatistikForm_FormClosed);
            this.Load += new System.EventHandler(this.StatistikForm_Load);
            this.groupBoxImport.ResumeLayout(false);
            this.groupBoxImport.PerformLayout();
            this.groupBoxRechStatus.ResumeLayout(false);
            this.groupBoxRechStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primeDateTimePickerEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.primeDateTimePickerStart)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
