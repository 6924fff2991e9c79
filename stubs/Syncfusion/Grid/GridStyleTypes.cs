// Stand-in for Syncfusion's grid style values (GridBorder, GridBorderStyle, GridBorderWeight, GridBordersInfo,
// GridFontInfo, GridMarginsInfo, GridCheckBoxCellInfo, the alignment and current-cell enums, GridStyleInfo) and
// the grid click arguments. They carry what the grouping grid and the combo's drop-down list read.
using System;
using System.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridBorderStyle { Solid, Custom, FlatInput }

    public enum GridBorderWeight { Thin }

    public enum GridHorizontalAlignment { Left, Center }

    public enum GridVerticalAlignment { Middle }

    public enum GridSetCurrentCellOptions { ScrollInView }

    public enum GridListBoxSelectionCurrentCellOptions { HideCurrentCell }

    public enum GridShowCurrentCellBorder { WhenGridActive }

    public enum GridScrollbarMode { Disabled }

    public class GridBorder
    {
        internal readonly GridBorderStyle Style;
        internal readonly Color Color;

        public GridBorder(GridBorderStyle style) : this(style, Color.Empty, GridBorderWeight.Thin)
        {
        }

        public GridBorder(GridBorderStyle style, Color color, GridBorderWeight weight)
        {
            Style = style;
            Color = color;
        }
    }

    public class GridBordersInfo
    {
        public GridBorder Top { get; set; }
    }

    public class GridFontInfo
    {
        internal readonly Font Font;

        public GridFontInfo(Font font)
        {
            Font = font;
        }
    }

    public class GridMarginsInfo
    {
        internal readonly int Left, Top, Right, Bottom;

        public GridMarginsInfo(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    /// <summary>
    /// Texts for ticked, unticked and undecided check boxes; the grid's check box cells hold bools, so they are
    /// only kept.
    /// </summary>
    public class GridCheckBoxCellInfo
    {
        public GridCheckBoxCellInfo(string checkedValue, string uncheckedValue, string indeterminateValue, bool flatLook)
        {
        }
    }

    /// <summary>
    /// Style of one cell: its text and the type of the value behind it.
    /// </summary>
    public class GridStyleInfo
    {
        private string _text = "";

        public string Text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        public Type CellValueType { get; set; }
    }

    /// <summary>
    /// Row and column of a clicked cell, in grid numbering: row 1 is the column header, the first record row 2.
    /// </summary>
    public class GridCellClickEventArgs : EventArgs
    {
        internal GridCellClickEventArgs(int rowIndex, int colIndex)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
        }

        public int RowIndex { get; }
        public int ColIndex { get; }
    }
}
