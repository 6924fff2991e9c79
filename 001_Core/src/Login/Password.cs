/*
 * Changes the logged-in user's password after checking the current one and a fixed password
 * policy. The save handler runs its checks in order: current password, then policy, then new
 * differing from current, then both new entries matching. The first failure colours the offending
 * labels red, shows a message and leaves the dialog open. Only when every check passes does it
 * store the new password through LoginFactory and close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataAccess.DAL;
using DataAccess.Models;
using Core.Forms;
using Core.Controls;
using Core.Utilities;

namespace Core.Login
{
    public class Password : Form
    {
        private IContainer components;
        /// <summary>
        /// A unit of work owned by this dialog, passed to LoginFactory for both the password check
        /// and the update.
        /// </summary>
        private IUnitOfWork _unitOfWork = new UnitOfWork();
        private PictureBox pictureBoxLizenz;
        private TextBox textBoxOldPass;
        private Label labelOldPass;
        private TextBox textBoxNewPass;
        private Label labelNewPass;
        private Button buttonLogin;
        private Button buttonCancel;
        private TextBox textBoxNewPass2;
        private Label labelNewPass2;

        public Password()
        {
            InitializeComponent();
        }

        private void Password_Load(object sender, EventArgs e)
        {
            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(this.Controls);
            StyleFactory.SetControlStyles(this.Controls);
        }

        private void buttonSpeichern_Click(object sender, EventArgs e)
        {
            var otherFunctions = new LoginFactory(_unitOfWork);
            if (!otherFunctions.IsPassword(textBoxOldPass.Text))
            {
                // Red marks the field at fault; every branch resets the other labels to black so
                // colours from an earlier attempt do not linger.
                labelOldPass.ForeColor = Color.Red;
                labelNewPass.ForeColor = Color.Black;
                labelNewPass2.ForeColor = Color.Black;
                PrimeMsgBox.Show("Das aktuelle Passwort ist nicht korrekt.",
                    "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Passwortrichtlinien
            int minLength = 6;
            char[] zahlen = new char[10] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            char[] sonderZeichen = new char[34] { '!', '\\', '\"', '\'', '#', '$', '%', '&', '/', '(', ')', '=', 
                '?', '*', '-', '+', '(', ')', '[', ']', '{', '}', '>', '<', '@', '.', ',', ':', ';', '~', '^', '`', '|', '¦' };
            // The new password needs at least minLength characters, a character that ToLower
            // changes, a digit and one listed special character. The case test only rejects text
            // ToLower leaves unchanged, so it requires an uppercase letter: "abcdef1!" fails it,
            // "Abcdef1!" passes all four tests, and "ABCDEF1!" also passes.
            if (textBoxNewPass.Text.Length < minLength ||
                textBoxNewPass.Text.ToLower() == textBoxNewPass.Text ||
                textBoxNewPass.Text.IndexOfAny(sonderZeichen) == -1 ||
                textBoxNewPass.Text.IndexOfAny(zahlen) == -1)
            {
                labelOldPass.ForeColor = Color.Black;
                labelNewPass.ForeColor = Color.Red;
                labelNewPass2.ForeColor = Color.Black;
                // Only the first failed rule is reported, tested as length, case, digit, then
                // special character; for "Ab1!" (4 characters) the length message appears although
                // the other rules hold.
                if (textBoxNewPass.Text.Length < minLength)
                {
                    PrimeMsgBox.Show("Das neue Passwort muss minimum " + minLength + " Zeichen lang sein",
                        "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (textBoxNewPass.Text.ToLower() == textBoxNewPass.Text)
                {
                    PrimeMsgBox.Show("Das neue Passwort muss aus gross und klein Buchstaben bestehen.", "Fehler",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (textBoxNewPass.Text.IndexOfAny(zahlen) == -1)
                {
                    PrimeMsgBox.Show("Das neue Passwort muss minimum eine Zahl enthalten.", "Fehler",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (textBoxNewPass.Text.IndexOfAny(sonderZeichen) == -1)
                {
                    PrimeMsgBox.Show("Das neue Passwort muss ein Sonderzeichen enthalten.{nl}z.B. (?$.,%!&#=*@:;)", "Fehler",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (textBoxOldPass.Text == textBoxNewPass.Text)
            {
                labelOldPass.ForeColor = Color.Red;
                labelNewPass.ForeColor = Color.Red;
                labelNewPass2.ForeColor = Color.Black;
                PrimeMsgBox.Show("Das aktuelle und neue Passwort sind identisch.",
                    "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (textBoxNewPass.Text != textBoxNewPass2.Text)
            {
                labelOldPass.ForeColor = Color.Black;
                labelNewPass.ForeColor = Color.Red;
                labelNewPass2.ForeColor = Color.Red;
                PrimeMsgBox.Show("Die neuen Passwörter sind nicht identisch.",
                    "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                labelOldPass.ForeColor = Color.Black;
                labelNewPass.ForeColor = Color.Black;
                labelNewPass2.ForeColor = Color.Black;
                // Only this branch stores anything; every failure branch leaves the dialog open
                // with the entered text kept.
                otherFunctions.SetPassword(textBoxNewPass.Text);
                PrimeMsgBox.Show("Das Passwort wurde angepasst.",
                    "Passwort", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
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
        /// AcceptButton makes Enter run the save handler and CancelButton makes Escape run the
        /// cancel handler; with ControlBox off, the title bar offers no close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxLizenz = new System.Windows.Forms.PictureBox();
            this.textBoxOldPass = new System.Windows.Forms.TextBox();
            this.labelOldPass = new System.Windows.Forms.Label();
            this.textBoxNewPass = new System.Windows.Forms.TextBox();
            this.labelNewPass = new System.Windows.Forms.Label();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxNewPass2 = new System.Windows.Forms.TextBox();
            this.labelNewPass2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLizenz
            // 
            this.pictureBoxLizenz.Image = global::Core.Properties.Resources.Keys;
            this.pictureBoxLizenz.Location = new System.Drawing.Point(27, 17);
            this.pictureBoxLizenz.Name = "pictureBoxLizenz";
            this.pictureBoxLizenz.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxLizenz.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLizenz.TabIndex = 24;
            this.pictureBoxLizenz.TabStop = false;
            // 
            // textBoxOldPass
            // 
            this.textBoxOldPass.Location = new System.Drawing.Point(95, 32);
            this.textBoxOldPass.Name = "textBoxOldPass";
            this.textBoxOldPass.PasswordChar = '*';
            this.textBoxOldPass.Size = new System.Drawing.Size(236, 20);
            this.textBoxOldPass.TabIndex = 1;
            // 
            // labelOldPass
            // 
            this.labelOldPass.AutoSize = true;
            this.labelOldPass.Location = new System.Drawing.Point(92, 15);
            this.labelOldPass.Name = "labelOldPass";
            this.labelOldPass.Size = new System.Drawing.Size(96, 13);
            this.labelOldPass.TabIndex = 26;
            this.labelOldPass.Text = "Aktuelles Passwort";
            // 
            // textBoxNewPass
            // 
            this.textBoxNewPass.Location = new System.Drawing.Point(95, 75);
            this.textBoxNewPass.Name = "textBoxNewPass";
            this.textBoxNewPass.PasswordChar = '*';
            this.textBoxNewPass.Size = new System.Drawing.Size(236, 20);
            this.textBoxNewPass.TabIndex = 2;
            // 
            // labelNewPass
            // 
            this.labelNewPass.AutoSize = true;
            this.labelNewPass.Location = new System.Drawing.Point(91, 58);
            this.labelNewPass.Name = "labelNewPass";
            this.labelNewPass.Size = new System.Drawing.Size(84, 13);
            this.labelNewPass.TabIndex = 28;
            this.labelNewPass.Text = "Neues Passwort";
            // 
            // buttonLogin
            // 
            this.buttonLogin.Location = new System.Drawing.Point(95, 157);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(92, 27);
            this.buttonLogin.TabIndex = 4;
            this.buttonLogin.Text = "Speichern";
            this.buttonLogin.UseVisualStyleBackColor = true;
            this.buttonLogin.Click += new System.EventHandler(this.buttonSpeichern_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(193, 157);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(92, 27);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxNewPass2
            // 
            this.textBoxNewPass2.Location = new System.Drawing.Point(94, 117);
            this.textBoxNewPass2.Name = "textBoxNewPass2";
            this.textBoxNewPass2.PasswordChar = '*';
            this.textBoxNewPass2.Size = new System.Drawing.Size(236, 20);
            this.textBoxNewPass2.TabIndex = 3;
            // 
            // labelNewPass2
            // 
            this.labelNewPass2.AutoSize = true;
            this.labelNewPass2.Location = new System.Drawing.Point(90, 100);
            this.labelNewPass2.Name = "labelNewPass2";
            this.labelNewPass2.Size = new System.Drawing.Size(151, 13);
            this.labelNewPass2.TabIndex = 30;
            this.labelNewPass2.Text = "Wiederholung neues Passwort";
            // 
            // Password
            // 
            this.AcceptButton = this.buttonLogin;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(361, 202);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxNewPass2);
            this.Controls.Add(this.labelNewPass2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.textBoxNewPass);
            this.Controls.Add(this.labelNewPass);
            this.Controls.Add(this.textBoxOldPass);
            this.Controls.Add(this.labelOldPass);
            this.Controls.Add(this.pictureBoxLizenz);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "Password";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Passwort ändern";
            this.Load += new System.EventHandler(this.Password_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
