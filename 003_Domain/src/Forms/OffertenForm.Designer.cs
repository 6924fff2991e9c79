namespace Domain.Forms
{
    partial class OffertenForm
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

        private void InitializeComponent()
        {
            Syncfusion.Windows.Forms.MetroColorTable metroColorTable1 = new Syncfusion.Windows.Forms.MetroColorTable();
            this.buttonSaveExit = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOfferteCreate = new System.Windows.Forms.Button();
            this.buttonArtikelAdd = new System.Windows.Forms.Button();
            this.groupBoxOfferte = new System.Windows.Forms.GroupBox();
            this.buttonEditKontakt = new System.Windows.Forms.Button();
            this.buttonStammArtikelEdit = new System.Windows.Forms.Button();
            this.checkBoxUnterschrift = new System.Windows.Forms.CheckBox();
            this.buttonStammArtikelAdd = new System.Windows.Forms.Button();
            this.checkBoxSendMail = new System.Windows.Forms.CheckBox();
            this.buttonAddKontakt = new System.Windows.Forms.Button();
            this.buttonEditTexte = new System.Windows.Forms.Button();
            this.editControl = new Core.Controls.EditControl();
            this.groupBoxOffertArtikel = new System.Windows.Forms.GroupBox();
            this.checkBoxSubTotal = new System.Windows.Forms.CheckBox();
            this.artikelUserControl = new Domain.Controls.OfferteArtikelUserControl();
            this.primeMultiColumnComboBoxArtikel = new Core.Controls.PrimeMultiColumnComboBox();
            this.buttonRechnungCreate = new System.Windows.Forms.Button();
            this.buttonAuftragsbestaetigung = new System.Windows.Forms.Button();
            this.linkLabelAnleitung = new System.Windows.Forms.LinkLabel();
            this.groupBoxOfferte.SuspendLayout();
            this.groupBoxOffertArtikel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primeMultiColumnComboBoxArtikel)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonSaveExit
            // 
            this.buttonSaveExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSaveExit.Location = new System.Drawing.Point(842, 708);
            this.buttonSaveExit.Name = "buttonSaveExit";
            this.buttonSaveExit.Size = new System.Drawing.Size(127, 41);
            this.buttonSaveExit.TabIndex = 12;
            this.buttonSaveExit.Text = "Speichern";
            this.buttonSaveExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSaveExit.UseVisualStyleBackColor = false;
            this.buttonSaveExit.Click += new System.EventHandler(this.buttonSaveExit_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(975, 708);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(127, 41);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOfferteCreate
            // 
            this.buttonOfferteCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOfferteCreate.Location = new System.Drawing.Point(449, 708);
            this.buttonOfferteCreate.Name = "buttonOfferteCreate";
            this.buttonOfferteCreate.Size = new System.Drawing.Size(163, 41);
            this.buttonOfferteCreate.TabIndex = 15;
            this.buttonOfferteCreate.Text = "Offerte erstellen";
            this.buttonOfferteCreate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOfferteCreate.UseVisualStyleBackColor = false;
            this.buttonOfferteCreate.Click += new System.EventHandler(this.buttonOfferteCreate_Click);
            // 
            // buttonArtikelAdd
            // 
            this.buttonArtikelAdd.Location = new System.Drawing.Point(401, 30);
            this.buttonArtikelAdd.Name = "buttonArtikelAdd";
            this.buttonArtikelAdd.Size = new System.Drawing.Size(157, 26);
            this.buttonArtikelAdd.TabIndex = 19;
            this.buttonArtikelAdd.Text = "Artikel hinzufügen";
            this.buttonArtikelAdd.UseVisualStyleBackColor = true;
            this.buttonArtikelAdd.Click += new System.EventHandler(this.buttonArtikelAdd_Click);
            // 
            // groupBoxOfferte
            // 
            this.groupBoxOfferte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxOfferte.Controls.Add(this.buttonEditKontakt);
            this.groupBoxOfferte.Controls.Add(this.buttonStammArtikelEdit);
            this.groupBoxOfferte.Controls.Add(this.checkBoxUnterschrift);
            this.groupBoxOfferte.Controls.Add(this.buttonStammArtikelAdd);
            this.groupBoxOfferte.Controls.Add(this.checkBoxSendMail);
            this.groupBoxOfferte.Controls.Add(this.buttonAddKontakt);
            this.groupBoxOfferte.Controls.Add(this.buttonEditTexte);
            this.groupBoxOfferte.Controls.Add(this.editControl);
            this.groupBoxOfferte.Controls.Add(this.groupBoxOffertArtikel);
            this.groupBoxOfferte.Location = new System.Drawing.Point(12, 28);
            this.groupBoxOfferte.Name = "groupBoxOfferte";
            this.groupBoxOfferte.Size = new System.Drawing.Size(1090, 674);
            this.groupBoxOfferte.TabIndex = 19;
            this.groupBoxOfferte.TabStop = false;
            // 
            // buttonEditKontakt
            // 
            this.buttonEditKontakt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditKontakt.Location = new System.Drawing.Point(905, 127);
            this.buttonEditKontakt.Name = "buttonEditKontakt";
            this.buttonEditKontakt.Size = new System.Drawing.Size(179, 33);
            this.buttonEditKontakt.TabIndex = 803;
            this.buttonEditKontakt.Text = "Empfänger bearbeiten";
            this.buttonEditKontakt.UseVisualStyleBackColor = true;
            this.buttonEditKontakt.Click += new System.EventHandler(this.buttonEditKontakt_Click);
            // 
            // buttonStammArtikelEdit
            // 
            this.buttonStammArtikelEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStammArtikelEdit.Location = new System.Drawing.Point(905, 199);
            this.buttonStammArtikelEdit.Name = "buttonStammArtikelEdit";
            this.buttonStammArtikelEdit.Size = new System.Drawing.Size(179, 33);
            this.buttonStammArtikelEdit.TabIndex = 805;
            this.buttonStammArtikelEdit.Text = "Stammartikel bearbeiten";
            this.buttonStammArtikelEdit.UseVisualStyleBackColor = true;
            this.buttonStammArtikelEdit.Click += new System.EventHandler(this.buttonStammArtikelEdit_Click);
            // 
            // checkBoxUnterschrift
            // 
            this.checkBoxUnterschrift.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxUnterschrift.Location = new System.Drawing.Point(907, 263);
            this.checkBoxUnterschrift.Name = "checkBoxUnterschrift";
            this.checkBoxUnterschrift.Size = new System.Drawing.Size(133, 20);
            this.checkBoxUnterschrift.TabIndex = 807;
            this.checkBoxUnterschrift.Text = "Unterschriftsbild";
            this.checkBoxUnterschrift.UseVisualStyleBackColor = true;
            // 
            // buttonStammArtikelAdd
            // 
            this.buttonStammArtikelAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStammArtikelAdd.Location = new System.Drawing.Point(905, 163);
            this.buttonStammArtikelAdd.Name = "buttonStammArtikelAdd";
            this.buttonStammArtikelAdd.Size = new System.Drawing.Size(179, 33);
            this.buttonStammArtikelAdd.TabIndex = 804;
            this.buttonStammArtikelAdd.Text = "Stammartikel erstellen";
            this.buttonStammArtikelAdd.UseVisualStyleBackColor = true;
            this.buttonStammArtikelAdd.Click += new System.EventHandler(this.buttonStammArtikelAdd_Click);
            // 
            // checkBoxSendMail
            // 
            this.checkBoxSendMail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxSendMail.Location = new System.Drawing.Point(907, 242);
            this.checkBoxSendMail.Name = "checkBoxSendMail";
            this.checkBoxSendMail.Size = new System.Drawing.Size(133, 20);
            this.checkBoxSendMail.TabIndex = 806;
            this.checkBoxSendMail.Text = "Per Mail senden";
            this.checkBoxSendMail.UseVisualStyleBackColor = true;
            this.checkBoxSendMail.CheckedChanged += new System.EventHandler(this.checkBoxSendMail_CheckedChanged);
            // 
            // buttonAddKontakt
            // 
            this.buttonAddKontakt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddKontakt.Location = new System.Drawing.Point(905, 91);
            this.buttonAddKontakt.Name = "buttonAddKontakt";
            this.buttonAddKontakt.Size = new System.Drawing.Size(179, 33);
            this.buttonAddKontakt.TabIndex = 802;
            this.buttonAddKontakt.Text = "Empfänger erstellen";
            this.buttonAddKontakt.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAddKontakt.UseVisualStyleBackColor = true;
            this.buttonAddKontakt.Click += new System.EventHandler(this.buttonAddKontakt_Click);
            // 
            // buttonEditTexte
            // 
            this.buttonEditTexte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditTexte.Location = new System.Drawing.Point(905, 55);
            this.buttonEditTexte.Name = "buttonEditTexte";
            this.buttonEditTexte.Size = new System.Drawing.Size(179, 33);
            this.buttonEditTexte.TabIndex = 801;
            this.buttonEditTexte.Text = "Texte bearbeiten";
            this.buttonEditTexte.UseVisualStyleBackColor = true;
            this.buttonEditTexte.Click += new System.EventHandler(this.buttonEditTexte_Click);
            // 
            // editControl
            // 
            this.editControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editControl.AutoScroll = true;
            this.editControl.Data = null;
            this.editControl.Location = new System.Drawing.Point(22, 39);
            this.editControl.Name = "editControl";
            this.editControl.Size = new System.Drawing.Size(893, 256);
            this.editControl.TabIndex = 0;
            this.editControl.DataChanged += new System.EventHandler(this.editControl_DataChanged);
            this.editControl.ComboBoxChanged += new System.EventHandler(this.editControl_ComboBoxChanged);
            // 
            // groupBoxOffertArtikel
            // 
            this.groupBoxOffertArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxOffertArtikel.Controls.Add(this.checkBoxSubTotal);
            this.groupBoxOffertArtikel.Controls.Add(this.artikelUserControl);
            this.groupBoxOffertArtikel.Controls.Add(this.primeMultiColumnComboBoxArtikel);
            this.groupBoxOffertArtikel.Controls.Add(this.buttonArtikelAdd);
            this.groupBoxOffertArtikel.Location = new System.Drawing.Point(6, 291);
            this.groupBoxOffertArtikel.Name = "groupBoxOffertArtikel";
            this.groupBoxOffertArtikel.Padding = new System.Windows.Forms.Padding(0);
            this.groupBoxOffertArtikel.Size = new System.Drawing.Size(1078, 377);
            this.groupBoxOffertArtikel.TabIndex = 20;
            this.groupBoxOffertArtikel.TabStop = false;
            // 
            // checkBoxSubTotal
            // 
            this.checkBoxSubTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxSubTotal.Location = new System.Drawing.Point(901, 18);
            this.checkBoxSubTotal.Name = "checkBoxSubTotal";
            this.checkBoxSubTotal.Size = new System.Drawing.Size(176, 20);
            this.checkBoxSubTotal.TabIndex = 810;
            this.checkBoxSubTotal.Text = "Zwischentotal nach Titel";
            this.checkBoxSubTotal.UseVisualStyleBackColor = true;
            this.checkBoxSubTotal.CheckedChanged += new System.EventHandler(this.CheckBoxSubTotal_CheckedChanged);
            // 
            // artikelUserControl
            // 
            this.artikelUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.artikelUserControl.AutoScroll = true;
            this.artikelUserControl.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.artikelUserControl.Location = new System.Drawing.Point(13, 62);
            this.artikelUserControl.Margin = new System.Windows.Forms.Padding(0);
            this.artikelUserControl.Name = "artikelUserControl";
            this.artikelUserControl.Size = new System.Drawing.Size(1059, 309);
            this.artikelUserControl.TabIndex = 14;
            this.artikelUserControl.WrapContents = false;
            // 
            // primeMultiColumnComboBoxArtikel
            // 
            this.primeMultiColumnComboBoxArtikel.AutoComplete = false;
            this.primeMultiColumnComboBoxArtikel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.primeMultiColumnComboBoxArtikel.BeforeTouchSize = new System.Drawing.Size(377, 24);
            this.primeMultiColumnComboBoxArtikel.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.primeMultiColumnComboBoxArtikel.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.primeMultiColumnComboBoxArtikel.FlatStyle = Syncfusion.Windows.Forms.Tools.ComboFlatStyle.Flat;
            this.primeMultiColumnComboBoxArtikel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.primeMultiColumnComboBoxArtikel.ForeColor = System.Drawing.Color.Black;
            this.primeMultiColumnComboBoxArtikel.Location = new System.Drawing.Point(18, 31);
            this.primeMultiColumnComboBoxArtikel.MatchFirstCharacterOnly = false;
            this.primeMultiColumnComboBoxArtikel.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.primeMultiColumnComboBoxArtikel.Name = "primeMultiColumnComboBoxArtikel";
            metroColorTable1.ArrowChecked = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(149)))), ((int)(((byte)(152)))));
            metroColorTable1.ArrowCheckedBorderColor = System.Drawing.Color.Empty;
            metroColorTable1.ArrowInActive = System.Drawing.Color.White;
            metroColorTable1.ArrowNormal = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(198)))), ((int)(((byte)(198)))));
            metroColorTable1.ArrowNormalBackGround = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(198)))), ((int)(((byte)(198)))));
            metroColorTable1.ArrowNormalBorderColor = System.Drawing.Color.Empty;
            metroColorTable1.ArrowPushed = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable1.ArrowPushedBackGround = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable1.ArrowPushedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable1.ScrollerBackground = System.Drawing.Color.White;
            metroColorTable1.ThumbChecked = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(149)))), ((int)(((byte)(152)))));
            metroColorTable1.ThumbCheckedBorderColor = System.Drawing.Color.Empty;
            metroColorTable1.ThumbInActive = System.Drawing.Color.White;
            metroColorTable1.ThumbNormal = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(198)))), ((int)(((byte)(198)))));
            metroColorTable1.ThumbNormalBorderColor = System.Drawing.Color.Empty;
            metroColorTable1.ThumbPushed = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable1.ThumbPushedBorder = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable1.ThumbPushedBorderColor = System.Drawing.Color.Empty;
            this.primeMultiColumnComboBoxArtikel.ScrollMetroColorTable = metroColorTable1;
            this.primeMultiColumnComboBoxArtikel.Size = new System.Drawing.Size(377, 24);
            this.primeMultiColumnComboBoxArtikel.Style = Syncfusion.Windows.Forms.VisualStyle.Office2007;
            this.primeMultiColumnComboBoxArtikel.TabIndex = 18;
            this.primeMultiColumnComboBoxArtikel.UseBackColor = true;
            // 
            // buttonRechnungCreate
            // 
            this.buttonRechnungCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRechnungCreate.Location = new System.Drawing.Point(12, 708);
            this.buttonRechnungCreate.Name = "buttonRechnungCreate";
            this.buttonRechnungCreate.Size = new System.Drawing.Size(225, 41);
            this.buttonRechnungCreate.TabIndex = 20;
            this.buttonRechnungCreate.Text = "Neue Rechnung erstellen";
            this.buttonRechnungCreate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonRechnungCreate.UseVisualStyleBackColor = false;
            this.buttonRechnungCreate.Click += new System.EventHandler(this.buttonRechnungCreate_Click);
            // 
            // buttonAuftragsbestaetigung
            // 
            this.buttonAuftragsbestaetigung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAuftragsbestaetigung.Location = new System.Drawing.Point(618, 708);
            this.buttonAuftragsbestaetigung.Name = "buttonAuftragsbestaetigung";
            this.buttonAuftragsbestaetigung.Size = new System.Drawing.Size(190, 41);
            this.buttonAuftragsbestaetigung.TabIndex = 21;
            this.buttonAuftragsbestaetigung.Text = "Auftragsbestätigung";
            this.buttonAuftragsbestaetigung.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAuftragsbestaetigung.UseVisualStyleBackColor = false;
            this.buttonAuftragsbestaetigung.Click += new System.EventHandler(this.buttonAuftragsbestaetigung_Click);
            // 
            // linkLabelAnleitung
            // 
            this.linkLabelAnleitung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelAnleitung.AutoSize = true;
            this.linkLabelAnleitung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelAnleitung.Location = new System.Drawing.Point(1051, 10);
            this.linkLabelAnleitung.Name = "linkLabelAnleitung";
            this.linkLabelAnleitung.Size = new System.Drawing.Size(51, 13);
            this.linkLabelAnleitung.TabIndex = 30;
            this.linkLabelAnleitung.TabStop = true;
            this.linkLabelAnleitung.Text = "Anleitung";
            this.linkLabelAnleitung.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAnleitung_LinkClicked);
            // 
            // OffertenForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1114, 761);
            this.Controls.Add(this.linkLabelAnleitung);
            this.Controls.Add(this.buttonAuftragsbestaetigung);
            this.Controls.Add(this.buttonRechnungCreate);
            this.Controls.Add(this.groupBoxOfferte);
            this.Controls.Add(this.buttonOfferteCreate);
            this.Controls.Add(this.buttonSaveExit);
            this.Controls.Add(this.buttonCancel);
            this.KeyPreview = true;
            this.Name = "OffertenForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Offerte";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OffertenForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OffertenForm_FormClosed);
            this.Load += new System.EventHandler(this.OffertenForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OffertenForm_KeyUp);
            this.groupBoxOfferte.ResumeLayout(false);
            this.groupBoxOffertArtikel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.primeMultiColumnComboBoxArtikel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonSaveExit;
        private System.Windows.Forms.Button buttonCancel;
        private Domain.Controls.OfferteArtikelUserControl artikelUserControl;
        private System.Windows.Forms.Button buttonOfferteCreate;
        private System.Windows.Forms.Button buttonArtikelAdd;
        private Core.Controls.PrimeMultiColumnComboBox primeMultiColumnComboBoxArtikel;
        private System.Windows.Forms.GroupBox groupBoxOfferte;
        private System.Windows.Forms.GroupBox groupBoxOffertArtikel;
        private Core.Controls.EditControl editControl;
        private System.Windows.Forms.Button buttonRechnungCreate;
        private System.Windows.Forms.Button buttonAuftragsbestaetigung;
        private System.Windows.Forms.Button buttonEditTexte;
        private System.Windows.Forms.CheckBox checkBoxSendMail;
        private System.Windows.Forms.Button buttonAddKontakt;
        private System.Windows.Forms.Button buttonStammArtikelAdd;
        private System.Windows.Forms.Button buttonStammArtikelEdit;
        private System.Windows.Forms.CheckBox checkBoxUnterschrift;
        private System.Windows.Forms.Button buttonEditKontakt;
        private System.Windows.Forms.LinkLabel linkLabelAnleitung;
        private System.Windows.Forms.CheckBox checkBoxSubTotal;
    }
}
