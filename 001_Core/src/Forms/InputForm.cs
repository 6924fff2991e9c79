/*
 * Modal prompt for one line of text, optionally masked. The typed answer comes back through the
 * shared static InputText, while Show returns only which button closed the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Controls;
using Core.Utilities;

namespace Core.Forms
{
    public class InputForm : Form
    {
        /// <summary>
        /// Shared by all instances and kept after the dialog closes, so the last typed text stays
        /// readable whether the user chose OK or Cancel.
        /// </summary>
        public static string InputText = "";

        private IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelMsg;
        private TextBox textBoxInput;

        public InputForm()
        {
            InitializeComponent();
            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(Controls);
            StyleFactory.SetControlStyles(Controls);
        }

        private void textBoxInput_TextChanged(object sender, EventArgs e)
        {
            InputText = textBoxInput.Text;
        }

        public static DialogResult Show(string text, string title, bool usePasswordChar = false, string defaulttext = "")
        {
            // Cleared before defaulttext is assigned, because an empty default fires no
            // TextChanged; a default of "abc" does fire it, so InputText starts as "abc".
            InputText = "";
            using (InputForm f = new InputForm { Text = title })
            {
                f.labelMsg.Text = text;
                f.textBoxInput.UseSystemPasswordChar = usePasswordChar;
                f.textBoxInput.Text = defaulttext;

                return f.ShowDialog();
            }
        }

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
            buttonOK = new Button();
            buttonCancel = new Button();
            labelMsg = new Label();
            textBoxInput = new TextBox();
            SuspendLayout();
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            buttonOK.Location = new System.Drawing.Point(245, 75);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(94, 29);
            buttonOK.TabIndex = 14;
            buttonOK.Text = "OK";
            buttonOK.TextImageRelation = TextImageRelation.ImageAboveText;
            buttonOK.UseVisualStyleBackColor = false;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            buttonCancel.Location = new System.Drawing.Point(345, 75);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(94, 29);
            buttonCancel.TabIndex = 15;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.TextImageRelation = TextImageRelation.ImageAboveText;
            buttonCancel.UseVisualStyleBackColor = true;
            labelMsg.AutoSize = true;
            labelMsg.Location = new System.Drawing.Point(12, 20);
            labelMsg.Name = "labelMsg";
            labelMsg.Size = new System.Drawing.Size(40, 13);
            labelMsg.TabIndex = 16;
            labelMsg.Text = "Frage?";
            textBoxInput.Location = new System.Drawing.Point(15, 38);
            textBoxInput.Name = "textBoxInput";
            textBoxInput.Size = new System.Drawing.Size(424, 20);
            textBoxInput.TabIndex = 1;
            textBoxInput.TextChanged += new EventHandler(textBoxInput_TextChanged);
            AcceptButton = buttonOK;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(446, 115);
            ControlBox = false;
            Controls.Add(textBoxInput);
            Controls.Add(labelMsg);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "InputForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "InputForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
