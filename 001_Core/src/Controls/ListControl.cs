/*
 * Wraps a grouping grid as a read-only record list. LoadFields builds the columns from field
 * descriptions. The Data property swaps the data source while keeping the current row position.
 * Selection changes are passed on as DataGridViewClick, except while a reload is in progress. An
 * optional unbound checkbox column keeps its ticks in a dictionary keyed by grid record Id, and
 * GetAuswahlList turns those ticks into OIDs. Styling and the Excel-style filter are applied once,
 * on Load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Document;
using Core.Fields;
using Core.IO;
using Core.Utilities;
using PdfFactory = Core.Document.PdfFactory;

using Syncfusion.GridHelperClasses;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;

namespace Core.Controls
{
    public sealed class ListControl : UserControl
    {
        /// <summary>
        /// Anchoring to all four sides makes the list stretch with its parent; the inner grid is
        /// then fitted by ListControl_SizeChanged.
        /// </summary>
        public ListControl()
        {
            InitializeComponent();
            AutoScroll = true;
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        private IContainer components;
        private GridGroupingControl gridGroupingControl;

        /// <summary>
        /// Field descriptions last passed to LoadFields; only those with ShowInList become columns.
        /// </summary>
        private List<IDataField> _fields = new List<IDataField>();
        /// <summary>
        /// Excel-style filter, wired to the grid in _initGrid only outside the designer.
        /// </summary>
        private readonly GridExcelFilter _filterExcel = new GridExcelFilter();

        /// <summary>
        /// Raised when the grid's selected records change, except while the Data setter is
        /// reloading.
        /// </summary>
        public event EventHandler DataGridViewClick;
        public event EventHandler DataGridViewDoubleClick;

        /// <summary>
        /// Rebuilds all columns: it fits the grid to the control, stores the fields and clears the
        /// existing columns. The checkbox column is added first so it sits leftmost, then one
        /// column per listed field, in list order.
        /// </summary>
        public void LoadFields(List<IDataField> fields, bool checkbox = false)
        {
            ListControl_SizeChanged(this, null);
            _fields = fields;

            gridGroupingControl.TableDescriptor.Columns.Clear();
            if (checkbox)
            {
                AddCheckbox();
            }

            foreach (var c in _fields)
            {
                if (c.ShowInList)
                {
                    _addGridColumn(c.Fieldtext, c.Fieldname, c.FieldType);
                }
            }
        }

        /// <summary>
        /// True only inside the Data setter, where it suppresses DataGridViewClick for the
        /// selection changes a reload causes.
        /// </summary>
        private bool _edit;

        /// <summary>
        /// Setting replaces the data source between BeginUpdate and EndUpdate and restores the
        /// previous row position, not the previous record: if row 5 was current, row 5 is selected
        /// again even if it now holds another record. A null value keeps the current source but
        /// still reselects the row.
        /// </summary>
        public object Data
        {
            get { return gridGroupingControl.DataSource; }
            set
            {
                _edit = true;
                gridGroupingControl.BeginUpdate();

                var index = GetSelectedGridIndex();

                if (value != null)
                {
                    gridGroupingControl.DataSource = value;
                    _checkboxvalues.Clear();
                }

                SetSelectedGridIndex(index);
                gridGroupingControl.EndUpdate(false);
                _edit = false;
            }
        }

        public void SelectLastRowGrid()
        {
            gridGroupingControl.TableControl.CurrentCell.MoveTo(gridGroupingControl.TableModel.RowCount - 1, 0, GridSetCurrentCellOptions.ScrollInView);
        }

        /// <summary>
        /// Selects the row above the current one, never going above row 2: current row 7 moves to
        /// 6, while row 2 or lower moves to 2. It reads the current record, so one must exist.
        /// </summary>
        public void SelectSameAfterDeleteRowGrid()
        {
            var index = gridGroupingControl.Table.CurrentRecord.GetRowIndex();
            if (index > 2)
            {
                gridGroupingControl.TableControl.CurrentCell.MoveTo(index - 1, 0, GridSetCurrentCellOptions.ScrollInView);
            }
            else
            {
                gridGroupingControl.TableControl.CurrentCell.MoveTo(2, 0, GridSetCurrentCellOptions.ScrollInView);
            }
        }

        /// <summary>
        /// Moves to the row after the current record's row; a current record is required.
        /// </summary>
        public void SelectNextRowGrid()
        {
            gridGroupingControl.TableControl.CurrentCell.MoveTo(gridGroupingControl.Table.CurrentRecord.GetRowIndex() + 1, 0, GridSetCurrentCellOptions.ScrollInView);
        }

        /// <summary>
        /// Returns the model's row count minus one; with a RowCount of 11 the result is 10.
        /// </summary>
        public int CountOfRows()
        {
            return gridGroupingControl.TableModel.RowCount - 1;
        }

        /// <summary>
        /// Returns null when there is no current record or its OID is null; otherwise the text of
        /// the OID value is parsed as a Guid.
        /// </summary>
        public Guid? GetSelectedOID()
        {
            Guid? answer = null;
            var selectId = gridGroupingControl.Table.CurrentRecord?.GetValue("OID")?.ToString();
            if (selectId != null) answer = Guid.Parse(selectId);

            return answer;
        }

        /// <summary>
        /// Scans every record and moves to each one whose OID matches, so with duplicate OIDs the
        /// last match ends up current. Every record's OID must be non-null and parse as a Guid.
        /// </summary>
        public void SetSelectedOID(Guid oid)
        {
            foreach (Record r in gridGroupingControl.Table.Records)
            {
                var id = r.GetRecord().GetValue("OID").ToString();
                if (Guid.Parse(id) == oid)
                {
                    gridGroupingControl.TableControl.CurrentCell.MoveTo(r.GetRowIndex(), 0,
                        GridSetCurrentCellOptions.ScrollInView);
                }
            }
        }

        /// <summary>
        /// Returns the current record's row index, or 2 when there is none;
        /// SelectSameAfterDeleteRowGrid uses 2 as its lowest row too.
        /// </summary>
        public int GetSelectedGridIndex()
        {
            var index = 2;
            if (gridGroupingControl.TableModel.Table.CurrentRecord != null)
            {
                index = gridGroupingControl.TableModel.Table.CurrentRecord.GetRowIndex();
            }

            return index;
        }

        /// <summary>
        /// Moves to the given row, then calls the selection handler directly, so DataGridViewClick
        /// fires even if the grid raises no event, unless _edit is set.
        /// </summary>
        public void SetSelectedGridIndex(int selectedIndex)
        {
            gridGroupingControl.TableControl.CurrentCell.MoveTo(selectedIndex, 0, GridSetCurrentCellOptions.ScrollInView);
            gridGroupingControl_SelectedRecordsChanged(this, null);
        }

        /// <summary>
        /// Adds a conditional format that paints every field cell of records matching the grid
        /// expression; the new Guid name keeps the formats apart, and each call adds another one.
        /// </summary>
        public void SetConditionalColor(string expression, Color color)
        {
            var conditionalformat = new GridConditionalFormatDescriptor();
            conditionalformat.Appearance.AnyRecordFieldCell.BackColor = color;
            conditionalformat.Expression = expression;
            conditionalformat.Name = Guid.NewGuid().ToString();
            gridGroupingControl.TableDescriptor.ConditionalFormats.Add(conditionalformat);
        }

        /// <summary>
        /// Decimals shown in a summary: one for Sum1, two for Sum2 and Decimal2, three for Sum3.
        /// </summary>
        public enum SummeryType
        {
            Sum1,
            Sum2,
            Sum3,
            Decimal2
        }

        /// <summary>
        /// Adds one summary row titled titel that sums each given column, keyed by mapping name, as
        /// a double; values 1.5 and 2.25 under Sum2 show 3.75. Entries whose type matches none of
        /// the three are left out.
        /// </summary>
        public void AddSummerys(string titel, Dictionary<string, SummeryType> summeries)
        {
            var summaryrowdesciptor = new GridSummaryRowDescriptor(Guid.NewGuid().ToString()) {Title = titel};

            foreach (var kp in summeries)
            {
                GridSummaryColumnDescriptor summarycoldescriptor = null;
                if (kp.Value == SummeryType.Sum1)
                {
                    summarycoldescriptor =
                        new GridSummaryColumnDescriptor(Guid.NewGuid().ToString(), SummaryType.DoubleAggregate,
                            kp.Key, "{Sum:N1}");
                }

                if (kp.Value == SummeryType.Sum2 || kp.Value == SummeryType.Decimal2)
                {
                    summarycoldescriptor =
                        new GridSummaryColumnDescriptor(Guid.NewGuid().ToString(), SummaryType.DoubleAggregate,
                            kp.Key, "{Sum:N2}");
                }

                if (kp.Value == SummeryType.Sum3)
                {
                    summarycoldescriptor =
                        new GridSummaryColumnDescriptor(Guid.NewGuid().ToString(), SummaryType.DoubleAggregate,
                            kp.Key, "{Sum:N3}");
                }

                if (summarycoldescriptor != null) summaryrowdesciptor.SummaryColumns.Add(summarycoldescriptor);
            }

            gridGroupingControl.TableDescriptor.SummaryRows.Add(summaryrowdesciptor);
        }

        /// <summary>
        /// Adds an editable unbound column named Auswahl that is drawn as a checkbox. Its values
        /// live in _checkboxvalues and not in the data source: the QueryValue and SaveValue
        /// handlers read and write them. AllowEdit must be on for the tick to change.
        /// </summary>
        public void AddCheckbox()
        {
            if (!gridGroupingControl.TableDescriptor.UnboundFields.Contains("Auswahl"))
            {
                gridGroupingControl.TableDescriptor.UnboundFields.Add("Auswahl");
            }
            var coldesc = new GridColumnDescriptor
            {
                MappingName = "Auswahl",
                HeaderText = "Auswahl",
                ReadOnly = false,
                Name = "Auswahl"
            };
            coldesc.Appearance.AnyRecordFieldCell.CellType = "CheckBox";
            coldesc.Appearance.AnyRecordFieldCell.CellValue = false;
            coldesc.Appearance.AnyRecordFieldCell.CheckBoxOptions = new GridCheckBoxCellInfo("true", "false", "", true);
            coldesc.Appearance.AnyCell.HorizontalAlignment = GridHorizontalAlignment.Center;
            gridGroupingControl.TableDescriptor.Columns.Add(coldesc);

            gridGroupingControl.TableDescriptor.AllowEdit = true;

            gridGroupingControl.TableControlCheckBoxClick -= gridGroupingControl_TableControlCheckBoxClick;
            gridGroupingControl.TableDescriptor.QueryValue -= gridGroupingControl_QueryValue;
            gridGroupingControl.TableDescriptor.SaveValue -= gridGroupingControl_SaveValue;
            gridGroupingControl.TableControlCheckBoxClick += gridGroupingControl_TableControlCheckBoxClick;
            gridGroupingControl.TableDescriptor.QueryValue += gridGroupingControl_QueryValue;
            gridGroupingControl.TableDescriptor.SaveValue += gridGroupingControl_SaveValue;
        }

        /// <summary>
        /// Toggles the clicked record's tick. The record is selected and gets an entry defaulting
        /// to false on its first click, then SetValue flips the value, and SaveValue stores the new
        /// value in _checkboxvalues.
        /// </summary>
        private void gridGroupingControl_TableControlCheckBoxClick(object sender, GridTableControlCellClickEventArgs e)
        {
            var tableCellIdentity = e.TableControl.GetTableViewStyleInfo(e.Inner.RowIndex, e.Inner.ColIndex);
            var rec = tableCellIdentity.TableCellIdentity.DisplayElement.GetRecord();
            rec.SetSelected(true);

            if (!_checkboxvalues.ContainsKey(rec.Id))
            {
                _checkboxvalues.Add(rec.Id, false);
            }

            if ((bool) rec.GetValue("Auswahl"))
            {
                rec.SetValue("Auswahl", false);
            }
            else
            {
                rec.SetValue("Auswahl", true);
            }
        }

        /// <summary>
        /// Tick state per grid record Id; a record appears here only after its checkbox has been
        /// clicked.
        /// </summary>
        private readonly Dictionary<int, bool> _checkboxvalues = new Dictionary<int, bool>();

        /// <summary>
        /// Supplies the stored tick for Auswahl cells; records without an entry keep the value the
        /// grid gives them.
        /// </summary>
        private void gridGroupingControl_QueryValue(object sender, FieldValueEventArgs e)
        {
            if (e.Field.Name == "Auswahl")
            {
                if (_checkboxvalues.ContainsKey(e.Record.Id))
                {
                    e.Value = _checkboxvalues[e.Record.Id];
                }
            }
        }

        /// <summary>
        /// Stores a new Auswahl value, but only for records already in _checkboxvalues; the text of
        /// the value must parse as a bool.
        /// </summary>
        private void gridGroupingControl_SaveValue(object sender, FieldValueEventArgs e)
        {
            if (e.Field.Name == "Auswahl")
            {
                if (_checkboxvalues.ContainsKey(e.Record.Id))
                {
                    _checkboxvalues[e.Record.Id] = bool.Parse(e.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Linear search of the table's records by grid record Id; returns null when none matches.
        /// </summary>
        public Record GetRecordById(int recId)
        {
            foreach (Record r in gridGroupingControl.TableControl.Table.Records)
            {
                if (r.Id == recId)
                {
                    return r;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects the OIDs of all ticked records by looking up each Id again. The OID field must
        /// hold a Guid value, because it is cast rather than parsed.
        /// </summary>
        public List<Guid> GetAuswahlList()
        {
            var oids = new List<Guid>();

            foreach (var sav in _checkboxvalues)
            {
                if (sav.Value)
                {
                    oids.Add((Guid) GetRecordById(sav.Key).GetValue("OID"));
                }
            }

            return oids;
        }

        /// <summary>
        /// Builds a PDF of the grid through PdfFactory and opens the file only when the returned
        /// file exists.
        /// </summary>
        public void Print(string titel, bool landscape)
        {
            var filename = new PdfFactory("DE").CreateFromListControl(titel, landscape, gridGroupingControl);
            if (System.IO.File.Exists(filename))
            {
                FileStart.Start(filename);
            }
        }

        /// <summary>
        /// Passes selection changes on as DataGridViewClick with the grid's event arguments, which
        /// are null when called from SetSelectedGridIndex.
        /// </summary>
        private void gridGroupingControl_SelectedRecordsChanged(object sender, SelectedRecordsChangedEventArgs e)
        {
            if (!_edit)
            {
                DataGridViewClick?.Invoke(this, e);
            }
        }

        private void gridGroupingControl_TableControlCellDoubleClick(object sender, GridTableControlCellClickEventArgs e)
        {
            DataGridViewDoubleClick?.Invoke(this, e);
        }

        private void ListControl_Load(object sender, EventArgs e)
        {
            ListControl_SizeChanged(this, null);
            _initGrid();
        }

        private void _initGrid()
        {
            gridGroupingControl.GridVisualStyles = GridVisualStyles.Office2007Black;

            gridGroupingControl.AllowProportionalColumnSizing = true;

            gridGroupingControl.TableOptions.ListBoxSelectionMode = SelectionMode.One;
            gridGroupingControl.TableOptions.ListBoxSelectionCurrentCellOptions =
                GridListBoxSelectionCurrentCellOptions.HideCurrentCell;

            gridGroupingControl.TableModel.Options.ShowCurrentCellBorderBehavior =
                GridShowCurrentCellBorder.WhenGridActive;

            gridGroupingControl.TableOptions.ShowRowHeader = false;
            // Read-only by default; editing stays on if a checkbox column was already added.
            gridGroupingControl.TableDescriptor.AllowEdit =
                gridGroupingControl.TableDescriptor.Columns["Auswahl"] != null;
            gridGroupingControl.TableDescriptor.AllowNew = false;
            gridGroupingControl.TableDescriptor.AllowRemove = false;
            gridGroupingControl.TableControlQueryAllowDragColumn += gridTableControlQueryAllowDragColumn;

            gridGroupingControl.TopLevelGroupOptions.ShowCaption = false;
            gridGroupingControl.AllowDrop = false;
            gridGroupingControl.Font = StyleFactory.FontRegular;
            gridGroupingControl.BorderStyle = BorderStyle.FixedSingle;
            gridGroupingControl.GridOfficeScrollBars = OfficeScrollBars.Office2010;

            gridGroupingControl.TableDescriptor.Appearance.AlternateRecordFieldCell.BackColor =
                StyleFactory.AlternColor;
            gridGroupingControl.TableDescriptor.Appearance.AnyHeaderCell.BackColor = StyleFactory.TitleColor;
            gridGroupingControl.TableDescriptor.Appearance.AnyHeaderCell.Font = new GridFontInfo(StyleFactory.FontBold);

            gridGroupingControl.TableDescriptor.Appearance.AnyCell.Clickable = false;

            gridGroupingControl.TableDescriptor.Appearance.AnyCell.TextMargins = new GridMarginsInfo(3, 0, 3, 0);
            gridGroupingControl.TableDescriptor.Appearance.AnyCell.VerticalAlignment = GridVerticalAlignment.Middle;
            gridGroupingControl.TableDescriptor.Appearance.AnyCell.HorizontalAlignment = GridHorizontalAlignment.Left;
            gridGroupingControl.TableDescriptor.Appearance.AnyCell.WrapText = false;

            gridGroupingControl.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            gridGroupingControl.TopLevelGroupOptions.ShowCaption = false;
            gridGroupingControl.TableDescriptor.Appearance.AnySummaryCell.BackColor =
                StyleFactory.BackgroundControl;
            gridGroupingControl.TableDescriptor.Appearance.AnySummaryCell.Borders.Top =
                new GridBorder(GridBorderStyle.Solid);

            gridGroupingControl.TableOptions.SelectionBackColor = StyleFactory.SelectColor;
            gridGroupingControl.TableDescriptor.Appearance.AnyRecordFieldCell.BackColor =
                StyleFactory.BackgroundControl;

            gridGroupingControl.TableOptions.GridLineBorder =
                new GridBorder(GridBorderStyle.Custom, StyleFactory.GridLineColor, GridBorderWeight.Thin);
            gridGroupingControl.BackColor = StyleFactory.BackgroundGrid;

            gridGroupingControl.OptimizeFilterPerformance = true;

            // The Excel filter is wired only at run time and is skipped inside the designer.
            if (!DesignHelper.IsInDesignMode)
            {
                _filterExcel.AllowIndividualColumnWiring = true;
                _filterExcel.EnableNumberFilter = true;
                _filterExcel.EnableDateFilter = true;
                _filterExcel.AllowSearch = true;
                _filterExcel.WireGrid(gridGroupingControl);
            }
        }

        /// <summary>
        /// Adds one read-only, filterable column whose header text comes from SprachFactory. The
        /// formats are applied in order and later ones win: a TextboxDezi3 field named Betrag ends
        /// with N2, and a field named Datum gets the date format whatever its type.
        /// </summary>
        private void _addGridColumn(string text, string name, DataFieldType type)
        {
            var coldesc = new GridColumnDescriptor
            {
                MappingName = name,
                HeaderText = SprachFactory.Get(text, ""),
                ReadOnly = true,
                AllowFilter = true,
                Appearance = new GridTableCellAppearance
                {
                    ColumnHeaderCell = new GridTableCellStyleInfo
                    {
                        CellType = "GridExcelFilterCell"
                    }
                },
                Name = name
            };

            if (type == DataFieldType.TextboxDezi1)
            {
                coldesc.Appearance.AnyRecordFieldCell.Format = "N1";
            }

            if (type == DataFieldType.TextboxDezi2)
            {
                coldesc.Appearance.AnyRecordFieldCell.Format = "N2";
            }

            if (type == DataFieldType.TextboxDezi3)
            {
                coldesc.Appearance.AnyRecordFieldCell.Format = "N3";
            }

            if (type == DataFieldType.TextboxDezi4)
            {
                coldesc.Appearance.AnyRecordFieldCell.Format = "N4";
            }

            if (name == "Betrag")
            {
                coldesc.Appearance.AnyRecordFieldCell.Format = "N2";
            }

            if (type == DataFieldType.DateTimePicker || name == "Frist" || name == "NextDatum" ||
                name == "ExecDatum" || name == "Datum")
            {
                coldesc.Appearance.AnyRecordFieldCell.Format = "dd.MM.yyyy";
            }

            gridGroupingControl.TableDescriptor.Columns.Add(coldesc);
        }

        /// <summary>
        /// Proportional column sizing is switched off while the grid is narrower than 40 pixels and
        /// back on otherwise.
        /// </summary>
        private void gridGroupingControl_SizeChanged(object sender, EventArgs e)
        {
            if (gridGroupingControl.Width < 40)
            {
                gridGroupingControl.AllowProportionalColumnSizing = false;
            }
            else
            {
                gridGroupingControl.AllowProportionalColumnSizing = true;
            }
        }

        /// <summary>
        /// Refuses drags that start from the group bar or the header bar, so the column order stays
        /// fixed.
        /// </summary>
        private void gridTableControlQueryAllowDragColumn(object sender, GridQueryAllowDragColumnEventArgs e)
        {
            if (e.Reason == GridQueryAllowDragColumnReason.GroupBar ||
                e.Reason == GridQueryAllowDragColumnReason.HeaderBar)
            {
                e.AllowDrag = false;
            }
        }

        /// <summary>
        /// Keeps the grid inset inside the control. With a 915 by 319 control, the grid sits at (6,
        /// 2) and is 909 by 315, which leaves 2 pixels above and below and puts its right edge on
        /// the control's right edge.
        /// </summary>
        private void ListControl_SizeChanged(object sender, EventArgs e)
        {
            gridGroupingControl.Top = 2;
            gridGroupingControl.Left = 6;

            gridGroupingControl.Height = Height - 4;
            gridGroupingControl.Width = Width - 6;
        }

        /// <summary>
        /// Disposes the designer container when disposing, then the base control.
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
        /// Creates the grid and hooks up its double-click, selection and size events, plus the
        /// control's Load and SizeChanged; the location and size set here are replaced by
        /// ListControl_SizeChanged.
        /// </summary>
        private void InitializeComponent()
        {
            gridGroupingControl = new GridGroupingControl();
            ((ISupportInitialize) gridGroupingControl).BeginInit();
            SuspendLayout();

            gridGroupingControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridGroupingControl.BackColor = SystemColors.Window;
            gridGroupingControl.FreezeCaption = false;
            gridGroupingControl.Location = new Point(85, 19);
            gridGroupingControl.Name = "gridGroupingControl";
            gridGroupingControl.Size = new Size(773, 277);
            gridGroupingControl.TabIndex = 0;
            gridGroupingControl.Text = "Data-List";
            gridGroupingControl.VersionInfo = "13.1450.0.21";
            gridGroupingControl.TableControlCellDoubleClick += gridGroupingControl_TableControlCellDoubleClick;
            gridGroupingControl.SelectedRecordsChanged += gridGroupingControl_SelectedRecordsChanged;
            gridGroupingControl.SizeChanged += gridGroupingControl_SizeChanged;

            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(gridGroupingControl);
            Name = "ListControl";
            Size = new Size(915, 319);
            Load += ListControl_Load;
            SizeChanged += ListControl_SizeChanged;

            ((ISupportInitialize) gridGroupingControl).EndInit();
            ResumeLayout(false);
        }
    }
}
