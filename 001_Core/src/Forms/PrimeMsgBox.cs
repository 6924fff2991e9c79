/*
 * Builds and shows a modal message dialog in place of the standard message box. Each static Show
 * overload creates a fresh instance and calls the helpers in a fixed order. _setMessage translates
 * the text and sizes the form, _addIconImage picks the icon, and _addButton places buttons using
 * the client size left by _setMessage. The overloads that take notShowKey then add the check box
 * and finally call ShowDialog. The optional Hilfe button opens the URL stored in _helpUrl. The
 * optional check box writes a per-user registry value with a "MsgDontShow" prefix, and those
 * overloads read that value back to skip the dialog entirely.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Controls;
using Core.IO;
using Core.Settings;
using Core.Utilities;

namespace Core.Forms
{
    public class PrimeMsgBox : Form
    {
        #region Definition

        /// <summary>
        /// Size of every generated button; _getButtonPosWidth spaces the buttons by this width plus
        /// a 10 pixel gap.
        /// </summary>
        private readonly int _buttonwidth = 90;
        private readonly int _buttonheight = 27;

        /// <summary>
        /// Help link for the Hilfe button; it is assigned at the end of _addButton and read by
        /// buttonHelp_Click, and stays null when no help URL was passed.
        /// </summary>
        private string _helpUrl;
        /// <summary>
        /// Full registry value name, including the "MsgDontShow" prefix; it is set by _addCheckBox
        /// and used by checkbox_Click for every write.
        /// </summary>
        private string _notShowKey;

        private IContainer components;
        private Panel panelShowMessage;
        private PictureBox pictureBox;
        private LinkLabel labelMessageText;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Translates the designer texts of the child controls through SprachFactory; the window
        /// title is not part of Controls, so the Show overloads set it separately when they receive
        /// a title.
        /// </summary>
        public PrimeMsgBox()
        {
            InitializeComponent();
            SuspendLayout();

            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(Controls);

            ResumeLayout();
        }

        #endregion

        #region methods

        /// <summary>
        /// Translates the text and turns both {nl} and [nl] markers into line breaks, also when
        /// they appear in the translated text. It then sizes the form around the auto-sized label,
        /// whose designer limits keep it between 200 and 400 pixels wide and at least 60 high.
        /// Example: a label measuring 260 by 60 gives a form 380 wide and 188 high.
        /// </summary>
        private void _setMessage(string messageText)
        {
            messageText = SprachFactory.Get(messageText).Replace("{nl}", Environment.NewLine).Replace("[nl]", Environment.NewLine);
            labelMessageText.Font = StyleFactory.FontSmallRegular;
            labelMessageText.BackColor = StyleFactory.TransparentColor;
            labelMessageText.ForeColor = StyleFactory.FontColor;
            labelMessageText.Text = messageText;
            // Setting Text on a LinkLabel leaves one link spanning the whole text; clearing the
            // collection makes the message render as plain text.
            labelMessageText.Links.Clear();

            Height = labelMessageText.Height + 128;
            Width = labelMessageText.Width + 120;

            //beginn mit leerzeile wenn nur einzeilig
            if (labelMessageText.Width < 250 &&
                messageText.Replace(Environment.NewLine, "").Length == messageText.Length)
            {
                // A message under 250 pixels wide with no line break gets a leading empty line;
                // this runs after the resize, so the form height computed above does not include
                // that extra line.
                labelMessageText.Text = Environment.NewLine + labelMessageText.Text;
            }
        }

        /// <summary>
        /// Adds the "don't show again" check box. It must run after _setMessage because it reads
        /// the label height. The overloads call it after _addButton, so the 15 pixel growth for
        /// labels taller than 60 moves the bottom-anchored buttons down with the form.
        /// </summary>
        private void _addCheckBox(string notShowKey, bool ischecked = false)
        {
            _notShowKey = notShowKey;
            if (labelMessageText.Height > 60)
            {
                Height = Height + 15;
            }

            var chk = new CheckBox
            {
                Name = "NotShow",
                Text = SprachFactory.Get("Nicht nochmals zeigen?"),
                Checked = ischecked,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left,
                BackColor = Color.White,
                AutoSize = true,
                Font = StyleFactory.FontSmall,
                ForeColor = StyleFactory.FontColor
            };
            chk.Click += checkbox_Click;
            chk.Left = labelMessageText.Left + 3;
            // Placed 25 pixels above the bottom of the panel, which is anchored on all sides and
            // so already follows the height set above; it is added to the form and brought to the
            // front so it is drawn over the white panel.
            chk.Top = panelShowMessage.Height - 25;
            Controls.Add(chk);
            chk.BringToFront();

            // A pre-checked box stores "1" right away, so the dialog is suppressed next time even
            // if the user never touches the box.
            if (ischecked)
            {
                checkbox_Click(this, null);
            }
        }

        /// <summary>
        /// Writes "1" or "0" to the current-user registry under the default path on every click, so
        /// the stored value always mirrors the last state of the box.
        /// </summary>
        private void checkbox_Click(object sender, EventArgs e)
        {
            if (((CheckBox)Controls["NotShow"]).Checked)
            {
                RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), _notShowKey, "1");
            }
            else
            {
                RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), _notShowKey, "0");
            }
        }

        /// <summary>
        /// Adds the buttons of one set by slot number, where slot 1 is the rightmost. Each set
        /// starts its counter at its button count, plus one when a help URL is given, and counts
        /// down. This puts the first button leftmost and Hilfe rightmost. Button sets other than
        /// these four add no buttons.
        /// </summary>
        private void _addButton(MessageBoxButtons button, string helpUrl = null)
        {
            switch (button)
            {
                case MessageBoxButtons.OK:
                    int buttonCounter = 1;
                    if (helpUrl != null)
                    {
                        buttonCounter++;
                    }

                    var btnOk = new Button { Text = SprachFactory.Get("OK"), DialogResult = DialogResult.OK };
                    btnOk.SetBounds(_getButtonPosWidth(buttonCounter--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                    btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                    Controls.Add(btnOk);
                    // With a single OK button, both Enter and Escape close the dialog with OK.
                    AcceptButton = btnOk;
                    CancelButton = btnOk;

                    if (helpUrl != null)
                    {
                        var buttonHelp = new Button { Text = SprachFactory.Get("Hilfe") };
                        buttonHelp.SetBounds(_getButtonPosWidth(buttonCounter--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                        buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                        buttonHelp.Click += buttonHelp_Click;
                        Controls.Add(buttonHelp);
                    }
                    break;
                case MessageBoxButtons.OKCancel:
                    int buttonCount = 2;
                    if (helpUrl != null)
                    {
                        buttonCount++;
                    }

                    var buttonOk = new Button { Text = SprachFactory.Get("OK"), DialogResult = DialogResult.OK };
                    buttonOk.SetBounds(_getButtonPosWidth(buttonCount--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                    buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                    Controls.Add(buttonOk);
                    AcceptButton = buttonOk;

                    var buttonCancel = new Button { Text = SprachFactory.Get("Abbrechen"), DialogResult = DialogResult.Cancel };
                    buttonCancel.SetBounds(_getButtonPosWidth(buttonCount--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                    buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                    Controls.Add(buttonCancel);
                    CancelButton = buttonCancel;

                    if (helpUrl != null)
                    {
                        var buttonHelp = new Button { Text = SprachFactory.Get("Hilfe") };
                        buttonHelp.Click += buttonHelp_Click;
                        buttonHelp.SetBounds(_getButtonPosWidth(buttonCount--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                        buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                        Controls.Add(buttonHelp);
                    }
                    break;
                case MessageBoxButtons.YesNo:
                    int buttonCountYesNo = 2;
                    if (helpUrl != null)
                    {
                        buttonCountYesNo++;
                    }

                    var buttonYes = new Button { Text = SprachFactory.Get("Ja"), DialogResult = DialogResult.Yes };
                    buttonYes.SetBounds(_getButtonPosWidth(buttonCountYesNo--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                    buttonYes.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                    Controls.Add(buttonYes);
                    AcceptButton = buttonYes;

                    var buttonNo = new Button { Text = SprachFactory.Get("Nein"), DialogResult = DialogResult.No };
                    buttonNo.SetBounds(_getButtonPosWidth(buttonCountYesNo--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                    buttonNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                    Controls.Add(buttonNo);
                    // Escape answers No, since this set has no cancel button.
                    CancelButton = buttonNo;

                    if (helpUrl != null)
                    {
                        var buttonHelp = new Button { Text = SprachFactory.Get("Hilfe") };
                        buttonHelp.Click += buttonHelp_Click;
                        buttonHelp.SetBounds(_getButtonPosWidth(buttonCountYesNo--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                        buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                        Controls.Add(buttonHelp);
                    }
                    break;
                case MessageBoxButtons.YesNoCancel:
                    int buttonCountYesNoCancel = 3;
                    if (helpUrl != null)
                    {
                        buttonCountYesNoCancel++;
                    }

                    var buttonYesCancel = new Button { Text = SprachFactory.Get("Ja"), DialogResult = DialogResult.Yes };
                    buttonYesCancel.SetBounds(_getButtonPosWidth(buttonCountYesNoCancel--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                    buttonYesCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                    Controls.Add(buttonYesCancel);
                    AcceptButton = buttonYesCancel;

                    var buttonNoYesCancel = new Button { Text = SprachFactory.Get("Nein"), DialogResult = DialogResult.No };
                    buttonNoYesCancel.SetBounds(_getButtonPosWidth(buttonCountYesNoCancel--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                    buttonNoYesCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                    // No is neither the accept button nor the cancel button, so it is reached only
                    // by click or tab.
                    Controls.Add(buttonNoYesCancel);

                    var buttonCencelYesCancel = new Button { Text = SprachFactory.Get("Abbrechen"), DialogResult = DialogResult.Cancel };
                    buttonCencelYesCancel.SetBounds(_getButtonPosWidth(buttonCountYesNoCancel--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                    buttonCencelYesCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                    Controls.Add(buttonCencelYesCancel);
                    CancelButton = buttonCencelYesCancel;

                    if (helpUrl != null)
                    {
                        var buttonHelp = new Button { Text = SprachFactory.Get("Hilfe") };
                        buttonHelp.Click += buttonHelp_Click;
                        buttonHelp.SetBounds(_getButtonPosWidth(buttonCountYesNoCancel--), _getButtonPosHeight(), _buttonwidth, _buttonheight);
                        buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                        Controls.Add(buttonHelp);
                    }
                    break;
            }

            _helpUrl = helpUrl;
            // Styling runs after the buttons exist so that the new buttons get the shared control
            // style as well.
            StyleFactory.SetControlStyles(Controls);
        }

        /// <summary>
        /// Left edge of the button in the given slot, measured from the right with a 15 pixel
        /// margin and 100 pixels per slot. Example: a client width of 397 puts slot 1 at 282 and
        /// slot 2 at 182.
        /// </summary>
        private int _getButtonPosWidth(int buttonCount)
        {
            return ClientSize.Width - 15 - (buttonCount * (_buttonwidth + 10));
        }

        /// <summary>
        /// Top edge shared by all buttons, 10 pixels above the bottom of the client area.
        /// </summary>
        private int _getButtonPosHeight()
        {
            return ClientSize.Height - _buttonheight - 10;
        }

        /// <summary>
        /// Maps the four base icon values to StyleFactory images. Error, Information and Warning
        /// are enum aliases of Hand, Asterisk and Exclamation, so they are covered too. None or any
        /// other value leaves the picture box empty.
        /// </summary>
        private void _addIconImage(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Hand:
                    pictureBox.Image = StyleFactory.GetImage(StyleFactory.ImageTyp.Error, StyleFactory.ImageSize.Big);
                    break;
                case MessageBoxIcon.Asterisk:
                    pictureBox.Image = StyleFactory.GetImage(StyleFactory.ImageTyp.Info, StyleFactory.ImageSize.Big);
                    break;
                case MessageBoxIcon.Question:
                    pictureBox.Image = StyleFactory.GetImage(StyleFactory.ImageTyp.Support, StyleFactory.ImageSize.Big);
                    break;
                case MessageBoxIcon.Exclamation:
                    pictureBox.Image = StyleFactory.GetImage(StyleFactory.ImageTyp.Warning, StyleFactory.ImageSize.Big);
                    break;
            }
        }

        /// <summary>
        /// Opens the stored help URL through FileStart; nothing happens when no URL was stored.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            if (_helpUrl != null)
            {
                FileStart.Start(_helpUrl);
            }
        }

        #endregion

        #region Show-Überladungen

        /// <summary>
        /// Shows the information icon and a single OK button; the title keeps the designer text
        /// because no title is set here.
        /// </summary>
        public static DialogResult Show(string messageText)
        {
            var msg = new PrimeMsgBox();
            msg._setMessage(messageText);
            msg._addIconImage(MessageBoxIcon.Asterisk);
            msg._addButton(MessageBoxButtons.OK);
            using (msg)
            {
                return msg.ShowDialog();
            }
        }

        public static DialogResult Show(string text, string title)
        {
            var msg = new PrimeMsgBox { Text = SprachFactory.Get(title) };
            msg._setMessage(text);
            msg._addIconImage(MessageBoxIcon.Asterisk);
            msg._addButton(MessageBoxButtons.OK);
            using (msg)
            {
                return msg.ShowDialog();
            }
        }

        public static DialogResult Show(string text, string title, MessageBoxButtons button, MessageBoxIcon icon)
        {
            var msg = new PrimeMsgBox();
            msg._setMessage(text);
            msg.Text = SprachFactory.Get(title);
            msg._addIconImage(icon);
            msg._addButton(button);
            using (msg)
            {
                return msg.ShowDialog();
            }
        }

        /// <summary>
        /// The help URL comes from the SuperAdmin settings under the given key; when that lookup
        /// yields null, no Hilfe button is added.
        /// </summary>
        public static DialogResult Show(string text, string title, MessageBoxButtons button, MessageBoxIcon icon, SettingsFactory.Keys key)
        {
            var msg = new PrimeMsgBox();
            msg._setMessage(text);
            msg.Text = SprachFactory.Get(title);
            msg._addIconImage(icon);
            msg._addButton(button, SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, key));
            using (msg)
            {
                return msg.ShowDialog();
            }
        }

        /// <summary>
        /// Prefixes notShowKey with "MsgDontShow" and reads that value from the current-user
        /// registry, defaulting to "0". Any other stored value skips the dialog and returns
        /// DialogResult.None, so callers must treat None as the suppressed case and not as a user
        /// answer.
        /// </summary>
        public static DialogResult Show(string text, string title, MessageBoxButtons button, MessageBoxIcon icon, SettingsFactory.Keys key, string notShowKey, bool ischecked = false)
        {
            notShowKey = "MsgDontShow" + notShowKey;
            if (RegistryFactory.GetCU(RegistryFactory.GetDefaultPath(), notShowKey, "0") == "0")
            {
                var msg = new PrimeMsgBox();
                msg._setMessage(text);
                msg.Text = SprachFactory.Get(title);
                msg._addIconImage(icon);
                msg._addButton(button, SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, key));
                msg._addCheckBox(notShowKey, ischecked);
                using (msg)
                {
                    return msg.ShowDialog();
                }
            }
            else
            {
                return DialogResult.None;
            }
        }

        /// <summary>
        /// Uses the same suppression logic as the overload above, but never adds a help button.
        /// </summary>
        public static DialogResult Show(string text, string title, MessageBoxButtons button, MessageBoxIcon icon, string notShowKey, bool ischecked = false)
        {
            notShowKey = "MsgDontShow" + notShowKey;
            if (RegistryFactory.GetCU(RegistryFactory.GetDefaultPath(), notShowKey, "0") == "0")
            {
                var msg = new PrimeMsgBox();
                msg._setMessage(text);
                msg.Text = SprachFactory.Get(title);
                msg._addIconImage(icon);
                msg._addButton(button);
                msg._addCheckBox(notShowKey, ischecked);
                using (msg)
                {
                    return msg.ShowDialog();
                }
            }
            else
            {
                return DialogResult.None;
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Releases the designer component container before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label is auto-sized with a minimum of 200 by 60 and a maximum width of 400, which
        /// bounds the form size that _setMessage derives; mnemonics are off, so an ampersand in a
        /// message is shown literally.
        /// </summary>
        private void InitializeComponent()
        {
            panelShowMessage = new Panel();
            labelMessageText = new LinkLabel();
            pictureBox = new PictureBox();
            panelShowMessage.SuspendLayout();
            ((ISupportInitialize)pictureBox).BeginInit();
            SuspendLayout();
            // 
            // panelShowMessage
            // 
            panelShowMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelShowMessage.BackColor = Color.White;
            panelShowMessage.Controls.Add(labelMessageText);
            panelShowMessage.Controls.Add(pictureBox);
            panelShowMessage.Location = new Point(0, 0);
            panelShowMessage.Name = "panelShowMessage";
            panelShowMessage.Size = new Size(397, 106);
            panelShowMessage.TabIndex = 1;
            // 
            // labelMessageText
            // 
            labelMessageText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            labelMessageText.AutoSize = true;
            labelMessageText.LinkColor = Color.Black;
            labelMessageText.Location = new Point(86, 20);
            labelMessageText.MaximumSize = new Size(400, 0);
            labelMessageText.MinimumSize = new Size(200, 60);
            labelMessageText.Name = "labelMessageText";
            labelMessageText.Size = new Size(200, 60);
            labelMessageText.TabIndex = 1;
            labelMessageText.TabStop = true;
            labelMessageText.Text = "labelMessageText";
            labelMessageText.UseMnemonic = false;
            // 
            // pictureBox
            // 
            pictureBox.Location = new Point(20, 20);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(48, 48);
            pictureBox.TabIndex = 0;
            pictureBox.TabStop = false;
            // 
            // PrimeMsgBox
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(397, 153);
            ControlBox = false;
            Controls.Add(panelShowMessage);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "PrimeMsgBox";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "PrimeMessageBox";
            panelShowMessage.ResumeLayout(false);
            panelShowMessage.PerformLayout();
            ((ISupportInitialize)pictureBox).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
