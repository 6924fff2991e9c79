// Stand-in for Syncfusion's GridGroupingControl: shows the bound list in a DataGridView (virtual mode) with the
// columns of TableDescriptor.Columns. It sorts by a header click, filters through a wired GridExcelFilter, paints
// alternate and conditional row colours and the summary rows, shows unbound check box columns whose clicks it
// reports, and keeps one current record. Grouping is not offered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Syncfusion.GridHelperClasses;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
    public class GridGroupingControl : Control, ISupportInitialize
    {
        private readonly InnerGrid _grid;
        private object _dataSource;
        private List<Record> _records = new List<Record>();
        private List<Record> _sorted = new List<Record>();
        private List<Record> _shown = new List<Record>();
        private string _sortName;
        private bool _sortDescending, _syncing, _proportional;

        internal GridExcelFilter ExcelFilter;
        /// <summary>
        /// Mono's DataGridView draws '&amp;' as a mnemonic prefix, so it is doubled there.
        /// </summary>
        internal static readonly bool OnMono = Type.GetType("Mono.Runtime") != null;

        public GridGroupingControl()
        {
            TableDescriptor = new GridTableDescriptor();
            TableDescriptor.Columns.Changed = RebuildColumns;
            TableDescriptor.SummaryRows.Changed = RefreshView;
            TableDescriptor.ConditionalFormats.Changed = () => _grid.Invalidate();
            Table = new Table(this);
            TableControl = new GridTableControl(this);
            TableModel = new GridTableModel(this);

            _grid = new InnerGrid(this)
            {
                Dock = DockStyle.Fill,
                VirtualMode = true,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToOrderColumns = false,
                AllowUserToResizeRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                EnableHeadersVisualStyles = false,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
                StandardTab = true
            };
            _grid.CellValueNeeded += (s, e) => e.Value = CellValue(e.RowIndex, e.ColumnIndex);
            _grid.CellFormatting += GridCellFormatting;
            _grid.CellPainting += GridCellPainting;
            _grid.RowPostPaint += GridRowPostPaint;
            _grid.CurrentCellChanged += GridCurrentCellChanged;
            _grid.CellMouseClick += GridCellMouseClick;
            _grid.CellDoubleClick += GridCellDoubleClick;
            _grid.ColumnHeaderMouseClick += GridColumnHeaderMouseClick;
            Controls.Add(_grid);
        }

        #region Properties and events the program uses

        /// <summary>
        /// The bound list (an IList or IListSource); each item becomes a record whose Id is its index.
        /// </summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                var list = value is IListSource ? ((IListSource)value).GetList() : value as IEnumerable;
                _records = new List<Record>();
                if (list != null)
                {
                    foreach (var item in list) _records.Add(new Record(this, _records.Count, item));
                }
                Current = null;
                RefreshView();
            }
        }

        public GridTableDescriptor TableDescriptor { get; }
        public Table Table { get; }
        public GridTableControl TableControl { get; }
        public GridTableModel TableModel { get; }
        public GridTableOptionsStyleInfo TableOptions { get; } = new GridTableOptionsStyleInfo();
        public GridGroupOptionsStyleInfo TopLevelGroupOptions { get; } = new GridGroupOptionsStyleInfo();
        public GridVisualStyles GridVisualStyles { get; set; }
        public OfficeScrollBars GridOfficeScrollBars { get; set; }
        public bool OptimizeFilterPerformance { get; set; }
        public bool FreezeCaption { get; set; }
        public string VersionInfo { get; set; }

        /// <summary>
        /// Columns share the grid's width when set.
        /// </summary>
        public bool AllowProportionalColumnSizing
        {
            get { return _proportional; }
            set
            {
                _proportional = value;
                _grid.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            }
        }

        public BorderStyle BorderStyle
        {
            get { return _grid.BorderStyle; }
            set { _grid.BorderStyle = value; }
        }

        public event EventHandler<GridTableControlCellClickEventArgs> TableControlCellDoubleClick;
        public event EventHandler<GridTableControlCellClickEventArgs> TableControlCheckBoxClick;
        /// <summary>
        /// Never raised: the columns cannot be dragged.
        /// </summary>
#pragma warning disable 67
        public event EventHandler<GridQueryAllowDragColumnEventArgs> TableControlQueryAllowDragColumn;
#pragma warning restore 67
        public event EventHandler<SelectedRecordsChangedEventArgs> SelectedRecordsChanged;

        public void BeginUpdate()
        {
            _grid.SuspendLayout();
        }

        public void EndUpdate(bool invalidate)
        {
            _grid.ResumeLayout();
            _grid.Invalidate();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            _grid.BackgroundColor = BackColor;
            base.OnBackColorChanged(e);
        }

        #endregion

        #region Records, current record, values

        internal Record Current { get; private set; }
        internal IList<Record> SortedRecords => _sorted.AsReadOnly();
        internal int ShownCount => _shown.Count;

        /// <summary>
        /// The record at a grid row (row 2 is the first shown record), or null.
        /// </summary>
        internal Record RecordAtRow(int rowIndex)
        {
            int i = rowIndex - 2;
            return i >= 0 && i < _shown.Count ? _shown[i] : null;
        }

        internal void MakeCurrent(Record record)
        {
            if (record == null || record.ViewIndex < 0) return;
            var old = Current;
            Current = record;
            SyncGridCurrent();
            if (old != record) SelectedRecordsChanged?.Invoke(this, new SelectedRecordsChangedEventArgs());
        }

        internal bool PassesFilter(Record record, string exceptColumn)
        {
            return ExcelFilter == null || ExcelFilter.Passes(this, record, exceptColumn);
        }

        internal object GetFieldValue(Record record, string name)
        {
            if (TableDescriptor.UnboundFields.Contains(name))
            {
                var e = new FieldValueEventArgs(new FieldDescriptor(name), record,
                    TableDescriptor.Columns[name]?.Appearance.AnyRecordFieldCell.CellValue);
                TableDescriptor.OnQueryValue(e);
                return e.Value;
            }
            var property = record.Item == null ? null : TypeDescriptor.GetProperties(record.Item).Find(name, true);
            return property?.GetValue(record.Item);
        }

        internal void SetFieldValue(Record record, string name, object value)
        {
            if (TableDescriptor.UnboundFields.Contains(name))
            {
                TableDescriptor.OnSaveValue(new FieldValueEventArgs(new FieldDescriptor(name), record, value));
            }
            else
            {
                var property = record.Item == null ? null : TypeDescriptor.GetProperties(record.Item).Find(name, true);
                if (property != null && !property.IsReadOnly) property.SetValue(record.Item, value);
            }
            if (record.ViewIndex >= 0 && record.ViewIndex < _grid.RowCount) _grid.InvalidateRow(record.ViewIndex);
        }

        /// <summary>
        /// The text a cell shows: the value in the column's format.
        /// </summary>
        internal static string FormatValue(object value, GridColumnDescriptor column)
        {
            var format = column.Appearance.AnyRecordFieldCell.Format;
            if (value is IFormattable && !string.IsNullOrEmpty(format))
                return ((IFormattable)value).ToString(format, CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
        }

        /// <summary>
        /// Sorts and filters the records again and shows the result, keeping the current record when it is still
        /// shown.
        /// </summary>
        internal void RefreshView()
        {
            IEnumerable<Record> order = _records;
            if (_sortName != null)
            {
                var comparer = Comparer<object>.Create(FilterExpression.Compare);
                order = _sortDescending
                    ? order.OrderByDescending(r => r.GetValue(_sortName), comparer)
                    : order.OrderBy(r => r.GetValue(_sortName), comparer);
            }
            _sorted = order.ToList();
            foreach (var r in _records) r.ViewIndex = -1;
            _shown = _sorted.Where(r => PassesFilter(r, null)).ToList();
            for (int i = 0; i < _shown.Count; i++) _shown[i].ViewIndex = i;

            _syncing = true;
            try
            {
                _grid.RowCount = 0;
                _grid.RowTemplate.Height = Font.Height + 8;
                if (_grid.ColumnCount > 0) _grid.RowCount = _shown.Count + TableDescriptor.SummaryRows.Count;
            }
            finally
            {
                _syncing = false;
            }
            var old = Current;
            if (Current != null && Current.ViewIndex < 0) Current = null;
            SyncGridCurrent();
            _grid.Invalidate();
            if (old != Current) SelectedRecordsChanged?.Invoke(this, new SelectedRecordsChangedEventArgs());
        }

        /// <summary>
        /// Puts the grid's current row on the current record.
        /// </summary>
        private void SyncGridCurrent()
        {
            _syncing = true;
            try
            {
                var first = _grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
                if (Current != null && first != null && Current.ViewIndex < _grid.RowCount)
                {
                    _grid.CurrentCell = _grid[first.Index, Current.ViewIndex];
                    _grid.Rows[Current.ViewIndex].Selected = true;
                }
                else
                {
                    _grid.CurrentCell = null;
                    _grid.ClearSelection();
                }
            }
            finally
            {
                _syncing = false;
            }
        }

        private void RebuildColumns()
        {
            _syncing = true;
            try
            {
                _grid.RowCount = 0;
                _grid.Columns.Clear();
                foreach (var column in TableDescriptor.Columns)
                {
                    DataGridViewColumn c = column.IsCheckBox
                        ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                        : new DataGridViewTextBoxColumn();
                    c.Name = column.Name;
                    c.HeaderText = column.HeaderText;
                    c.SortMode = DataGridViewColumnSortMode.Programmatic;
                    c.Tag = column;
                    if (column.Appearance.AnyCell.HAlign == GridHorizontalAlignment.Center)
                        c.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    _grid.Columns.Add(c);
                }
            }
            finally
            {
                _syncing = false;
            }
            RefreshView();
        }

        private GridColumnDescriptor Column(int index)
        {
            return (GridColumnDescriptor)_grid.Columns[index].Tag;
        }

        #endregion

        #region Grid events

        private object CellValue(int row, int col)
        {
            var column = Column(col);
            if (row < _shown.Count)
            {
                var value = _shown[row].GetValue(column.MappingName);
                if (!column.IsCheckBox) return value;
                return value is bool ? value : string.Equals(Convert.ToString(value), "true", StringComparison.OrdinalIgnoreCase);
            }
            if (column.IsCheckBox) return null;
            var summary = TableDescriptor.SummaryRows[row - _shown.Count];
            var sum = summary.SummaryColumns.FirstOrDefault(s => s.DataMember == column.MappingName);
            if (sum == null)
            {
                // The title stands in the first column that is neither a check box nor summed.
                var titleColumn = TableDescriptor.Columns.FirstOrDefault(c => !c.IsCheckBox && summary.SummaryColumns.All(x => x.DataMember != c.MappingName));
                return titleColumn == column ? summary.Title : null;
            }
            double total = 0, d;
            foreach (var r in _shown)
            {
                if (FilterExpression.TryNumber(r.GetValue(sum.DataMember), out d)) total += d;
            }
            return Regex.Replace(sum.Format ?? "{Sum}", @"\{Sum(:[^}]*)?\}",
                m => string.Format(CultureInfo.CurrentCulture, "{0" + m.Groups[1].Value + "}", total));
        }

        private void GridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var column = Column(e.ColumnIndex);
            var all = TableDescriptor.Appearance;
            var style = e.CellStyle;
            var back = Color.Empty;
            if (e.RowIndex >= _shown.Count)
            {
                back = First(all.AnySummaryCell.BackColor, all.AnyCell.BackColor);
            }
            else
            {
                var record = _shown[e.RowIndex];
                foreach (var format in TableDescriptor.ConditionalFormats)
                {
                    if (format.Matches(record))
                    {
                        back = format.Appearance.AnyRecordFieldCell.BackColor;
                        break;
                    }
                }
                if (back.IsEmpty && e.RowIndex % 2 == 1) back = all.AlternateRecordFieldCell.BackColor;
                back = First(back, column.Appearance.AnyRecordFieldCell.BackColor, all.AnyRecordFieldCell.BackColor, all.AnyCell.BackColor);
                if (!column.IsCheckBox && e.Value is IFormattable && !string.IsNullOrEmpty(column.Appearance.AnyRecordFieldCell.Format))
                {
                    e.Value = FormatValue(e.Value, column);
                    e.FormattingApplied = true;
                }
            }
            if (OnMono && e.Value is string && ((string)e.Value).Contains("&"))
            {
                e.Value = ((string)e.Value).Replace("&", "&&");
                e.FormattingApplied = true;
            }
            if (!back.IsEmpty) style.BackColor = back;
            if (e.RowIndex >= _shown.Count) style.SelectionBackColor = style.BackColor;
            else if (!TableOptions.SelectionBackColor.IsEmpty) style.SelectionBackColor = TableOptions.SelectionBackColor;
            style.SelectionForeColor = style.ForeColor;

            var h = column.Appearance.AnyRecordFieldCell.HAlign ?? column.Appearance.AnyCell.HAlign ??
                    all.AnyRecordFieldCell.HAlign ?? all.AnyCell.HAlign;
            if (h != null) style.Alignment = h == GridHorizontalAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
            var m = all.AnyCell.TextMargins;
            if (m != null) style.Padding = new Padding(m.Left, m.Top, m.Right, m.Bottom);
            var wrap = all.AnyCell.Wrap;
            if (wrap != null) style.WrapMode = wrap.Value ? DataGridViewTriState.True : DataGridViewTriState.False;
        }

        private static Color First(params Color[] colors)
        {
            return colors.FirstOrDefault(c => !c.IsEmpty);
        }

        /// <summary>
        /// Header cells get the filter button of a filtered column; check box cells of summary rows stay empty;
        /// no cell draws a focus rectangle.
        /// </summary>
        private void GridCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0) return;
            if (e.RowIndex < 0)
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                var column = Column(e.ColumnIndex);
                if (ExcelFilter != null && ExcelFilter.IsFilterColumn(column))
                {
                    int x = e.CellBounds.Right - 13, y = e.CellBounds.Top + e.CellBounds.Height / 2 - 2;
                    var brush = ExcelFilter.IsFiltered(column) ? Brushes.Black : Brushes.Gray;
                    e.Graphics.FillPolygon(brush, new[] { new Point(x, y), new Point(x + 8, y), new Point(x + 4, y + 5) });
                    if (ExcelFilter.IsFiltered(column)) e.Graphics.FillRectangle(brush, x + 3, y + 5, 2, 4);
                }
                e.Handled = true;
            }
            else if (e.RowIndex >= _shown.Count && Column(e.ColumnIndex).IsCheckBox)
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border);
                e.Handled = true;
            }
            else
            {
                e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.Focus);
                e.Handled = true;
            }
        }

        private void GridRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (e.RowIndex >= _shown.Count && TableDescriptor.Appearance.AnySummaryCell.Borders.Top != null)
            {
                e.Graphics.DrawLine(SystemPens.ControlDarkDark, e.RowBounds.Left, e.RowBounds.Top, e.RowBounds.Right, e.RowBounds.Top);
            }
        }

        /// <summary>
        /// A user move to another row changes the current record; a summary row cannot become current.
        /// </summary>
        private void GridCurrentCellChanged(object sender, EventArgs e)
        {
            var cell = _grid.CurrentCell;
            if (_syncing || cell == null) return;
            if (cell.RowIndex < _shown.Count)
            {
                var record = _shown[cell.RowIndex];
                if (record == Current) return;
                Current = record;
                SelectedRecordsChanged?.Invoke(this, new SelectedRecordsChangedEventArgs());
            }
            else if (IsHandleCreated)
            {
                BeginInvoke(new Action(SyncGridCurrent));
            }
        }

        /// <summary>
        /// A click on an editable check box cell is only reported; the handler decides the new value.
        /// </summary>
        private void GridCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.RowIndex >= _shown.Count || e.ColumnIndex < 0) return;
            var column = Column(e.ColumnIndex);
            if (!column.IsCheckBox || column.ReadOnly || !TableDescriptor.AllowEdit) return;
            TableControlCheckBoxClick?.Invoke(this, new GridTableControlCellClickEventArgs(TableControl,
                new GridCellClickEventArgs(e.RowIndex + 2, e.ColumnIndex + 1)));
            if (e.RowIndex < _grid.RowCount) _grid.InvalidateRow(e.RowIndex);
        }

        private void GridCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _shown.Count) return;
            TableControlCellDoubleClick?.Invoke(this, new GridTableControlCellClickEventArgs(TableControl,
                new GridCellClickEventArgs(e.RowIndex + 2, e.ColumnIndex + 1)));
        }

        /// <summary>
        /// A click on the filter button opens the filter; any other left click sorts by the column, a second one
        /// in the other direction.
        /// </summary>
        private void GridColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0) return;
            var column = Column(e.ColumnIndex);
            var cell = _grid.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
            if (ExcelFilter != null && ExcelFilter.IsFilterColumn(column) && e.X >= cell.Width - 18)
            {
                ExcelFilter.ShowFilter(this, column, _grid.RectangleToScreen(cell));
                return;
            }
            if (e.Button != MouseButtons.Left) return;
            _sortDescending = _sortName == column.MappingName && !_sortDescending;
            _sortName = column.MappingName;
            foreach (DataGridViewColumn c in _grid.Columns)
            {
                c.HeaderCell.SortGlyphDirection = c.Index != e.ColumnIndex ? SortOrder.None
                    : _sortDescending ? SortOrder.Descending : SortOrder.Ascending;
            }
            RefreshView();
        }

        /// <summary>
        /// Copies the table-wide settings the program may change at any time into the grid before it paints.
        /// </summary>
        private void SyncStyles()
        {
            var all = TableDescriptor.Appearance;
            var header = _grid.ColumnHeadersDefaultCellStyle;
            var headerBack = First(all.AnyHeaderCell.BackColor, all.AnyCell.BackColor);
            if (!headerBack.IsEmpty && header.BackColor != headerBack)
            {
                header.BackColor = headerBack;
                header.SelectionBackColor = headerBack;
            }
            var headerFont = all.AnyHeaderCell.Font?.Font;
            if (headerFont != null && !Equals(header.Font, headerFont)) header.Font = headerFont;
            int height = (header.Font ?? Font).Height + 10;
            if (_grid.ColumnHeadersHeight != height) _grid.ColumnHeadersHeight = height;
            var padding = new Padding(0, 0, ExcelFilter != null ? 16 : 0, 0);
            if (header.Padding != padding) header.Padding = padding;
            var line = TableOptions.GridLineBorder;
            if (line != null && !line.Color.IsEmpty && _grid.GridColor != line.Color) _grid.GridColor = line.Color;
            if (_grid.RowHeadersVisible != TableOptions.ShowRowHeader) _grid.RowHeadersVisible = TableOptions.ShowRowHeader;
        }

        #endregion

        private sealed class InnerGrid : DataGridView
        {
            private readonly GridGroupingControl _owner;

            public InnerGrid(GridGroupingControl owner)
            {
                _owner = owner;
                DoubleBuffered = true;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                _owner.SyncStyles();
                base.OnPaint(e);
            }
        }
    }
}
