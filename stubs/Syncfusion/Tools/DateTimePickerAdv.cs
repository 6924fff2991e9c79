// Stand-in for Syncfusion's DateTimePickerAdv and its drop-down calendar (MonthCalendarAdv): a text box showing
// Value in the chosen format and culture, typed dates taken over when the box is left or Value is read, and a
// drop-down MonthCalendar with a today button. Value takes any DateTime, also dates before 1753 that the plain
// Windows Forms pickers refuse; only the calendar is limited to its range.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class DateTimePickerAdv : Control, ISupportInitialize
    {
        private readonly TextBox _text;
        private readonly ComboDropDownButton _button;
        private DateTime _value = DateTime.Now;
        private DateTimePickerFormat _format = DateTimePickerFormat.Long;
        private string _customFormat;
        private CultureInfo _culture = CultureInfo.CurrentCulture;
        private bool _typed, _showing;

        public DateTimePickerAdv()
        {
            _text = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None };
            _button = new ComboDropDownButton();
            Calendar = new MonthCalendarAdv();
            Controls.Add(_text);
            Controls.Add(_button);
            SetStyle(ControlStyles.ResizeRedraw, true);
            Size = new Size(200, _text.PreferredHeight + 6);
            ShowValue();

            _text.TextChanged += (s, e) => _typed |= !_showing;
            _text.Leave += (s, e) => TakeTypedText();
            _text.LostFocus += (s, e) => DropDownHost.CloseWhenFocusLeaves(this, Calendar);
            _text.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Return) TakeTypedText();
                if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)) ToggleCalendar();
                if (e.KeyCode == Keys.Escape) Calendar.Visible = false;
            };
            _button.Click += (s, e) => ToggleCalendar();
            Calendar.Month.DateSelected += (s, e) => Choose(e.Start);
            Calendar.TodayButton.Click += (s, e) => Choose(DateTime.Today);
            Calendar.Month.LostFocus += (s, e) => DropDownHost.CloseWhenFocusLeaves(this, Calendar);
            Calendar.TodayButton.LostFocus += (s, e) => DropDownHost.CloseWhenFocusLeaves(this, Calendar);
        }

        /// <summary>
        /// The date shown; reading it first takes over a typed date.
        /// </summary>
        public DateTime Value
        {
            get
            {
                TakeTypedText();
                return _value;
            }
            set
            {
                _value = value;
                ShowValue();
            }
        }

        public DateTime MinValue { get; set; } = DateTime.MinValue;

        public DateTimePickerFormat Format
        {
            get { return _format; }
            set { _format = value; ShowValue(); }
        }

        public string CustomFormat
        {
            get { return _customFormat; }
            set { _customFormat = value; ShowValue(); }
        }

        public CultureInfo Culture
        {
            get { return _culture; }
            set { _culture = value ?? CultureInfo.CurrentCulture; ShowValue(); }
        }

        public MonthCalendarAdv Calendar { get; }

        public string NullString { get; set; }
        public bool EnableNullDate { get; set; }
        public bool ShowCheckBox { get; set; }
        public bool NoneButtonVisible { get; set; }
        public VisualStyle Style { get; set; }
        public Office2007Theme Office2007Theme { get; set; }
        public Color MetroColor { get; set; }
        public Border3DStyle Border3DStyle { get; set; }
        public Color BorderColor { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public Size CalendarSize { get; set; }
        public Image DropDownImage { get; set; }

        public Font CalendarFont
        {
            get { return Calendar.Month.Font; }
            set { Calendar.Month.Font = value; }
        }

        public Color CalendarForeColor
        {
            get { return Calendar.Month.ForeColor; }
            set { Calendar.Month.ForeColor = value; }
        }

        public Color CalendarTitleBackColor
        {
            get { return Calendar.Month.TitleBackColor; }
            set { Calendar.Month.TitleBackColor = value; }
        }

        public Color CalendarTitleForeColor
        {
            get { return Calendar.Month.TitleForeColor; }
            set { Calendar.Month.TitleForeColor = value; }
        }

        public Color DropDownNormalColor
        {
            get { return _button.BackColor; }
            set { _button.BackColor = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private string Pattern
        {
            get
            {
                switch (_format)
                {
                    case DateTimePickerFormat.Custom: return string.IsNullOrEmpty(_customFormat) ? "G" : _customFormat;
                    case DateTimePickerFormat.Short: return "d";
                    case DateTimePickerFormat.Time: return "T";
                    default: return "D";
                }
            }
        }

        private void ShowValue()
        {
            _showing = true;
            _text.Text = _value.ToString(Pattern, _culture);
            _showing = false;
            _typed = false;
        }

        /// <summary>
        /// Takes over a typed date; text that is no date brings back the shown value.
        /// </summary>
        private void TakeTypedText()
        {
            if (!_typed) return;
            DateTime d;
            var text = _text.Text.Trim();
            var patterns = new[] { Pattern, Pattern.Replace("dd", "d").Replace("MM", "M") };
            if (DateTime.TryParseExact(text, patterns, _culture, DateTimeStyles.None, out d) ||
                DateTime.TryParse(text, _culture, DateTimeStyles.None, out d))
            {
                _value = d;
            }
            ShowValue();
        }

        private void Choose(DateTime date)
        {
            Value = date;
            Calendar.Visible = false;
            _text.Focus();
        }

        private void ToggleCalendar()
        {
            if (Calendar.Visible && Calendar.Parent != null)
            {
                Calendar.Visible = false;
                return;
            }
            var month = Calendar.Month;
            var v = Value;
            month.SetDate(v < month.MinDate ? month.MinDate : v > month.MaxDate ? month.MaxDate : v);
            DropDownHost.Show(this, Calendar, Calendar.PreferredCalendarSize);
            // The calendar knows its size only once it is created.
            if (Calendar.Size != Calendar.PreferredCalendarSize) DropDownHost.Show(this, Calendar, Calendar.PreferredCalendarSize);
            _text.Focus();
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
            using (var pen = new Pen(BorderColor.IsEmpty ? SystemColors.ControlDark : BorderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _text.Focus();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible) Calendar.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Calendar.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Stand-in for Syncfusion's drop-down calendar: a MonthCalendar with a today button under it.
    /// </summary>
    public class MonthCalendarAdv : Panel
    {
        internal readonly MonthCalendar Month;

        internal MonthCalendarAdv()
        {
            Month = new MonthCalendar { MaxSelectionCount = 1, ShowToday = false, Location = new Point(0, 0) };
            TodayButton = new Button { Text = "Today", Dock = DockStyle.Bottom, TabStop = false };
            Controls.Add(Month);
            Controls.Add(TodayButton);
            BorderStyle = BorderStyle.FixedSingle;
            Visible = false;
        }

        public Button TodayButton { get; }

        internal Size PreferredCalendarSize =>
            new Size(Month.Width + 2, Month.Height + TodayButton.Height + 4);
    }
}
