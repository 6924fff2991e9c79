/*
 * Login dialog of the cloud mode, shown by LoginFactory.CheckLogin before the main window. It
 * checks user name and password through LoginFactory.IsUserPassword, which also blocks a user
 * whose session is still active on another computer; on success the dialog closes with OK and
 * LoginFactory holds the user. The dialog is filled from the constructor, else from the command
 * line (AutoLoginUser/AutoLoginPass, set by Program.Main; then the login runs by itself when the
 * dialog shows), else with the last user and, if it was saved, the last password. "Passwort
 * vergessen" opens PasswordLost. Abbrechen ends the program, since without a login the main window
 * never shows.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Controls;
using Core.Forms;
using Core.Utilities;
using DataAccess.DAL;

namespace Core.Login
{
    public class Login : Form
    {
        public static string AutoLoginUser = "";
        public static string AutoLoginPass = "";

        private IContainer components;
        private IUnitOfWork _unitOfWork = new UnitOfWork();
        private string _sprache = "DE";
        private readonly bool _autoLogin = false;
        private PictureBox pictureBoxLogin;
        private Label labelUser;
        private TextBox textBoxUser;
        private Label labelPass;
        private TextBox textBoxPass;
        private CheckBox checkBoxSavePass;
        private LinkLabel linkLabelPassLost;
        private Button buttonLogin;
        private Button buttonCancel;

        public Login(string user, string pass)
        {
            InitializeComponent();

            if (string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(AutoLoginUser))
            {
                user = AutoLoginUser;
                pass = AutoLoginPass;
                _autoLogin = true;
            }
            if (string.IsNullOrEmpty(user))
            {
                user = LoginFactory.GetLastLoginUser();
                pass = LoginFactory.GetLastLoginPass();
                checkBoxSavePass.Checked = !string.IsNullOrEmpty(pass);
            }
            textBoxUser.Text = user;
            textBoxPass.Text = pass ?? "";
        }

        private void Login_Load(object sender, EventArgs e)
        {
            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(this.Controls);
            StyleFactory.SetControlStyles(this.Controls);

            // The user's language is known only after the login, so the dialog speaks the
            // language of the operating system.
            this._sprache = System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpper();
            this.Text = SprachFactory.Get("Login", this._sprache);
            this.labelUser.Text = SprachFactory.Get("Benutzername", this._sprache);
            this.labelPass.Text = SprachFactory.Get("Passwort", this._sprache);
            this.checkBoxSavePass.Text = SprachFactory.Get("Passwort speichern", this._sprache);
            this.linkLabelPassLost.Text = SprachFactory.Get("Passwort vergessen", this._sprache);
            this.buttonLogin.Text = SprachFactory.Get("Login", this._sprache);
            this.buttonCancel.Text = SprachFactory.Get("Abbrechen", this._sprache);
            this.linkLabelPassLost.Visible = UnitOfWork.IsCloud();

            if (textBoxUser.Text != "") textBoxPass.Select();
        }

        private void Login_Shown(object sender, EventArgs e)
        {
            if (_autoLogin)
            {
                _login();
            }
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            _login();
        }

        private void _login()
        {
            var user = textBoxUser.Text.Trim();
            var pass = textBoxPass.Text;
            var login = new LoginFactory(_unitOfWork);

            Cursor.Current = Cursors.WaitCursor;
            var ok = login.IsUserPassword(user, pass);
            Cursor.Current = Cursors.Default;

            if (ok)
            {
                // A login from the command line is not remembered as the user's own.
                if (!_autoLogin)
                {
                    LoginFactory.SetLastLoginUser(user);
                    LoginFactory.SetLastLoginPass(checkBoxSavePass.Checked ? pass : "");
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }

            string msg;
            if (login.IsUserDeaktiviert(user))
                msg = "Der Benutzer '" + user + "' ist deaktiviert.";
            else if (!LoginFactory.IsUserName)
                msg = "Der Benutzer '" + user + "' ist nicht bekannt.";
            else if (LoginFactory.IsUserSession)
                msg = "Der Benutzer '" + user + "' ist bereits auf dem Computer '" + LoginFactory.UserSessionPC + "' angemeldet.{nl}Bitte melden Sie sich dort zuerst ab.";
            else
                msg = "Das Passwort ist nicht korrekt.";
            PrimeMsgBox.Show(msg, "Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
            textBoxPass.Select();
        }

        private void linkLabelPassLost_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var email = new LoginFactory(_unitOfWork).GetEmailFromUser(textBoxUser.Text.Trim());
            var lost = new PasswordLost(email);
            lost.ShowDialog(this);
            lost.Dispose();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            AppExitFactory.ApplicationExit(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter runs the login (AcceptButton), Escape the cancel (CancelButton); with ControlBox
        /// off the title bar offers no close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxLogin = new System.Windows.Forms.PictureBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.labelPass = new System.Windows.Forms.Label();
            this.textBoxPass = new System.Windows.Forms.TextBox();
            this.checkBoxSavePass = new System.Windows.Forms.CheckBox();
            this.linkLabelPassLost = new System.Windows.Forms.LinkLabel();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogin)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLogin
            // 
            this.pictureBoxLogin.Image = global::Core.Properties.Resources.Keys;
            this.pictureBoxLogin.Location = new System.Drawing.Point(27, 17);
            this.pictureBoxLogin.Name = "pictureBoxLogin";
            this.pictureBoxLogin.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxLogin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLogin.TabIndex = 20;
            this.pictureBoxLogin.TabStop = false;
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.Location = new System.Drawing.Point(92, 15);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(75, 13);
            this.labelUser.TabIndex = 21;
            this.labelUser.Text = "Benutzername";
            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new System.Drawing.Point(95, 32);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(236, 20);
            this.textBoxUser.TabIndex = 1;
            // 
            // labelPass
            // 
            this.labelPass.AutoSize = true;
            this.labelPass.Location = new System.Drawing.Point(92, 58);
            this.labelPass.Name = "labelPass";
            this.labelPass.Size = new System.Drawing.Size(50, 13);
            this.labelPass.TabIndex = 22;
            this.labelPass.Text = "Passwort";
            // 
            // textBoxPass
            // 
            this.textBoxPass.Location = new System.Drawing.Point(95, 75);
            this.textBoxPass.Name = "textBoxPass";
            this.textBoxPass.PasswordChar = '*';
            this.textBoxPass.Size = new System.Drawing.Size(236, 20);
            this.textBoxPass.TabIndex = 2;
            // 
            // checkBoxSavePass
            // 
            this.checkBoxSavePass.AutoSize = true;
            this.checkBoxSavePass.Location = new System.Drawing.Point(95, 103);
            this.checkBoxSavePass.Name = "checkBoxSavePass";
            this.checkBoxSavePass.Size = new System.Drawing.Size(118, 17);
            this.checkBoxSavePass.TabIndex = 3;
            this.checkBoxSavePass.Text = "Passwort speichern";
            this.checkBoxSavePass.UseVisualStyleBackColor = true;
            // 
            // linkLabelPassLost
            // 
            this.linkLabelPassLost.AutoSize = true;
            this.linkLabelPassLost.Location = new System.Drawing.Point(92, 127);
            this.linkLabelPassLost.Name = "linkLabelPassLost";
            this.linkLabelPassLost.Size = new System.Drawing.Size(101, 13);
            this.linkLabelPassLost.TabIndex = 6;
            this.linkLabelPassLost.TabStop = true;
            this.linkLabelPassLost.Text = "Passwort vergessen";
            this.linkLabelPassLost.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelPassLost_LinkClicked);
            // 
            // buttonLogin
            // 
            this.buttonLogin.Location = new System.Drawing.Point(95, 152);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(92, 27);
            this.buttonLogin.TabIndex = 4;
            this.buttonLogin.Text = "Login";
            this.buttonLogin.UseVisualStyleBackColor = true;
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(193, 152);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(92, 27);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // Login
            // 
            this.AcceptButton = this.buttonLogin;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(361, 197);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.linkLabelPassLost);
            this.Controls.Add(this.checkBoxSavePass);
            this.Controls.Add(this.textBoxPass);
            this.Controls.Add(this.labelPass);
            this.Controls.Add(this.textBoxUser);
            this.Controls.Add(this.labelUser);
            this.Controls.Add(this.pictureBoxLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "Login";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.Load += new System.EventHandler(this.Login_Load);
            this.Shown += new System.EventHandler(this.Login_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogin)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
