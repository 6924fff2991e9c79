// Stand-in for Syncfusion's GridListControl, GridControl, GridModel and GridQueryCellInfoEventArgs/Handler: the
// drop-down list of the multi-column combo box. It is a DataGridView (virtual mode) with one column per public
// property of the listed items; the model numbers columns from 1, column 0 being the hidden row header.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    public delegate void GridQueryCellInfoEventHandler(object sender, GridQueryCellInfoEventArgs e);

    public class GridQueryCellInfoEventArgs : EventArgs
    {
        internal GridQueryCellInfoEventArgs(GridStyleInfo style)
        {
            Style = style;
        }

        /// <summary>
        /// The cell's style; the text set here is what the cell shows.
        /// </summary>
        public GridStyleInfo Style { get; }
    }

    public class GridListControl : Panel
    {
        private bool _autoSizeColumns;

        internal GridListControl()
        {
            Grid = new GridControl { Dock = DockStyle.Fill };
            Controls.Add(Grid);
            BorderStyle = BorderStyle.FixedSingle;
            Visible = false;
        }

        public GridControl Grid { get; }

        public bool AutoSizeColumns
        {
            get { return _autoSizeColumns; }
            set
            {
                _autoSizeColumns = value;
                Grid.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.DisplayedCells : DataGridViewAutoSizeColumnsMode.None;
            }
        }

        public bool AllowResizeColumns
        {
            get { return Grid.AllowUserToResizeColumns; }
            set { Grid.AllowUserToResizeColumns = value; }
        }

        public bool ForceNonThemedBorder { get; set; }
    }

    public class GridControl : DataGridView
    {
        internal IList Items = new ArrayList();
        internal PropertyDescriptor[] Properties = new PropertyDescriptor[0];
        private GridScrollbarMode _hScroll;

        internal GridControl()
        {
            Model = new GridModel(this);
            VirtualMode = true;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = SystemColors.Window;
            CellValueNeeded += (s, e) =>
            {
                var text = CellText(e.RowIndex, e.ColumnIndex);
                e.Value = Grouping.GridGroupingControl.OnMono ? text.Replace("&", "&&") : text;
            };
        }

        public event GridQueryCellInfoEventHandler QueryCellInfo;

        public GridModel Model { get; }
        public GridBorderStyle DefaultGridBorderStyle { get; set; }
        public OfficeScrollBars GridOfficeScrollBars { get; set; }

        public Color GridLineColor
        {
            get { return GridColor; }
            set
            {
                if (!value.IsEmpty) GridColor = value;
            }
        }

        public GridScrollbarMode HScrollBehavior
        {
            get { return _hScroll; }
            set
            {
                _hScroll = value;
                ScrollBars = ScrollBars.Vertical;
            }
        }

        /// <summary>
        /// Shows the items with one column per public property of their type (for a list of objects, the type of
        /// the first item).
        /// </summary>
        internal void Bind(IList items, object source)
        {
            // the old rows go while the old list is still bound: removing them makes Mono's grid lay out and read cells
            RowCount = 0;
            Items = items;
            var type = source?.GetType();
            var itemType = type != null && type.IsGenericType ? type.GetGenericArguments()[0] : null;
            if (itemType == null || itemType == typeof(object)) itemType = items.Count > 0 ? items[0]?.GetType() : null;
            Properties = itemType == null ? new PropertyDescriptor[0]
                : TypeDescriptor.GetProperties(itemType).Cast<PropertyDescriptor>().ToArray();
            Columns.Clear();
            foreach (var p in Properties)
            {
                Columns.Add(new DataGridViewTextBoxColumn { Name = p.Name, HeaderText = p.Name, SortMode = DataGridViewColumnSortMode.NotSortable });
            }
            if (ColumnCount > 0) RowCount = items.Count;
        }

        /// <summary>
        /// The shown text of a cell, after QueryCellInfo had its say.
        /// </summary>
        internal string CellText(int row, int col)
        {
            var property = Properties[col];
            var style = new GridStyleInfo { CellValueType = property.PropertyType, Text = Convert.ToString(property.GetValue(Items[row])) };
            QueryCellInfo?.Invoke(this, new GridQueryCellInfoEventArgs(style));
            return style.Text;
        }
    }

    public class GridModel
    {
        private readonly GridControl _grid;

        internal GridModel(GridControl grid)
        {
            _grid = grid;
            Cols = new GridModelRowColOperations(grid);
            ColStyles = new GridModelColStylesCollection(grid);
        }

        /// <summary>
        /// Index of the last column; column 0 is the row header.
        /// </summary>
        public int ColCount => _grid.ColumnCount;

        public GridModelRowColOperations Cols { get; }
        public GridModelColStylesCollection ColStyles { get; }

        /// <summary>
        /// Row 0 is the header, its text the property name; the records follow from row 1.
        /// </summary>
        public GridStyleInfo this[int rowIndex, int colIndex]
        {
            get
            {
                if (colIndex <= 0 || colIndex > _grid.ColumnCount) return new GridStyleInfo();
                return new GridStyleInfo
                {
                    CellValueType = _grid.Properties[colIndex - 1].PropertyType,
                    Text = rowIndex == 0 ? _grid.Properties[colIndex - 1].Name : _grid.CellText(rowIndex - 1, colIndex - 1)
                };
            }
        }
    }

    public class GridModelRowColOperations
    {
        internal GridModelRowColOperations(GridControl grid)
        {
            Hidden = new GridHiddenCollection(grid);
        }

        public GridHiddenCollection Hidden { get; }
    }

    public class GridHiddenCollection
    {
        private readonly GridControl _grid;

        internal GridHiddenCollection(GridControl grid)
        {
            _grid = grid;
        }

        /// <summary>
        /// Column 0, the row header, stays hidden.
        /// </summary>
        public bool this[int colIndex]
        {
            get { return colIndex <= 0 || colIndex > _grid.ColumnCount || !_grid.Columns[colIndex - 1].Visible; }
            set
            {
                if (colIndex > 0 && colIndex <= _grid.ColumnCount) _grid.Columns[colIndex - 1].Visible = !value;
            }
        }
    }

    public class GridModelColStylesCollection
    {
        private readonly GridControl _grid;

        internal GridModelColStylesCollection(GridControl grid)
        {
            _grid = grid;
        }

        /// <summary>
        /// The column's value type; none for the row-header column 0.
        /// </summary>
        public GridStyleInfo this[int colIndex] => new GridStyleInfo
        {
            CellValueType = colIndex > 0 && colIndex <= _grid.ColumnCount ? _grid.Properties[colIndex - 1].PropertyType : null
        };
    }
}
