namespace Core.License
{
    partial class LizenzExpire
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
            this.labelGueltigBis = new System.Windows.Forms.Label();
            this.buttonRegistrieren = new System.Windows.Forms.Button();
            this.buttonKaufen = new System.Windows.Forms.Button();
            this.buttonWeiter = new System.Windows.Forms.Button();
            this.pictureBoxLizenz = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).BeginInit();
            this.SuspendLayout();
            // 
            // labelGueltigBis
            // 
            this.labelGueltigBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGueltigBis.Location = new System.Drawing.Point(100, 33);
            this.labelGueltigBis.Name = "labelGueltigBis";
            this.labelGueltigBis.Size = new System.Drawing.Size(479, 116);
            this.labelGueltigBis.TabIndex = 30;
            this.labelGueltigBis.Text = "Ihre Lizenz ist nur noch 45 Tage gültig.";
            // 
            // buttonRegistrieren
            // 
            this.buttonRegistrieren.Location = new System.Drawing.Point(288, 174);
            this.buttonRegistrieren.Name = "buttonRegistrieren";
            this.buttonRegistrieren.Size = new System.Drawing.Size(140, 35);
            this.buttonRegistrieren.TabIndex = 21;
            this.buttonRegistrieren.Text = "Lizenz aktivieren";
            this.buttonRegistrieren.UseVisualStyleBackColor = true;
            this.buttonRegistrieren.Click += new System.EventHandler(this.buttonRegistrieren_Click);
            // 
            // buttonKaufen
            // 
            this.buttonKaufen.Location = new System.Drawing.Point(137, 174);
            this.buttonKaufen.Name = "buttonKaufen";
            this.buttonKaufen.Size = new System.Drawing.Size(140, 35);
            this.buttonKaufen.TabIndex = 20;
            this.buttonKaufen.Text = "Lizenz verlängern";
            this.buttonKaufen.UseVisualStyleBackColor = true;
            this.buttonKaufen.Click += new System.EventHandler(this.buttonKaufen_Click);
            // 
            // buttonWeiter
            // 
            this.buttonWeiter.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonWeiter.Location = new System.Drawing.Point(439, 174);
            this.buttonWeiter.Name = "buttonWeiter";
            this.buttonWeiter.Size = new System.Drawing.Size(140, 35);
            this.buttonWeiter.TabIndex = 22;
            this.buttonWeiter.Text = "Abbrechen";
            this.buttonWeiter.UseVisualStyleBackColor = true;
            this.buttonWeiter.Click += new System.EventHandler(this.buttonWeiter_Click);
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
            // LizenzExpire
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonWeiter;
            this.ClientSize = new System.Drawing.Size(597, 225);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBoxLizenz);
            this.Controls.Add(this.buttonWeiter);
            this.Controls.Add(this.buttonKaufen);
            this.Controls.Add(this.labelGueltigBis);
            this.Controls.Add(this.buttonRegistrieren);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LizenzExpire";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lizenz verlängern";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LizenzExpire_FormClosing);
            this.Load += new System.EventHandler(this.LizenzExpire_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label labelGueltigBis;
        private System.Windows.Forms.Button buttonRegistrieren;
        private System.Windows.Forms.Button buttonKaufen;
        private System.Windows.Forms.Button buttonWeiter;
        private System.Windows.Forms.PictureBox pictureBoxLizenz;
    }
}
