/*
 * Hosts an EditControl in a modal window for editing one data object against a list of field
 * definitions. Callers pass the fields with LoadFields and the object with SetData before showing
 * the window. The save button validates through the control, sets DialogResult to OK and closes.
 * Any other close leaves the Cancel result set in the constructor. DataChanged sets _change, and
 * _close marks closes started by the buttons, so only other closes ask whether to save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Core.Controls;
using Core.Fields;
using Core.Utilities;

namespace Core.Forms
{
    public partial class NoRepForm : BaseForm
    {
        #region Definitionen

        private List<IDataField> _fields = new List<IDataField>();
        /// <summary>
        /// True once a button has started the close; it suppresses the save prompt in FormClosing.
        /// </summary>
        private bool _close;
        private bool _change;
        private object _data;

        #endregion

        #region Konstruktor

        public NoRepForm(string windowTitle)
        {
            logKonstruktor();
            InitializeComponent();
            Text = windowTitle;
            DialogResult = DialogResult.Cancel;

            StyleFactory.SetWindowStyles(this);
            SuspendLayout();
            SprachFactory.SetControlText(Controls);
            StyleFactory.SetControlStyles(Controls);
            StyleFactory.SetButtonStyles(buttonCancel, StyleFactory.ImageTyp.Cancel);
            StyleFactory.SetButtonStyles(buttonSaveExit, StyleFactory.ImageTyp.Save);
            StyleFactory.SetGroupBoxStyles(this, groupBoxConfigEdit, StyleFactory.ImageTyp.Edit, "Daten bearbeiten");
            ResumeLayout();
        }
        #endregion Konstruktor

        #region Methoden
        /// <summary>
        /// Sealed so that the assignment in the constructor cannot dispatch to a further override.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        public void LoadFields(List<IDataField> fields)
        {
            _fields = fields;
            editControl.LoadFields(_fields);
        }

        public void SetData(ref object data)
        {
            _data = data;
            editControl.Data = _data;
        }

        public void SetGroupBoxIcon(StyleFactory.ImageTyp icon)
        {
            StyleFactory.SetGroupBoxStyles(this, groupBoxConfigEdit, icon, "Daten bearbeiten");
        }
        #endregion Methoden

        #region Ereignissse
        private void EditForm_Load(object sender, EventArgs e)
        {
            logLoad();
            _initDisplay();
            editControl.Select();
        }

        private void _initDisplay()
        {
        }

        /// <summary>
        /// Asks only when data changed and the window is being closed by something other than the
        /// buttons. On Yes it runs the save path and cancels the close if saving did not succeed.
        /// </summary>
        private void EditForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_close)
            {
                if (_change)
                {
                    var ergebniss = PrimeMsgBox.Show("Möchten Sie die Daten speichern?", "Speichern", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (ergebniss == DialogResult.Yes)
                    {
                        buttonSaveExit_Click(this, null);
                        e.Cancel = DialogResult != DialogResult.OK;
                    }
                }
            }
        }

        private void EditForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            logClosed();
        }

        private void editControl_DataChanged(object sender, EventArgs e)
        {
            _change = true;
        }

        private void EditForm_SizeChanged(object sender, EventArgs e)
        {
            StyleFactory.SetGroupBoxStylesResize(this, groupBoxConfigEdit);
        }
        #endregion Ereignisse

        #region Buttons
        /// <summary>
        /// Escape also lands here because this button is the form's CancelButton, so it too closes
        /// without the save prompt.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            _close = true;
            Close();

        }

        /// <summary>
        /// If validation fails, nothing else happens and the window stays open; an exception opens
        /// an ExceptionForm owned by this window and also leaves it open.
        /// </summary>
        private void buttonSaveExit_Click(object sender, EventArgs e)
        {
            try
            {
                if (editControl.ValidateFields(true))
                {
                    _change = true;
                    _data = editControl.Data;
                    DialogResult = DialogResult.OK;
                    _close = true;
                    Close();
                }
            }
            catch (Exception ex)
            {
                using (var exceptionForm = new ExceptionForm(ex, "beim Speichern")) exceptionForm.ShowDialog(this);
            }
        }

        #endregion Buttons

    }
}
