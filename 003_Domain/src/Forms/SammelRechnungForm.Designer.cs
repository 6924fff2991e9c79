namespace Domain.Forms
{
    partial class SammelRechnungForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxOffeneRechnungen = new System.Windows.Forms.GroupBox();
            this.labelZusatztext = new System.Windows.Forms.Label();
            this.radioButtonZusatztextKeiner = new System.Windows.Forms.RadioButton();
            this.radioButtonZusatztextOben = new System.Windows.Forms.RadioButton();
            this.radioButtonZusatztextUnten = new System.Windows.Forms.RadioButton();
            this.textBoxZusatztext = new System.Windows.Forms.TextBox();
            this.listControlRechnungen = new Core.Controls.ListControl();
            this.buttonCreate = new System.Windows.Forms.Button();
            this.groupBoxOffeneRechnungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonClose.Location = new System.Drawing.Point(963, 516);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(127, 41);
            this.buttonClose.TabIndex = 15;
            this.buttonClose.Text = "Schliessen";
            this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxOffeneRechnungen
            // 
            this.groupBoxOffeneRechnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxOffeneRechnungen.Controls.Add(this.labelZusatztext);
            this.groupBoxOffeneRechnungen.Controls.Add(this.radioButtonZusatztextKeiner);
            this.groupBoxOffeneRechnungen.Controls.Add(this.radioButtonZusatztextOben);
            this.groupBoxOffeneRechnungen.Controls.Add(this.radioButtonZusatztextUnten);
            this.groupBoxOffeneRechnungen.Controls.Add(this.textBoxZusatztext);
            this.groupBoxOffeneRechnungen.Controls.Add(this.listControlRechnungen);
            this.groupBoxOffeneRechnungen.Location = new System.Drawing.Point(12, 7);
            this.groupBoxOffeneRechnungen.Name = "groupBoxOffeneRechnungen";
            this.groupBoxOffeneRechnungen.Size = new System.Drawing.Size(1078, 500);
            this.groupBoxOffeneRechnungen.TabIndex = 16;
            this.groupBoxOffeneRechnungen.TabStop = false;
            // 
            // labelZusatztext
            // 
            this.labelZusatztext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelZusatztext.AutoSize = true;
            this.labelZusatztext.Location = new System.Drawing.Point(312, 451);
            this.labelZusatztext.Name = "labelZusatztext";
            this.labelZusatztext.Size = new System.Drawing.Size(143, 13);
            this.labelZusatztext.TabIndex = 5;
            this.labelZusatztext.Text = "Zusatztext zu den Positionen";
            // 
            // radioButtonZusatztextKeiner
            // 
            this.radioButtonZusatztextKeiner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radioButtonZusatztextKeiner.AutoSize = true;
            this.radioButtonZusatztextKeiner.Location = new System.Drawing.Point(23, 474);
            this.radioButtonZusatztextKeiner.Name = "radioButtonZusatztextKeiner";
            this.radioButtonZusatztextKeiner.Size = new System.Drawing.Size(153, 17);
            this.radioButtonZusatztextKeiner.TabIndex = 4;
            this.radioButtonZusatztextKeiner.Text = "Kein Zusatztext hinzufügen";
            this.radioButtonZusatztextKeiner.UseVisualStyleBackColor = true;
            // 
            // radioButtonZusatztextOben
            // 
            this.radioButtonZusatztextOben.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radioButtonZusatztextOben.AutoSize = true;
            this.radioButtonZusatztextOben.Location = new System.Drawing.Point(23, 451);
            this.radioButtonZusatztextOben.Name = "radioButtonZusatztextOben";
            this.radioButtonZusatztextOben.Size = new System.Drawing.Size(156, 17);
            this.radioButtonZusatztextOben.TabIndex = 3;
            this.radioButtonZusatztextOben.Text = "Zusatztext oben hinzufügen";
            this.radioButtonZusatztextOben.UseVisualStyleBackColor = true;
            // 
            // radioButtonZusatztextUnten
            // 
            this.radioButtonZusatztextUnten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radioButtonZusatztextUnten.AutoSize = true;
            this.radioButtonZusatztextUnten.Checked = true;
            this.radioButtonZusatztextUnten.Location = new System.Drawing.Point(23, 428);
            this.radioButtonZusatztextUnten.Name = "radioButtonZusatztextUnten";
            this.radioButtonZusatztextUnten.Size = new System.Drawing.Size(159, 17);
            this.radioButtonZusatztextUnten.TabIndex = 2;
            this.radioButtonZusatztextUnten.TabStop = true;
            this.radioButtonZusatztextUnten.Text = "Zusatztext unten hinzufügen";
            this.radioButtonZusatztextUnten.UseVisualStyleBackColor = true;
            // 
            // textBoxZusatztext
            // 
            this.textBoxZusatztext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxZusatztext.Location = new System.Drawing.Point(315, 469);
            this.textBoxZusatztext.Name = "textBoxZusatztext";
            this.textBoxZusatztext.Size = new System.Drawing.Size(377, 20);
            this.textBoxZusatztext.TabIndex = 1;
            // 
            // listControlRechnungen
            // 
            this.listControlRechnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listControlRechnungen.AutoScroll = true;
            this.listControlRechnungen.Data = null;
            this.listControlRechnungen.Location = new System.Drawing.Point(17, 29);
            this.listControlRechnungen.Name = "listControlRechnungen";
            this.listControlRechnungen.Size = new System.Drawing.Size(1034, 389);
            this.listControlRechnungen.TabIndex = 0;
            // 
            // buttonCreate
            // 
            this.buttonCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCreate.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonCreate.Location = new System.Drawing.Point(830, 516);
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new System.Drawing.Size(127, 41);
            this.buttonCreate.TabIndex = 17;
            this.buttonCreate.Text = "Erstellen";
            this.buttonCreate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonCreate.UseVisualStyleBackColor = true;
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // SammelRechnungForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(1103, 566);
            this.Controls.Add(this.buttonCreate);
            this.Controls.Add(this.groupBoxOffeneRechnungen);
            this.Controls.Add(this.buttonClose);
            this.Name = "SammelRechnungForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sammelrechnung erstellen";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SammelRechnungForm_FormClosed);
            this.Load += new System.EventHandler(this.SammelRechnungForm_Load);
            this.groupBoxOffeneRechnungen.ResumeLayout(false);
            this.groupBoxOffeneRechnungen.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxOffeneRechnungen;
        private Core.Controls.ListControl listControlRechnungen;
        private System.Windows.Forms.Button buttonCreate;
        private System.Windows.Forms.RadioButton radioButtonZusatztextOben;
        private System.Windows.Forms.RadioButton radioButtonZusatztextUnten;
        private System.Windows.Forms.TextBox textBoxZusatztext;
        private System.Windows.Forms.RadioButton radioButtonZusatztextKeiner;
        private System.Windows.Forms.Label labelZusatztext;
    }
}
