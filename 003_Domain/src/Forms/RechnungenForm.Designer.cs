namespace Domain.Forms
{
    partial class RechnungenForm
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
            this.components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.MetroColorTable metroColorTable1 = new Syncfusion.Windows.Forms.MetroColorTable();
            this.buttonSaveExit = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.artikelUserControl = new Domain.Controls.RechnungArtikelUserControl();
            this.buttonRechnungCreate = new System.Windows.Forms.Button();
            this.buttonArtikelAdd = new System.Windows.Forms.Button();
            this.primeMultiColumnComboBoxArtikel = new Core.Controls.PrimeMultiColumnComboBox();
            this.groupBoxRechnung = new System.Windows.Forms.GroupBox();
            this.groupBoxRechnungArtikel = new System.Windows.Forms.GroupBox();
            this.editControl = new Core.Controls.EditControl();
            this.buttonQuittung = new System.Windows.Forms.Button();
            this.buttonMahnung = new System.Windows.Forms.Button();
            this.buttonLieferschein = new System.Windows.Forms.Button();
            this.buttonEsr = new System.Windows.Forms.Button();
            this.buttonRuestschein = new System.Windows.Forms.Button();
            this.contextMenuStripMahnung = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemErsteMahnung = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZweiteMahnung = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDritteMahnung = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonEditTexte = new System.Windows.Forms.Button();
            this.checkBoxSendMail = new System.Windows.Forms.CheckBox();
            this.buttonAddKontakt = new System.Windows.Forms.Button();
            this.buttonStammArtikelAdd = new System.Windows.Forms.Button();
            this.buttonStammArtikelEdit = new System.Windows.Forms.Button();
            this.checkBoxUnterschrift = new System.Windows.Forms.CheckBox();
            this.checkBoxEsr = new System.Windows.Forms.CheckBox();
            this.buttonEditKontakt = new System.Windows.Forms.Button();
            this.linkLabelAnleitung = new System.Windows.Forms.LinkLabel();
            this.checkBoxSubTotal = new System.Windows.Forms.CheckBox();
            this.groupBoxRechnung.SuspendLayout();
            this.groupBoxRechnungArtikel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primeMultiColumnComboBoxArtikel)).BeginInit();
            this.contextMenuStripMahnung.SuspendLayout();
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
            this.buttonSaveExit.UseVisualStyleBackColor = true;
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
            // buttonRechnungCreate
            // 
            this.buttonRechnungCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRechnungCreate.Location = new System.Drawing.Point(686, 708);
            this.buttonRechnungCreate.Name = "buttonRechnungCreate";
            this.buttonRechnungCreate.Size = new System.Drawing.Size(150, 41);
            this.buttonRechnungCreate.TabIndex = 15;
            this.buttonRechnungCreate.Text = "Rechnung erstellen";
            this.buttonRechnungCreate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonRechnungCreate.UseVisualStyleBackColor = true;
            this.buttonRechnungCreate.Click += new System.EventHandler(this.buttonRechnungCreate_Click);
            // 
            // buttonMahnung
            // 
            this.buttonMahnung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMahnung.Location = new System.Drawing.Point(555, 708);
            this.buttonMahnung.Name = "buttonMahnung";
            this.buttonMahnung.Size = new System.Drawing.Size(125, 41);
            this.buttonMahnung.TabIndex = 16;
            this.buttonMahnung.Text = "Mahnung";
            this.buttonMahnung.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonMahnung.UseVisualStyleBackColor = true;
            this.buttonMahnung.Click += new System.EventHandler(this.buttonMahnung_Click);
            // 
            // buttonQuittung
            // 
            this.buttonQuittung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonQuittung.Location = new System.Drawing.Point(424, 708);
            this.buttonQuittung.Name = "buttonQuittung";
            this.buttonQuittung.Size = new System.Drawing.Size(125, 41);
            this.buttonQuittung.TabIndex = 17;
            this.buttonQuittung.Text = "Quittung";
            this.buttonQuittung.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonQuittung.UseVisualStyleBackColor = true;
            this.buttonQuittung.Click += new System.EventHandler(this.buttonQuittung_Click);
            // 
            // buttonLieferschein
            // 
            this.buttonLieferschein.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLieferschein.Location = new System.Drawing.Point(293, 708);
            this.buttonLieferschein.Name = "buttonLieferschein";
            this.buttonLieferschein.Size = new System.Drawing.Size(125, 41);
            this.buttonLieferschein.TabIndex = 18;
            this.buttonLieferschein.Text = "Lieferschein";
            this.buttonLieferschein.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonLieferschein.UseVisualStyleBackColor = true;
            this.buttonLieferschein.Click += new System.EventHandler(this.buttonLieferschein_Click);
            // 
            // buttonEsr
            // 
            this.buttonEsr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonEsr.Location = new System.Drawing.Point(143, 708);
            this.buttonEsr.Name = "buttonEsr";
            this.buttonEsr.Size = new System.Drawing.Size(144, 41);
            this.buttonEsr.TabIndex = 21;
            this.buttonEsr.Text = "Einzahlungsschein";
            this.buttonEsr.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonEsr.UseVisualStyleBackColor = true;
            this.buttonEsr.Click += new System.EventHandler(this.buttonEsr_Click);
            // 
            // buttonRuestschein
            // 
            this.buttonRuestschein.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRuestschein.Location = new System.Drawing.Point(12, 708);
            this.buttonRuestschein.Name = "buttonRuestschein";
            this.buttonRuestschein.Size = new System.Drawing.Size(125, 41);
            this.buttonRuestschein.TabIndex = 22;
            this.buttonRuestschein.Text = "Rüstschein";
            this.buttonRuestschein.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonRuestschein.UseVisualStyleBackColor = true;
            this.buttonRuestschein.Click += new System.EventHandler(this.buttonRuestschein_Click);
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
            // groupBoxRechnung
            // 
            this.groupBoxRechnung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxRechnung.Controls.Add(this.buttonEditKontakt);
            this.groupBoxRechnung.Controls.Add(this.buttonStammArtikelEdit);
            this.groupBoxRechnung.Controls.Add(this.checkBoxEsr);
            this.groupBoxRechnung.Controls.Add(this.checkBoxUnterschrift);
            this.groupBoxRechnung.Controls.Add(this.buttonStammArtikelAdd);
            this.groupBoxRechnung.Controls.Add(this.checkBoxSendMail);
            this.groupBoxRechnung.Controls.Add(this.buttonAddKontakt);
            this.groupBoxRechnung.Controls.Add(this.buttonEditTexte);
            this.groupBoxRechnung.Controls.Add(this.editControl);
            this.groupBoxRechnung.Controls.Add(this.groupBoxRechnungArtikel);
            this.groupBoxRechnung.Location = new System.Drawing.Point(12, 28);
            this.groupBoxRechnung.Name = "groupBoxRechnung";
            this.groupBoxRechnung.Size = new System.Drawing.Size(1090, 674);
            this.groupBoxRechnung.TabIndex = 19;
            this.groupBoxRechnung.TabStop = false;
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
            // checkBoxEsr
            // 
            this.checkBoxEsr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxEsr.Checked = true;
            this.checkBoxEsr.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEsr.Location = new System.Drawing.Point(907, 271);
            this.checkBoxEsr.Name = "checkBoxEsr";
            this.checkBoxEsr.Size = new System.Drawing.Size(160, 18);
            this.checkBoxEsr.TabIndex = 808;
            this.checkBoxEsr.Text = "Mit Einzahlungsschein";
            this.checkBoxEsr.UseVisualStyleBackColor = true;
            // 
            // checkBoxUnterschrift
            // 
            this.checkBoxUnterschrift.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxUnterschrift.Location = new System.Drawing.Point(907, 253);
            this.checkBoxUnterschrift.Name = "checkBoxUnterschrift";
            this.checkBoxUnterschrift.Size = new System.Drawing.Size(160, 18);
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
            this.checkBoxSendMail.Location = new System.Drawing.Point(907, 235);
            this.checkBoxSendMail.Name = "checkBoxSendMail";
            this.checkBoxSendMail.Size = new System.Drawing.Size(160, 18);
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
            this.editControl.Size = new System.Drawing.Size(877, 252);
            this.editControl.TabIndex = 0;
            this.editControl.DataChanged += new System.EventHandler(this.editControl_DataChanged);
            this.editControl.ComboBoxChanged += new System.EventHandler(this.editControl_ComboBoxChanged);
            // 
            // groupBoxRechnungArtikel
            // 
            this.groupBoxRechnungArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxRechnungArtikel.Controls.Add(this.checkBoxSubTotal);
            this.groupBoxRechnungArtikel.Controls.Add(this.artikelUserControl);
            this.groupBoxRechnungArtikel.Controls.Add(this.primeMultiColumnComboBoxArtikel);
            this.groupBoxRechnungArtikel.Controls.Add(this.buttonArtikelAdd);
            this.groupBoxRechnungArtikel.Location = new System.Drawing.Point(6, 291);
            this.groupBoxRechnungArtikel.Name = "groupBoxRechnungArtikel";
            this.groupBoxRechnungArtikel.Padding = new System.Windows.Forms.Padding(0);
            this.groupBoxRechnungArtikel.Size = new System.Drawing.Size(1078, 377);
            this.groupBoxRechnungArtikel.TabIndex = 20;
            this.groupBoxRechnungArtikel.TabStop = false;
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
            // contextMenuStripMahnung
            // 
            this.contextMenuStripMahnung.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemErsteMahnung,
            this.toolStripMenuItemZweiteMahnung,
            this.toolStripMenuItemDritteMahnung});
            this.contextMenuStripMahnung.Name = "contextMenuStripMahnung";
            this.contextMenuStripMahnung.Size = new System.Drawing.Size(181, 70);
            // 
            // toolStripMenuItemErsteMahnung
            // 
            this.toolStripMenuItemErsteMahnung.Name = "toolStripMenuItemErsteMahnung";
            this.toolStripMenuItemErsteMahnung.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemErsteMahnung.Text = "1. Mahnung";
            this.toolStripMenuItemErsteMahnung.Click += new System.EventHandler(this.toolStripMenuItemErsteMahnung_Click);
            // 
            // toolStripMenuItemZweiteMahnung
            // 
            this.toolStripMenuItemZweiteMahnung.Name = "toolStripMenuItemZweiteMahnung";
            this.toolStripMenuItemZweiteMahnung.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemZweiteMahnung.Text = "2. Mahnung";
            this.toolStripMenuItemZweiteMahnung.Click += new System.EventHandler(this.toolStripMenuItemZweiteMahnung_Click);
            // 
            // toolStripMenuItemDritteMahnung
            // 
            this.toolStripMenuItemDritteMahnung.Name = "toolStripMenuItemDritteMahnung";
            this.toolStripMenuItemDritteMahnung.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemDritteMahnung.Text = "3. Mahnung";
            this.toolStripMenuItemDritteMahnung.Click += new System.EventHandler(this.toolStripMenuItemDritteMahnung_Click);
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
            // RechnungenForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1114, 761);
            this.Controls.Add(this.linkLabelAnleitung);
            this.Controls.Add(this.buttonRuestschein);
            this.Controls.Add(this.buttonEsr);
            this.Controls.Add(this.buttonLieferschein);
            this.Controls.Add(this.buttonQuittung);
            this.Controls.Add(this.buttonMahnung);
            this.Controls.Add(this.groupBoxRechnung);
            this.Controls.Add(this.buttonRechnungCreate);
            this.Controls.Add(this.buttonSaveExit);
            this.Controls.Add(this.buttonCancel);
            this.KeyPreview = true;
            this.Name = "RechnungenForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rechnung";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RechnungenForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RechnungenForm_FormClosed);
            this.Load += new System.EventHandler(this.RechnungenForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RechnungenForm_KeyUp);
            this.groupBoxRechnung.ResumeLayout(false);
            this.groupBoxRechnungArtikel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.primeMultiColumnComboBoxArtikel)).EndInit();
            this.contextMenuStripMahnung.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonSaveExit;
        private System.Windows.Forms.Button buttonCancel;
        private Domain.Controls.RechnungArtikelUserControl artikelUserControl;
        private System.Windows.Forms.Button buttonRechnungCreate;
        private System.Windows.Forms.Button buttonArtikelAdd;
        private Core.Controls.PrimeMultiColumnComboBox primeMultiColumnComboBoxArtikel;
        private System.Windows.Forms.GroupBox groupBoxRechnung;
        private System.Windows.Forms.GroupBox groupBoxRechnungArtikel;
        private Core.Controls.EditControl editControl;
        private System.Windows.Forms.Button buttonQuittung;
        private System.Windows.Forms.Button buttonMahnung;
        private System.Windows.Forms.Button buttonLieferschein;
        private System.Windows.Forms.Button buttonEsr;
        private System.Windows.Forms.Button buttonRuestschein;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMahnung;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemErsteMahnung;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZweiteMahnung;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDritteMahnung;
        private System.Windows.Forms.Button buttonEditTexte;
        private System.Windows.Forms.CheckBox checkBoxSendMail;
        private System.Windows.Forms.Button buttonAddKontakt;
        private System.Windows.Forms.Button buttonStammArtikelAdd;
        private System.Windows.Forms.Button buttonStammArtikelEdit;
        private System.Windows.Forms.CheckBox checkBoxUnterschrift;
        private System.Windows.Forms.CheckBox checkBoxEsr;
        private System.Windows.Forms.Button buttonEditKontakt;
        private System.Windows.Forms.LinkLabel linkLabelAnleitung;
        private System.Windows.Forms.CheckBox checkBoxSubTotal;
    }
}
