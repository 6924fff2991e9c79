// Stand-in for Syncfusion's MultiColumnComboBox, ComboFlatStyle, SelectedIndexChangingHandler and
// SelectedIndexChangingArgs: a text box with a drop-down button whose drop-down list shows the bound items in
// columns. Typing keeps the list open without taking the focus from the text box (the program filters the list
// as the user types); Up/Down move in the list, Return or a click chooses. A new data source clears the selection.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.Windows.Forms.Tools
{
    public enum ComboFlatStyle { Flat }

    public delegate void SelectedIndexChangingHandler(object sender, SelectedIndexChangingArgs args);

    /// <summary>
    /// Setting Cancel keeps the old selection.
    /// </summary>
    public class SelectedIndexChangingArgs : CancelEventArgs
    {
        internal SelectedIndexChangingArgs()
        {
        }
    }

    public class MultiColumnComboBox : Control, ISupportInitialize
    {
        private const int WM_MOUSEWHEEL = 0x020A;
        private readonly TextBox _text;
        private readonly ComboDropDownButton _button;
        private readonly GridListControl _list;
        private object _dataSource;
        private IList _items = new ArrayList();
        private int _index = -1;
        private string _displayMember, _valueMember;
        private Color _flatBorderColor;

        public MultiColumnComboBox()
        {
            _text = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None };
            _button = new ComboDropDownButton();
            _list = new GridListControl();
            Controls.Add(_text);
            Controls.Add(_button);
            SetStyle(ControlStyles.ResizeRedraw, true);
            Size = new Size(121, _text.PreferredHeight + 6);

            _text.KeyDown += TextKeyDown;
            _text.KeyUp += (s, e) => OnTextBoxKeyUp(e);
            _text.LostFocus += (s, e) => DropDownHost.CloseWhenFocusLeaves(this, _list);
            _button.Click += (s, e) =>
            {
                DroppedDown = !DroppedDown;
                _text.Focus();
            };
            var grid = _list.Grid;
            grid.CellMouseClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.Button != MouseButtons.Left) return;
                SelectedIndex = e.RowIndex;
                DroppedDown = false;
                _text.Focus();
            };
            grid.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Return && grid.CurrentCell != null) SelectedIndex = grid.CurrentCell.RowIndex;
                if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Escape) return;
                DroppedDown = false;
                _text.Focus();
                e.Handled = true;
            };
            grid.LostFocus += (s, e) => DropDownHost.CloseWhenFocusLeaves(this, _list);
        }

        #region Data and selection

        /// <summary>
        /// The bound list. Assigning rebuilds the drop-down list and clears the selection.
        /// </summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                var source = value is IListSource ? ((IListSource)value).GetList() : value as IEnumerable;
                _items = new ArrayList();
                if (source != null)
                {
                    foreach (var item in source) _items.Add(item);
                }
                _list.Grid.Bind(_items, value);
                ChangeIndex(-1, false);
                if (DroppedDown) DroppedDown = true;
                OnDataSourceChanged(EventArgs.Empty);
            }
        }

        public string DisplayMember
        {
            get { return _displayMember; }
            set
            {
                _displayMember = value;
                if (_index >= 0) _text.Text = ItemText(_items[_index]);
            }
        }

        public string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value; }
        }

        public IList Items => _items;

        /// <summary>
        /// -1 for none; an index outside the list chooses none.
        /// </summary>
        public int SelectedIndex
        {
            get { return _index; }
            set { ChangeIndex(value >= 0 && value < _items.Count ? value : -1, true); }
        }

        public object SelectedItem
        {
            get { return _index >= 0 ? _items[_index] : null; }
            set { SelectedIndex = value == null ? -1 : _items.IndexOf(value); }
        }

        /// <summary>
        /// The ValueMember property of the selected item, null when none is selected. Setting chooses the first
        /// item whose value equals the given one, or none.
        /// </summary>
        public object SelectedValue
        {
            get { return _index >= 0 ? ItemValue(_items[_index]) : null; }
            set
            {
                int found = -1;
                for (int i = 0; value != null && i < _items.Count && found < 0; i++)
                {
                    if (Equals(ItemValue(_items[i]), value)) found = i;
                }
                SelectedIndex = found;
            }
        }

        /// <summary>
        /// The text box's text. Setting the display text of an item chooses that item.
        /// </summary>
        public override string Text
        {
            get { return _text == null ? base.Text : _text.Text; }
            set
            {
                if (_text == null) { base.Text = value; return; }
                _text.Text = value ?? "";
                if (value == null) return;
                for (int i = 0; i < _items.Count; i++)
                {
                    if (string.Equals(ItemText(_items[i]), value, StringComparison.CurrentCultureIgnoreCase))
                    {
                        SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        public TextBox TextBox => _text;

        public int SelectionStart
        {
            get { return _text.SelectionStart; }
            set { _text.SelectionStart = value; }
        }

        public event SelectedIndexChangingHandler SelectedIndexChanging;
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        private void ChangeIndex(int index, bool cancellable)
        {
            if (index == _index) return;
            if (cancellable)
            {
                var args = new SelectedIndexChangingArgs();
                SelectedIndexChanging?.Invoke(this, args);
                if (args.Cancel) return;
            }
            _index = index;
            _text.Text = index >= 0 ? ItemText(_items[index]) : "";
            MarkInList();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            SelectedValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private static object Member(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member)) return item;
            return TypeDescriptor.GetProperties(item).Find(member, true)?.GetValue(item);
        }

        private object ItemValue(object item) => Member(item, _valueMember);

        private string ItemText(object item) => Convert.ToString(Member(item, _displayMember)) ?? "";

        #endregion

        #region Drop-down list

        public GridListControl ListBox => _list;
        public ComboDropDownButton DropDownButton => _button;

        /// <summary>
        /// Opening shows the list under the box and leaves the focus in the text box.
        /// </summary>
        public bool DroppedDown
        {
            get { return _list.Visible && _list.Parent != null; }
            set
            {
                if (!value)
                {
                    _list.Visible = false;
                    return;
                }
                var grid = _list.Grid;
                int rows = Math.Max(1, Math.Min(_items.Count, 12));
                var size = new Size(Width, grid.ColumnHeadersHeight + rows * grid.RowTemplate.Height + 4);
                DropDownHost.Show(this, _list, size);
                if (_list.AutoSizeColumns && grid.ColumnCount > 0) grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                int width = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Sum(c => c.Width) +
                            SystemInformation.VerticalScrollBarWidth + 4;
                if (width > Width) DropDownHost.Show(this, _list, new Size(width, size.Height));
                MarkInList();
            }
        }

        private void MarkInList()
        {
            MarkRow(_index);
        }

        private void MarkRow(int row)
        {
            var grid = _list.Grid;
            var first = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
            if (row >= 0 && row < grid.RowCount && first != null) grid.CurrentCell = grid[first.Index, row];
            else
            {
                grid.CurrentCell = null;
                grid.ClearSelection();
            }
        }

        private void TextKeyDown(object sender, KeyEventArgs e)
        {
            var grid = _list.Grid;
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                if (!DroppedDown) DroppedDown = true;
                else if (grid.RowCount > 0)
                {
                    int row = grid.CurrentCell == null ? -1 : grid.CurrentCell.RowIndex;
                    MarkRow(Math.Max(0, Math.Min(grid.RowCount - 1, row + (e.KeyCode == Keys.Down ? 1 : -1))));
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return && DroppedDown)
            {
                if (grid.CurrentCell != null) SelectedIndex = grid.CurrentCell.RowIndex;
                DroppedDown = false;
                e.Handled = e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape && DroppedDown)
            {
                DroppedDown = false;
                e.Handled = true;
            }
        }

        #endregion

        #region Look

        public bool UseBackColor { get; set; }
        public bool MultiColumn { get; set; }
        public bool AutoComplete { get; set; }
        public bool MatchFirstCharacterOnly { get; set; }
        public bool CaseSensitiveAutocomplete { get; set; }
        public Border3DStyle Border3DStyle { get; set; }
        public ComboFlatStyle FlatStyle { get; set; }
        public MetroColorTable ScrollMetroColorTable { get; set; }
        public Office2007Theme Office2007ColorTheme { get; set; }
        public VisualStyle Style { get; set; }
        public Color MetroColor { get; set; }
        public Size BeforeTouchSize { get; set; }

        /// <summary>
        /// Colour of the box's frame.
        /// </summary>
        public Color FlatBorderColor
        {
            get { return _flatBorderColor; }
            set
            {
                _flatBorderColor = value;
                Invalidate();
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            _text.BackColor = BackColor;
            base.OnBackColorChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            _text.ForeColor = ForeColor;
            base.OnForeColorChanged(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (_text == null) return;
            int buttonWidth = 17;
            _button.SetBounds(Width - buttonWidth - 1, 1, buttonWidth, Math.Max(0, Height - 2));
            _text.SetBounds(3, Math.Max(1, (Height - _text.Height) / 2), Math.Max(0, Width - buttonWidth - 6), _text.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(_flatBorderColor.IsEmpty ? SystemColors.ControlDark : _flatBorderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }

        #endregion

        #region Focus, keys, wheel, init

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _text.Focus();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible) DroppedDown = false;
        }

        /// <summary>
        /// Called on every key release in the text box.
        /// </summary>
        protected virtual void OnTextBoxKeyUp(KeyEventArgs e)
        {
        }

        /// <summary>
        /// Called after a new data source is shown in the drop-down list.
        /// </summary>
        protected virtual void OnDataSourceChanged(EventArgs e)
        {
        }

        protected virtual void OnEndInit()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            OnEndInit();
        }

        /// <summary>
        /// The wheel always arrives as HandledMouseEventArgs, on Mono too.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEWHEEL)
            {
                long l = m.LParam.ToInt64();
                var p = PointToClient(new Point((short)(l & 0xFFFF), (short)((l >> 16) & 0xFFFF)));
                var args = new HandledMouseEventArgs(MouseButtons.None, 0, p.X, p.Y, (short)((m.WParam.ToInt64() >> 16) & 0xFFFF));
                OnMouseWheel(args);
                if (!args.Handled) DefWndProc(ref m);
                return;
            }
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _list.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
