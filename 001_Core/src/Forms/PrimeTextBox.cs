/*
 * Read-only, scrollable message window opened through the static Show. Show sets the title, stores
 * the help address, decides which extra buttons appear and fills in the text before running the
 * dialog modally. Title and message pass through SprachFactory.Get first, and the window position
 * is restored on Load through loadWindowsPos and saved on close through saveWindowPos.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Controls;
using Core.IO;
using Core.Properties;
using Core.Utilities;

namespace Core.Forms
{
    public class PrimeTextBox : BaseForm
    {
        private string _helpUrl;
        private IContainer components;
        private TextBox textBoxText;
        private Button buttonClose;
        private Button buttonCopy;
        private Button buttonLink;

        public PrimeTextBox()
        {
            this.InitializeComponent();
        }

        private void PrimeTextBox_Load(object sender, EventArgs e)
        {
            logLoad();
            loadWindowsPos();
            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(this.Controls);
            StyleFactory.SetControlStyles(this.Controls);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _setMessage(string messageText)
        {
            // After translation, the markers {nl} and [nl] both become line breaks; for example,
            // "A{nl}B" shows A and B on two lines.
            messageText = SprachFactory.Get(messageText, "").Replace("{nl}", Environment.NewLine).Replace("[nl]", Environment.NewLine);
            textBoxText.Font = StyleFactory.FontSmallRegular;
            textBoxText.ForeColor = StyleFactory.FontColor;
            textBoxText.Text = messageText;
            textBoxText.SelectionStart = 0;
        }

        private void _showButtons(bool showCopy, string helpText)
        {
            buttonCopy.Visible = showCopy;
            // Reads _helpUrl, so it must run after Show sets that field; with no address the link
            // button is hidden and helpText is ignored.
            if (string.IsNullOrEmpty(_helpUrl)) { buttonLink.Visible = false; } else { buttonLink.Text = helpText; }
        }



        public static DialogResult Show(string text, string title, bool showCopy = false, string helpText = "", string helpUrl = "")
        {
            PrimeTextBox f = new PrimeTextBox { Text = SprachFactory.Get(title, "") };
            f._helpUrl = helpUrl;
            f._showButtons(showCopy, helpText);
            f._setMessage(text);

            // Returns Cancel when the window is closed with the Close button or Escape, since that
            // button's DialogResult is Cancel.
            DialogResult result = f.ShowDialog();
            f.Dispose();
            return result;
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            StringFactory.SetClipboard(textBoxText.Text);
        }

        private void PrimeTextBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            saveWindowPos();
            logClosed();
        }

        private void buttonLink_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_helpUrl)) { FileStart.Start(_helpUrl); }
        }

        private void PrimeTextBox_Shown(object sender, EventArgs e)
        {
            // Repeats the reset from _setMessage once the window is first displayed, keeping the
            // caret at the start of the text.
            textBoxText.SelectionStart = 0;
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
            this.textBoxText = new TextBox();
            this.buttonClose = new Button();
            this.buttonCopy = new Button();
            this.buttonLink = new Button();
            base.SuspendLayout();
            this.textBoxText.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            this.textBoxText.Font = new Font("Arial", 9.75f);
            this.textBoxText.Location = new Point(12, 12);
            this.textBoxText.Multiline = true;
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.ReadOnly = true;
            this.textBoxText.ScrollBars = ScrollBars.Vertical;
            this.textBoxText.Size = new Size(0x285, 540);
            this.textBoxText.TabIndex = 1;
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.FlatStyle = FlatStyle.Popup;
            this.buttonClose.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonClose.Location = new Point(0x235, 558);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(0x5c, 0x1c);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Schliessen";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.buttonCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCopy.FlatStyle = FlatStyle.Popup;
            this.buttonCopy.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonCopy.Location = new Point(0x1d3, 558);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new Size(0x5c, 0x1c);
            this.buttonCopy.TabIndex = 10;
            this.buttonCopy.Text = "Kopieren";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new EventHandler(this.buttonCopy_Click);
            this.buttonLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonLink.FlatStyle = FlatStyle.Popup;
            this.buttonLink.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonLink.Location = new Point(12, 558);
            this.buttonLink.Name = "buttonLink";
            this.buttonLink.Size = new Size(120, 0x1c);
            this.buttonLink.TabIndex = 11;
            this.buttonLink.Text = "Text";
            this.buttonLink.UseVisualStyleBackColor = true;
            this.buttonLink.Click += new EventHandler(this.buttonLink_Click);
            base.AutoScaleMode = AutoScaleMode.None;
            base.CancelButton = this.buttonClose;
            base.ClientSize = new Size(670, 0x252);
            base.Controls.Add(this.buttonLink);
            base.Controls.Add(this.buttonCopy);
            base.Controls.Add(this.buttonClose);
            base.Controls.Add(this.textBoxText);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "PrimeTextBox";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Titel";
            base.FormClosed += new FormClosedEventHandler(this.PrimeTextBox_FormClosed);
            base.Load += new EventHandler(this.PrimeTextBox_Load);
            base.Shown += new EventHandler(this.PrimeTextBox_Shown);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
