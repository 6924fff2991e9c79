/*
 * Builds a scrolling data-entry panel from a list of field descriptions and binds it by reflection
 * to any record object. LoadFields stacks a label and one input control per field into up to six
 * columns, keeping a running vertical offset for each column. _setLeftAndWidth then splits the
 * client width evenly between the columns and makes the controls visible. Every control is named
 * from a type prefix plus the field name, and all later reads and writes find it again through
 * that name. The Data setter copies record properties into the controls and the getter copies them
 * back into the same record; validation, clipboard and CSV import, and address export work on the
 * controls and the record in between. LoadFields must run before Data is set, and Data must be set
 * before anything that reads the record.
 */
using CsvHelper;
using CsvHelper.Configuration;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Core.Controls
{
    /// <summary>
    /// Hosts all generated controls directly in its own Controls collection, so every lookup goes
    /// through Controls[name] with a name built by _cleanName. The collection's string indexer
    /// returns null for an unknown name, so using a field whose control was never created ends in a
    /// NullReferenceException in the helpers that cast and assign.
    /// </summary>
    public sealed class EditControl : UserControl
    {
        /// <summary>
        /// Running top offset, in pixels, for columns 1 to 6. Each new control in a column is
        /// placed at that column's value, and _addXPos then moves the value down by the control's
        /// height plus one. LoadFields resets all six to zero.
        /// </summary>
        private int _xpos1;
        private int _xpos2;
        private int _xpos3;
        private int _xpos4;
        private int _xpos5;
        private int _xpos6;
        /// <summary>
        /// The bound record. It is typed dynamic but is only reached through GetType() reflection
        /// on property names equal to the field names, so any object with matching public
        /// properties works. It stays null until the Data setter runs, and every reflective helper
        /// throws while it is null.
        /// </summary>
        private dynamic _data;
        private IContainer components;
        /// <summary>
        /// Gap added below each field after its input control, on top of the one pixel that
        /// _addXPos adds for every element.
        /// </summary>
        private readonly int _space = 4;
        /// <summary>
        /// Column of the control being created. LoadFields sets it for each field, and _getXPos and
        /// _addXPos read it, so it has no meaning outside LoadFields.
        /// </summary>
        private int _columnIndex = 1;
        /// <summary>
        /// Number of columns the width is divided by, taken as the highest ColumnIndex of the
        /// loaded fields. A value of zero would make _setLeftAndWidth divide by zero.
        /// </summary>
        private int _columnMax = 1;
        /// <summary>
        /// Field descriptions from the last LoadFields call, kept as the same list instance. Their
        /// order sets the stacking order within each column and the order of clipboard and address
        /// output.
        /// </summary>
        private List<Fields.IDataField> _fields = new List<Fields.IDataField>();

        public EditControl()
        {
            InitializeComponent();
            this.AutoScroll = true;
            // Anchoring to all four sides lets a parent stretch the panel. Each resize then fires
            // SizeChanged, wired in InitializeComponent, which recomputes the column widths.
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        /// <summary>
        /// Raised when any generated input loses focus, after a clipboard or CSV import, and twice
        /// during SetAnschriftToNotiz. The EventArgs may be null.
        /// </summary>
        public event EventHandler DataChanged;
        /// <summary>
        /// Raised from a combo box's SelectedValueChanged. This only happens for combos rebound by
        /// UpdateDataValues, and only once fields are loaded and a record is bound.
        /// </summary>
        public event EventHandler ComboBoxChanged;

        #region Eigenschaft

        /// <summary>
        /// Rebuilds every control from scratch: it clears the panel, resets all column offsets,
        /// creates a label and an input for each field in list order, and finally lays out the
        /// columns. An empty list makes Max throw before anything is cleared. ColumnIndex must be 1
        /// to 6; for other values _getXPos returns column 1's offset while _addXPos advances
        /// nothing, so such controls pile up at the same height.
        /// </summary>
        public void LoadFields(List<Fields.IDataField> fields)
        {
            // Layout stays suspended while the controls are added, and resumes only after
            // _setLeftAndWidth has positioned them.
            this.SuspendLayout();
            _columnMax = fields.Max(o => o.ColumnIndex);
            _xpos1 = 0;
            _xpos2 = 0;
            _xpos3 = 0;
            _xpos4 = 0;
            _xpos5 = 0;
            _xpos6 = 0;
            // The list is kept by reference. The Schriften, Sprache, YesNo and Anrede cases below
            // write their item lists into these same field objects, so the caller's objects
            // change.
            _fields = fields;

            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                Controls[i].Dispose();
            }
            Controls.Clear();

            foreach (var feld in _fields)
            {
                // Must be set before any _add helper runs, because the helpers place and advance
                // controls according to this column.
                _columnIndex = feld.ColumnIndex;
                switch (feld.FieldType)
                {
                    // The Id field gets only a hidden text box: no label and no vertical space,
                    // and _setLeftAndWidth never makes it visible. It still takes part in Data
                    // reads and writes.
                    case Fields.DataFieldType.Id:
                        _addTextBox(feld.Fieldname, true);
                        break;

                    // Typical sequence: label, input, then _space. For example, with a label 15
                    // high and a text box 20 high in an empty column, the label sits at 0 and the
                    // offset becomes 16. The box then sits at 16 and the offset becomes 37, and
                    // the gap brings it to 42.
                    case Fields.DataFieldType.Textbox:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBox(feld.Fieldname);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxReadOnly:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBox(feld.Fieldname, isreadonly: true);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxAutoComplete:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBox(feld.Fieldname, isautocomplete: true);
                        _addXPos(_space);
                        break;

                    // The multiline variants differ only in height: the default of 80 here, and
                    // 150, 400 or 40 below.
                    case Fields.DataFieldType.TextboxMuli:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBox(feld.Fieldname, multiline: true);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxMuliBig:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBox(feld.Fieldname, multiline: true, height: 150);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxMuliUltra:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBox(feld.Fieldname, multiline: true, height: 400);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxMuliSmall:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBox(feld.Fieldname, multiline: true, height: 40);
                        _addXPos(_space);
                        break;

                    // HTML fields use PrimeHtmlTextboxControl with a fixed height of 81, 150 or 41
                    // for the three sizes.
                    case Fields.DataFieldType.TextboxHtml:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxHtml(feld.Fieldname, 81);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxHtmlBig:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxHtml(feld.Fieldname, 150);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxHtmlSmall:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxHtml(feld.Fieldname, 41);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.Combobox:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addComboBox(feld.Fieldname);
                        _addXPos(_space);
                        break;

                    // The item list is built and stored in feld.Data before _addComboBox runs,
                    // because _addComboBox binds to whatever _getDataField(name).Data holds at
                    // that moment. Each GetFontList entry becomes one item, with the key shown and
                    // the value stored.
                    case Fields.DataFieldType.Schriften:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        List<DataAccess.DAL.PrimeData> datas = new List<DataAccess.DAL.PrimeData>();
                        Dictionary<string, string> schriftlist = Utilities.RegistryFactory.GetFontList();
                        foreach (var schrift in schriftlist)
                        {
                            datas.Add(new DataAccess.DAL.PrimeData() { Name = schrift.Key, Value = schrift.Value });
                        }
                        feld.Data = datas;
                        feld.DataDisplay = "Name";
                        feld.DataValue = "Value";
                        _addComboBox(feld.Fieldname);
                        _addXPos(_space);
                        break;

                    // Fixed language list. The shown names go through SprachFactory.Get, while the
                    // stored values are the codes DE, FR, IT and EN; these codes are what the Data
                    // getter writes into the record.
                    case Fields.DataFieldType.Sprache:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        List<DataAccess.DAL.PrimeData> data1 = new List<DataAccess.DAL.PrimeData>()
                        {
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Deutsch"), Value ="DE" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Französisch"), Value ="FR" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Italienisch"), Value ="IT" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Englisch"), Value ="EN" },

                        };
                        feld.Data = data1;
                        feld.DataDisplay = "Name";
                        feld.DataValue = "Value";
                        _addComboBox(feld.Fieldname);
                        _addXPos(_space);
                        break;

                    // The stored values are the strings True and False, which match bool.ToString.
                    // So a bool property read through _getDataValue selects the right item, and
                    // Convert.ChangeType turns the selection back into a bool.
                    case Fields.DataFieldType.YesNo:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        List<DataAccess.DAL.PrimeData> data2 = new List<DataAccess.DAL.PrimeData>()
                        {
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Ja"), Value ="True" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Nein"), Value ="False" },

                        };
                        feld.Data = data2;
                        feld.DataDisplay = "Name";
                        feld.DataValue = "Value";
                        _addComboBox(feld.Fieldname);
                        _addXPos(_space);
                        break;

                    // Salutation list whose display names go through SprachFactory.Get, while the
                    // values stay as the literal text. The first item has an empty value, but the
                    // Data setter never selects it: when the record holds an empty string, the
                    // setter clears the selection instead.
                    case Fields.DataFieldType.Anrede:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);

                        List<DataAccess.DAL.PrimeData> data7 = new List<DataAccess.DAL.PrimeData>()
                        {
                            new DataAccess.DAL.PrimeData() {  Name = Utilities.SprachFactory.Get(""), Value = "" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Herr"), Value = "Herr" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Frau"), Value = "Frau" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Frau und Herr"), Value = "Frau und Herr" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Herr und Frau"), Value = "Herr und Frau" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Frau, Herr"), Value = "Frau, Herr" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Herr, Frau"), Value = "Herr, Frau" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Familie"), Value = "Familie" },

                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Herr Dr."), Value = "Herr Dr." },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Frau Dr."), Value = "Frau Dr." },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Herr Prof. Dr."), Value = "Herr Prof. Dr." },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Frau Prof. Dr."), Value = "Frau Prof. Dr." },

                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Guten Tag Herr"), Value = "Guten Tag Herr" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Guten Tag Frau"), Value = "Guten Tag Frau" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Guten Tag Frau und Herr"), Value = "Guten Tag Frau und Herr" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Guten Tag Herr und Frau"), Value = "Guten Tag Herr und Frau" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Guten Tag Frau, Herr"), Value = "Guten Tag Frau, Herr" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Guten Tag Herr, Frau"), Value = "Guten Tag Herr, Frau" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Guten Tag"), Value = "Guten Tag" },

                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Lieber"), Value = "Lieber" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Liebe"), Value = "Liebe" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Geschätzter"), Value = "Geschätzter" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Geschätzte"), Value = "Geschätzte" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Liebe Familie"), Value = "Liebe Familie" },

                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Hallo"), Value = "Hallo" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Sali"), Value = "Sali" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Hi"), Value = "Hi" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Grüezi"), Value = "Grüezi" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Ciao"), Value = "Ciao" },

                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Sehr geehrte Damen und Herren"), Value = "Sehr geehrte Damen und Herren" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Sehr geehrte Damen"), Value = "Sehr geehrte Damen" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Sehr geehrte Herren"), Value = "Sehr geehrte Herren" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Sehr geehrte Doktoren"), Value = "Sehr geehrte Doktoren" },
                            new DataAccess.DAL.PrimeData() { Name = Utilities.SprachFactory.Get("Sehr geehrte Damen und Herren Doktoren"), Value = "Sehr geehrte Damen und Herren Doktoren" },
                        };
                        feld.Data = data7;
                        feld.DataDisplay = "Name";
                        feld.DataValue = "Value";
                        _addComboBox(feld.Fieldname);
                        _addXPos(_space);
                        break;

                    // The multi-column combo keeps whatever Data, DataValue and DataDisplay the
                    // caller put on the field.
                    case Fields.DataFieldType.ComboboxMulti:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addComboBoxMulti(feld.Fieldname);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.DateTimePicker:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addDateTimePicker(feld.Fieldname);
                        _addXPos(_space);
                        break;

                    // Check boxes carry their own caption, so no separate label is created and
                    // ValidateFields has no label to colour for them.
                    case Fields.DataFieldType.Checkbox:
                        _addCheckbox(feld.Fieldname, feld.Fieldtext);
                        _addXPos(_space);
                        break;

                    // A step of -7 plus the one pixel that _addXPos always adds moves the offset
                    // up by 6. The next control therefore overlaps the bottom of this check box's
                    // row.
                    case Fields.DataFieldType.CheckboxNoSpace:
                        _addCheckbox(feld.Fieldname, feld.Fieldtext);
                        _addXPos(-7);
                        break;

                    // The four file types differ only in the open-dialog filter, given as
                    // description|pattern with the patterns joined by semicolons.
                    case Fields.DataFieldType.TextboxFile:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxFile(feld.Fieldname, Utilities.SprachFactory.Get("Alle Files") + " (*.*)|*.*");
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxFileJpg:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxFile(feld.Fieldname, Utilities.SprachFactory.Get("Bilder") + " (*.jpg, *.jpeg, *.png, *.gif, *.bmp, *.tif)|*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tif");
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxFileExe:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxFile(feld.Fieldname, Utilities.SprachFactory.Get("Anwendung") + " (*.exe)|*.exe");
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxFilePdf:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxFile(feld.Fieldname, Utilities.SprachFactory.Get("PDF") + " (*.pdf)|*.pdf");
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxInt:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxInteger(feld.Fieldname);
                        _addXPos(_space);
                        break;

                    // Each Dezi type maps to its number of decimal digits, 1 to 6, passed on as
                    // DecimalDigits.
                    case Fields.DataFieldType.TextboxDezi1:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxDecimal(feld.Fieldname, 1);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxDezi2:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxDecimal(feld.Fieldname, 2);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxDezi3:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxDecimal(feld.Fieldname, 3);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxDezi4:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxDecimal(feld.Fieldname, 4);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxDezi5:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxDecimal(feld.Fieldname, 5);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxDezi6:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxDecimal(feld.Fieldname, 6);
                        _addXPos(_space);
                        break;

                    case Fields.DataFieldType.TextboxPercent:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        _addTextBoxPercent(feld.Fieldname);
                        _addXPos(_space);
                        break;

                    // The mask is the Value of the first item in feld.Data. Without Data the mask
                    // is empty, and an empty list makes the index throw.
                    case Fields.DataFieldType.TextboxMask:
                        _addLabel(feld.Fieldname, feld.Fieldtext, feld.Fieldhelp);
                        string mask = "";
                        if (feld.Data != null)
                        {
                            mask = ((List<DataAccess.DAL.PrimeData>)feld.Data)[0].Value;
                        }
                        _addTextBoxMask(feld.Fieldname, mask);
                        _addXPos(_space);
                        break;

                    // Hidden fields get no control at all. Every later branch skips them because
                    // none tests for this type.
                    case Fields.DataFieldType.Hidden:
                        break;

                    // A field type without a case aborts the load. Controls already built for
                    // earlier fields stay in the panel.
                    default:
                        throw new Exception("DataFieldType " + feld.FieldType.ToString() + " not exist!");
                }
            }
            // Positions are only assigned here; until this call every control sits at Left 0 and
            // is invisible.
            _setLeftAndWidth();
            this.ResumeLayout();
        }

        /// <summary>
        /// Rebinds Combobox and ComboboxMulti controls to the field's current Data and reapplies
        /// the mask of mask fields. This is for callers that replaced feld.Data after LoadFields.
        /// Fields whose Data is null are left alone. Each call also subscribes comboBoxChanged to
        /// the rebound combo's SelectedValueChanged.
        /// </summary>
        public void UpdateDataValues()
        {
            foreach (var feld in _fields)
            {
                if (feld.Data != null)
                {
                    if (feld.FieldType == Fields.DataFieldType.Combobox)
                    {
                        var cb = (ComboBox)Controls[_cleanName(typeof(ComboBox), feld.Fieldname)];
                        // The selection is captured before the rebind because assigning DataSource
                        // can change it. It is then restored by value, so an item with the same
                        // value in the new list is selected again.
                        object selectedValue = cb.SelectedValue;
                        int selectedIndex = cb.SelectedIndex;
                        if (feld.Data != null)
                        {
                            cb.DataSource = feld.Data;
                        }

                        if (selectedValue != null)
                        {
                            cb.SelectedValue = selectedValue;
                        }
                        // If nothing was selected before the rebind, the selection is cleared
                        // again, so the new list does not leave an item chosen.
                        if (selectedIndex == -1)
                        {
                            cb.SelectedIndex = selectedIndex;
                        }
                        cb.SelectedValueChanged -= new EventHandler(comboBoxChanged);
                        cb.SelectedValueChanged += new EventHandler(comboBoxChanged);
                    }
                    if (feld.FieldType == Fields.DataFieldType.ComboboxMulti)
                    {
                        var cb = (PrimeMultiColumnComboBox)Controls[_cleanName(typeof(PrimeMultiColumnComboBox), feld.Fieldname)];
                        object selectedValue = cb.SelectedValue;
                        int selectedIndex = cb.SelectedIndex;
                        if (feld.Data != null)
                        {
                            cb.DataSource = feld.Data;
                        }

                        if (selectedValue != null)
                        {
                            cb.SelectedValue = selectedValue;
                        }
                        if (selectedIndex == -1)
                        {
                            cb.SelectedIndex = selectedIndex;
                        }
                        cb.SelectedValueChanged -= new EventHandler(comboBoxChanged);
                        cb.SelectedValueChanged += new EventHandler(comboBoxChanged);
                    }
                    if (feld.FieldType == Fields.DataFieldType.TextboxMask)
                    {
                        var cb = (PrimeMaskTextBox)Controls[_cleanName(typeof(PrimeMaskTextBox), feld.Fieldname)];
                        // The outer check already guarantees Data is non-null. MaxLength follows
                        // the mask length, as in _addTextBoxMask.
                        cb.Mask = ((List<DataAccess.DAL.PrimeData>)feld.Data)?[0].Value;
                        if (cb.Mask != null)
                        {
                            cb.MaxLength = cb.Mask.Length;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a plain-text address block from the controls, not from the record, so unsaved
        /// edits are included. Only Anrede, Combobox, the plain and multiline text boxes, and
        /// integer and decimal boxes contribute. Fields named notiz or rabatt are always left out,
        /// and empty values are skipped together with their separator.
        /// </summary>
        public void CopyToClipboard()
        {
            var sb = "";

            foreach (var feld in _fields)
            {
                string inhalt = "";
                // Anrede and Combobox are read through Text, which is the displayed name rather
                // than the stored value.
                if (feld.FieldType == Fields.DataFieldType.Anrede)
                {
                    var ctr = Controls[_cleanName(typeof(ComboBox), feld.Fieldname)];
                    if (ctr.Text != null)
                    {
                        inhalt = ctr.Text;
                    }
                }

                if (feld.FieldType == Fields.DataFieldType.Combobox)
                {
                    var ctr = Controls[_cleanName(typeof(ComboBox), feld.Fieldname)];
                    if (ctr.Text != null)
                    {
                        inhalt = ctr.Text;
                    }
                }
                if (feld.FieldType == Fields.DataFieldType.Textbox ||
                    feld.FieldType == Fields.DataFieldType.TextboxMuli ||
                    feld.FieldType == Fields.DataFieldType.TextboxMuliBig ||
                    feld.FieldType == Fields.DataFieldType.TextboxMuliUltra ||
                    feld.FieldType == Fields.DataFieldType.TextboxMuliSmall)
                {
                    var ctr = Controls[_cleanName(typeof(TextBox), feld.Fieldname)];
                    if (ctr.Text != null)
                    {
                        inhalt = ctr.Text;
                    }
                }

                if (feld.FieldType == Fields.DataFieldType.TextboxInt)
                {
                    var ctr = Controls[_cleanName(typeof(PrimeIntegerTextBox), feld.Fieldname)];
                    if (ctr.Text != null)
                    {
                        inhalt = ctr.Text;
                    }
                }

                if (feld.FieldType == Fields.DataFieldType.TextboxDezi1 ||
                    feld.FieldType == Fields.DataFieldType.TextboxDezi2 ||
                    feld.FieldType == Fields.DataFieldType.TextboxDezi3 ||
                    feld.FieldType == Fields.DataFieldType.TextboxDezi4 ||
                    feld.FieldType == Fields.DataFieldType.TextboxDezi5 ||
                    feld.FieldType == Fields.DataFieldType.TextboxDezi6)
                {
                    var ctr = Controls[_cleanName(typeof(PrimeDecimalTextBox), feld.Fieldname)];
                    if (ctr.Text != null)
                    {
                        inhalt = ctr.Text;
                    }
                }
                // Name tests use ToLower, so Notiz and NOTIZ are both excluded.
                if (feld.Fieldname.ToLower() == "notiz")
                {
                    inhalt = "";
                }

                if (feld.Fieldname.ToLower() == "rabatt")
                {
                    inhalt = "";
                }

                // Known field names get a prefix: a telefon value of 123 becomes T: 123, and
                // kundennr and artikelnr get the result of SprachFactory.Get followed by a colon
                // and a space.
                if (inhalt.Trim() != "")
                {
                    if (feld.Fieldname.ToLower() == "co")
                    {
                        inhalt = "c/o " + inhalt;
                    }
                    if (feld.Fieldname.ToLower() == "telefon")
                    {
                        inhalt = "T: " + inhalt;
                    }
                    if (feld.Fieldname.ToLower() == "fax")
                    {
                        inhalt = "F: " + inhalt;
                    }

                    if (feld.Fieldname.ToLower() == "mobile")
                    {
                        inhalt = "M: " + inhalt;
                    }

                    if (feld.Fieldname.ToLower() == "kundennr")
                    {
                        inhalt = Utilities.SprachFactory.Get("Kunden-Nr.") + ": " + inhalt;
                    }
                    if (feld.Fieldname.ToLower() == "artikelnr")
                    {
                        inhalt = Utilities.SprachFactory.Get("Artikel-Nr.") + ": " + inhalt;
                    }
                    sb += inhalt;
                    // Anrede, vorname and plz end with a space instead of a line break. So
                    // salutation, first name and the next field share one line, and so do the
                    // postal code and the next field.
                    if (feld.Fieldname.ToLower() != "anrede" &&
                        feld.Fieldname.ToLower() != "vorname" &&
                        feld.Fieldname.ToLower() != "plz")
                    {
                        sb += Environment.NewLine;
                    }
                    else
                    {
                        sb += " ";
                    }
                }
            }
            Utilities.StringFactory.SetClipboard(sb);
        }

        /// <summary>
        /// Uses the same field selection and exclusions as CopyToClipboard, but turns each
        /// non-empty value into a key=value pair. The key is Fieldtext lowercased with spaces,
        /// hyphens and dots removed, so Kunden-Nr. gives kundennr. The value goes through
        /// IO.UrlCode.Encode, and no prefixes like T: are added. Every pair starts with an
        /// ampersand, so the result also begins with one.
        /// </summary>
        public void CopyToClipboardUrl()
        {
            var sb = "";

            foreach (var feld in _fields)
            {
                string inhalt = "";
                if (feld.FieldType == Fields.DataFieldType.Anrede)
                {
                    var ctr = Controls[_cleanName(typeof(ComboBox), feld.Fieldname)];
                    if (ctr.Text != null)
                    {
                        inhalt = ctr.Text;
                    }
                }

                if (feld.FieldType == Fields.DataFieldType.Combobox)
                {
                    var ctr = Controls[_cleanName(typeof(ComboBox), feld.Fieldname)];
                    if (ctr.Text != null)
                    {
                        inhalt = ctr.Text;
                    }
                }
                if (feld.FieldType == Fields.DataFieldType.Textbox ||
                    feld.FieldType == Fields.DataFieldType.TextboxMuli ||
                    feld.FieldType == Fields.DataFieldType.TextboxMuliBig ||
                    feld.FieldType == Fields.DataFieldType.TextboxMuliUltra ||
                    feld.FieldType == Fields.DataFieldType.TextboxMuliSmall)
                {
                    var ctr = Controls[_cleanName(typeof(TextBox), feld.Fieldname)];
                    if (ctr.Text != null)
                    {
                        inhalt = ctr.Text;
                    }
                }

                if (feld.FieldType == Fields.DataFieldType.TextboxInt)
                {
                    var ctr = Controls[_cleanName(typeof(PrimeIntegerTextBox), feld.Fieldname)];
                    if (ctr.Text != null)
                    {
                        inhalt = ctr.Text;
                    }
                }

                if (feld.FieldType == Fields.DataFieldType.TextboxDezi1 ||
                    feld.FieldType == Fields.DataFieldType.TextboxDezi2 ||
                    feld.FieldType == Fields.DataFieldType.TextboxDezi3 ||
                    feld.FieldType == Fields.DataFieldType.TextboxDezi4 ||
                    feld.FieldType == Fields.DataFieldType.TextboxDezi5 ||
                    feld.FieldType == Fields.DataFieldType.TextboxDezi6)
                {
                    var ctr = Controls[_cleanName(typeof(PrimeDecimalTextBox), feld.Fieldname)];
                    if (ctr.Text != null)
                    {
                        inhalt = ctr.Text;
                    }
                }
                if (feld.Fieldname.ToLower() == "notiz")
                {
                    inhalt = "";
                }

                if (feld.Fieldname.ToLower() == "rabatt")
                {
                    inhalt = "";
                }

                if (inhalt.Trim() != "")
                {
                    sb += "&" + feld.Fieldtext.ToLower().Replace(" ", "").Replace("-", "").Replace(".", "") + "="  +IO.UrlCode.Encode(inhalt);
                }
            }
            Utilities.StringFactory.SetClipboard(sb);
        }

     

        /// <summary>
        /// Converts the text's UTF-8 bytes into the system ANSI code page and decodes them again.
        /// Characters that code page cannot represent come back replaced.
        /// </summary>
        public string Encode(string data)
        {
            var source = Encoding.UTF8.GetBytes(data);
            var binary = Encoding.Convert(Encoding.UTF8, Encoding.Default, source);
            return Encoding.Default.GetString(binary, 0, binary.Length);
        }

        /// <summary>
        /// Reads Label:Value entries from the clipboard and writes each value into every field
        /// whose display text matches the label, ignoring case. Entries may be separated by
        /// semicolons, line breaks or a literal backslash-n. Only Textbox, Anrede, Combobox and
        /// ComboboxMulti fields receive values, and they go into the controls, so the record
        /// changes only when the Data getter next runs.
        /// </summary>
        public void ImportClipboard()
        {
            // CH is replaced only where it follows a colon and precedes a semicolon, so
            // Land:CH;Ort:X becomes Land:Schweiz;Ort:X. A final Land:CH at the very end stays
            // unchanged.
            var text = Utilities.StringFactory.GetClipboard().Trim().Replace(":CH;", ":Schweiz;");
            if (!string.IsNullOrEmpty(text))
            {
                var parts = text.Split(new string[] { ";", Environment.NewLine, "\\n" }, StringSplitOptions.None);
                foreach (var part in parts)
                {
                    // The split is on every colon, so a value that itself contains a colon, such
                    // as a time or a web address, gives more than two pieces and the whole entry
                    // is ignored.
                    var values = part.Split(new string[] { ":" }, StringSplitOptions.None);
                    if (values.Length == 2)
                    {
                        foreach (var feld in _fields)
                        {
                            // The aliases map the label strasse to adresse and e-mail to email.
                            // The result is then compared with the field's display text, not its
                            // name.
                            var fieldname = values[0].Trim().ToLower();
                            if (fieldname == "strasse")
                            {
                                fieldname = "adresse";
                            }
                            if (fieldname == "e-mail")
                            {
                                fieldname = "email";
                            }
                            if (fieldname == feld.Fieldtext.ToLower())
                            {
                                string val = values[1].Trim();
                                // Values beginning with five zeros are imported as empty text.
                                if (val.StartsWith("00000"))
                                {
                                    val = "";
                                }

                                if (feld.FieldType == Fields.DataFieldType.Textbox)
                                {
                                    SetDataValueTextbox(feld.Fieldname, val);
                                }
                                if (feld.FieldType == Fields.DataFieldType.Anrede)
                                {
                                    SetDataValueCombobox(feld.Fieldname, val);
                                }
                                if (feld.FieldType == Fields.DataFieldType.Combobox)
                                {
                                    SetDataValueCombobox(feld.Fieldname, val);
                                }
                                if (feld.FieldType == Fields.DataFieldType.ComboboxMulti)
                                {
                                    SetDataValueMultiComboBox(feld.Fieldname, val);
                                }
                            }
                        }
                    }
                }
                // Raised once after all entries are processed, whether or not any field matched.
                DataChanged?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Lets the user pick a file in FileDragAndDropForm, reads only the first file, and fills
        /// the form from its rows, matching columns to fields by each field's display text. Each
        /// row overwrites the previous one, so after several data rows the last row's values remain
        /// for every matched column. Only Textbox, Anrede, Combobox and ComboboxMulti fields are
        /// filled, with whitespace trimmed.
        /// </summary>
        public void ImportFromCsv(string delimiter = ";")
        {
            var dragNDrop = new Forms.FileDragAndDropForm();
            dragNDrop.ShowDialog(this);
            string[] files = dragNDrop.GetFiles();
            // The dialog is disposed as soon as its file list has been read.
            dragNDrop.Dispose();

            if (files.Length > 0 && files[0] != null)
            {
                // The invariant culture keeps parsing independent of the user's locale. Rows made
                // only of blank cells are skipped, and whitespace is trimmed both around fields
                // and inside quotes.
                CsvConfiguration config = new CsvConfiguration(CultureInfo.InvariantCulture)
                {
                    Delimiter = delimiter,
                    ShouldSkipRecord = args => args.Row.Parser.Record.All(string.IsNullOrWhiteSpace),
                    TrimOptions = TrimOptions.Trim | TrimOptions.InsideQuotes,
                };

                // The whole file is read into memory and rewritten by plain text replacement
                // before parsing: every E-Mail; becomes Email;, wherever the text occurs, and a
                // cell that is exactly CH followed by a semicolon becomes Schweiz;.
                // File.ReadAllText decodes as UTF-8 unless a byte-order mark says otherwise.
                StringReader sr = new StringReader(Regex.Replace(File.ReadAllText(files[0]).Replace("E-Mail;", "Email;"), "(?<=^|;)CH;", "Schweiz;", RegexOptions.Multiline));
                CsvReader csv = new CsvReader(sr, config);
                if (csv.Read())
                {
                    csv.ReadHeader();
                }
                while (csv.Read())
                {
                    foreach (var feld in _fields)
                    {
                        // Fields without a column of the same name are skipped. Matching is on
                        // Fieldtext, so renaming a field's display text changes which column it
                        // reads.
                        if (csv.TryGetField(feld.Fieldtext, out string value))
                        {
                            if (feld.FieldType == Fields.DataFieldType.Textbox)
                            {
                                SetDataValueTextbox(feld.Fieldname, value.Trim());
                            }
                            if (feld.FieldType == Fields.DataFieldType.Anrede)
                            {
                                SetDataValueCombobox(feld.Fieldname, value.Trim());
                            }
                            if (feld.FieldType == Fields.DataFieldType.Combobox)
                            {
                                SetDataValueCombobox(feld.Fieldname, value.Trim());
                            }
                            if (feld.FieldType == Fields.DataFieldType.ComboboxMulti)
                            {
                                SetDataValueMultiComboBox(feld.Fieldname, value.Trim());
                            }
                        }
                    }
                }
                DataChanged?.Invoke(this, null);
                // The main form is activated again, but only when a file was chosen.
                Forms.FormFactory.MainFormActivate();
            }
        }

        /// <summary>
        /// Assembles a postal address from the bound record, not from the controls, using nine
        /// field names compared in lowercase. Firmenname, firmaadresszusatz, name, adresse,
        /// postfach and ort end a line, while anrede, vorname and plz are followed by a space.
        /// Lines follow _fields order. For example, fields anrede, vorname, name, adresse, plz and
        /// ort in that order give "A B C", then "D", then "8000 E", and the final Trim drops the
        /// last line break.
        /// </summary>
        public string GetAnschrift()
        {
            string anschrift = "";
            foreach (var feld in _fields)
            {
                string inhalt = _getDataValue(feld.Fieldname);
                if (!string.IsNullOrEmpty(inhalt))
                {
                    if (feld.Fieldname.ToLower() == "firmenname")
                    {
                        anschrift += inhalt + System.Environment.NewLine;
                    }
                    if (feld.Fieldname.ToLower() == "firmaadresszusatz")
                    {
                        anschrift += inhalt + System.Environment.NewLine;
                    }
                    if (feld.Fieldname.ToLower() == "anrede")
                    {
                        anschrift += inhalt + " ";
                    }
                    if (feld.Fieldname.ToLower() == "vorname")
                    {
                        anschrift += inhalt + " ";
                    }
                    if (feld.Fieldname.ToLower() == "name")
                    {
                        anschrift += inhalt + System.Environment.NewLine;
                    }
                    if (feld.Fieldname.ToLower() == "adresse")
                    {
                        anschrift += inhalt + System.Environment.NewLine;
                    }
                    if (feld.Fieldname.ToLower() == "postfach")
                    {
                        anschrift += inhalt + System.Environment.NewLine;
                    }
                    if (feld.Fieldname.ToLower() == "plz")
                    {
                        anschrift += inhalt + " ";
                    }
                    if (feld.Fieldname.ToLower() == "ort")
                    {
                        anschrift += inhalt + System.Environment.NewLine;
                    }
                }
            }
            return anschrift.Trim();
        }

        /// <summary>
        /// Appends the current address to Notiz under an Alte Anschrift heading with today's date
        /// as two-digit day, two-digit month and four-digit year. Existing notes are trimmed and
        /// separated from the new block by a blank line. Notiz and the address both come from the
        /// bound record, so edits not yet pulled in through the Data getter are missing. The Notiz
        /// text box is replaced by the result, and it must exist as a text box field named Notiz.
        /// </summary>
        public void SetAnschriftToNotiz()
        {
            dataChanged(this, null);
            var nz = _getDataValue("Notiz");
            if (nz.Trim() != string.Empty)
            {
                nz = nz.Trim() + Environment.NewLine + Environment.NewLine;
            }
            nz += "Alte Anschrift: " + DateTime.Now.ToString("dd.MM.yyyy") + Environment.NewLine + GetAnschrift() + Environment.NewLine;
            SetDataValueTextbox("Notiz", nz);
            dataChanged(this, null);
        }

        /// <summary>
        /// Assigns the text box named after fieldname. A field without a TextBox control leaves the
        /// lookup null, and the Text assignment then throws.
        /// </summary>
        public void SetDataValueTextbox(string fieldname, string value)
        {
            var ctr = Controls[_cleanName(typeof(TextBox), fieldname)];
            ((TextBox)ctr).Text = value;
        }

        /// <summary>
        /// Sets the combo's visible Text, so the match is by display text rather than by stored
        /// value.
        /// </summary>
        public void SetDataValueCombobox(string fieldname, string value)
        {
            var ctr = Controls[_cleanName(typeof(ComboBox), fieldname)];
            ((ComboBox)ctr).Text = value;
        }

        /// <summary>
        /// The value is compared with the bound items' values, so it must have their type to select
        /// anything.
        /// </summary>
        public void SetDataValueMultiComboBox(string fieldname, object value)
        {
            // The combo's values are OIDs, so an imported OID text is matched as a Guid.
            if (value is string text && Guid.TryParse(text, out Guid oid)) value = oid;
            var ctr = Controls[_cleanName(typeof(PrimeMultiColumnComboBox), fieldname)];
            ((PrimeMultiColumnComboBox)ctr).SelectedValue = value;
        }

        /// <summary>
        /// Resets every label to black, then colours red and reports each field whose record value
        /// is longer than its limit or whose required control is empty. Returns true only when no
        /// field failed; the message box appears only if showmsg is true. Length is measured on the
        /// bound record through _getDataValue, so read Data first to check the text currently in
        /// the controls. Required checks read the controls directly.
        /// </summary>
        public bool ValidateFields(bool showmsg = true)
        {
            bool redy = true;
            string msg = "";

            foreach (var feld in _fields)
            {
                if (Controls.ContainsKey(_cleanName(typeof(Label), feld.Fieldname)))
                {
                    Controls[_cleanName(typeof(Label), feld.Fieldname)].ForeColor = Color.Black;
                }

                if (Controls.ContainsKey(_cleanName(typeof(TextBox), feld.Fieldname)) ||
                    Controls.ContainsKey(_cleanName(typeof(PrimeHtmlTextboxControl), feld.Fieldname)))
                {
                    // The limit comes from the record property's MaxLength attribute, or 500 if
                    // there is none. For example, 612 characters against [MaxLength(500)] fills
                    // placeholder 2 with 612 and placeholder 1 with 500. The message is only added
                    // when the field has a label.
                    var maxlength = _getMaxLenth(feld.Fieldname);
                    var txl = _getDataValue(feld.Fieldname).Length;
                    if (maxlength < txl && Controls.ContainsKey(_cleanName(typeof(Label), feld.Fieldname)))
                    {
                        Controls[_cleanName(typeof(Label), feld.Fieldname)].ForeColor = Color.Red;
                        msg += string.Format(Utilities.SprachFactory.Get("Das Feld '{0}' enthält zu viele Zeichen ({2} von {1})."), feld.Fieldtext, maxlength, txl);
                        msg += System.Environment.NewLine;
                        redy = false;
                    }
                }

                // Each branch that finds a control of the field's type overwrites val. Combo boxes
                // count as filled only when an item is selected; typed text alone does not count.
                if (feld.FieldRequired)
                {
                    string val = "";

                    if (Controls.ContainsKey(_cleanName(typeof(TextBox), feld.Fieldname)))
                    {
                        val = ((TextBox)Controls[_cleanName(typeof(TextBox), feld.Fieldname)]).Text;
                    }
                    if (Controls.ContainsKey(_cleanName(typeof(PrimeIntegerTextBox), feld.Fieldname)))
                    {
                        val = ((PrimeIntegerTextBox)Controls[_cleanName(typeof(PrimeIntegerTextBox), feld.Fieldname)]).Value.ToString();
                    }
                    if (Controls.ContainsKey(_cleanName(typeof(PrimeDecimalTextBox), feld.Fieldname)))
                    {
                        val = ((PrimeDecimalTextBox)Controls[_cleanName(typeof(PrimeDecimalTextBox), feld.Fieldname)]).Value.ToString();
                    }
                    if (Controls.ContainsKey(_cleanName(typeof(PrimePercentTextBox), feld.Fieldname)))
                    {
                        val = ((PrimePercentTextBox)Controls[_cleanName(typeof(PrimePercentTextBox), feld.Fieldname)]).Value.ToString();
                    }
                    if (Controls.ContainsKey(_cleanName(typeof(ComboBox), feld.Fieldname)))
                    {
                        if (((ComboBox)Controls[_cleanName(typeof(ComboBox), feld.Fieldname)]).SelectedIndex != -1)
                        {
                            val = "ok";
                        }
                    }
                    if (Controls.ContainsKey(_cleanName(typeof(PrimeMultiColumnComboBox), feld.Fieldname)))
                    {
                        if (((PrimeMultiColumnComboBox)Controls[_cleanName(typeof(PrimeMultiColumnComboBox), feld.Fieldname)]).SelectedIndex != -1)
                        {
                            val = "ok";
                        }
                    }
                    if (Controls.ContainsKey(_cleanName(typeof(PrimeDateTimePicker), feld.Fieldname)))
                    {
                        val = ((PrimeDateTimePicker)Controls[_cleanName(typeof(PrimeDateTimePicker), feld.Fieldname)]).Value.ToString();
                    }
                    if (Controls.ContainsKey(_cleanName(typeof(PrimeBrowserFileControl), feld.Fieldname)))
                    {
                        val = ((PrimeBrowserFileControl)Controls[_cleanName(typeof(PrimeBrowserFileControl), feld.Fieldname)]).Value;
                    }
                    if (Controls.ContainsKey(_cleanName(typeof(PrimeHtmlTextboxControl), feld.Fieldname)))
                    {
                        val = ((PrimeHtmlTextboxControl)Controls[_cleanName(typeof(PrimeHtmlTextboxControl), feld.Fieldname)]).Value;
                    }

                    if (Controls.ContainsKey(_cleanName(typeof(PrimeMaskTextBox), feld.Fieldname)))
                    {
                        val = ((PrimeMaskTextBox)Controls[_cleanName(typeof(PrimeMaskTextBox), feld.Fieldname)]).Value;
                    }

                    if (string.IsNullOrEmpty(val))
                    {
                        if (Controls.ContainsKey(_cleanName(typeof(Label), feld.Fieldname)))
                        {
                            Controls[_cleanName(typeof(Label), feld.Fieldname)].ForeColor = Color.Red;
                        }

                        msg += string.Format(Utilities.SprachFactory.Get("Das Feld '{0}' ist nicht ausgefüllt."), feld.Fieldtext);
                        // An optional per-field hint is appended after the generic message.
                        if (feld.Fielderror != null && feld.Fielderror != "")
                        {
                            msg += " " + feld.Fielderror;
                        }
                        msg += System.Environment.NewLine;
                        redy = false;
                    }
                }
            }
            // The non-short-circuit & evaluates both operands, and the result is the same as with
            // &&.
            if (!redy & showmsg)
            {
                Forms.PrimeMsgBox.Show(msg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return redy;
        }

        #endregion Eigenschaft

        #region Data

        /// <summary>
        /// The getter pushes every control's value into the bound record through _setDataValue and
        /// returns that same record. The setter stores the record and fills every control from it.
        /// Both need LoadFields to have run first. The getter skips fields without a matching
        /// property, while the setter treats them as empty.
        /// </summary>
        public dynamic Data
        {
            get
            {
                foreach (var feld in _fields)
                {
                    #region File

                    if (feld.FieldType == Fields.DataFieldType.TextboxFile ||
                    feld.FieldType == Fields.DataFieldType.TextboxFileExe ||
                    feld.FieldType == Fields.DataFieldType.TextboxFileJpg ||
                    feld.FieldType == Fields.DataFieldType.TextboxFilePdf)
                    {
                        // File and HTML controls expose their content through Value, which is
                        // written unchanged as a string.
                        _setDataValue(feld.Fieldname, ((PrimeBrowserFileControl)Controls[_cleanName(typeof(PrimeBrowserFileControl), feld.Fieldname)]).Value);
                    }

                    #endregion File

                    #region Html

                    if (feld.FieldType == Fields.DataFieldType.TextboxHtml ||
                        feld.FieldType == Fields.DataFieldType.TextboxHtmlBig ||
                        feld.FieldType == Fields.DataFieldType.TextboxHtmlSmall)
                    {
                        _setDataValue(feld.Fieldname, ((PrimeHtmlTextboxControl)Controls[_cleanName(typeof(PrimeHtmlTextboxControl), feld.Fieldname)]).Value);
                    }

                    #endregion Html

                    #region Textbox

                    if (feld.FieldType == Fields.DataFieldType.Textbox ||
                        feld.FieldType == Fields.DataFieldType.TextboxReadOnly ||
                        feld.FieldType == Fields.DataFieldType.TextboxAutoComplete ||
                        feld.FieldType == Fields.DataFieldType.TextboxMuli ||
                        feld.FieldType == Fields.DataFieldType.TextboxMuliBig ||
                        feld.FieldType == Fields.DataFieldType.TextboxMuliUltra ||
                        feld.FieldType == Fields.DataFieldType.TextboxMuliSmall ||
                        feld.FieldType == Fields.DataFieldType.Id)
                    {
                        // The text is converted to the property type by _setDataValue; for
                        // example, an int property with an empty box receives -1.
                        _setDataValue(feld.Fieldname, ((TextBox)Controls[_cleanName(typeof(TextBox), feld.Fieldname)]).Text);

                        // For auto-complete boxes, a non-blank entry not yet in the field's
                        // AutoCompleteStringCollection is added to it, so the collection in
                        // feld.Data grows with each new value read.
                        if (feld.FieldType == Fields.DataFieldType.TextboxAutoComplete)
                        {
                            if (feld.Data != null && !string.IsNullOrWhiteSpace(((TextBox)Controls[_cleanName(typeof(TextBox), feld.Fieldname)]).Text) && !((AutoCompleteStringCollection)feld.Data).Contains(((TextBox)Controls[_cleanName(typeof(TextBox), feld.Fieldname)]).Text))
                            {
                                ((AutoCompleteStringCollection)feld.Data).Add(((TextBox)Controls[_cleanName(typeof(TextBox), feld.Fieldname)]).Text);
                            }
                        }
                    }
                    #endregion Textbox

                    #region Combobox

                    if (feld.FieldType == Fields.DataFieldType.Combobox ||
                        feld.FieldType == Fields.DataFieldType.YesNo ||
                        feld.FieldType == Fields.DataFieldType.Anrede ||
                        feld.FieldType == Fields.DataFieldType.Sprache ||
                        feld.FieldType == Fields.DataFieldType.Schriften)
                    {
                        // The stored value, not the displayed text, is written, and no selection
                        // sets the property to null. For example, YesNo with Ja selected writes
                        // True, which a bool property receives as true.
                        if (((ComboBox)Controls[_cleanName(typeof(ComboBox), feld.Fieldname)]).SelectedValue != null)
                        {
                            _setDataValue(
                            feld.Fieldname,
                            ((ComboBox)Controls[_cleanName(typeof(ComboBox), feld.Fieldname)]).SelectedValue.ToString());
                        }
                        else
                        {
                            _setDataValueNull(feld.Fieldname);
                        }
                    }
                    if (feld.FieldType == Fields.DataFieldType.ComboboxMulti)
                    {
                        if (((PrimeMultiColumnComboBox)Controls[_cleanName(typeof(PrimeMultiColumnComboBox), feld.Fieldname)]).SelectedValue != null)
                        {
                            _setDataValue(
                            feld.Fieldname,
                            ((PrimeMultiColumnComboBox)Controls[_cleanName(typeof(PrimeMultiColumnComboBox), feld.Fieldname)]).SelectedValue.ToString());
                        }
                        else
                        {
                            _setDataValueNull(feld.Fieldname);
                        }
                    }
                    #endregion Combobox

                    #region PrimeDateTimePicker

                    // Date, check box and numeric controls are written through ToString in the
                    // current culture, and _setDataValue converts them back with
                    // Convert.ChangeType in that same culture.
                    if (feld.FieldType == Fields.DataFieldType.DateTimePicker)
                    {
                        _setDataValue(
                            feld.Fieldname,
                            ((PrimeDateTimePicker)Controls[_cleanName(typeof(PrimeDateTimePicker), feld.Fieldname)]).Value.ToString());
                    }

                    #endregion PrimeDateTimePicker

                    #region CheckBox

                    if (feld.FieldType == Fields.DataFieldType.Checkbox ||
                    feld.FieldType == Fields.DataFieldType.CheckboxNoSpace)
                    {
                        _setDataValue(feld.Fieldname, ((CheckBox)Controls[_cleanName(typeof(CheckBox), feld.Fieldname)]).Checked.ToString());
                    }

                    #endregion CheckBox

                    #region PrimeIntegerTextBox

                    if (feld.FieldType == Fields.DataFieldType.TextboxInt)
                    {
                        _setDataValue(
                            feld.Fieldname,
                            ((PrimeIntegerTextBox)Controls[_cleanName(typeof(PrimeIntegerTextBox), feld.Fieldname)]).Value.ToString());
                    }

                    #endregion PrimeIntegerTextBox

                    #region PrimeDecimalTextBox

                    if (feld.FieldType == Fields.DataFieldType.TextboxDezi1 ||
                        feld.FieldType == Fields.DataFieldType.TextboxDezi2 ||
                        feld.FieldType == Fields.DataFieldType.TextboxDezi3 ||
                        feld.FieldType == Fields.DataFieldType.TextboxDezi4 ||
                        feld.FieldType == Fields.DataFieldType.TextboxDezi5 ||
                        feld.FieldType == Fields.DataFieldType.TextboxDezi6)
                    {
                        _setDataValue(
                            feld.Fieldname,
                            ((PrimeDecimalTextBox)Controls[_cleanName(typeof(PrimeDecimalTextBox), feld.Fieldname)]).Value.ToString());
                    }

                    #endregion PrimeDecimalTextBox

                    #region PrimePercentTextBox

                    if (feld.FieldType == Fields.DataFieldType.TextboxPercent)
                    {
                        _setDataValue(
                            feld.Fieldname,
                            ((PrimePercentTextBox)Controls[_cleanName(typeof(PrimePercentTextBox), feld.Fieldname)]).Value.ToString());
                    }

                    #endregion PrimePercentTextBox

                    #region PrimeMaskTextBox

                    if (feld.FieldType == Fields.DataFieldType.TextboxMask)
                    {
                        _setDataValue(
                            feld.Fieldname,
                            ((PrimeMaskTextBox)Controls[_cleanName(typeof(PrimeMaskTextBox), feld.Fieldname)]).Value);
                    }

                    #endregion PrimeMaskTextBox
                }

                // Returns the same record instance held since the last set, now updated.
                return _data;
            }
            // Red validation marks are cleared first. Every value comes from _getDataValue, so a
            // missing or null property arrives as an empty string.
            set
            {
                _data = value;

                _setLabelsBlack();
                foreach (var feld in _fields)
                {
                    var val = _getDataValue(feld.Fieldname);

                    #region File

                    if (feld.FieldType == Fields.DataFieldType.TextboxFile ||
                    feld.FieldType == Fields.DataFieldType.TextboxFileExe ||
                    feld.FieldType == Fields.DataFieldType.TextboxFileJpg ||
                    feld.FieldType == Fields.DataFieldType.TextboxFilePdf)
                    {
                        ((PrimeBrowserFileControl)Controls[_cleanName(typeof(PrimeBrowserFileControl), feld.Fieldname)]).Value = val;
                    }

                    #endregion File

                    #region Html

                    if (feld.FieldType == Fields.DataFieldType.TextboxHtml ||
                        feld.FieldType == Fields.DataFieldType.TextboxHtmlBig ||
                        feld.FieldType == Fields.DataFieldType.TextboxHtmlSmall)
                    {
                        ((PrimeHtmlTextboxControl)Controls[_cleanName(typeof(PrimeHtmlTextboxControl), feld.Fieldname)]).Value = val;
                    }

                    #endregion Html

                    #region Textbox

                    if (feld.FieldType == Fields.DataFieldType.Textbox ||
                        feld.FieldType == Fields.DataFieldType.TextboxReadOnly ||
                        feld.FieldType == Fields.DataFieldType.TextboxAutoComplete ||
                        feld.FieldType == Fields.DataFieldType.TextboxMuli ||
                        feld.FieldType == Fields.DataFieldType.TextboxMuliBig ||
                        feld.FieldType == Fields.DataFieldType.TextboxMuliUltra ||
                        feld.FieldType == Fields.DataFieldType.TextboxMuliSmall ||
                        feld.FieldType == Fields.DataFieldType.Id)
                    {
                        ((TextBox)Controls[_cleanName(typeof(TextBox), feld.Fieldname)]).Text = val;
                    }

                    #endregion Textbox

                    #region Combobox

                    if (feld.FieldType == Fields.DataFieldType.Combobox ||
                        feld.FieldType == Fields.DataFieldType.YesNo ||
                        feld.FieldType == Fields.DataFieldType.Anrede ||
                        feld.FieldType == Fields.DataFieldType.Sprache ||
                        feld.FieldType == Fields.DataFieldType.Schriften)
                    {
                        // A value that parses as a GUID is selected as a Guid, so it matches
                        // Guid-valued lists. Other text is selected as the string itself, and an
                        // empty value clears the selection.
                        if (val != "")
                        {
                            if (Guid.TryParse(val, out Guid gid))
                            {
                                ((ComboBox)Controls[_cleanName(typeof(ComboBox), feld.Fieldname)]).SelectedValue = Guid.Parse(val);
                            }
                            else
                            {
                                ((ComboBox)Controls[_cleanName(typeof(ComboBox), feld.Fieldname)]).SelectedValue = val;
                            }
                        }
                        else
                        {
                            ((ComboBox)Controls[_cleanName(typeof(ComboBox), feld.Fieldname)]).SelectedIndex = -1;
                        }
                    }

                    // The typed controls from here on skip empty values, so they keep whatever the
                    // previous record showed. The multi-column combo also needs a GUID; other text
                    // makes Guid.Parse throw.
                    if (feld.FieldType == Fields.DataFieldType.ComboboxMulti && val != "")
                    {
                        ((PrimeMultiColumnComboBox)Controls[_cleanName(typeof(PrimeMultiColumnComboBox), feld.Fieldname)]).SelectedValue = Guid.Parse(val);
                    }

                    #endregion Combobox

                    #region PrimeDateTimePicker

                    // The date and number parses use the current culture, matching the ToString
                    // output that _getDataValue produces.
                    if (feld.FieldType == Fields.DataFieldType.DateTimePicker && val != "")
                    {
                        ((PrimeDateTimePicker)Controls[_cleanName(typeof(PrimeDateTimePicker), feld.Fieldname)]).Value = DateTime.Parse(val);
                    }

                    #endregion PrimeDateTimePicker

                    #region CheckBox

                    if (feld.FieldType == Fields.DataFieldType.Checkbox ||
                    feld.FieldType == Fields.DataFieldType.CheckboxNoSpace)
                    {
                        if (val != "")
                        {
                            ((CheckBox)Controls[_cleanName(typeof(CheckBox), feld.Fieldname)]).Checked = bool.Parse(val);
                        }
                    }

                    #endregion CheckBox

                    #region PrimeIntegerTextBox

                    if (feld.FieldType == Fields.DataFieldType.TextboxInt && val != "")
                    {
                        ((PrimeIntegerTextBox)Controls[_cleanName(typeof(PrimeIntegerTextBox), feld.Fieldname)]).Value = long.Parse(val);
                    }

                    #endregion PrimeIntegerTextBox

                    #region PrimeDecimalTextBox

                    if (feld.FieldType == Fields.DataFieldType.TextboxDezi1 ||
                        feld.FieldType == Fields.DataFieldType.TextboxDezi2 ||
                        feld.FieldType == Fields.DataFieldType.TextboxDezi3 ||
                        feld.FieldType == Fields.DataFieldType.TextboxDezi4 ||
                        feld.FieldType == Fields.DataFieldType.TextboxDezi5 ||
                        feld.FieldType == Fields.DataFieldType.TextboxDezi6)
                    {
                        if (val != "")
                        {
                            ((PrimeDecimalTextBox)Controls[_cleanName(typeof(PrimeDecimalTextBox), feld.Fieldname)]).Value = double.Parse(val);
                        }
                    }

                    #endregion PrimeDecimalTextBox

                    #region PrimePercentTextBox

                    if (feld.FieldType == Fields.DataFieldType.TextboxPercent && val != "")
                    {
                        ((PrimePercentTextBox)Controls[_cleanName(typeof(PrimePercentTextBox), feld.Fieldname)]).Value = double.Parse(val);
                    }

                    #endregion PrimePercentTextBox

                    #region PrimeMaskTextBox

                    if (feld.FieldType == Fields.DataFieldType.TextboxMask && val != "")
                    {
                        ((PrimeMaskTextBox)Controls[_cleanName(typeof(PrimeMaskTextBox), feld.Fieldname)]).Value = val;
                    }

                    #endregion PrimeMaskTextBox
                }
            }
        }

        /// <summary>
        /// Round trip: the getter first writes the controls into the record, then the setter shows
        /// the record again. Values changed by conversion appear in their stored form, and
        /// validation marks are cleared.
        /// </summary>
        public void ReloadData()
        {
            var x = Data;
            Data = x;
        }

        /// <summary>
        /// Shared Leave handler for all generated inputs; it raises DataChanged with this panel as
        /// the sender.
        /// </summary>
        private void dataChanged(object sender, EventArgs e)
        {
            this.DataChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Ignores changes fired while no fields exist or no record is bound, such as during
        /// rebinding before the first Data assignment.
        /// </summary>
        private void comboBoxChanged(object sender, EventArgs e)
        {
            if (ComboBoxChanged != null && _fields.Count > 0 && _data != null)
            {
                this.ComboBoxChanged?.Invoke(this, e);
            }
        }

        #endregion Data

        #region Priv Methodes

        /// <summary>
        /// Column widths depend on the panel width, so every resize reruns the horizontal layout.
        /// Vertical offsets from LoadFields are left as they are.
        /// </summary>
        private void EditControl_SizeChanged(object sender, EventArgs e)
        {
            _setLeftAndWidth();
        }

        /// <summary>
        /// Creates the field's caption at the column's current offset, with its text from
        /// SprachFactory.Get, and advances the column by its height.
        /// </summary>
        private void _addLabel(string name, string text, string help)
        {
            Label lb = new Label
            {
                Name = _cleanName(typeof(Label), name),
                Text = Utilities.SprachFactory.Get(text),
                AutoSize = true,
                Left = 0,
                Top = _getXPos(),
                Font = StyleFactory.FontRegular,
                ForeColor = StyleFactory.FontColor,
                BackColor = Color.Transparent,
                Visible = false
            };
            Controls.Add(lb);

            // With help text, a picture box from HelpFactory.AddHelpBox is added behind the label.
            // If that box has a negative Top, the label is moved to that distance and the box is
            // pinned to 0. The extra step of lb.Top - 1, plus the pixel _addXPos adds, advances
            // the column by exactly lb.Top. For example, a box at Top -6 puts the label at 6 and
            // adds 6 before the label height.
            if (!string.IsNullOrWhiteSpace(help))
            {
                var pic = Utilities.HelpFactory.AddHelpBox(lb, help);
                Controls.Add(pic);
                pic.SendToBack();
                if (pic.Top < 0)
                {
                    lb.Top = pic.Top * -1;
                    pic.Top = 0;
                    _addXPos(lb.Top - 1);
                }
            }

            _addXPos(lb.Height);
        }

        /// <summary>
        /// Creates the field's text box, which can be read-only, multiline or auto-complete. A
        /// hidden box is parked at 0,0 with width 10 and does not advance the column; all others
        /// advance by their height.
        /// </summary>
        private void _addTextBox(string name, bool hidden = false, bool multiline = false, int height = 80, bool isreadonly = false, bool isautocomplete = false)
        {
            TextBox tb = new TextBox
            {
                Name = _cleanName(typeof(TextBox), name),
                Text = "",
                Left = 0,
                Top = _getXPos(),
                Font = StyleFactory.FontRegular,
                ForeColor = StyleFactory.FontColor,
                BackColor = StyleFactory.BackgroundControl
            };
            if (isreadonly) { tb.ReadOnly = true; }
            if (isautocomplete)
            {
                tb.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                tb.AutoCompleteSource = AutoCompleteSource.CustomSource;
                // For auto-complete fields Data must be an AutoCompleteStringCollection, or the
                // cast throws.
                Fields.IDataField d = _getDataField(name);
                if (d.Data != null) { tb.AutoCompleteCustomSource = ((AutoCompleteStringCollection)d.Data); }
            }
            if (hidden)
            {
                tb.Left = 0;
                tb.Top = 0;
                tb.Width = 10;
                tb.Visible = false;
            }
            else
            {
                tb.Visible = false;
                if (multiline)
                {
                    tb.Multiline = true;
                    // The height only matters for multiline boxes; single-line boxes keep their
                    // default height.
                    tb.Height = height;
                    tb.ScrollBars = ScrollBars.Vertical;
                    tb.AcceptsReturn = true;
                    tb.WordWrap = true;
                }

                _addXPos(tb.Height);
            }
            // Handling Leave rather than every keystroke means DataChanged fires once, when focus
            // moves on.
            tb.Leave += new EventHandler(dataChanged);
            Controls.Add(tb);
        }

        /// <summary>
        /// Numeric boxes start with the text 0, so a fresh form shows zero rather than blank.
        /// </summary>
        private void _addTextBoxInteger(string name)
        {
            var tb = new PrimeIntegerTextBox
            {
                Name = _cleanName(typeof(PrimeIntegerTextBox), name),
                Text = "0",
                Left = 0,
                Top = _getXPos(),
                Font = StyleFactory.FontRegular,
                ForeColor = StyleFactory.FontColor,
                BackColor = StyleFactory.BackgroundControl,
                Visible = false
            };

            _addXPos(tb.Height);
            tb.Leave += new EventHandler(dataChanged);
            Controls.Add(tb);
        }

        private void _addTextBoxPercent(string name)
        {
            var tb = new PrimePercentTextBox
            {
                Name = _cleanName(typeof(PrimePercentTextBox), name),
                Text = "0",
                Left = 0,
                Top = _getXPos(),
                Font = StyleFactory.FontRegular,
                ForeColor = StyleFactory.FontColor,
                BackColor = StyleFactory.BackgroundControl,
                Visible = false
            };

            _addXPos(tb.Height);
            tb.Leave += new EventHandler(dataChanged);
            Controls.Add(tb);
        }

        /// <summary>
        /// nachkommastellen becomes DecimalDigits, 1 to 6, depending on the Dezi type.
        /// </summary>
        private void _addTextBoxDecimal(string name, int nachkommastellen)
        {
            var tb = new PrimeDecimalTextBox
            {
                Name = _cleanName(typeof(PrimeDecimalTextBox), name),
                Text = "0",
                Left = 0,
                Top = _getXPos(),
                Font = StyleFactory.FontRegular,
                ForeColor = StyleFactory.FontColor,
                BackColor = StyleFactory.BackgroundControl,
                DecimalDigits = nachkommastellen,
                Visible = false
            };

            _addXPos(tb.Height);
            tb.Leave += new EventHandler(dataChanged);
            Controls.Add(tb);
        }

        private void _addTextBoxFile(string name, string filter)
        {
            var tb = new PrimeBrowserFileControl
            {
                Name = _cleanName(typeof(PrimeBrowserFileControl), name),
                Left = 0,
                Top = _getXPos(),
                Filter = filter,
                Font = StyleFactory.FontRegular,
                ForeColor = StyleFactory.FontColor,
                BackColor = StyleFactory.BackgroundControl,
                Visible = false
            };

            _addXPos(tb.Height);
            tb.Leave += new EventHandler(dataChanged);
            Controls.Add(tb);
        }

        /// <summary>
        /// The height is given explicitly, so the column advances by it plus one; for example,
        /// TextboxHtmlBig advances by 151.
        /// </summary>
        private void _addTextBoxHtml(string name, int height)
        {
            var tb = new PrimeHtmlTextboxControl
            {
                Name = _cleanName(typeof(PrimeHtmlTextboxControl), name),
                Left = 0,
                Height = height,
                Top = _getXPos(),
                Value = "",
                Font = StyleFactory.FontRegular,
                ForeColor = StyleFactory.FontColor,
                BackColor = StyleFactory.BackgroundControl,
                Visible = false
            };

            _addXPos(tb.Height);
            tb.Leave += new EventHandler(dataChanged);
            Controls.Add(tb);
        }

        /// <summary>
        /// Binds the combo to the field's Data and sets ValueMember and DisplayMember when given.
        /// The handlers below block typing, Delete and the mouse wheel, and open the list on click,
        /// so the value changes only by picking an item or through code.
        /// </summary>
        private void _addComboBox(string name)
        {
            ComboBox cb = new ComboBox
            {
                Name = _cleanName(typeof(ComboBox), name),
                Text = "",
                Left = 0,
                Top = _getXPos(),
                Font = StyleFactory.FontRegular,
                ForeColor = StyleFactory.FontColor,
                BackColor = StyleFactory.BackgroundControl,
                Visible = false,
                AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                AutoCompleteSource = AutoCompleteSource.ListItems
            };

            // Mono binds a data source only when the combo already has a binding context; it
            // does not bind later when the combo is added to this control.
            cb.BindingContext = BindingContext;
            var da = _getDataField(name);
            if (da.Data != null)
            {
                cb.DataSource = da.Data;
            }
            if (da.DataValue != null)
            {
                cb.ValueMember = da.DataValue;
            }
            if (da.DataDisplay != null)
            {
                cb.DisplayMember = da.DataDisplay;
            }
            cb.DropDownStyle = ComboBoxStyle.DropDown;
            cb.KeyDown += comboBox_KeyDown;
            cb.KeyPress += combobox_KeyPress;
            cb.Click += combobox_Click;
            cb.MouseWheel += combobox_MouseWheel;
            _addXPos(cb.Height);
            cb.Leave += new EventHandler(dataChanged);
            Controls.Add(cb);
        }

        /// <summary>
        /// WinForms delivers MouseWheel as HandledMouseEventArgs; marking it handled stops the
        /// wheel from changing the selection.
        /// </summary>
        private void combobox_MouseWheel(object sender, MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = true;
        }

        private void combobox_Click(object sender, EventArgs e)
        {
            if (sender != null)
            {
                var combo = (ComboBox)sender;
                combo.DroppedDown = true;
            }
        }

        /// <summary>
        /// Swallows every typed character, so nothing can be typed into the edit portion.
        /// </summary>
        private void combobox_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Delete is swallowed as well; other keys, such as the arrows, still move the selection.
        /// </summary>
        private void comboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The multi-column variant gets no StyleFactory styling and no key or wheel handlers.
        /// </summary>
        private void _addComboBoxMulti(string name)
        {
            PrimeMultiColumnComboBox mcb = new PrimeMultiColumnComboBox
            {
                Name = _cleanName(typeof(PrimeMultiColumnComboBox), name),
                Text = "",
                Left = 0,
                Top = _getXPos(),
                Visible = false
            };

            var da = _getDataField(name);
            if (da.Data != null)
            {
                mcb.DataSource = da.Data;
            }
            if (da.DataValue != null)
            {
                mcb.ValueMember = da.DataValue;
            }
            if (da.DataDisplay != null)
            {
                mcb.DisplayMember = da.DataDisplay;
            }
            _addXPos(mcb.Height);
            mcb.Leave += new EventHandler(dataChanged);
            Controls.Add(mcb);
        }

        private void _addDateTimePicker(string name)
        {
            var dp = new PrimeDateTimePicker
            {
                Name = _cleanName(typeof(PrimeDateTimePicker), name),
                Left = 0,
                Top = _getXPos(),
                Visible = false,
                Font = StyleFactory.FontRegular,
                ForeColor = StyleFactory.FontColor,
                BackColor = StyleFactory.BackgroundControl,
                Format = DateTimePickerFormat.Short
            };

            dp.Invalidate();
            _addXPos(dp.Height);
            dp.Leave += new EventHandler(dataChanged);
            Controls.Add(dp);
        }

        /// <summary>
        /// Check boxes sit 2 pixels below the column offset and use the form background colour
        /// instead of the control background.
        /// </summary>
        private void _addCheckbox(string name, string text)
        {
            CheckBox chb = new CheckBox
            {
                Name = _cleanName(typeof(CheckBox), name),
                Left = 0,
                Text = text,
                Top = (_getXPos() + 2),
                Visible = false,
                FlatStyle = FlatStyle.Standard,
                Font = StyleFactory.FontRegular,
                ForeColor = StyleFactory.FontColor,
                BackColor = StyleFactory.BackgroundForm,
            };

            _addXPos(chb.Height);
            chb.Leave += new EventHandler(dataChanged);
            Controls.Add(chb);
        }

        /// <summary>
        /// MaxLength equals the mask's length; a mask of 10 characters allows 10.
        /// </summary>
        private void _addTextBoxMask(string name, string mask)
        {
            var tb = new PrimeMaskTextBox
            {
                Name = _cleanName(typeof(PrimeMaskTextBox), name),
                Text = "",
                Left = 0,
                Top = _getXPos(),
                Font = StyleFactory.FontRegular,
                ForeColor = StyleFactory.FontColor,
                BackColor = StyleFactory.BackgroundControl,
                Visible = false,
                Mask = mask,
                MaxLength = mask.Length
            };

            _addXPos(tb.Height);
            tb.Leave += new EventHandler(dataChanged);
            Controls.Add(tb);
        }

        private void _addSeparatorLine(string name)
        {
            Label sep = new Label
            {
                Name = _cleanName(typeof(Label), name),
                AutoSize = false,
                Height = 2,
                BorderStyle = BorderStyle.Fixed3D,
                Left = 0,
                Top = _getXPos(),
                Visible = false
            };

            _addXPos(10);
            Controls.Add(sep);
        }

        /// <summary>
        /// Returns the first field with exactly this name, comparing case-sensitively. With
        /// duplicate names the later fields are never found, and their controls also share a name.
        /// </summary>
        private Fields.IDataField _getDataField(string fieldname)
        {
            return _fields.FirstOrDefault(o => o.Fieldname == fieldname);
        }

        /// <summary>
        /// Used by the Data setter to clear red marks left by ValidateFields.
        /// </summary>
        private void _setLabelsBlack()
        {
            foreach (var feld in _fields)
            {
                if (Controls.ContainsKey(_cleanName(typeof(Label), feld.Fieldname)))
                {
                    Controls[_cleanName(typeof(Label), feld.Fieldname)].ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Returns the current column's offset; columns outside 1 to 6 fall back to column 1.
        /// </summary>
        private int _getXPos()
        {
            if (_columnIndex == 1)
            {
                return _xpos1;
            }
            if (_columnIndex == 2)
            {
                return _xpos2;
            }
            if (_columnIndex == 3)
            {
                return _xpos3;
            }
            if (_columnIndex == 4)
            {
                return _xpos4;
            }
            if (_columnIndex == 5)
            {
                return _xpos5;
            }
            if (_columnIndex == 6)
            {
                return _xpos6;
            }
            return _xpos1;
        }

        /// <summary>
        /// Advances the current column's offset by the element height plus one pixel and returns
        /// the new offset. Outside columns 1 to 6 nothing changes and 1 is returned.
        /// </summary>
        private int _addXPos(int elementHeight)
        {
            int ypos = 1;
            if (_columnIndex == 1)
            {
                ypos = _xpos1 = (_xpos1 + elementHeight + 1);
            }

            if (_columnIndex == 2)
            {
                ypos = _xpos2 = (_xpos2 + elementHeight + 1);
            }

            if (_columnIndex == 3)
            {
                ypos = _xpos3 = (_xpos3 + elementHeight + 1);
            }

            if (_columnIndex == 4)
            {
                ypos = _xpos4 = (_xpos4 + elementHeight + 1);
            }

            if (_columnIndex == 5)
            {
                ypos = _xpos5 = (_xpos5 + elementHeight + 1);
            }

            if (_columnIndex == 6)
            {
                ypos = _xpos6 = (_xpos6 + elementHeight + 1);
            }

            return ypos;
        }

        /// <summary>
        /// The control name is the type prefix plus the field name without spaces; TextBox and
        /// Firma Name give textboxFirmaName. Field names that differ only in spaces, or only in
        /// case, collide, because the collection's key lookup ignores case.
        /// </summary>
        private string _cleanName(Type typ, string name)
        {
            name = _getControlName(typ) + name.Replace(" ", "");
            return name;
        }

        /// <summary>
        /// Types not listed get an empty prefix, so their control name is the bare field name.
        /// </summary>
        private string _getControlName(Type typ)
        {
            if (typ == typeof(Label))
            {
                return "label";
            }

            if (typ == typeof(TextBox))
            {
                return "textbox";
            }

            if (typ == typeof(ComboBox))
            {
                return "combobox";
            }

            if (typ == typeof(CheckBox))
            {
                return "checkbox";
            }

            if (typ == typeof(PrimeDateTimePicker))
            {
                return "datetimepicker";
            }

            if (typ == typeof(PrimeMultiColumnComboBox))
            {
                return "multicolumncombobox";
            }

            if (typ == typeof(PrimeIntegerTextBox))
            {
                return "integertextbox";
            }

            if (typ == typeof(PrimeDecimalTextBox))
            {
                return "decimaltextbox";
            }

            if (typ == typeof(PrimePercentTextBox))
            {
                return "percenttextbox";
            }

            if (typ == typeof(PrimeMaskTextBox))
            {
                return "masktextbox";
            }

            if (typ == typeof(PrimeBrowserFileControl))
            {
                return "textboxfile";
            }

            if (typ == typeof(PrimeHtmlTextboxControl))
            {
                return "textboxhtml";
            }

            return "";
        }

        /// <summary>
        /// Divides the client width equally among _columnMax columns. For every field and every
        /// known control type, it places any existing control at its column's left edge. Labels
        /// start at the edge and inputs 3 pixels in, and all get the column width minus 22. For
        /// example, a 600-pixel client with 3 columns gives width 200: a column-2 label at 200 and
        /// its input at 203, both 178 wide, with a help box at 200*2-22-12 = 366.
        /// </summary>
        private void _setLeftAndWidth()
        {
            int right = 22;
            var width = ClientSize.Width / _columnMax;

            List<Type> typs = new List<Type>
            {
                typeof(Label),
                typeof(TextBox),
                typeof(ComboBox),
                typeof(CheckBox),
                typeof(PrimeDateTimePicker),
                typeof(PrimeMultiColumnComboBox),
                typeof(PrimeIntegerTextBox),
                typeof(PrimeDecimalTextBox),
                typeof(PrimePercentTextBox),
                typeof(PrimeMaskTextBox),
                typeof(PrimeBrowserFileControl),
                typeof(PrimeHtmlTextboxControl)
            };

            foreach (var feld in _fields)
            {
                foreach (var typ in typs)
                {
                    var conameto = _cleanName(typ, feld.Fieldname);
                    if (Controls[conameto] != null)
                    {
                        if (typ == typeof(Label))
                        {
                            Controls[conameto].Left = width * (feld.ColumnIndex - 1);
                            // The help box is found by the name picbox plus the label's control
                            // name.
                            if (Controls["picbox" + conameto] != null)
                            {
                                Controls["picbox" + conameto].Left = width * feld.ColumnIndex - right - 12;
                            }
                        }
                        else
                        {
                            Controls[conameto].Left = (width * (feld.ColumnIndex - 1)) + 3;
                        }

                        Controls[conameto].Width = width - right;
                        // Every control except the Id text box becomes visible here; this is the
                        // first point at which any generated control is shown.
                        if (feld.FieldType != Fields.DataFieldType.Id)
                        {
                            Controls[conameto].Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads MaxLengthAttribute, inherited ones included, from the record property named like
        /// the field. Fields without the property or the attribute get 500.
        /// </summary>
        private int _getMaxLenth(string fieldname)
        {
            if (_data.GetType().GetProperty(fieldname) != null)
            {
                var maxlengthatt = _data.GetType().GetProperty(fieldname).GetCustomAttributes(typeof(MaxLengthAttribute), true);
                if (maxlengthatt.Length > 0)
                {
                    return ((MaxLengthAttribute)maxlengthatt[0]).Length;
                }
            }

            return 500;
        }

        /// <summary>
        /// Returns the ToString of the record property named like the field, or an empty string
        /// when the property is missing or null. A Guid property comes back in its hyphenated form,
        /// which the Data setter parses back.
        /// </summary>
        private string _getDataValue(string fieldname)
        {
            string ret = "";
            if (_data.GetType().GetProperty(fieldname) != null)
            {
                if (_data.GetType().GetProperty(fieldname).GetValue(_data) != null)
                {
                    ret = _data.GetType().GetProperty(fieldname).GetValue(_data).ToString();
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes text into the record property, converting it with Convert.ChangeType in the
        /// current culture to the property type, or to its underlying type if it is nullable.
        /// Returns false when the property does not exist. Guid properties go through Guid.Parse,
        /// except those named OID or ID in any case, which are never written here. An empty string
        /// for an int becomes -1, while empty text for types such as double or DateTime makes the
        /// conversion throw.
        /// </summary>
        private bool _setDataValue(string fieldname, string value)
        {
            if (_data.GetType().GetProperty(fieldname) != null)
            {
                Type typ = _data.GetType().GetProperty(fieldname).PropertyType;
                Type objectTyp = Nullable.GetUnderlyingType(typ) ?? typ;

                if (typ == typeof(Guid) || typ == typeof(Guid?))
                {
                    if (fieldname.ToUpper() != "OID" && fieldname.ToUpper() != "ID")
                    {
                        object safeValue = Convert.ChangeType(Guid.Parse(value), objectTyp);
                        _data.GetType().GetProperty(fieldname).SetValue(_data, safeValue);
                    }
                }
                else
                {
                    if (objectTyp == typeof(int) && value == "")
                    {
                        value = "-1";
                    }
                    object safeValue = Convert.ChangeType(value, objectTyp);

                    _data.GetType().GetProperty(fieldname).SetValue(_data, safeValue);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the property; used when a combo has no selection.
        /// </summary>
        private bool _setDataValueNull(string fieldname)
        {
            if (_data.GetType().GetProperty(fieldname) != null)
            {
                _data.GetType().GetProperty(fieldname).SetValue(_data, null);
                return true;
            }
            return false;
        }

        #endregion Priv Methodes

        /// <summary>
        /// Disposes the components container when present, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the panel with no auto-scaling, scrolling enabled, a default size of 364 by 270,
        /// and the SizeChanged hook that redoes the column layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScroll = true;
            this.Name = "EditControl";
            this.Size = new Size(364, 270);
            this.SizeChanged += new EventHandler(this.EditControl_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
