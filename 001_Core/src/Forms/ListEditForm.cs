/*
 * Shows every row that a dynamic repository's GetListView returns in a ListControl, and sends add,
 * edit, copy, delete, print and delete-all through that same repository. The caller builds the
 * form, then must call SetRepository and LoadFields before showing it, because the Load handler
 * asks the repository for its list right away. Add, edit and copy each open a modal EditForm that
 * shares this repository and field list, then call _initDisplay to reload the grid and the count
 * label. The three allow flags set the buttons' Enabled state and are checked again inside the
 * handlers, because the Delete key reaches ButtonDel_Click without any button click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Core.Controls;
using Core.Fields;
using Core.Utilities;
using DataAccess.DAL;

namespace Core.Forms
{

    /// <summary>
    /// The repository is dynamic, so members such as GetListView, Copy, IsReferenced and
    /// GetSqlDeleteAll are bound only at run time. A missing member therefore shows up as a runtime
    /// binder exception, not as a build error.
    /// </summary>
    public class ListEditForm : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private Button buttonDel;
        private Button buttonAdd;
        private Button buttonCopy;
        private Button buttonClose;
        private Label labelTextZwischenablage;
        private Label labelCount;
        private Button buttonPrint;
        private Button buttonEdit;
        private GroupBox groupBoxConfigList;
        private Core.Controls.ListControl listControl;

        /// <summary>
        /// Field descriptions go to the list control and, unchanged, to every EditForm this window
        /// opens. The list is empty until LoadFields is called.
        /// </summary>
        private List<IDataField> _fields = new List<IDataField>();
        /// <summary>
        /// Each flag starts as true, but the constructor always overwrites it. Only the F12 branch
        /// in ListEditForm_KeyDown can turn a false flag back to true.
        /// </summary>
        private bool _allowdelete = true;
        private bool _allowcopy = true;
        private bool _allowadd = true;

        /// <summary>
        /// Styles are applied between SuspendLayout and ResumeLayout, so the batch of text, font
        /// and image changes is laid out once. The buttons are disabled only after that, from the
        /// flags passed in.
        /// </summary>
        public ListEditForm(string windowTitle, bool allowDelete, bool allowCopy, bool allowAdd)
        {
            _log.Info("Konstruktor " + windowTitle);
            InitializeComponent();

            Text = windowTitle;
            _allowdelete = allowDelete;
            _allowcopy = allowCopy;
            _allowadd = allowAdd;
            StyleFactory.SetWindowStyles(this);

            SuspendLayout();

            SprachFactory.SetControlText(Controls);
            StyleFactory.SetControlStyles(Controls);

            StyleFactory.SetButtonStyles(buttonEdit, StyleFactory.ImageTyp.Edit, StyleFactory.ImageSize.Normal);
            StyleFactory.SetButtonStyles(buttonAdd, StyleFactory.ImageTyp.Add, StyleFactory.ImageSize.Normal);
            StyleFactory.SetButtonStyles(buttonClose, StyleFactory.ImageTyp.Close, StyleFactory.ImageSize.Normal);
            StyleFactory.SetButtonStyles(buttonDel, StyleFactory.ImageTyp.Del, StyleFactory.ImageSize.Normal);
            StyleFactory.SetButtonStyles(buttonCopy, StyleFactory.ImageTyp.Copy, StyleFactory.ImageSize.Normal);
            StyleFactory.SetButtonStyles(buttonPrint, StyleFactory.ImageTyp.Print, StyleFactory.ImageSize.Normal);
            StyleFactory.SetGroupBoxStyles(this, groupBoxConfigList, StyleFactory.ImageTyp.Database, "Liste der verfügbaren Daten", StyleFactory.ImageSize.Normal, 1);

            labelCount.Font = StyleFactory.FontSmallSmall;

            // The label is cleared first so the designer text "infotext" never shows. The F6 hint
            // appears only under the same _allowdelete flag that the F6 handler checks.
            labelTextZwischenablage.Text = "";
            if (_allowdelete)
            {
                labelTextZwischenablage.Text = SprachFactory.G("Drücken Sie F6 um alle Daten zu löschen.");
            }


            ResumeLayout();
            if (!_allowcopy)
            {
                buttonCopy.Enabled = false;
            }
            if (!_allowadd)
            {
                buttonAdd.Enabled = false;
            }
            if (!_allowdelete)
            {
                buttonDel.Enabled = false;
            }
        }

        /// <summary>
        /// Because this override is sealed, assigning Text in the constructor cannot dispatch into
        /// an override in a derived class. It simply forwards to base.Text.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// Stores the same list reference without copying it and hands it to the list control.
        /// Every later EditForm receives this list, so call this before the user can open one.
        /// </summary>
        public void LoadFields(List<IDataField> fields)
        {
            _fields = fields;
            listControl.LoadFields(_fields);
        }

        /// <summary>
        /// Attaches the form's _unitOfWork to the repository. The raw SQL that F6 runs through
        /// _unitOfWork therefore uses the same unit of work as the repository. If this is never
        /// called, _repository stays null and the first dynamic call on it throws.
        /// </summary>
        public void SetRepository(dynamic repository)
        {
            _repository = repository;
            _repository.SetUnitOfWork(_unitOfWork);
        }

        /// <summary>
        /// Holds the enum's default value until SetGroupBoxIcon is called. The constructor styles
        /// the group box with Database either way, but EditForm dialogs always receive _icon.
        /// </summary>
        private StyleFactory.ImageTyp _icon = new StyleFactory.ImageTyp();
        public void SetGroupBoxIcon(StyleFactory.ImageTyp icon)
        {
            _icon = icon;
            StyleFactory.SetGroupBoxStyles(this, groupBoxConfigList, _icon, "Liste der verfügbaren Daten", StyleFactory.ImageSize.Normal, 1);
        }

        /// <summary>
        /// Loads the rows and then gives the list focus, so the Delete key can act on it at once.
        /// </summary>
        private void ConfigForm_Load(object sender, EventArgs e)
        {
            _log.Info("Load");
            _initDisplay();
            listControl.Select();
        }

        dynamic _repository;

        /// <summary>
        /// Reloads the whole list from the repository and counts it again. Every path that changes
        /// data calls this afterwards, so the grid and the count do not show old rows. N0 groups
        /// the digits by the current culture, so 1234 rows show as "Anzahl: 1,234" in en-US.
        /// </summary>
        private void _initDisplay()
        {
            // An EditForm gives the repository its own unit of work and disposes it on closing,
            // so the repository goes back to this form's one before it is read again.
            _repository.SetUnitOfWork(_unitOfWork);
            listControl.Data = _repository.GetListView();
            labelCount.Text = SprachFactory.Get("Anzahl") + ": " + listControl.CountOfRows().ToString("N0");
        }

        /// <summary>
        /// A double click reuses the edit path. The null EventArgs is never read there.
        /// </summary>
        private void listControl_DataGridViewDoubleClick(object sender, EventArgs e)
        {
            buttonEdit_Click(this, null);
        }

        /// <summary>
        /// A null OID means no row is selected. The message then depends on whether the list is
        /// empty (add data first) or has rows but no selection. The dialog is disposed by hand
        /// because a form shown with ShowDialog is only hidden when it closes. The list is reloaded
        /// whether or not anything changed.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                Guid? oid = listControl.GetSelectedOID();
                if (oid != null)
                {
                    EditForm f1 = new EditForm(Text, true, false, (Guid)oid, true);
                    f1.SetRepository(_repository);
                    f1.LoadFields(_fields);
                    f1.SetGroupBoxIcon(_icon);
                    StyleFactory.SetWindowState(this, f1);
                    f1.ShowDialog(this);
                    f1.Dispose();
                    _initDisplay();
                }
                else
                {
                    if (listControl.CountOfRows() == 0)
                    {
                        PrimeMsgBox.Show("Bitte fügen Sie zuerst Daten dazu, mit dem Knopf hinzufügen.", "Auswahl", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        PrimeMsgBox.Show("Bitte wählen Sie eine Reihe aus den Daten aus.", "Auswahl", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Opens EditForm with Guid.Empty. After the dialog closes, GetOid is read before Dispose,
        /// and that OID is selected again after the reload.
        /// </summary>
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                if (!_allowadd)
                {
                    return;
                }
                EditForm f2 = new EditForm(Text, false, false, Guid.Empty, true);
                f2.SetRepository(_repository);
                f2.LoadFields(_fields);
                f2.SetGroupBoxIcon(_icon);
                StyleFactory.SetWindowState(this, f2);
                f2.ShowDialog(this);
                Guid guid = f2.GetOid();
                f2.Dispose();

                _initDisplay();
                listControl.SetSelectedOID(guid);
            }
        }

        /// <summary>
        /// The copy is inserted and saved before the dialog opens, so the record already exists
        /// when EditForm opens it by its OID. Closing the dialog without changes still leaves the
        /// saved copy. Any exception along the way is shown in an ExceptionForm and does not
        /// propagate.
        /// </summary>
        private void buttonCopy_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                try
                {
                    if (!_allowcopy)
                    {
                        return;
                    }
                    Guid? oid = listControl.GetSelectedOID();
                    if (oid != null)
                    {
                        var newRepository = _repository.Copy(_repository.GetByID(oid.Value));
                        _repository.Insert(newRepository);
                        _repository.Save();
                        EditForm f2 = new EditForm(Text, true, false, newRepository.OID, true);
                        f2.SetRepository(_repository);
                        f2.LoadFields(_fields);
                        f2.SetGroupBoxIcon(_icon);
                        StyleFactory.SetWindowState(this, f2);
                        f2.ShowDialog(this);
                        f2.Dispose();
                        _initDisplay();
                        listControl.SetSelectedOID(newRepository.OID);
                    }
                    else
                    {
                        if (listControl.CountOfRows() == 0)
                        {
                            PrimeMsgBox.Show("Bitte fügen Sie zuerst Daten dazu, mit dem Knopf hinzufügen.", "Auswahl", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            PrimeMsgBox.Show("Bitte wählen Sie eine Reihe aus den Daten aus.", "Auswahl", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                catch (Exception ex)
                {
                    using (var exceptionForm = new ExceptionForm(ex, "beim Kopieren")) exceptionForm.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation once, then loads the entity by its OID. It is deleted and saved
        /// only when IsReferenced returns false; otherwise the text that IsReferenced placed in
        /// messageBoxText is shown and nothing changes.
        /// </summary>
        private void ButtonDel_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                try
                {
                    if (!_allowdelete)
                    {
                        return;
                    }

                    Guid? oid = listControl.GetSelectedOID();
                    if (oid != null)
                    {
                        if (PrimeMsgBox.Show("Wollen Sie wirklich löschen?", "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            var repository = _repository.GetByID(oid.Value);

                            string messageBoxText;
                            if (_repository.IsReferenced(repository, out messageBoxText) == false)
                            {
                                _repository.Delete(repository);
                                _repository.Save();
                                // Called before _initDisplay replaces the grid data.
                                listControl.SelectSameAfterDeleteRowGrid();
                                _initDisplay();
                            }
                            else
                            {
                                PrimeMsgBox.Show(messageBoxText, "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                    }
                    else
                    {
                        if (listControl.CountOfRows() == 0)
                        {
                            PrimeMsgBox.Show("Bitte fügen Sie zuerst Daten dazu, mit dem Knopf hinzufügen.", "Auswahl", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            PrimeMsgBox.Show("Bitte wählen Sie eine Reihe aus den Daten aus.", "Auswahl", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                catch (Exception ex)
                {
                    using (var exceptionForm = new ExceptionForm(ex, "beim Löschen")) exceptionForm.ShowDialog(this);
                }
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ListEditForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _log.Info("Close");
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so the form receives these keys before the
        /// focused control does. Delete acts only when the list control is the active control.
        /// </summary>
        private void ListEditForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                buttonCancel_Click(this, null);
            }
            if (e.KeyCode == Keys.Delete)
            {
                if (isSenderActiveControl(sender, typeof(Core.Controls.ListControl)))
                {
                    ButtonDel_Click(this, null);
                }
            }
            // Needs two Yes answers and the delete flag. Instead of deleting entity by entity, it
            // runs the SQL text from GetSqlDeleteAll through _unitOfWork, then calls
            // RefreshContext before reloading the list. The timer calls around it record the run
            // under the name "DeleteAll".
            if (e.KeyCode == Keys.F6)
            {
                if (_allowdelete)
                {
                    if (PrimeMsgBox.Show("Sind Sie sicher, dass Sie alle Daten löschen möchten?", "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (PrimeMsgBox.Show("Sind Sie ganz sicher?{nl}Die Daten können nicht wiederhergestellt werden.", "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            setTimerStart();
                            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                            string s = _repository.GetSqlDeleteAll();
                            _unitOfWork.ExecuteSqlCommand(s);
                            _repository.RefreshContext();
                            _initDisplay();
                            getTimerEnd("DeleteAll");
                            System.Windows.Forms.Cursor.Current = Cursors.Default;
                            // Asks the repository again instead of reading the grid. Any rows
                            // still returned are reported with the still-linked message; for
                            // example, if 3 of 10 rows remain, the error box appears.
                            if (_repository.GetListView().Count > 0)
                            {
                                PrimeMsgBox.Show("Einige Daten können nicht gelöscht werden,{nl}da diese noch verknüpft sind.", "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                PrimeMsgBox.Show("Alle Daten wurden gelöscht.", "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
            }

            // Applies to every table whose lower-cased name is not "users", so "Users" is excluded
            // as well. Cancelling the input returns before any check. A matching password sets all
            // three flags and enables the three buttons. Nothing in this form switches them off
            // again.
            if (e.KeyCode == Keys.F12)
            {
                if (_repository.GetTableName().ToLower() != "users")
                {
                    if (InputForm.Show("Bitte geben Sie das Passwort ein?", "Passwort", true, "") != DialogResult.OK)
                    {
                        return;
                    }

                    if (InputForm.InputText == "<ADMIN_PASSWORD>")
                    {
                        _allowdelete = true;
                        _allowcopy = true;
                        _allowadd = true;
                        buttonCopy.Enabled = true;
                        buttonAdd.Enabled = true;
                        buttonDel.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// The window title is passed to the list control's print routine.
        /// </summary>
        private void buttonPrint_Click(object sender, EventArgs e)
        {
            listControl.Print(Text, true);
        }

        /// <summary>
        /// Disposes the designer container only when disposing is true and the container exists,
        /// then always disposes the base form.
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
        /// All buttons are anchored bottom-right, and the group box and list are anchored on all
        /// four sides. Resizing the window therefore grows the list while the buttons stay in the
        /// bottom corner. buttonClose is the CancelButton and returns DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonDel = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTextZwischenablage = new System.Windows.Forms.Label();
            this.labelCount = new System.Windows.Forms.Label();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.groupBoxConfigList = new System.Windows.Forms.GroupBox();
            this.listControl = new Core.Controls.ListControl();
            this.groupBoxConfigList.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonDel
            // 
            this.buttonDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonDel.Location = new System.Drawing.Point(671, 700);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new System.Drawing.Size(127, 41);
            this.buttonDel.TabIndex = 5;
            this.buttonDel.Text = "Löschen";
            this.buttonDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonDel.UseVisualStyleBackColor = true;
            this.buttonDel.Click += new System.EventHandler(this.ButtonDel_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdd.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonAdd.Location = new System.Drawing.Point(272, 700);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(127, 41);
            this.buttonAdd.TabIndex = 4;
            this.buttonAdd.Text = "Hinzufügen";
            this.buttonAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // buttonCopy
            // 
            this.buttonCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCopy.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonCopy.Location = new System.Drawing.Point(538, 700);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(127, 41);
            this.buttonCopy.TabIndex = 3;
            this.buttonCopy.Text = "Kopieren";
            this.buttonCopy.UseVisualStyleBackColor = false;
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonClose.Location = new System.Drawing.Point(937, 700);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(127, 41);
            this.buttonClose.TabIndex = 11;
            this.buttonClose.Text = "Schliessen";
            this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelTextZwischenablage
            // 
            this.labelTextZwischenablage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTextZwischenablage.AutoSize = true;
            this.labelTextZwischenablage.Location = new System.Drawing.Point(16, 700);
            this.labelTextZwischenablage.Name = "labelTextZwischenablage";
            this.labelTextZwischenablage.Size = new System.Drawing.Size(41, 13);
            this.labelTextZwischenablage.TabIndex = 12;
            this.labelTextZwischenablage.Text = "infotext";
            // 
            // labelCount
            // 
            this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCount.Location = new System.Drawing.Point(917, 0);
            this.labelCount.Margin = new System.Windows.Forms.Padding(0);
            this.labelCount.Name = "labelCount";
            this.labelCount.Padding = new System.Windows.Forms.Padding(0, 4, 9, 0);
            this.labelCount.Size = new System.Drawing.Size(160, 17);
            this.labelCount.TabIndex = 1;
            this.labelCount.Text = "Anzahl: 5";
            this.labelCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrint.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonPrint.Location = new System.Drawing.Point(804, 700);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(127, 41);
            this.buttonPrint.TabIndex = 13;
            this.buttonPrint.Text = "Drucken";
            this.buttonPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonPrint.UseVisualStyleBackColor = false;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEdit.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonEdit.Location = new System.Drawing.Point(405, 700);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(127, 41);
            this.buttonEdit.TabIndex = 14;
            this.buttonEdit.Text = "Bearbeiten";
            this.buttonEdit.UseVisualStyleBackColor = false;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // groupBoxConfigList
            // 
            this.groupBoxConfigList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxConfigList.Controls.Add(this.listControl);
            this.groupBoxConfigList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxConfigList.Location = new System.Drawing.Point(19, 13);
            this.groupBoxConfigList.Name = "groupBoxConfigList";
            this.groupBoxConfigList.Size = new System.Drawing.Size(1045, 670);
            this.groupBoxConfigList.TabIndex = 15;
            this.groupBoxConfigList.TabStop = false;
            // 
            // listControl
            // 
            this.listControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listControl.AutoScroll = true;
            this.listControl.Data = null;
            this.listControl.Location = new System.Drawing.Point(17, 29);
            this.listControl.Margin = new System.Windows.Forms.Padding(4);
            this.listControl.Name = "listControl";
            this.listControl.Size = new System.Drawing.Size(1005, 622);
            this.listControl.TabIndex = 0;
            this.listControl.DataGridViewDoubleClick += new System.EventHandler(this.listControl_DataGridViewDoubleClick);
            // 
            // ListEditForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(1084, 761);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.groupBoxConfigList);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.buttonDel);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.labelTextZwischenablage);
            this.Controls.Add(this.buttonClose);
            this.KeyPreview = true;
            this.Name = "ListEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ConfigForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ListEditForm_FormClosed);
            this.Load += new System.EventHandler(this.ConfigForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListEditForm_KeyDown);
            this.groupBoxConfigList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
