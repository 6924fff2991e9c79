namespace Core.License
{
    partial class LizenzDemo
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelGueltigBis = new System.Windows.Forms.Label();
            this.buttonRegistrieren = new System.Windows.Forms.Button();
            this.buttonKaufen = new System.Windows.Forms.Button();
            this.buttonDemoTesten = new System.Windows.Forms.Button();
            this.buttonBeenden = new System.Windows.Forms.Button();
            this.pictureBoxLizenz = new System.Windows.Forms.PictureBox();
            this.pictureBoxFirmenlogo = new System.Windows.Forms.PictureBox();
            this.timerActivate = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFirmenlogo)).BeginInit();
            this.SuspendLayout();
            // 
            // labelGueltigBis
            // 
            this.labelGueltigBis.AutoSize = true;
            this.labelGueltigBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGueltigBis.Location = new System.Drawing.Point(11, 128);
            this.labelGueltigBis.Name = "labelGueltigBis";
            this.labelGueltigBis.Size = new System.Drawing.Size(296, 24);
            this.labelGueltigBis.TabIndex = 30;
            this.labelGueltigBis.Text = "Die Lizenz ist noch 10 Tage gültig.";
            // 
            // buttonRegistrieren
            // 
            this.buttonRegistrieren.Location = new System.Drawing.Point(268, 181);
            this.buttonRegistrieren.Name = "buttonRegistrieren";
            this.buttonRegistrieren.Size = new System.Drawing.Size(121, 31);
            this.buttonRegistrieren.TabIndex = 21;
            this.buttonRegistrieren.Text = "Lizenz aktivieren";
            this.buttonRegistrieren.UseVisualStyleBackColor = true;
            this.buttonRegistrieren.Click += new System.EventHandler(this.buttonRegistrieren_Click);
            // 
            // buttonKaufen
            // 
            this.buttonKaufen.Location = new System.Drawing.Point(140, 181);
            this.buttonKaufen.Name = "buttonKaufen";
            this.buttonKaufen.Size = new System.Drawing.Size(121, 31);
            this.buttonKaufen.TabIndex = 20;
            this.buttonKaufen.Text = "Lizenz kaufen";
            this.buttonKaufen.UseVisualStyleBackColor = true;
            this.buttonKaufen.Click += new System.EventHandler(this.buttonKaufen_Click);
            // 
            // buttonDemoTesten
            // 
            this.buttonDemoTesten.Location = new System.Drawing.Point(12, 181);
            this.buttonDemoTesten.Name = "buttonDemoTesten";
            this.buttonDemoTesten.Size = new System.Drawing.Size(121, 31);
            this.buttonDemoTesten.TabIndex = 19;
            this.buttonDemoTesten.Text = "Demo Testen";
            this.buttonDemoTesten.UseVisualStyleBackColor = true;
            this.buttonDemoTesten.Click += new System.EventHandler(this.buttonDemoTesten_Click);
            // 
            // buttonBeenden
            // 
            this.buttonBeenden.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonBeenden.Location = new System.Drawing.Point(397, 181);
            this.buttonBeenden.Name = "buttonBeenden";
            this.buttonBeenden.Size = new System.Drawing.Size(119, 31);
            this.buttonBeenden.TabIndex = 22;
            this.buttonBeenden.Text = "Beenden";
            this.buttonBeenden.UseVisualStyleBackColor = true;
            this.buttonBeenden.Click += new System.EventHandler(this.buttonBeenden_Click);
            // 
            // pictureBoxLizenz
            // 
            this.pictureBoxLizenz.Image = global::Core.Properties.Resources.Keys;
            this.pictureBoxLizenz.Location = new System.Drawing.Point(13, 33);
            this.pictureBoxLizenz.Name = "pictureBoxLizenz";
            this.pictureBoxLizenz.Size = new System.Drawing.Size(63, 60);
            this.pictureBoxLizenz.TabIndex = 23;
            this.pictureBoxLizenz.TabStop = false;
            // 
            // pictureBoxFirmenlogo
            // 
            this.pictureBoxFirmenlogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxFirmenlogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxFirmenlogo.Image = global::Core.Properties.Resources.logo_150;
            this.pictureBoxFirmenlogo.Location = new System.Drawing.Point(358, 12);
            this.pictureBoxFirmenlogo.Name = "pictureBoxFirmenlogo";
            this.pictureBoxFirmenlogo.Size = new System.Drawing.Size(154, 87);
            this.pictureBoxFirmenlogo.TabIndex = 24;
            this.pictureBoxFirmenlogo.TabStop = false;
            this.pictureBoxFirmenlogo.Click += new System.EventHandler(this.pictureBoxFirmenlogo_Click);
            // 
            // timerActivate
            // 
            this.timerActivate.Tick += new System.EventHandler(this.timerActivate_Tick);
            // 
            // LizenzDemo
            // 
            this.AcceptButton = this.buttonDemoTesten;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonBeenden;
            this.ClientSize = new System.Drawing.Size(528, 231);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBoxFirmenlogo);
            this.Controls.Add(this.pictureBoxLizenz);
            this.Controls.Add(this.buttonBeenden);
            this.Controls.Add(this.buttonDemoTesten);
            this.Controls.Add(this.buttonKaufen);
            this.Controls.Add(this.labelGueltigBis);
            this.Controls.Add(this.buttonRegistrieren);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LizenzDemo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Demo Lizenz";
            this.Activated += new System.EventHandler(this.LizenzDemo_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LizenzDemo_FormClosing);
            this.Load += new System.EventHandler(this.LizenzDemo_Load);
            this.Shown += new System.EventHandler(this.LizenzDemo_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFirmenlogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label labelGueltigBis;
        private System.Windows.Forms.Button buttonRegistrieren;
        private System.Windows.Forms.Button buttonKaufen;
        private System.Windows.Forms.Button buttonDemoTesten;
        private System.Windows.Forms.Button buttonBeenden;
        private System.Windows.Forms.PictureBox pictureBoxLizenz;
        private System.Windows.Forms.PictureBox pictureBoxFirmenlogo;
        private System.Windows.Forms.Timer timerActivate;
    }
}
