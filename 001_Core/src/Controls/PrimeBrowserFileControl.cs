/*
 * File path text box with a browse button that opens a single-file OpenFileDialog owned by the
 * control. Filter and Value pass through to the dialog, and a confirmed choice is written back
 * into the text box. Load runs the Resize handler once to lay out both children.
 */
using System;
using System.Windows.Forms;

namespace Core.Controls
{
    public partial class PrimeBrowserFileControl : UserControl
    {
        public event EventHandler Leave;
        private readonly OpenFileDialog _dialog = new OpenFileDialog();

        #region public

        public PrimeBrowserFileControl()
        {
            InitializeComponent();
        }

        public string Filter
        {
            get { return _dialog.Filter; }
            set { _dialog.Filter = value; }
        }

        public string Value
        {
            get { return textBoxFile.Text; }
            // Setting Value also presets the dialog's file name, so browsing starts from the
            // current path.
            set { textBoxFile.Text = value; _dialog.FileName = textBoxFile.Text; }
        }
        #endregion

        #region UI Stuff

        #region Events
        private void PrimeBrowserFileControl_Load(object sender, EventArgs e)
        {
            _dialog.Multiselect = false;
            _dialog.RestoreDirectory = true;
            PrimeBrowserFileControl_Resize(this, null);
        }

        private void buttonDialog_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the text unchanged.
            if (_dialog.ShowDialog(this) == DialogResult.OK)
            {
                textBoxFile.Text = _dialog.FileName;
            }
        }

        private void PrimeBrowserFileControl_Resize(object sender, EventArgs e)
        {
            BackColor = StyleFactory.BackgroundControl;
            buttonDialog.Font = StyleFactory.FontSmall;
            textBoxFile.BackColor = StyleFactory.BackgroundControl;
            textBoxFile.BringToFront();
            textBoxFile.Top = 0;
            textBoxFile.Left = 0;
            // Example: with Width 267 and a 30-pixel button, the text box is 240 pixels wide and
            // the button sits at Left 238, so the two overlap by 2 pixels. BringToFront keeps the
            // text box border on top, and the button reaches one pixel above and below the text
            // box.
            textBoxFile.Width = Width - buttonDialog.Width + 3;
            buttonDialog.Top = -1;
            buttonDialog.Left = Width - buttonDialog.Width + 1;
            buttonDialog.Height = textBoxFile.Height + 2;
            buttonDialog.BackColor = StyleFactory.BackgroundButton;

            // The control's height follows the single-line text box.
            Height = textBoxFile.Height;
        }
        #endregion

        #endregion

        private void textBoxFile_Leave(object sender, EventArgs e)
        {
            Leave?.Invoke(this, null);
        }

        private void textBoxFile_Click(object sender, EventArgs e)
        {
            textBoxFile.SelectAll();
        }
    }
}
