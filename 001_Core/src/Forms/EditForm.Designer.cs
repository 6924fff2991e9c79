namespace Core.Forms
{
	partial class EditForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditForm));
			this.groupBoxConfigEdit = new System.Windows.Forms.GroupBox();
			this.editControl = new Core.Controls.EditControl();
			this.buttonDel = new System.Windows.Forms.Button();
			this.buttonSaveExit = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelTextZwischenablage = new System.Windows.Forms.Label();
			this.groupBoxConfigEdit.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxConfigEdit
			// 
			this.groupBoxConfigEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxConfigEdit.Controls.Add(this.editControl);
			this.groupBoxConfigEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxConfigEdit.Location = new System.Drawing.Point(12, 22);
			this.groupBoxConfigEdit.Name = "groupBoxConfigEdit";
			this.groupBoxConfigEdit.Size = new System.Drawing.Size(1060, 680);
			this.groupBoxConfigEdit.TabIndex = 10;
			this.groupBoxConfigEdit.TabStop = false;
			// 
			// editControl
			// 
			this.editControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.editControl.AutoScroll = true;
			this.editControl.Data = ((object)(resources.GetObject("editControl.Data")));
			this.editControl.Location = new System.Drawing.Point(19, 32);
			this.editControl.Margin = new System.Windows.Forms.Padding(4);
			this.editControl.Name = "editControl";
			this.editControl.Size = new System.Drawing.Size(1018, 628);
			this.editControl.TabIndex = 6;
			this.editControl.DataChanged += new System.EventHandler(this.editControl_DataChanged);
			// 
			// buttonDel
			// 
			this.buttonDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.buttonDel.Location = new System.Drawing.Point(679, 708);
			this.buttonDel.Name = "buttonDel";
			this.buttonDel.Size = new System.Drawing.Size(127, 41);
			this.buttonDel.TabIndex = 5;
			this.buttonDel.Text = "Löschen";
			this.buttonDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonDel.UseVisualStyleBackColor = true;
			this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
			// 
			// buttonSaveExit
			// 
			this.buttonSaveExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSaveExit.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.buttonSaveExit.Location = new System.Drawing.Point(812, 708);
			this.buttonSaveExit.Name = "buttonSaveExit";
			this.buttonSaveExit.Size = new System.Drawing.Size(127, 41);
			this.buttonSaveExit.TabIndex = 12;
			this.buttonSaveExit.Text = "Speichern";
			this.buttonSaveExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonSaveExit.UseVisualStyleBackColor = false;
			this.buttonSaveExit.Click += new System.EventHandler(this.buttonSaveExit_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.buttonCancel.Location = new System.Drawing.Point(945, 708);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(127, 41);
			this.buttonCancel.TabIndex = 13;
			this.buttonCancel.Text = "Abbrechen";
			this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// labelTextZwischenablage
			// 
			this.labelTextZwischenablage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelTextZwischenablage.AutoSize = true;
			this.labelTextZwischenablage.Location = new System.Drawing.Point(9, 705);
			this.labelTextZwischenablage.Name = "labelTextZwischenablage";
			this.labelTextZwischenablage.Size = new System.Drawing.Size(317, 13);
			this.labelTextZwischenablage.TabIndex = 14;
			this.labelTextZwischenablage.Text = "Drücken Sie F2 um die Daten in die Zwischenablage zu kopieren.";
			// 
			// EditForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(1084, 761);
			this.Controls.Add(this.labelTextZwischenablage);
			this.Controls.Add(this.buttonSaveExit);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBoxConfigEdit);
			this.Controls.Add(this.buttonDel);
			this.KeyPreview = true;
			this.Name = "EditForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "EditForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EditForm_FormClosed);
			this.Load += new System.EventHandler(this.EditForm_Load);
			this.SizeChanged += new System.EventHandler(this.EditForm_SizeChanged);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditForm_KeyDown);
			this.groupBoxConfigEdit.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBoxConfigEdit;
		private Core.Controls.EditControl editControl;
		private System.Windows.Forms.Button buttonDel;
		private System.Windows.Forms.Button buttonSaveExit;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelTextZwischenablage;
	}
}
