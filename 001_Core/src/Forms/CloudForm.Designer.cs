namespace Core.Forms
{
    partial class CloudForm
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
            Syncfusion.Windows.Forms.MetroColorTable metroColorTable1 = new Syncfusion.Windows.Forms.MetroColorTable();
            Syncfusion.Windows.Forms.MetroColorTable metroColorTable2 = new Syncfusion.Windows.Forms.MetroColorTable();
            Syncfusion.Windows.Forms.MetroColorTable metroColorTable3 = new Syncfusion.Windows.Forms.MetroColorTable();
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonSqlExport = new System.Windows.Forms.Button();
            this.primeBrowserFileControl = new Core.Controls.PrimeBrowserFileControl();
            this.buttonSqlImport = new System.Windows.Forms.Button();
            this.buttonSetTestLogin = new System.Windows.Forms.Button();
            this.buttonAddFirma = new System.Windows.Forms.Button();
            this.buttonAddUser = new System.Windows.Forms.Button();
            this.buttonAddLogin = new System.Windows.Forms.Button();
            this.buttonMailLogin = new System.Windows.Forms.Button();
            this.primeMultiColumnComboBoxKontakte = new Core.Controls.PrimeMultiColumnComboBox();
            this.primeMultiColumnKunden = new Core.Controls.PrimeMultiColumnComboBox();
            this.primeMultiColumnUser = new Core.Controls.PrimeMultiColumnComboBox();
            this.buttonUserDisable = new System.Windows.Forms.Button();
            this.buttonPassReset = new System.Windows.Forms.Button();
            this.buttonFirmaDisable = new System.Windows.Forms.Button();
            this.checkBoxUserFromGroup = new System.Windows.Forms.CheckBox();
            this.checkBoxNotShowDisable = new System.Windows.Forms.CheckBox();
            this.buttonFirmaEnable = new System.Windows.Forms.Button();
            this.buttonUserEnable = new System.Windows.Forms.Button();
            this.labelAnzahlUser = new System.Windows.Forms.Label();
            this.labelAnzahlKunden = new System.Windows.Forms.Label();
            this.buttonMailSperrung = new System.Windows.Forms.Button();
            this.buttonKuendigung = new System.Windows.Forms.Button();
            this.buttonConfigCloud = new System.Windows.Forms.Button();
            this.buttonConfigMigriert = new System.Windows.Forms.Button();
            this.buttonSqlMigrieren = new System.Windows.Forms.Button();
            this.buttonResetSession = new System.Windows.Forms.Button();
            this.buttonReload = new System.Windows.Forms.Button();
            this.buttonAboCheck = new System.Windows.Forms.Button();
            this.buttonSetPassword = new System.Windows.Forms.Button();
            this.buttonSetKundenNr = new System.Windows.Forms.Button();
            this.buttonEndDate = new System.Windows.Forms.Button();
            this.buttonEndDateUser = new System.Windows.Forms.Button();
            this.buttonDelKunde = new System.Windows.Forms.Button();
            this.buttonKundeInfo = new System.Windows.Forms.Button();
            this.buttonDeleteAlte = new System.Windows.Forms.Button();
            this.buttonDelUser = new System.Windows.Forms.Button();
            this.buttonActivKundenExport = new System.Windows.Forms.Button();
            this.buttonGutschein = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.primeMultiColumnComboBoxKontakte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.primeMultiColumnKunden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.primeMultiColumnUser)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonExit.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonExit.Location = new System.Drawing.Point(782, 415);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(127, 41);
            this.buttonExit.TabIndex = 11;
            this.buttonExit.Text = "Schliessen";
            this.buttonExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonExit.UseVisualStyleBackColor = false;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonSqlExport
            // 
            this.buttonSqlExport.Location = new System.Drawing.Point(68, 343);
            this.buttonSqlExport.Name = "buttonSqlExport";
            this.buttonSqlExport.Size = new System.Drawing.Size(110, 43);
            this.buttonSqlExport.TabIndex = 37;
            this.buttonSqlExport.Text = "SQL Export";
            this.buttonSqlExport.UseVisualStyleBackColor = true;
            this.buttonSqlExport.Click += new System.EventHandler(this.buttonSqlExport_Click);
            // 
            // primeBrowserFileControl
            // 
            this.primeBrowserFileControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.primeBrowserFileControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.primeBrowserFileControl.Filter = "";
            this.primeBrowserFileControl.Location = new System.Drawing.Point(69, 317);
            this.primeBrowserFileControl.Name = "primeBrowserFileControl";
            this.primeBrowserFileControl.Size = new System.Drawing.Size(782, 20);
            this.primeBrowserFileControl.TabIndex = 38;
            this.primeBrowserFileControl.Value = "";
            // 
            // buttonSqlImport
            // 
            this.buttonSqlImport.Location = new System.Drawing.Point(475, 343);
            this.buttonSqlImport.Name = "buttonSqlImport";
            this.buttonSqlImport.Size = new System.Drawing.Size(171, 43);
            this.buttonSqlImport.TabIndex = 39;
            this.buttonSqlImport.Text = "SQL Import";
            this.buttonSqlImport.UseVisualStyleBackColor = true;
            this.buttonSqlImport.Click += new System.EventHandler(this.buttonSqlImport_Click);
            // 
            // buttonSetTestLogin
            // 
            this.buttonSetTestLogin.Location = new System.Drawing.Point(69, 169);
            this.buttonSetTestLogin.Name = "buttonSetTestLogin";
            this.buttonSetTestLogin.Size = new System.Drawing.Size(109, 26);
            this.buttonSetTestLogin.TabIndex = 51;
            this.buttonSetTestLogin.Text = "Kunde öffnen";
            this.buttonSetTestLogin.UseVisualStyleBackColor = true;
            this.buttonSetTestLogin.Click += new System.EventHandler(this.buttonSetTestLogin_Click);
            // 
            // buttonAddFirma
            // 
            this.buttonAddFirma.Location = new System.Drawing.Point(184, 169);
            this.buttonAddFirma.Name = "buttonAddFirma";
            this.buttonAddFirma.Size = new System.Drawing.Size(117, 26);
            this.buttonAddFirma.TabIndex = 52;
            this.buttonAddFirma.Text = "Add Firma";
            this.buttonAddFirma.UseVisualStyleBackColor = true;
            this.buttonAddFirma.Click += new System.EventHandler(this.buttonAddFirma_Click);
            // 
            // buttonAddUser
            // 
            this.buttonAddUser.Location = new System.Drawing.Point(307, 169);
            this.buttonAddUser.Name = "buttonAddUser";
            this.buttonAddUser.Size = new System.Drawing.Size(109, 26);
            this.buttonAddUser.TabIndex = 53;
            this.buttonAddUser.Text = "Add User";
            this.buttonAddUser.UseVisualStyleBackColor = true;
            this.buttonAddUser.Click += new System.EventHandler(this.buttonAddUser_Click);
            // 
            // buttonAddLogin
            // 
            this.buttonAddLogin.Location = new System.Drawing.Point(69, 78);
            this.buttonAddLogin.Name = "buttonAddLogin";
            this.buttonAddLogin.Size = new System.Drawing.Size(109, 26);
            this.buttonAddLogin.TabIndex = 60;
            this.buttonAddLogin.Text = "Add Login";
            this.buttonAddLogin.UseVisualStyleBackColor = true;
            this.buttonAddLogin.Click += new System.EventHandler(this.buttonAddLogin_Click);
            // 
            // buttonMailLogin
            // 
            this.buttonMailLogin.Location = new System.Drawing.Point(307, 78);
            this.buttonMailLogin.Name = "buttonMailLogin";
            this.buttonMailLogin.Size = new System.Drawing.Size(109, 26);
            this.buttonMailLogin.TabIndex = 66;
            this.buttonMailLogin.Text = "Mail Login";
            this.buttonMailLogin.UseVisualStyleBackColor = true;
            this.buttonMailLogin.Click += new System.EventHandler(this.buttonMailLogin_Click);
            // 
            // primeMultiColumnComboBoxKontakte
            // 
            this.primeMultiColumnComboBoxKontakte.AutoComplete = false;
            this.primeMultiColumnComboBoxKontakte.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.primeMultiColumnComboBoxKontakte.BeforeTouchSize = new System.Drawing.Size(782, 24);
            this.primeMultiColumnComboBoxKontakte.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.primeMultiColumnComboBoxKontakte.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.primeMultiColumnComboBoxKontakte.FlatStyle = Syncfusion.Windows.Forms.Tools.ComboFlatStyle.Flat;
            this.primeMultiColumnComboBoxKontakte.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.primeMultiColumnComboBoxKontakte.ForeColor = System.Drawing.Color.Black;
            this.primeMultiColumnComboBoxKontakte.Location = new System.Drawing.Point(69, 48);
            this.primeMultiColumnComboBoxKontakte.MatchFirstCharacterOnly = false;
            this.primeMultiColumnComboBoxKontakte.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.primeMultiColumnComboBoxKontakte.Name = "primeMultiColumnComboBoxKontakte";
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
            this.primeMultiColumnComboBoxKontakte.ScrollMetroColorTable = metroColorTable1;
            this.primeMultiColumnComboBoxKontakte.Size = new System.Drawing.Size(782, 24);
            this.primeMultiColumnComboBoxKontakte.Style = Syncfusion.Windows.Forms.VisualStyle.Metro;
            this.primeMultiColumnComboBoxKontakte.TabIndex = 67;
            this.primeMultiColumnComboBoxKontakte.UseBackColor = true;
            this.primeMultiColumnComboBoxKontakte.SelectedIndexChanging += new Syncfusion.Windows.Forms.Tools.SelectedIndexChangingHandler(this.primeMultiColumnComboBoxKontakte_SelectedIndexChanging);
            // 
            // primeMultiColumnKunden
            // 
            this.primeMultiColumnKunden.AutoComplete = false;
            this.primeMultiColumnKunden.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.primeMultiColumnKunden.BeforeTouchSize = new System.Drawing.Size(782, 24);
            this.primeMultiColumnKunden.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.primeMultiColumnKunden.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.primeMultiColumnKunden.FlatStyle = Syncfusion.Windows.Forms.Tools.ComboFlatStyle.Flat;
            this.primeMultiColumnKunden.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.primeMultiColumnKunden.ForeColor = System.Drawing.Color.Black;
            this.primeMultiColumnKunden.Location = new System.Drawing.Point(69, 139);
            this.primeMultiColumnKunden.MatchFirstCharacterOnly = false;
            this.primeMultiColumnKunden.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.primeMultiColumnKunden.Name = "primeMultiColumnKunden";
            metroColorTable2.ArrowChecked = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(149)))), ((int)(((byte)(152)))));
            metroColorTable2.ArrowCheckedBorderColor = System.Drawing.Color.Empty;
            metroColorTable2.ArrowInActive = System.Drawing.Color.White;
            metroColorTable2.ArrowNormal = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(198)))), ((int)(((byte)(198)))));
            metroColorTable2.ArrowNormalBackGround = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(198)))), ((int)(((byte)(198)))));
            metroColorTable2.ArrowNormalBorderColor = System.Drawing.Color.Empty;
            metroColorTable2.ArrowPushed = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable2.ArrowPushedBackGround = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable2.ArrowPushedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable2.ScrollerBackground = System.Drawing.Color.White;
            metroColorTable2.ThumbChecked = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(149)))), ((int)(((byte)(152)))));
            metroColorTable2.ThumbCheckedBorderColor = System.Drawing.Color.Empty;
            metroColorTable2.ThumbInActive = System.Drawing.Color.White;
            metroColorTable2.ThumbNormal = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(198)))), ((int)(((byte)(198)))));
            metroColorTable2.ThumbNormalBorderColor = System.Drawing.Color.Empty;
            metroColorTable2.ThumbPushed = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable2.ThumbPushedBorder = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable2.ThumbPushedBorderColor = System.Drawing.Color.Empty;
            this.primeMultiColumnKunden.ScrollMetroColorTable = metroColorTable2;
            this.primeMultiColumnKunden.Size = new System.Drawing.Size(782, 24);
            this.primeMultiColumnKunden.Style = Syncfusion.Windows.Forms.VisualStyle.Metro;
            this.primeMultiColumnKunden.TabIndex = 68;
            this.primeMultiColumnKunden.UseBackColor = true;
            this.primeMultiColumnKunden.SelectedIndexChanged += new System.EventHandler(this.primeMultiColumnKunden_SelectedIndexChanged);
            // 
            // primeMultiColumnUser
            // 
            this.primeMultiColumnUser.AutoComplete = false;
            this.primeMultiColumnUser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.primeMultiColumnUser.BeforeTouchSize = new System.Drawing.Size(782, 24);
            this.primeMultiColumnUser.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.primeMultiColumnUser.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(176)))), ((int)(((byte)(199)))));
            this.primeMultiColumnUser.FlatStyle = Syncfusion.Windows.Forms.Tools.ComboFlatStyle.Flat;
            this.primeMultiColumnUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.primeMultiColumnUser.ForeColor = System.Drawing.Color.Black;
            this.primeMultiColumnUser.Location = new System.Drawing.Point(69, 228);
            this.primeMultiColumnUser.MatchFirstCharacterOnly = false;
            this.primeMultiColumnUser.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.primeMultiColumnUser.Name = "primeMultiColumnUser";
            metroColorTable3.ArrowChecked = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(149)))), ((int)(((byte)(152)))));
            metroColorTable3.ArrowCheckedBorderColor = System.Drawing.Color.Empty;
            metroColorTable3.ArrowInActive = System.Drawing.Color.White;
            metroColorTable3.ArrowNormal = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(198)))), ((int)(((byte)(198)))));
            metroColorTable3.ArrowNormalBackGround = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(198)))), ((int)(((byte)(198)))));
            metroColorTable3.ArrowNormalBorderColor = System.Drawing.Color.Empty;
            metroColorTable3.ArrowPushed = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable3.ArrowPushedBackGround = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable3.ArrowPushedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable3.ScrollerBackground = System.Drawing.Color.White;
            metroColorTable3.ThumbChecked = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(149)))), ((int)(((byte)(152)))));
            metroColorTable3.ThumbCheckedBorderColor = System.Drawing.Color.Empty;
            metroColorTable3.ThumbInActive = System.Drawing.Color.White;
            metroColorTable3.ThumbNormal = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(198)))), ((int)(((byte)(198)))));
            metroColorTable3.ThumbNormalBorderColor = System.Drawing.Color.Empty;
            metroColorTable3.ThumbPushed = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable3.ThumbPushedBorder = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(89)))), ((int)(((byte)(90)))));
            metroColorTable3.ThumbPushedBorderColor = System.Drawing.Color.Empty;
            this.primeMultiColumnUser.ScrollMetroColorTable = metroColorTable3;
            this.primeMultiColumnUser.Size = new System.Drawing.Size(782, 24);
            this.primeMultiColumnUser.Style = Syncfusion.Windows.Forms.VisualStyle.Metro;
            this.primeMultiColumnUser.TabIndex = 69;
            this.primeMultiColumnUser.UseBackColor = true;
            // 
            // buttonUserDisable
            // 
            this.buttonUserDisable.Location = new System.Drawing.Point(69, 258);
            this.buttonUserDisable.Name = "buttonUserDisable";
            this.buttonUserDisable.Size = new System.Drawing.Size(84, 26);
            this.buttonUserDisable.TabIndex = 70;
            this.buttonUserDisable.Text = "Disable";
            this.buttonUserDisable.UseVisualStyleBackColor = true;
            this.buttonUserDisable.Click += new System.EventHandler(this.buttonUserDisable_Click);
            // 
            // buttonPassReset
            // 
            this.buttonPassReset.Location = new System.Drawing.Point(252, 258);
            this.buttonPassReset.Name = "buttonPassReset";
            this.buttonPassReset.Size = new System.Drawing.Size(109, 26);
            this.buttonPassReset.TabIndex = 71;
            this.buttonPassReset.Text = "Reset Password";
            this.buttonPassReset.UseVisualStyleBackColor = true;
            this.buttonPassReset.Click += new System.EventHandler(this.buttonPassReset_Click);
            // 
            // buttonFirmaDisable
            // 
            this.buttonFirmaDisable.Location = new System.Drawing.Point(422, 169);
            this.buttonFirmaDisable.Name = "buttonFirmaDisable";
            this.buttonFirmaDisable.Size = new System.Drawing.Size(109, 26);
            this.buttonFirmaDisable.TabIndex = 72;
            this.buttonFirmaDisable.Text = "Disable";
            this.buttonFirmaDisable.UseVisualStyleBackColor = true;
            this.buttonFirmaDisable.Click += new System.EventHandler(this.buttonFirmaDisable_Click);
            // 
            // checkBoxUserFromGroup
            // 
            this.checkBoxUserFromGroup.AutoSize = true;
            this.checkBoxUserFromGroup.Checked = true;
            this.checkBoxUserFromGroup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUserFromGroup.Location = new System.Drawing.Point(747, 258);
            this.checkBoxUserFromGroup.Name = "checkBoxUserFromGroup";
            this.checkBoxUserFromGroup.Size = new System.Drawing.Size(107, 17);
            this.checkBoxUserFromGroup.TabIndex = 73;
            this.checkBoxUserFromGroup.Text = "User von Gruppe";
            this.checkBoxUserFromGroup.UseVisualStyleBackColor = true;
            this.checkBoxUserFromGroup.CheckedChanged += new System.EventHandler(this.checkBoxUserFromGroup_CheckedChanged);
            // 
            // checkBoxNotShowDisable
            // 
            this.checkBoxNotShowDisable.AutoSize = true;
            this.checkBoxNotShowDisable.Location = new System.Drawing.Point(707, 117);
            this.checkBoxNotShowDisable.Name = "checkBoxNotShowDisable";
            this.checkBoxNotShowDisable.Size = new System.Drawing.Size(141, 17);
            this.checkBoxNotShowDisable.TabIndex = 74;
            this.checkBoxNotShowDisable.Text = "Deaktivierte ausblenden";
            this.checkBoxNotShowDisable.UseVisualStyleBackColor = true;
            this.checkBoxNotShowDisable.CheckedChanged += new System.EventHandler(this.checkBoxNotShowDisable_CheckedChanged);
            // 
            // buttonFirmaEnable
            // 
            this.buttonFirmaEnable.Location = new System.Drawing.Point(537, 169);
            this.buttonFirmaEnable.Name = "buttonFirmaEnable";
            this.buttonFirmaEnable.Size = new System.Drawing.Size(109, 26);
            this.buttonFirmaEnable.TabIndex = 75;
            this.buttonFirmaEnable.Text = "Enable";
            this.buttonFirmaEnable.UseVisualStyleBackColor = true;
            this.buttonFirmaEnable.Click += new System.EventHandler(this.buttonFirmaEnable_Click);
            // 
            // buttonUserEnable
            // 
            this.buttonUserEnable.Location = new System.Drawing.Point(159, 258);
            this.buttonUserEnable.Name = "buttonUserEnable";
            this.buttonUserEnable.Size = new System.Drawing.Size(87, 26);
            this.buttonUserEnable.TabIndex = 76;
            this.buttonUserEnable.Text = "Enable";
            this.buttonUserEnable.UseVisualStyleBackColor = true;
            this.buttonUserEnable.Click += new System.EventHandler(this.buttonUserEnable_Click);
            // 
            // labelAnzahlUser
            // 
            this.labelAnzahlUser.AutoSize = true;
            this.labelAnzahlUser.Location = new System.Drawing.Point(857, 232);
            this.labelAnzahlUser.Name = "labelAnzahlUser";
            this.labelAnzahlUser.Size = new System.Drawing.Size(13, 13);
            this.labelAnzahlUser.TabIndex = 77;
            this.labelAnzahlUser.Text = "0";
            // 
            // labelAnzahlKunden
            // 
            this.labelAnzahlKunden.AutoSize = true;
            this.labelAnzahlKunden.Location = new System.Drawing.Point(857, 143);
            this.labelAnzahlKunden.Name = "labelAnzahlKunden";
            this.labelAnzahlKunden.Size = new System.Drawing.Size(13, 13);
            this.labelAnzahlKunden.TabIndex = 78;
            this.labelAnzahlKunden.Text = "0";
            // 
            // buttonMailSperrung
            // 
            this.buttonMailSperrung.Location = new System.Drawing.Point(743, 78);
            this.buttonMailSperrung.Name = "buttonMailSperrung";
            this.buttonMailSperrung.Size = new System.Drawing.Size(109, 26);
            this.buttonMailSperrung.TabIndex = 79;
            this.buttonMailSperrung.Text = "Mail Sperrung";
            this.buttonMailSperrung.UseVisualStyleBackColor = true;
            this.buttonMailSperrung.Click += new System.EventHandler(this.buttonMailSperrung_Click);
            // 
            // buttonKuendigung
            // 
            this.buttonKuendigung.Location = new System.Drawing.Point(652, 196);
            this.buttonKuendigung.Name = "buttonKuendigung";
            this.buttonKuendigung.Size = new System.Drawing.Size(199, 26);
            this.buttonKuendigung.TabIndex = 80;
            this.buttonKuendigung.Text = "Kündigung";
            this.buttonKuendigung.UseVisualStyleBackColor = true;
            this.buttonKuendigung.Click += new System.EventHandler(this.buttonKuendigung_Click);
            // 
            // buttonConfigCloud
            // 
            this.buttonConfigCloud.Location = new System.Drawing.Point(184, 78);
            this.buttonConfigCloud.Name = "buttonConfigCloud";
            this.buttonConfigCloud.Size = new System.Drawing.Size(117, 26);
            this.buttonConfigCloud.TabIndex = 81;
            this.buttonConfigCloud.Text = "Conf Cloud";
            this.buttonConfigCloud.UseVisualStyleBackColor = true;
            this.buttonConfigCloud.Click += new System.EventHandler(this.buttonConfigCloud_Click);
            // 
            // buttonConfigMigriert
            // 
            this.buttonConfigMigriert.Location = new System.Drawing.Point(422, 78);
            this.buttonConfigMigriert.Name = "buttonConfigMigriert";
            this.buttonConfigMigriert.Size = new System.Drawing.Size(117, 26);
            this.buttonConfigMigriert.TabIndex = 82;
            this.buttonConfigMigriert.Text = "Conf Clear";
            this.buttonConfigMigriert.UseVisualStyleBackColor = true;
            this.buttonConfigMigriert.Click += new System.EventHandler(this.buttonConfigMigriert_Click);
            // 
            // buttonSqlMigrieren
            // 
            this.buttonSqlMigrieren.Location = new System.Drawing.Point(237, 343);
            this.buttonSqlMigrieren.Name = "buttonSqlMigrieren";
            this.buttonSqlMigrieren.Size = new System.Drawing.Size(171, 43);
            this.buttonSqlMigrieren.TabIndex = 86;
            this.buttonSqlMigrieren.Text = "SQL Migrieren";
            this.buttonSqlMigrieren.UseVisualStyleBackColor = true;
            this.buttonSqlMigrieren.Click += new System.EventHandler(this.buttonSqlMigrieren_Click);
            // 
            // buttonResetSession
            // 
            this.buttonResetSession.Location = new System.Drawing.Point(367, 258);
            this.buttonResetSession.Name = "buttonResetSession";
            this.buttonResetSession.Size = new System.Drawing.Size(91, 26);
            this.buttonResetSession.TabIndex = 87;
            this.buttonResetSession.Text = "Del Session";
            this.buttonResetSession.UseVisualStyleBackColor = true;
            this.buttonResetSession.Click += new System.EventHandler(this.buttonResetSession_Click);
            // 
            // buttonReload
            // 
            this.buttonReload.Location = new System.Drawing.Point(68, 413);
            this.buttonReload.Name = "buttonReload";
            this.buttonReload.Size = new System.Drawing.Size(110, 43);
            this.buttonReload.TabIndex = 88;
            this.buttonReload.Text = "Reload";
            this.buttonReload.UseVisualStyleBackColor = true;
            this.buttonReload.Click += new System.EventHandler(this.buttonReload_Click);
            // 
            // buttonAboCheck
            // 
            this.buttonAboCheck.Location = new System.Drawing.Point(237, 413);
            this.buttonAboCheck.Name = "buttonAboCheck";
            this.buttonAboCheck.Size = new System.Drawing.Size(110, 43);
            this.buttonAboCheck.TabIndex = 89;
            this.buttonAboCheck.Text = "Abo Update";
            this.buttonAboCheck.UseVisualStyleBackColor = true;
            this.buttonAboCheck.Click += new System.EventHandler(this.buttonAboCheck_Click);
            // 
            // buttonSetPassword
            // 
            this.buttonSetPassword.Location = new System.Drawing.Point(464, 258);
            this.buttonSetPassword.Name = "buttonSetPassword";
            this.buttonSetPassword.Size = new System.Drawing.Size(90, 26);
            this.buttonSetPassword.TabIndex = 90;
            this.buttonSetPassword.Text = "Set Password";
            this.buttonSetPassword.UseVisualStyleBackColor = true;
            this.buttonSetPassword.Click += new System.EventHandler(this.buttonSetPassword_Click);
            // 
            // buttonSetKundenNr
            // 
            this.buttonSetKundenNr.Location = new System.Drawing.Point(652, 169);
            this.buttonSetKundenNr.Name = "buttonSetKundenNr";
            this.buttonSetKundenNr.Size = new System.Drawing.Size(109, 26);
            this.buttonSetKundenNr.TabIndex = 91;
            this.buttonSetKundenNr.Text = "Set KundenNr";
            this.buttonSetKundenNr.UseVisualStyleBackColor = true;
            this.buttonSetKundenNr.Click += new System.EventHandler(this.buttonSetKundenNr_Click);
            // 
            // buttonEndDate
            // 
            this.buttonEndDate.Location = new System.Drawing.Point(767, 169);
            this.buttonEndDate.Name = "buttonEndDate";
            this.buttonEndDate.Size = new System.Drawing.Size(84, 26);
            this.buttonEndDate.TabIndex = 92;
            this.buttonEndDate.Text = "Aktiv bis";
            this.buttonEndDate.UseVisualStyleBackColor = true;
            this.buttonEndDate.Click += new System.EventHandler(this.ButtonEndDate_Click);
            // 
            // buttonEndDateUser
            // 
            this.buttonEndDateUser.Location = new System.Drawing.Point(657, 258);
            this.buttonEndDateUser.Name = "buttonEndDateUser";
            this.buttonEndDateUser.Size = new System.Drawing.Size(84, 26);
            this.buttonEndDateUser.TabIndex = 93;
            this.buttonEndDateUser.Text = "Aktiv bis";
            this.buttonEndDateUser.UseVisualStyleBackColor = true;
            this.buttonEndDateUser.Click += new System.EventHandler(this.buttonEndDateUser_Click);
            // 
            // buttonDelKunde
            // 
            this.buttonDelKunde.Location = new System.Drawing.Point(767, 351);
            this.buttonDelKunde.Name = "buttonDelKunde";
            this.buttonDelKunde.Size = new System.Drawing.Size(84, 26);
            this.buttonDelKunde.TabIndex = 94;
            this.buttonDelKunde.Text = "Del Kunde";
            this.buttonDelKunde.UseVisualStyleBackColor = true;
            this.buttonDelKunde.Click += new System.EventHandler(this.buttonDelKunde_Click);
            // 
            // buttonKundeInfo
            // 
            this.buttonKundeInfo.Location = new System.Drawing.Point(677, 351);
            this.buttonKundeInfo.Name = "buttonKundeInfo";
            this.buttonKundeInfo.Size = new System.Drawing.Size(84, 26);
            this.buttonKundeInfo.TabIndex = 95;
            this.buttonKundeInfo.Text = "Info Kunde";
            this.buttonKundeInfo.UseVisualStyleBackColor = true;
            this.buttonKundeInfo.Click += new System.EventHandler(this.buttonKundeInfo_Click);
            // 
            // buttonDeleteAlte
            // 
            this.buttonDeleteAlte.Location = new System.Drawing.Point(768, 285);
            this.buttonDeleteAlte.Name = "buttonDeleteAlte";
            this.buttonDeleteAlte.Size = new System.Drawing.Size(84, 26);
            this.buttonDeleteAlte.TabIndex = 96;
            this.buttonDeleteAlte.Text = "Del Alte";
            this.buttonDeleteAlte.UseVisualStyleBackColor = true;
            this.buttonDeleteAlte.Click += new System.EventHandler(this.buttonDeleteAlte_Click);
            // 
            // buttonDelUser
            // 
            this.buttonDelUser.Location = new System.Drawing.Point(560, 258);
            this.buttonDelUser.Name = "buttonDelUser";
            this.buttonDelUser.Size = new System.Drawing.Size(91, 26);
            this.buttonDelUser.TabIndex = 97;
            this.buttonDelUser.Text = "Del User";
            this.buttonDelUser.UseVisualStyleBackColor = true;
            this.buttonDelUser.Click += new System.EventHandler(this.buttonDelUser_Click);
            // 
            // buttonActivKundenExport
            // 
            this.buttonActivKundenExport.Location = new System.Drawing.Point(475, 415);
            this.buttonActivKundenExport.Name = "buttonActivKundenExport";
            this.buttonActivKundenExport.Size = new System.Drawing.Size(119, 43);
            this.buttonActivKundenExport.TabIndex = 98;
            this.buttonActivKundenExport.Text = "Newsletter";
            this.buttonActivKundenExport.UseVisualStyleBackColor = true;
            this.buttonActivKundenExport.Click += new System.EventHandler(this.buttonActivKundenExport_Click);
            // 
            // buttonGutschein
            // 
            this.buttonGutschein.Location = new System.Drawing.Point(600, 415);
            this.buttonGutschein.Name = "buttonGutschein";
            this.buttonGutschein.Size = new System.Drawing.Size(119, 43);
            this.buttonGutschein.TabIndex = 99;
            this.buttonGutschein.Text = "Gutschein";
            this.buttonGutschein.UseVisualStyleBackColor = true;
            this.buttonGutschein.Click += new System.EventHandler(this.buttonGutschein_Click);
            // 
            // CloudForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonExit;
            this.ClientSize = new System.Drawing.Size(921, 468);
            this.Controls.Add(this.buttonGutschein);
            this.Controls.Add(this.buttonActivKundenExport);
            this.Controls.Add(this.buttonDelUser);
            this.Controls.Add(this.buttonDeleteAlte);
            this.Controls.Add(this.buttonKundeInfo);
            this.Controls.Add(this.buttonDelKunde);
            this.Controls.Add(this.buttonEndDateUser);
            this.Controls.Add(this.buttonEndDate);
            this.Controls.Add(this.buttonSetKundenNr);
            this.Controls.Add(this.buttonSetPassword);
            this.Controls.Add(this.buttonAboCheck);
            this.Controls.Add(this.buttonReload);
            this.Controls.Add(this.buttonResetSession);
            this.Controls.Add(this.buttonSqlMigrieren);
            this.Controls.Add(this.buttonConfigMigriert);
            this.Controls.Add(this.buttonConfigCloud);
            this.Controls.Add(this.buttonKuendigung);
            this.Controls.Add(this.buttonMailSperrung);
            this.Controls.Add(this.labelAnzahlKunden);
            this.Controls.Add(this.labelAnzahlUser);
            this.Controls.Add(this.buttonUserEnable);
            this.Controls.Add(this.buttonFirmaEnable);
            this.Controls.Add(this.checkBoxNotShowDisable);
            this.Controls.Add(this.checkBoxUserFromGroup);
            this.Controls.Add(this.buttonFirmaDisable);
            this.Controls.Add(this.buttonPassReset);
            this.Controls.Add(this.buttonUserDisable);
            this.Controls.Add(this.primeMultiColumnUser);
            this.Controls.Add(this.primeMultiColumnKunden);
            this.Controls.Add(this.primeMultiColumnComboBoxKontakte);
            this.Controls.Add(this.buttonMailLogin);
            this.Controls.Add(this.buttonAddLogin);
            this.Controls.Add(this.buttonAddUser);
            this.Controls.Add(this.buttonAddFirma);
            this.Controls.Add(this.buttonSetTestLogin);
            this.Controls.Add(this.buttonSqlImport);
            this.Controls.Add(this.primeBrowserFileControl);
            this.Controls.Add(this.buttonSqlExport);
            this.Controls.Add(this.buttonExit);
            this.Name = "CloudForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cloud Verwaltung";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CloudForm_FormClosed);
            this.Load += new System.EventHandler(this.CloudForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.primeMultiColumnComboBoxKontakte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.primeMultiColumnKunden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.primeMultiColumnUser)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Button buttonSqlExport;
        private Core.Controls.PrimeBrowserFileControl primeBrowserFileControl;
        private System.Windows.Forms.Button buttonSqlImport;
        private System.Windows.Forms.Button buttonSetTestLogin;
        private System.Windows.Forms.Button buttonAddFirma;
        private System.Windows.Forms.Button buttonAddUser;
        private System.Windows.Forms.Button buttonAddLogin;
        private System.Windows.Forms.Button buttonMailLogin;
        private Core.Controls.PrimeMultiColumnComboBox primeMultiColumnComboBoxKontakte;
        private Core.Controls.PrimeMultiColumnComboBox primeMultiColumnKunden;
        private Core.Controls.PrimeMultiColumnComboBox primeMultiColumnUser;
        private System.Windows.Forms.Button buttonUserDisable;
        private System.Windows.Forms.Button buttonPassReset;
        private System.Windows.Forms.Button buttonFirmaDisable;
        private System.Windows.Forms.CheckBox checkBoxUserFromGroup;
        private System.Windows.Forms.CheckBox checkBoxNotShowDisable;
        private System.Windows.Forms.Button buttonFirmaEnable;
        private System.Windows.Forms.Button buttonUserEnable;
        private System.Windows.Forms.Label labelAnzahlUser;
        private System.Windows.Forms.Label labelAnzahlKunden;
        private System.Windows.Forms.Button buttonMailSperrung;
        private System.Windows.Forms.Button buttonKuendigung;
        private System.Windows.Forms.Button buttonConfigCloud;
        private System.Windows.Forms.Button buttonConfigMigriert;
        private System.Windows.Forms.Button buttonSqlMigrieren;
        private System.Windows.Forms.Button buttonResetSession;
        private System.Windows.Forms.Button buttonReload;
        private System.Windows.Forms.Button buttonAboCheck;
        private System.Windows.Forms.Button buttonSetPassword;
        private System.Windows.Forms.Button buttonSetKundenNr;
        private System.Windows.Forms.Button buttonEndDate;
        private System.Windows.Forms.Button buttonEndDateUser;
        private System.Windows.Forms.Button buttonDelKunde;
        private System.Windows.Forms.Button buttonKundeInfo;
        private System.Windows.Forms.Button buttonDeleteAlte;
        private System.Windows.Forms.Button buttonDelUser;
        private System.Windows.Forms.Button buttonActivKundenExport;
        private System.Windows.Forms.Button buttonGutschein;
    }
}
