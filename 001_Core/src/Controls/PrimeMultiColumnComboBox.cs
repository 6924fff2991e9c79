/*
 * A Syncfusion multi-column combo box that applies a fixed flat Metro style, shows only
 * simple-valued columns that are not excluded, and filters its rows by the words typed. The first
 * data source assigned is kept as the full list. On the first filtering key-up, each record's
 * searchable values are cached as one lowercase line. Later key-ups match the words against those
 * lines and swap DataSource to the matches, which reruns column hiding through
 * OnDataSourceChanged. Call ResetSearchCache before assigning a new full list, or the old one
 * stays in use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;

namespace Core.Controls
{
    public sealed class PrimeMultiColumnComboBox : MultiColumnComboBox
    {
        /// <summary>
        /// Names matched exactly against column headers and property names; they are hidden and
        /// left out of the search lines.
        /// </summary>
        private readonly List<string> _exclude = new List<string>();
        /// <summary>
        /// Headers listed here are shown even when the type or exclusion rules would hide them;
        /// they do not affect searching.
        /// </summary>
        private readonly List<string> _include = new List<string>();
        /// <summary>
        /// _cache, _lines and _length are parallel lists, so index i refers to the same record in
        /// all three.
        /// </summary>
        private List<object> _cache;
        private object _dt;
        private List<int> _length;
        private List<string> _lines;
        /// <summary>
        /// The only property types that are searched and the only column value types that are
        /// shown.
        /// </summary>
        private readonly List<Type> _types = new List<Type>();
        private List<object> _selectedRows;
        private string _word = "";

        public PrimeMultiColumnComboBox()
        {
            // This replaces the list built by the field initializer, so only AddExcludeColum calls
            // made after construction add to it.
            _exclude = new List<string>
            {
                "OID", "Display", "UserCreated", "UserModified", "DateCreated", "DateModified", "RowVersion",
                "MinimumLagerbestand"
            };
            _exclude.AddRange(new List<string>
            {
                "Co", "LieferantD", "Postfach", "Fax", "Lieferant", "LieferantArtikelNr", "MargePreis"
            });
            _exclude.AddRange(new List<string>
            {
                "Notiz", "Rabatt", "Webseite", "Abteilung", "EinkauftsPreis", "MargeProzent"
            });

            _types.AddRange(new List<Type>
            {
                typeof(string),
                typeof(int),
                typeof(decimal),
                typeof(float),
                typeof(long)
            });

            ListBox.Grid.QueryCellInfo += new GridQueryCellInfoEventHandler(Grid_QueryCellInfo);
            InitDisplay();
        }

        public void InitDisplay()
        {
            Text = "";
            Font = StyleFactory.FontRegular;
            ForeColor = StyleFactory.FontColor;
            BackColor = StyleFactory.BackgroundControl;
            UseBackColor = true;
            MultiColumn = true;
            AutoComplete = false;


            // The scrollbar thumb and background colours are all derived from the three arrow
            // colours set here.
            MetroColorTable newMetroColorTable = new MetroColorTable
            {
                ArrowChecked = Color.FromArgb(147, 149, 152),
                ArrowInActive = Color.White,
                ArrowNormal = Color.FromArgb(198, 198, 198)
            };
            newMetroColorTable.ArrowNormalBackGround = newMetroColorTable.ArrowNormal;
            newMetroColorTable.ArrowPushed = Color.FromArgb(88, 89, 90);
            newMetroColorTable.ArrowPushedBackGround = newMetroColorTable.ArrowPushed;
            newMetroColorTable.ScrollerBackground = newMetroColorTable.ArrowInActive;
            newMetroColorTable.ThumbChecked = newMetroColorTable.ArrowChecked;
            newMetroColorTable.ThumbInActive = newMetroColorTable.ArrowInActive;
            newMetroColorTable.ThumbNormal = newMetroColorTable.ArrowNormal;
            newMetroColorTable.ThumbPushed = newMetroColorTable.ArrowPushed;
            newMetroColorTable.ThumbPushedBorder = newMetroColorTable.ArrowPushed;
            ListBox.AutoSizeColumns = true;
            MatchFirstCharacterOnly = false;
            Border3DStyle = Border3DStyle.Flat;
            CaseSensitiveAutocomplete = false;
            DropDownButton.FlatStyle = ComboFlatStyle.Flat;
            FlatStyle = ComboFlatStyle.Flat;
            FlatBorderColor = StyleFactory.GridLineColor;
            ListBox.ForceNonThemedBorder = true;
            ListBox.Font = StyleFactory.FontSmallRegular;
            ListBox.Grid.DefaultGridBorderStyle = GridBorderStyle.FlatInput;
            ListBox.Grid.GridLineColor = StyleFactory.GridLineColor;
            ListBox.Grid.GridOfficeScrollBars = OfficeScrollBars.Metro;
            ListBox.Grid.HScrollBehavior = GridScrollbarMode.Disabled;

            ScrollMetroColorTable = newMetroColorTable;
            Office2007ColorTheme = Office2007Theme.Blue;
            Style = VisualStyle.Metro;
        }

        /// <summary>
        /// Affects searching only if called before the cache is built or after ResetSearchCache.
        /// </summary>
        public void AddExcludeColum(string name)
        {
            _exclude.Add(name);
        }

        public void AddIncludeColum(string name)
        {
            _include.Add(name);
        }

        /// <summary>
        /// The next DataSource assignment then becomes the new full list, and the next key-up
        /// rebuilds the cache from it.
        /// </summary>
        public void ResetSearchCache()
        {
            _cache = null;
            _dt = null;
        }

        protected override void OnCreateControl()
        {
            // Reapplies the styling at handle creation, so style values set after construction are
            // overwritten.
            InitDisplay();
            base.OnCreateControl();
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);

            // Only the first assignment is kept, so the filtered lists assigned later by
            // OnTextBoxKeyUp never replace the full list.
            if (_dt == null) _dt = DataSource;
            resetHiddenCols();
        }

        protected override void OnEndInit()
        {
            resetHiddenCols();
            ListBox.AutoSizeColumns = true;
            ListBox.AllowResizeColumns = true;
            ListBox.Grid.Size = new Size(1000, 500);
            ListBox.Grid.AutoSize = true;
            base.OnEndInit();
        }

        protected override void OnTextBoxKeyUp(KeyEventArgs e)
        {
            // Return, Up and Down are left to the drop-down for navigating and choosing; any other
            // key, modifiers included, runs the filter.
            if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
            {
                DroppedDown = true;

                // For a record with Name "Hammer" and Nr 42, the cached line is "hammer 42". Null
                // values are skipped, and excluded or non-scalar properties are never included.
                if (_cache == null)
                {
                    _cache = new List<object>();
                    _lines = new List<string>();
                    _length = new List<int>();
                    var list = _dt as IEnumerable;
                    if (list != null)
                        foreach (var obj in list)
                        {
                            var line = "";
                            foreach (var prop in obj.GetType().GetProperties()
                                .Where(p => _types.Contains(p.PropertyType))
                                .Where(p => !_exclude.Contains(p.Name)))
                            {
                                var val = obj.GetType().GetProperty(prop.Name)?.GetValue(obj);

                                if (val != null)
                                    line += val.ToString().ToLower() + " ";
                            }

                            _cache.Add(obj);
                            _lines.Add(line.Trim());
                            // Storing the length lets the match test detect containment by
                            // comparing lengths after Replace.
                            _length.Add(line.Trim().Length);
                        }
                }

                _selectedRows = new List<object>();

                // Empty text restores the full list without filtering.
                if (TextBox.Text == "")
                {
                    DataSource = _dt;
                    DroppedDown = true;
                    return;
                }


                _word = Text;
                // Below three non-space characters the list from the previous key-up stays as it
                // is.
                if (TextBox.Text.Trim().Length < 3)
                    return;

                // Runs of spaces produce no empty words, because empty entries are removed.
                var words = _word.Trim().ToLower().Split(new[] {" "}, StringSplitOptions.RemoveEmptyEntries);

                // Each word adds at most one point. For the line "hammer 42" and the words "ham
                // 42", removing "ham" gives length 6 instead of 9, and removing "42" gives 7, so
                // the score reaches 2 and the record matches. A missing word leaves the score
                // short.
                for (var i = 0; i < _cache.Count; i++)
                {
                    var score = 0;
                    for (var j = 0; j < words.Length; j++)
                        if (_lines[i]
                                .Replace(words[j], "")
                                .Length != _length[i])
                            score++;

                    if (score >= words.Length)
                    {
                        _selectedRows.Add(_cache[i]);
                        // Only the first 250 matches, in cache order, are kept.
                        if (_selectedRows.Count >= 250) break;
                    }
                }

                if (_selectedRows.Count > 0)
                    DataSource = _selectedRows;
                else if (_dt != null)
                    DataSource = _dt.GetType().GetConstructor(Type.EmptyTypes) != null
                        ? Activator.CreateInstance(_dt.GetType())
                        : new List<object>();

                DroppedDown = true;
                // Swapping DataSource can change the text box, so the typed text is restored and
                // the caret moved to its end.
                TextBox.Text = _word;
                SelectionStart = Text.Length;
                TextBox.SelectionLength = Text.Length;
                // A single match is selected. Setting null first makes the assignment register
                // even when that item was already selected.
                if (_selectedRows.Count == 1)
                {
                    SelectedItem = null;
                    SelectedItem = Items[0];
                    Focus();
                }
            }
        }

        /// <summary>
        /// Column 0 is never unhidden. The later rules win over earlier ones: first the type check,
        /// then exclusion and the "UserField" prefix, and the include list last.
        /// </summary>
        private void resetHiddenCols()
        {
            for (var i = 1; i <= ListBox.Grid.Model.ColCount; i++)
                ListBox.Grid.Model.Cols.Hidden[i] = false;
            for (var i = 0; i <= ListBox.Grid.Model.ColCount; i++)
            {
                var style = ListBox.Grid.Model.ColStyles[i];
                var titel = ListBox.Grid.Model[0, i].Text;

                if (style.CellValueType != null)
                    if (!_types.Contains(style.CellValueType))
                        ListBox.Grid.Model.Cols.Hidden[i] = true;

                if (_exclude.Any(s => titel.Equals(s)) ||
                    titel.StartsWith("UserField"))
                    ListBox.Grid.Model.Cols.Hidden[i] = true;

                if (_include.Any(s => titel.Equals(s)))
                    ListBox.Grid.Model.Cols.Hidden[i] = false;
            }
        }

        /// <summary>
        /// Only the displayed text is shortened, to 80 characters plus "...". The bound values and
        /// the search lines keep the full text.
        /// </summary>
        private void Grid_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            if (e.Style.Text.Length > 80)
                e.Style.Text = e.Style.Text.Substring(0, 80) + "...";
        }
        
        /// <summary>
        /// The wheel is marked handled and the base is not called, so scrolling over the box never
        /// changes its selection.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = true;
        }
    }
}
