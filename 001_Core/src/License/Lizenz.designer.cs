namespace Core.License
{
    partial class Lizenz
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBoxLizenz;
        private System.Windows.Forms.Label labelLizenzTyp;
        private System.Windows.Forms.Button buttonAktivieren;
        private System.Windows.Forms.TextBox textBoxLizenzTyp;
        private System.Windows.Forms.TextBox textBoxLizenzKey;
        private System.Windows.Forms.Label labelLizenzKey;
        private System.Windows.Forms.TextBox textBoxFirma;
        private System.Windows.Forms.Label labelFirma;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelGueltigBis;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.TextBox textBoxLizenzAnzahl;
        private System.Windows.Forms.Label labelLizenzAnzahl;
        private System.Windows.Forms.TextBox textBoxEndDate;
        private System.Windows.Forms.Label labelEndDate;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Lizenz));
            this.pictureBoxLizenz = new System.Windows.Forms.PictureBox();
            this.labelLizenzTyp = new System.Windows.Forms.Label();
            this.buttonAktivieren = new System.Windows.Forms.Button();
            this.textBoxLizenzTyp = new System.Windows.Forms.TextBox();
            this.textBoxLizenzKey = new System.Windows.Forms.TextBox();
            this.labelLizenzKey = new System.Windows.Forms.Label();
            this.textBoxFirma = new System.Windows.Forms.TextBox();
            this.labelFirma = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelGueltigBis = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.textBoxLizenzAnzahl = new System.Windows.Forms.TextBox();
            this.labelLizenzAnzahl = new System.Windows.Forms.Label();
            this.textBoxEndDate = new System.Windows.Forms.TextBox();
            this.labelEndDate = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLizenz
            // 
            this.pictureBoxLizenz.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLizenz.Image")));
            this.pictureBoxLizenz.Location = new System.Drawing.Point(22, 22);
            this.pictureBoxLizenz.Name = "pictureBoxLizenz";
            this.pictureBoxLizenz.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxLizenz.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLizenz.TabIndex = 3;
            this.pictureBoxLizenz.TabStop = false;
            // 
            // labelLizenzTyp
            // 
            this.labelLizenzTyp.AutoSize = true;
            this.labelLizenzTyp.Font = new System.Drawing.Font("Arial", 11.25F);
            this.labelLizenzTyp.Location = new System.Drawing.Point(93, 320);
            this.labelLizenzTyp.Name = "labelLizenzTyp";
            this.labelLizenzTyp.Size = new System.Drawing.Size(79, 17);
            this.labelLizenzTyp.TabIndex = 4;
            this.labelLizenzTyp.Text = "Lizenz-Typ";
            // 
            // buttonAktivieren
            // 
            this.buttonAktivieren.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonAktivieren.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonAktivieren.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAktivieren.Location = new System.Drawing.Point(522, 479);
            this.buttonAktivieren.Name = "buttonAktivieren";
            this.buttonAktivieren.Padding = new System.Windows.Forms.Padding(12, 0, 5, 0);
            this.buttonAktivieren.Size = new System.Drawing.Size(149, 41);
            this.buttonAktivieren.TabIndex = 5;
            this.buttonAktivieren.Text = "Aktivieren";
            this.buttonAktivieren.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonAktivieren.UseVisualStyleBackColor = true;
            this.buttonAktivieren.Click += new System.EventHandler(this.buttonAktivieren_Click);
            // 
            // textBoxLizenzTyp
            // 
            this.textBoxLizenzTyp.Font = new System.Drawing.Font("Arial", 11.25F);
            this.textBoxLizenzTyp.Location = new System.Drawing.Point(96, 340);
            this.textBoxLizenzTyp.Name = "textBoxLizenzTyp";
            this.textBoxLizenzTyp.Size = new System.Drawing.Size(395, 25);
            this.textBoxLizenzTyp.TabIndex = 2;
            // 
            // textBoxLizenzKey
            // 
            this.textBoxLizenzKey.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLizenzKey.Location = new System.Drawing.Point(96, 42);
            this.textBoxLizenzKey.Multiline = true;
            this.textBoxLizenzKey.Name = "textBoxLizenzKey";
            this.textBoxLizenzKey.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxLizenzKey.Size = new System.Drawing.Size(575, 265);
            this.textBoxLizenzKey.TabIndex = 1;
            this.textBoxLizenzKey.Click += new System.EventHandler(this.textBoxLizenzKey_Click);
            this.textBoxLizenzKey.TextChanged += new System.EventHandler(this.textBoxLizenzKey_TextChanged);
            // 
            // labelLizenzKey
            // 
            this.labelLizenzKey.AutoSize = true;
            this.labelLizenzKey.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLizenzKey.Location = new System.Drawing.Point(93, 22);
            this.labelLizenzKey.Name = "labelLizenzKey";
            this.labelLizenzKey.Size = new System.Drawing.Size(120, 17);
            this.labelLizenzKey.TabIndex = 8;
            this.labelLizenzKey.Text = "Lizenz-Schlüssel";
            // 
            // textBoxFirma
            // 
            this.textBoxFirma.Font = new System.Drawing.Font("Arial", 11.25F);
            this.textBoxFirma.Location = new System.Drawing.Point(96, 392);
            this.textBoxFirma.Name = "textBoxFirma";
            this.textBoxFirma.Size = new System.Drawing.Size(395, 25);
            this.textBoxFirma.TabIndex = 3;
            // 
            // labelFirma
            // 
            this.labelFirma.AutoSize = true;
            this.labelFirma.Font = new System.Drawing.Font("Arial", 11.25F);
            this.labelFirma.Location = new System.Drawing.Point(93, 372);
            this.labelFirma.Name = "labelFirma";
            this.labelFirma.Size = new System.Drawing.Size(46, 17);
            this.labelFirma.TabIndex = 9;
            this.labelFirma.Text = "Firma";
            // 
            // textBoxName
            // 
            this.textBoxName.Font = new System.Drawing.Font("Arial", 11.25F);
            this.textBoxName.Location = new System.Drawing.Point(96, 444);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(395, 25);
            this.textBoxName.TabIndex = 4;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Font = new System.Drawing.Font("Arial", 11.25F);
            this.labelName.Location = new System.Drawing.Point(94, 424);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(47, 17);
            this.labelName.TabIndex = 15;
            this.labelName.Text = "Name";
            // 
            // labelGueltigBis
            // 
            this.labelGueltigBis.AutoSize = true;
            this.labelGueltigBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGueltigBis.Location = new System.Drawing.Point(92, 578);
            this.labelGueltigBis.Name = "labelGueltigBis";
            this.labelGueltigBis.Size = new System.Drawing.Size(296, 24);
            this.labelGueltigBis.TabIndex = 17;
            this.labelGueltigBis.Text = "Die Lizenz ist noch 10 Tage gültig.";
            // 
            // buttonClose
            // 
            this.buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonClose.Location = new System.Drawing.Point(522, 530);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Padding = new System.Windows.Forms.Padding(12, 0, 5, 0);
            this.buttonClose.Size = new System.Drawing.Size(149, 41);
            this.buttonClose.TabIndex = 18;
            this.buttonClose.Text = "Schliessen";
            this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // textBoxLizenzAnzahl
            // 
            this.textBoxLizenzAnzahl.Font = new System.Drawing.Font("Arial", 11.25F);
            this.textBoxLizenzAnzahl.Location = new System.Drawing.Point(96, 495);
            this.textBoxLizenzAnzahl.Name = "textBoxLizenzAnzahl";
            this.textBoxLizenzAnzahl.Size = new System.Drawing.Size(395, 25);
            this.textBoxLizenzAnzahl.TabIndex = 19;
            // 
            // labelLizenzAnzahl
            // 
            this.labelLizenzAnzahl.AutoSize = true;
            this.labelLizenzAnzahl.Font = new System.Drawing.Font("Arial", 11.25F);
            this.labelLizenzAnzahl.Location = new System.Drawing.Point(94, 475);
            this.labelLizenzAnzahl.Name = "labelLizenzAnzahl";
            this.labelLizenzAnzahl.Size = new System.Drawing.Size(115, 17);
            this.labelLizenzAnzahl.TabIndex = 20;
            this.labelLizenzAnzahl.Text = "Anzahl Lizenzen";
            // 
            // textBoxEndDate
            // 
            this.textBoxEndDate.Font = new System.Drawing.Font("Arial", 11.25F);
            this.textBoxEndDate.Location = new System.Drawing.Point(96, 546);
            this.textBoxEndDate.Name = "textBoxEndDate";
            this.textBoxEndDate.Size = new System.Drawing.Size(395, 25);
            this.textBoxEndDate.TabIndex = 21;
            // 
            // labelEndDate
            // 
            this.labelEndDate.AutoSize = true;
            this.labelEndDate.Font = new System.Drawing.Font("Arial", 11.25F);
            this.labelEndDate.Location = new System.Drawing.Point(94, 526);
            this.labelEndDate.Name = "labelEndDate";
            this.labelEndDate.Size = new System.Drawing.Size(68, 17);
            this.labelEndDate.TabIndex = 22;
            this.labelEndDate.Text = "Gültig bis";
            // 
            // Lizenz
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(706, 608);
            this.Controls.Add(this.textBoxEndDate);
            this.Controls.Add(this.labelEndDate);
            this.Controls.Add(this.textBoxLizenzAnzahl);
            this.Controls.Add(this.labelLizenzAnzahl);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelGueltigBis);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxFirma);
            this.Controls.Add(this.labelFirma);
            this.Controls.Add(this.labelLizenzKey);
            this.Controls.Add(this.textBoxLizenzKey);
            this.Controls.Add(this.textBoxLizenzTyp);
            this.Controls.Add(this.buttonAktivieren);
            this.Controls.Add(this.labelLizenzTyp);
            this.Controls.Add(this.pictureBoxLizenz);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Lizenz";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lizenz";
            this.Load += new System.EventHandler(this.Lizenz_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
