namespace Domain.Forms
{
    partial class TreuhanderExportForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxImport = new System.Windows.Forms.GroupBox();
            this.labelDateEnd = new System.Windows.Forms.Label();
            this.labelDateStart = new System.Windows.Forms.Label();
            this.primeDateTimePickerEnd = new Core.Controls.PrimeDateTimePicker();
            this.primeDateTimePickerStart = new Core.Controls.PrimeDateTimePicker();
            this.groupBoxImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primeDateTimePickerEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.primeDateTimePickerStart)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonExport
            // 
            this.buttonExport.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonExport.Location = new System.Drawing.Point(36, 140);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(187, 74);
            this.buttonExport.TabIndex = 14;
            this.buttonExport.Text = "Exportieren";
            this.buttonExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonExport.UseVisualStyleBackColor = false;
            this.buttonExport.Click += new System.EventHandler(this.ButtonExport_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonClose.Location = new System.Drawing.Point(193, 255);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(127, 41);
            this.buttonClose.TabIndex = 15;
            this.buttonClose.Text = "Schliessen";
            this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // groupBoxImport
            // 
            this.groupBoxImport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxImport.Controls.Add(this.labelDateEnd);
            this.groupBoxImport.Controls.Add(this.labelDateStart);
            this.groupBoxImport.Controls.Add(this.primeDateTimePickerEnd);
            this.groupBoxImport.Controls.Add(this.primeDateTimePickerStart);
            this.groupBoxImport.Controls.Add(this.buttonExport);
            this.groupBoxImport.Location = new System.Drawing.Point(12, 7);
            this.groupBoxImport.Name = "groupBoxImport";
            this.groupBoxImport.Size = new System.Drawing.Size(308, 239);
            this.groupBoxImport.TabIndex = 16;
            this.groupBoxImport.TabStop = false;
            // 
            // labelDateEnd
            // 
            this.labelDateEnd.AutoSize = true;
            this.labelDateEnd.Location = new System.Drawing.Point(33, 81);
            this.labelDateEnd.Name = "labelDateEnd";
            this.labelDateEnd.Size = new System.Drawing.Size(90, 13);
            this.labelDateEnd.TabIndex = 24;
            this.labelDateEnd.Text = "Export bis und mit";
            // 
            // labelDateStart
            // 
            this.labelDateStart.AutoSize = true;
            this.labelDateStart.Location = new System.Drawing.Point(33, 34);
            this.labelDateStart.Name = "labelDateStart";
            this.labelDateStart.Size = new System.Drawing.Size(60, 13);
            this.labelDateStart.TabIndex = 23;
            this.labelDateStart.Text = "Export vom";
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
            this.primeDateTimePickerEnd.Location = new System.Drawing.Point(36, 98);
            this.primeDateTimePickerEnd.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.primeDateTimePickerEnd.MinValue = new System.DateTime(((long)(0)));
            this.primeDateTimePickerEnd.Name = "primeDateTimePickerEnd";
            this.primeDateTimePickerEnd.NoneButtonVisible = false;
            this.primeDateTimePickerEnd.NullString = "Bitte Datum auswählen.";
            this.primeDateTimePickerEnd.ShowCheckBox = false;
            this.primeDateTimePickerEnd.Size = new System.Drawing.Size(232, 20);
            this.primeDateTimePickerEnd.Style = Syncfusion.Windows.Forms.VisualStyle.Office2007;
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
            this.primeDateTimePickerStart.Location = new System.Drawing.Point(36, 51);
            this.primeDateTimePickerStart.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.primeDateTimePickerStart.MinValue = new System.DateTime(((long)(0)));
            this.primeDateTimePickerStart.Name = "primeDateTimePickerStart";
            this.primeDateTimePickerStart.NoneButtonVisible = false;
            this.primeDateTimePickerStart.NullString = "Bitte Datum auswählen.";
            this.primeDateTimePickerStart.ShowCheckBox = false;
            this.primeDateTimePickerStart.Size = new System.Drawing.Size(232, 20);
            this.primeDateTimePickerStart.Style = Syncfusion.Windows.Forms.VisualStyle.Office2007;
            this.primeDateTimePickerStart.TabIndex = 21;
            this.primeDateTimePickerStart.Value = new System.DateTime(2016, 7, 7, 11, 11, 20, 938);
            // 
            // TreuhanderExportForm
            // 
            this.AcceptButton = this.buttonExport;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(333, 305);
            this.Controls.Add(this.groupBoxImport);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "TreuhanderExportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Treuhänderdokumente exportieren";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExportForm_FormClosed);
            this.Load += new System.EventHandler(this.BuchhaltungForm_Load);
            this.groupBoxImport.ResumeLayout(false);
            this.groupBoxImport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primeDateTimePickerEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.primeDateTimePickerStart)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxImport;
        private System.Windows.Forms.Label labelDateEnd;
        private System.Windows.Forms.Label labelDateStart;
        private Core.Controls.PrimeDateTimePicker primeDateTimePickerEnd;
        private Core.Controls.PrimeDateTimePicker primeDateTimePickerStart;
    }
}
