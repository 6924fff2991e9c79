// Stand-in for Syncfusion's grouping-grid descriptors and options: GridTableDescriptor, GridColumnDescriptor(+
// collection), GridVisibleColumnDescriptor, GridConditionalFormatDescriptor, GridSummaryRowDescriptor,
// GridSummaryColumnDescriptor, GridTableCellAppearance, GridTableCellStyleInfo(+Identity), GridTableControl,
// GridTableModel(+Options), GridTableOptionsStyleInfo, GridGroupOptionsStyleInfo and the grid's event arguments.
// GridGroupingControl reads them when it builds its columns and paints its cells.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
    /// <summary>
    /// A list of descriptors that tells its grid about every change.
    /// </summary>
    public class GridDescriptorCollection<T> : Collection<T>
    {
        internal Action Changed;

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    public class GridColumnDescriptorCollection : GridDescriptorCollection<GridColumnDescriptor>
    {
        /// <summary>
        /// The column of that name (or mapping name), or null.
        /// </summary>
        public GridColumnDescriptor this[string name] =>
            this.FirstOrDefault(c => c.Name == name) ?? this.FirstOrDefault(c => c.MappingName == name);
    }

    public class GridTableDescriptor
    {
        internal GridTableDescriptor()
        {
        }

        /// <summary>
        /// The shown columns, in insertion order.
        /// </summary>
        public GridColumnDescriptorCollection Columns { get; } = new GridColumnDescriptorCollection();

        public List<GridVisibleColumnDescriptor> VisibleColumns =>
            Columns.Select(c => new GridVisibleColumnDescriptor(c.Name)).ToList();

        public GridDescriptorCollection<GridConditionalFormatDescriptor> ConditionalFormats { get; } =
            new GridDescriptorCollection<GridConditionalFormatDescriptor>();

        public GridDescriptorCollection<GridSummaryRowDescriptor> SummaryRows { get; } =
            new GridDescriptorCollection<GridSummaryRowDescriptor>();

        /// <summary>
        /// Names of fields that are not properties of the items; their values come from QueryValue.
        /// </summary>
        public List<string> UnboundFields { get; } = new List<string>();

        public bool AllowEdit { get; set; } = true;
        public bool AllowNew { get; set; }
        public bool AllowRemove { get; set; }

        public GridTableCellAppearance Appearance { get; } = new GridTableCellAppearance();

        public event EventHandler<FieldValueEventArgs> QueryValue;
        public event EventHandler<FieldValueEventArgs> SaveValue;

        internal void OnQueryValue(FieldValueEventArgs e) => QueryValue?.Invoke(this, e);
        internal void OnSaveValue(FieldValueEventArgs e) => SaveValue?.Invoke(this, e);
    }

    public class GridColumnDescriptor
    {
        private string _name, _headerText;

        public string MappingName { get; set; }

        public string Name
        {
            get { return _name ?? MappingName; }
            set { _name = value; }
        }

        public string HeaderText
        {
            get { return _headerText ?? Name; }
            set { _headerText = value; }
        }

        public bool ReadOnly { get; set; }
        public bool AllowFilter { get; set; } = true;
        public GridTableCellAppearance Appearance { get; set; } = new GridTableCellAppearance();

        internal bool IsCheckBox => Appearance.AnyRecordFieldCell.CellType == "CheckBox";
    }

    public class GridVisibleColumnDescriptor
    {
        internal GridVisibleColumnDescriptor(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class GridConditionalFormatDescriptor
    {
        private string _parsedText;
        private FilterExpression _parsed;

        public GridTableCellAppearance Appearance { get; } = new GridTableCellAppearance();
        public string Expression { get; set; }
        public string Name { get; set; }

        internal bool Matches(Record record)
        {
            if (_parsedText != Expression)
            {
                _parsed = FilterExpression.Parse(Expression);
                _parsedText = Expression;
            }
            return _parsed != null && _parsed.IsTrue(record.GetValue);
        }
    }

    public class GridSummaryRowDescriptor
    {
        public GridSummaryRowDescriptor(string name)
        {
        }

        public string Title { get; set; }
        public List<GridSummaryColumnDescriptor> SummaryColumns { get; } = new List<GridSummaryColumnDescriptor>();
    }

    /// <summary>
    /// Sums a column over the shown records; the format names the sum as {Sum:N2}.
    /// </summary>
    public class GridSummaryColumnDescriptor
    {
        internal readonly string DataMember, Format;

        public GridSummaryColumnDescriptor(string name, SummaryType type, string dataMember, string format)
        {
            DataMember = dataMember;
            Format = format;
        }
    }

    /// <summary>
    /// Styles per cell kind; every part exists from the start.
    /// </summary>
    public class GridTableCellAppearance
    {
        public GridTableCellStyleInfo AnyCell { get; } = new GridTableCellStyleInfo();
        public GridTableCellStyleInfo AnyRecordFieldCell { get; } = new GridTableCellStyleInfo();
        public GridTableCellStyleInfo AlternateRecordFieldCell { get; } = new GridTableCellStyleInfo();
        public GridTableCellStyleInfo AnyHeaderCell { get; } = new GridTableCellStyleInfo();
        public GridTableCellStyleInfo ColumnHeaderCell { get; set; } = new GridTableCellStyleInfo();
        public GridTableCellStyleInfo AnySummaryCell { get; } = new GridTableCellStyleInfo();
    }

    /// <summary>
    /// Style of a cell kind. Values never set stay open (empty colour, null), so a more general style can fill
    /// them.
    /// </summary>
    public class GridTableCellStyleInfo : GridStyleInfo
    {
        internal GridHorizontalAlignment? HAlign;
        internal GridVerticalAlignment? VAlign;
        internal bool? Wrap;

        public string CellType { get; set; }
        public object CellValue { get; set; }
        public GridCheckBoxCellInfo CheckBoxOptions { get; set; }
        public Color BackColor { get; set; }
        public GridFontInfo Font { get; set; }
        public bool Clickable { get; set; } = true;
        public GridMarginsInfo TextMargins { get; set; }
        public string Format { get; set; }
        public GridBordersInfo Borders { get; } = new GridBordersInfo();

        public GridHorizontalAlignment HorizontalAlignment
        {
            get { return HAlign ?? GridHorizontalAlignment.Left; }
            set { HAlign = value; }
        }

        public GridVerticalAlignment VerticalAlignment
        {
            get { return VAlign ?? GridVerticalAlignment.Middle; }
            set { VAlign = value; }
        }

        public bool WrapText
        {
            get { return Wrap ?? true; }
            set { Wrap = value; }
        }

        public GridTableCellStyleInfoIdentity TableCellIdentity { get; internal set; }
    }

    public class GridTableCellStyleInfoIdentity
    {
        internal GridTableCellStyleInfoIdentity(Element element)
        {
            DisplayElement = element;
        }

        public Element DisplayElement { get; }
    }

    public class GridTableOptionsStyleInfo
    {
        internal GridTableOptionsStyleInfo()
        {
        }

        public SelectionMode ListBoxSelectionMode { get; set; } = SelectionMode.One;
        public GridListBoxSelectionCurrentCellOptions ListBoxSelectionCurrentCellOptions { get; set; }
        public bool ShowRowHeader { get; set; } = true;
        public Color SelectionBackColor { get; set; }
        public GridBorder GridLineBorder { get; set; }
    }

    public class GridGroupOptionsStyleInfo
    {
        internal GridGroupOptionsStyleInfo()
        {
        }

        public bool ShowCaption { get; set; }
        public bool ShowAddNewRecordBeforeDetails { get; set; }
    }

    public class GridTableModelOptions
    {
        internal GridTableModelOptions()
        {
        }

        public GridShowCurrentCellBorder ShowCurrentCellBorderBehavior { get; set; }
    }

    /// <summary>
    /// Row numbers of the grid: the column header is row 1, the shown records follow from row 2, then the summary
    /// rows.
    /// </summary>
    public class GridTableModel
    {
        private readonly GridGroupingControl _owner;

        internal GridTableModel(GridGroupingControl owner)
        {
            _owner = owner;
        }

        public int RowCount => _owner.ShownCount + 1 + _owner.TableDescriptor.SummaryRows.Count;
        public Table Table => _owner.Table;
        public GridTableModelOptions Options { get; } = new GridTableModelOptions();
    }

    public class GridTableControl
    {
        private readonly GridGroupingControl _owner;

        internal GridTableControl(GridGroupingControl owner)
        {
            _owner = owner;
            CurrentCell = new GridCurrentCell(owner);
        }

        public GridCurrentCell CurrentCell { get; }
        public Table Table => _owner.Table;

        /// <summary>
        /// Style of the cell at a grid row; its identity leads to the record shown there.
        /// </summary>
        public GridTableCellStyleInfo GetTableViewStyleInfo(int rowIndex, int colIndex)
        {
            return new GridTableCellStyleInfo
            {
                TableCellIdentity = new GridTableCellStyleInfoIdentity(_owner.RecordAtRow(rowIndex) ?? new Element())
            };
        }
    }

    public class GridCurrentCell
    {
        private readonly GridGroupingControl _owner;

        internal GridCurrentCell(GridGroupingControl owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Makes the record at the grid row current, selected and scrolled into view; a row that holds no record
        /// changes nothing.
        /// </summary>
        public bool MoveTo(int rowIndex, int colIndex, GridSetCurrentCellOptions options)
        {
            var record = _owner.RecordAtRow(rowIndex);
            if (record == null) return false;
            _owner.MakeCurrent(record);
            return true;
        }
    }

    public class GridTableControlCellClickEventArgs : EventArgs
    {
        internal GridTableControlCellClickEventArgs(GridTableControl tableControl, GridCellClickEventArgs inner)
        {
            TableControl = tableControl;
            Inner = inner;
        }

        public GridTableControl TableControl { get; }
        public GridCellClickEventArgs Inner { get; }
    }

    public enum GridQueryAllowDragColumnReason { GroupBar, HeaderBar }

    public class GridQueryAllowDragColumnEventArgs : EventArgs
    {
        internal GridQueryAllowDragColumnEventArgs(GridQueryAllowDragColumnReason reason)
        {
            Reason = reason;
        }

        public GridQueryAllowDragColumnReason Reason { get; }
        public bool AllowDrag { get; set; } = true;
    }
}
