/*
 * Shows a small dialog where the user enters an e-mail address and asks for a new password to be
 * mailed to it. Login_Load styles the controls and localizes the captions for the machine's
 * installed UI language. Only after that does it copy the address given to the constructor into
 * the text box. Clicking send passes the address to LoginFactory only when UnitOfWork.IsCloud() is
 * true. Success shows a confirmation and closes the form; failure shows an error and leaves the
 * form open for another try.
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
  public class PasswordLost : Form
  {
    private IContainer components;
    private TextBox textBoxEmail;
    private Label labelEmail;
    private Button buttonSend;
    private Button buttonCancel;
    private IUnitOfWork _unitOfWork = new UnitOfWork();
    private string _sprache = "DE";
    private readonly string _email = "";
    public PasswordLost( string email = "")
    {
      InitializeComponent();
      this._email = email;
      // Preset to Cancel, and the send path closes without changing it, so a ShowDialog caller
      // sees Cancel whichever button ended the dialog.
      this.DialogResult = DialogResult.Cancel;
    }

    private void Login_Load(object sender, EventArgs e)
    {

      StyleFactory.SetWindowColor(this);
      SprachFactory.SetControlText(this.Controls);
      StyleFactory.SetControlStyles(this.Controls);

      // Replaces the "DE" default with the uppercased installed UI language, e.g. "en" becomes
      // "EN", before the three captions below are looked up with it.
      this._sprache = System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpper();
      this.Text = SprachFactory.Get("Passwort vergessen", this._sprache);
      this.labelEmail.Text = SprachFactory.Get("Ihre E-Mail-Adresse", this._sprache);
      this.buttonSend.Text = SprachFactory.Get("Passwort senden", this._sprache);
      this.textBoxEmail.Text = _email;
    }

    private void buttonSend_Click(object sender, EventArgs e)
    {
      if (UnitOfWork.IsCloud())
      {
        var login = new LoginFactory(_unitOfWork);
        if (login.SendNewPassword(this.textBoxEmail.Text))
        {
          PrimeMsgBox.Show("Das neue Passwort wurde Ihnen per Mail gesendet.", "Passwort vergessen", MessageBoxButtons.OK, MessageBoxIcon.Information);
          this.Close();
        }
        else
        {
          PrimeMsgBox.Show("Diese Email existiert nicht im System!", "Passwort vergessen", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.textBoxEmail = new System.Windows.Forms.TextBox();
      this.labelEmail = new System.Windows.Forms.Label();
      this.buttonSend = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();

      // textBoxEmail
      this.textBoxEmail.Location = new System.Drawing.Point(25, 40);
      this.textBoxEmail.Name = "textBoxEmail";
      this.textBoxEmail.Size = new System.Drawing.Size(270, 20);
      this.textBoxEmail.TabIndex = 1;

      // labelEmail
      this.labelEmail.AutoSize = true;
      this.labelEmail.Location = new System.Drawing.Point(22, 23);
      this.labelEmail.Name = "labelEmail";
      this.labelEmail.Size = new System.Drawing.Size(98, 13);
      this.labelEmail.TabIndex = 26;
      this.labelEmail.Text = "Ihre E-Mail-Adresse";

      // buttonSend
      this.buttonSend.Location = new System.Drawing.Point(25, 79);
      this.buttonSend.Name = "buttonSend";
      this.buttonSend.Size = new System.Drawing.Size(149, 34);
      this.buttonSend.TabIndex = 3;
      this.buttonSend.Text = "Passwort senden";
      this.buttonSend.UseVisualStyleBackColor = true;
      this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);

      // buttonCancel
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(180, 79);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(115, 34);
      this.buttonCancel.TabIndex = 27;
      this.buttonCancel.Text = "Abbrechen";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

      // PasswordLost
      this.AcceptButton = this.buttonSend;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(330, 137);
      this.ControlBox = false;
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonSend);
      this.Controls.Add(this.textBoxEmail);
      this.Controls.Add(this.labelEmail);

      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "PasswordLost";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Passwort vergessen";
      this.Load += new System.EventHandler(this.Login_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }

}
