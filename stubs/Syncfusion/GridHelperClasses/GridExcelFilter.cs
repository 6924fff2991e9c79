// Stand-in for Syncfusion's GridExcelFilter: an Excel-style filter for a GridGroupingControl. Each filterable
// column gets a button in its header that opens a small window with a search box, "select all", a check list of
// the column's values and, for number and date columns, a comparison. The grid then shows only the records that
// pass the filters of all columns.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;

namespace Syncfusion.GridHelperClasses
{
    public class GridExcelFilter
    {
        private const string Empty = "(Leer)";
        private static readonly string[] Operators = { "", "=", "<>", ">", ">=", "<", "<=" };
        private readonly Dictionary<string, ColumnFilter> _filters = new Dictionary<string, ColumnFilter>();

        /// <summary>
        /// Only columns whose header cell type is "GridExcelFilterCell" get the filter.
        /// </summary>
        public bool AllowIndividualColumnWiring { get; set; }
        public bool EnableNumberFilter { get; set; }
        public bool EnableDateFilter { get; set; }
        public bool AllowSearch { get; set; }

        /// <summary>
        /// Attaches the filter; which columns take part is decided whenever a header is drawn or clicked, so
        /// columns added later are included.
        /// </summary>
        public void WireGrid(GridGroupingControl grid)
        {
            grid.ExcelFilter = this;
            grid.RefreshView();
        }

        internal bool IsFilterColumn(GridColumnDescriptor column)
        {
            return column.AllowFilter &&
                   (!AllowIndividualColumnWiring || column.Appearance.ColumnHeaderCell?.CellType == "GridExcelFilterCell");
        }

        internal bool IsFiltered(GridColumnDescriptor column)
        {
            return _filters.ContainsKey(column.MappingName);
        }

        internal bool Passes(GridGroupingControl grid, Record record, string exceptColumn)
        {
            foreach (var f in _filters)
            {
                if (f.Key == exceptColumn) continue;
                var column = grid.TableDescriptor.Columns.FirstOrDefault(c => c.MappingName == f.Key);
                if (column == null || !IsFilterColumn(column)) continue;
                var value = record.GetValue(f.Key);
                if (f.Value.Values != null && !f.Value.Values.Contains(Text(value, column))) return false;
                if (f.Value.Operator != null && !FilterExpression.Matches(f.Value.Operator, value, f.Value.Operand)) return false;
            }
            return true;
        }

        private static string Text(object value, GridColumnDescriptor column)
        {
            var text = GridGroupingControl.FormatValue(value, column);
            return text.Length == 0 ? Empty : text;
        }

        /// <summary>
        /// Opens the filter window of a column under its header and applies the choice on OK.
        /// </summary>
        internal void ShowFilter(GridGroupingControl grid, GridColumnDescriptor column, Rectangle header)
        {
            string name = column.MappingName;
            ColumnFilter current;
            _filters.TryGetValue(name, out current);

            // The values offered are those of the records that pass the other columns' filters.
            var values = new List<KeyValuePair<string, object>>();
            foreach (var record in grid.Table.Records)
            {
                if (!grid.PassesFilter(record, name)) continue;
                var value = record.GetValue(name);
                var text = Text(value, column);
                if (!values.Any(v => v.Key == text)) values.Add(new KeyValuePair<string, object>(text, value));
            }
            values.Sort((a, b) => FilterExpression.Compare(a.Value, b.Value));
            var sample = values.Select(v => v.Value).FirstOrDefault(v => v != null && !(v is DBNull));
            bool isDate = sample is DateTime, isNumber = FilterExpression.IsNumber(sample);
            var state = values.ToDictionary(v => v.Key, v => current?.Values == null || current.Values.Contains(v.Key));

            using (var form = new Form
            {
                Text = column.HeaderText,
                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                StartPosition = FormStartPosition.Manual,
                ShowInTaskbar = false,
                MinimizeBox = false,
                MaximizeBox = false,
                ClientSize = new Size(280, 340)
            })
            {
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
                var all = new CheckBox { Dock = DockStyle.Top, Text = "(Alle auswählen)", Height = 24 };
                var search = new TextBox { Dock = DockStyle.Top, Visible = AllowSearch };
                bool withCondition = (isNumber && EnableNumberFilter) || (isDate && EnableDateFilter);
                var condition = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 30, ColumnCount = 2, Visible = withCondition };
                var op = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 60 };
                op.Items.AddRange(Operators);
                op.SelectedIndex = current?.Operator == null ? 0 : Array.IndexOf(Operators, current.Operator);
                var operand = new TextBox { Dock = DockStyle.Fill, Text = current?.Operator == null ? "" : current.OperandText };
                condition.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 66));
                condition.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                condition.Controls.Add(op, 0, 0);
                condition.Controls.Add(operand, 1, 0);
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
                var ok = new Button { Text = "OK", AutoSize = true, DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Abbrechen", AutoSize = true, DialogResult = DialogResult.Cancel };
                var clear = new Button { Text = "Filter löschen", AutoSize = true, DialogResult = DialogResult.Abort };
                buttons.Controls.AddRange(new Control[] { ok, cancel, clear });
                form.Controls.AddRange(new Control[] { list, all, search, condition, buttons });
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                bool filling = false;
                Action fill = () =>
                {
                    filling = true;
                    list.Items.Clear();
                    foreach (var v in values.Where(v => Shown(v.Key, search.Text))) list.Items.Add(v.Key, state[v.Key]);
                    all.Checked = list.Items.Count > 0 && list.CheckedItems.Count == list.Items.Count;
                    // Mono repaints only the rows it drew before; after a search a row can show
                    // the check state of the row that was there.
                    list.Invalidate();
                    filling = false;
                };
                list.ItemCheck += (s, e) =>
                {
                    if (filling) return;
                    state[(string)list.Items[e.Index]] = e.NewValue == CheckState.Checked;
                };
                all.CheckedChanged += (s, e) =>
                {
                    if (filling) return;
                    foreach (var v in values.Where(v => Shown(v.Key, search.Text))) state[v.Key] = all.Checked;
                    fill();
                };
                search.TextChanged += (s, e) => fill();
                fill();

                var screen = Screen.FromRectangle(header).WorkingArea;
                form.Location = new Point(Math.Max(screen.Left, Math.Min(header.Left, screen.Right - form.Width)),
                    Math.Max(screen.Top, Math.Min(header.Bottom, screen.Bottom - form.Height)));

                var result = form.ShowDialog(grid.FindForm());
                if (result == DialogResult.Abort)
                {
                    _filters.Remove(name);
                }
                else if (result == DialogResult.OK)
                {
                    var filter = new ColumnFilter();
                    var chosen = values.Where(v => state[v.Key] && Shown(v.Key, search.Text)).Select(v => v.Key).ToList();
                    if (chosen.Count < values.Count) filter.Values = new HashSet<string>(chosen);
                    object bound = null;
                    double number;
                    DateTime date;
                    if (isNumber && FilterExpression.TryNumber(operand.Text, out number)) bound = number;
                    else if (isDate && DateTime.TryParse(operand.Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)) bound = date;
                    if (withCondition && op.SelectedIndex > 0 && bound != null)
                    {
                        filter.Operator = (string)op.SelectedItem;
                        filter.Operand = bound;
                        filter.OperandText = operand.Text;
                    }
                    if (filter.Values == null && filter.Operator == null) _filters.Remove(name);
                    else _filters[name] = filter;
                }
                else return;
            }
            grid.RefreshView();
        }

        private static bool Shown(string text, string search)
        {
            return string.IsNullOrEmpty(search) || text.IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private sealed class ColumnFilter
        {
            /// <summary>
            /// The texts let through; null lets every value through.
            /// </summary>
            public HashSet<string> Values;
            public string Operator, OperandText;
            public object Operand;
        }
    }
}
