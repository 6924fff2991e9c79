/*
 * Yes/No prompt with a logo asking whether to recommend the product on Facebook; on Load the form
 * and its controls are passed to StyleFactory and SprachFactory. The answer reaches the caller
 * only as the dialog result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Controls;
using Core.Properties;
using Core.Utilities;

namespace Core.Forms
{
    public class FacebookForm : Form
    {
        private IContainer components;
        private Label labelInfoApp;
        private PictureBox pictureBoxInfo;
        private Button buttonNo;
        private Button buttonYes;

        public FacebookForm()
        {
            this.InitializeComponent();
        }


        private void Info_Load(object sender, EventArgs e)
        {
            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(this.Controls);
            StyleFactory.SetControlStyles(this.Controls);
        }

        /// <summary>
        /// Closing is all either handler does. ShowDialog returns the button's DialogResult, Yes
        /// here and No for the other button, and Enter and Escape map to these two buttons through
        /// AcceptButton and CancelButton.
        /// </summary>
        private void buttonYes_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonNo_Click(object sender, EventArgs e)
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
            this.labelInfoApp = new Label();
            this.pictureBoxInfo = new PictureBox();
            this.buttonNo = new Button();
            this.buttonYes = new Button();
            ((ISupportInitialize)this.pictureBoxInfo).BeginInit();
            base.SuspendLayout();
            this.labelInfoApp.Font = new Font("Arial", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelInfoApp.Location = new Point(0xda, 0x1c);
            this.labelInfoApp.Name = "labelInfoApp";
            this.labelInfoApp.Size = new Size(0x15c, 0x29);
            this.labelInfoApp.TabIndex = 0;
            this.labelInfoApp.Text = "Möchten Sie uns auf Facebook weiterempfehlen?";
            this.pictureBoxInfo.Image = Resources.facebook_logo;
            this.pictureBoxInfo.Location = new Point(0x16, 0x1c);
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.Size = new Size(0xa9, 0x41);
            this.pictureBoxInfo.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxInfo.TabIndex = 2;
            this.pictureBoxInfo.TabStop = false;
            this.buttonNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonNo.DialogResult = DialogResult.No;
            this.buttonNo.FlatStyle = FlatStyle.Popup;
            this.buttonNo.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonNo.Location = new Point(0x178, 0x48);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new Size(0x5c, 0x1c);
            this.buttonNo.TabIndex = 15;
            this.buttonNo.Text = "Nein";
            this.buttonNo.UseVisualStyleBackColor = true;
            this.buttonNo.Click += new EventHandler(this.buttonNo_Click);
            this.buttonYes.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonYes.DialogResult = DialogResult.Yes;
            this.buttonYes.FlatStyle = FlatStyle.Popup;
            this.buttonYes.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonYes.Location = new Point(0x116, 0x48);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new Size(0x5c, 0x1c);
            this.buttonYes.TabIndex = 10;
            this.buttonYes.Text = "Ja";
            this.buttonYes.UseVisualStyleBackColor = true;
            this.buttonYes.Click += new EventHandler(this.buttonYes_Click);
            base.AcceptButton = this.buttonYes;
            base.AutoScaleMode = AutoScaleMode.None;
            base.CancelButton = this.buttonNo;
            base.ClientSize = new Size(0x23a, 0x7d);
            base.ControlBox = false;
            base.Controls.Add(this.buttonYes);
            base.Controls.Add(this.buttonNo);
            base.Controls.Add(this.pictureBoxInfo);
            base.Controls.Add(this.labelInfoApp);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FacebookForm";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Empfehlen auf Facebook";
            base.Load += new EventHandler(this.Info_Load);
            ((ISupportInitialize)this.pictureBoxInfo).EndInit();
            base.ResumeLayout(false);
        }
    }
}
