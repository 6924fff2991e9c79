/*
 * Shows a fixed-size support dialog whose texts are set when it loads. With valid support or a
 * cloud installation it shows the configured support address and the machine's support ID;
 * otherwise it replaces the texts with a renewal notice whose link points at the maintenance order
 * address. Each link carries its target in LinkData, so one click handler opens whichever link is
 * present. A second link downloads a remote-maintenance program to the temp folder and starts it,
 * or reports that the download failed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Core.Controls;
using Core.License;
using Core.Settings;
using Core.Utilities;
using Application = System.Windows.Forms.Application;

namespace Core.Forms
{
    public class SupportForm : BaseForm
    {
        System.ComponentModel.IContainer components = null;
        private PictureBox pictureBoxLizenz;
        private Label labelSupport;
        private LinkLabel linkLabelSupport;
        private Label labelSupportId;
        private LinkLabel linkLabelOpenRemote;
        private Button buttonClose;

        public SupportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The shared style and text helpers run first, so every text assigned below overrides
        /// whatever they set.
        /// </summary>
        private void Support_Load(object sender, EventArgs e)
        {
            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(Controls);
            StyleFactory.SetControlStyles(Controls);

            var supportUrl = SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.Webseite, "").Replace("http://", "").Replace("https://", "") + "/support/";
            var supportLink = SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlSupport, "");

            linkLabelSupport.Text = supportUrl;
            linkLabelSupport.Links.Add(0, supportLink.Length, supportLink);
            // In this case the default help texts stay and only the support ID line is filled in.
            if (LicenseFactory.GetInstance().IsSupportValid() || DataAccess.DAL.UnitOfWork.IsCloud())
            {
                labelSupportId.Text = "Ihre SupportID lautet: " + MachineFactory.GetSupportID();
                return;
            }

            var wartungsLink = LicenseFactory.GetWartungsLink();

            labelSupport.Text = "Leider ist Ihr Support abgelaufen.{nl}{nl}Möchten Sie weiterhin Support beziehen,{nl}dann bestellen Sie unter folgendem Link.".Replace("{nl}", Environment.NewLine);
            linkLabelSupport.Text = "Wartung bestellen";
            // Clearing removes the support link added above, so a click opens only the maintenance
            // order link.
            linkLabelSupport.Links.Clear();
            linkLabelSupport.Links.Add(0, wartungsLink.Length, wartungsLink);

            labelSupportId.Text = "Ihr Support ist abgelaufen.";
        }

        private void linkLabelSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            IO.FileStart.Start(e.Link.LinkData.ToString());
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void linkLabelOpenRemote_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The download runs on every click. After a one-second pause, pending window messages
            // are processed; the program is then started only if the file exists at that path.
            var file = FileFactory.GetTempPathWithFile("Fernwartung.exe", false);
            IO.WebClient.DownloadFile("http://127.0.0.1:8099/Fernwartung.exe", file, 5000);
            Thread.Sleep(1000);
            Application.DoEvents();

            if (File.Exists(file))
            {
                IO.FileStart.Start(file);
                return;
            }

            PrimeMsgBox.Show("Leider konnte das Fernwartungsprogramm nicht heruntergeladen werden. Prüfen Sie bitte ob das Internet verfügbar ist.", "Fernwartung Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            pictureBoxLizenz = new PictureBox();
            labelSupport = new Label();
            linkLabelSupport = new LinkLabel();
            buttonClose = new Button();
            labelSupportId = new Label();
            linkLabelOpenRemote = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLizenz).BeginInit();
            SuspendLayout();
            // 
            // pictureBoxLizenz
            // 
            pictureBoxLizenz.Image = Properties.Resources.help;
            pictureBoxLizenz.Location = new Point(19, 22);
            pictureBoxLizenz.Name = "pictureBoxLizenz";
            pictureBoxLizenz.Size = new Size(48, 48);
            pictureBoxLizenz.TabIndex = 3;
            pictureBoxLizenz.TabStop = false;
            // 
            // labelSupport
            // 
            labelSupport.AutoSize = true;
            labelSupport.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelSupport.Location = new Point(99, 22);
            labelSupport.Name = "labelSupport";
            labelSupport.Size = new Size(314, 68);
            labelSupport.TabIndex = 4;
            labelSupport.Text = "Benötigen Sie Hilfe für eines unserer Produkte?\r\n\r\nUnser Support-Team hilft Ihnen unter\r\nfolgender Url gerne weiter.";
            // 
            // linkLabelSupport
            // 
            linkLabelSupport.AutoSize = true;
            linkLabelSupport.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            linkLabelSupport.Location = new Point(99, 110);
            linkLabelSupport.Name = "linkLabelSupport";
            linkLabelSupport.Size = new Size(214, 17);
            linkLabelSupport.TabIndex = 5;
            linkLabelSupport.TabStop = true;
            linkLabelSupport.Text = "www.supportvendor.example/support/";
            linkLabelSupport.LinkClicked += linkLabelSupport_LinkClicked;
            // 
            // buttonClose
            // 
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.FlatStyle = FlatStyle.Popup;
            buttonClose.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonClose.Location = new Point(341, 187);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(92, 28);
            buttonClose.TabIndex = 6;
            buttonClose.Text = "Schliessen";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += buttonClose_Click;
            // 
            // labelSupportId
            // 
            labelSupportId.AutoSize = true;
            labelSupportId.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelSupportId.Location = new Point(99, 153);
            labelSupportId.Name = "labelSupportId";
            labelSupportId.Size = new Size(152, 17);
            labelSupportId.TabIndex = 7;
            labelSupportId.Text = "Ihre Support ID lautet: ";
            // 
            // linkLabelOpenRemote
            // 
            linkLabelOpenRemote.AutoSize = true;
            linkLabelOpenRemote.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            linkLabelOpenRemote.Location = new Point(99, 192);
            linkLabelOpenRemote.Name = "linkLabelOpenRemote";
            linkLabelOpenRemote.Size = new Size(134, 17);
            linkLabelOpenRemote.TabIndex = 8;
            linkLabelOpenRemote.TabStop = true;
            linkLabelOpenRemote.Text = "Fernwartung öffnen";
            linkLabelOpenRemote.LinkClicked += linkLabelOpenRemote_LinkClicked;
            // 
            // Support
            // 
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = buttonClose;
            ClientSize = new Size(445, 227);
            Controls.Add(linkLabelOpenRemote);
            Controls.Add(labelSupportId);
            Controls.Add(buttonClose);
            Controls.Add(linkLabelSupport);
            Controls.Add(labelSupport);
            Controls.Add(pictureBoxLizenz);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Support";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Support";
            Load += Support_Load;
            ((System.ComponentModel.ISupportInitialize)pictureBoxLizenz).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
