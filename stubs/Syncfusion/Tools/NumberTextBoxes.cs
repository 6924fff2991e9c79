// Stand-in for Syncfusion's DoubleTextBox, IntegerTextBox and PercentTextBox (on a shared base,
// NumberTextBoxBase): text boxes for numbers. Only digits, a leading minus and one decimal separator can be
// typed; the value follows the text on every change (before TextChanged is raised) and is kept within
// MinValue/MaxValue; setting the value rewrites the text with the digits, group separators and symbol asked for.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public abstract class NumberTextBoxBase : TextBoxExt
    {
        internal double Number, Min = double.MinValue, Max = double.MaxValue;
        internal int Decimals = 2;
        internal string DecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        internal string GroupSeparator = "", Suffix = "";
        internal int[] GroupSizes = { 3 };
        private bool _writing, _decimalKeyDone;

        internal NumberTextBoxBase()
        {
        }

        public string NullString { get; set; } = "";

        /// <summary>
        /// Stores the value as given and shows it rounded to the digits asked for.
        /// </summary>
        internal void SetNumber(double value)
        {
            Number = Math.Max(Min, Math.Min(Max, value));
            _writing = true;
            Text = Format(Number);
            _writing = false;
        }

        internal void Reformat()
        {
            SetNumber(Number);
        }

        private string Format(double value)
        {
            var digits = Math.Abs(value).ToString("F" + Math.Max(0, Decimals), CultureInfo.InvariantCulture);
            int dot = digits.IndexOf('.');
            string whole = dot < 0 ? digits : digits.Substring(0, dot), fraction = dot < 0 ? "" : digits.Substring(dot + 1);
            if (GroupSeparator.Length > 0 && GroupSizes != null && GroupSizes.Length > 0)
            {
                string rest = whole, grouped = "";
                for (int i = 0; ; i++)
                {
                    int size = GroupSizes[Math.Min(i, GroupSizes.Length - 1)];
                    if (size <= 0 || rest.Length <= size) break;
                    grouped = GroupSeparator + rest.Substring(rest.Length - size) + grouped;
                    rest = rest.Substring(0, rest.Length - size);
                }
                whole = rest + grouped;
            }
            bool negative = value < 0 && digits.Trim('0', '.').Length > 0;
            return (negative ? "-" : "") + whole + (fraction.Length > 0 ? DecimalSeparator + fraction : "") + Suffix;
        }

        private double Parse(string text)
        {
            var t = (text ?? "").Replace(" ", "");
            if (Suffix.Trim().Length > 0) t = t.Replace(Suffix.Trim(), "");
            if (GroupSeparator.Length > 0) t = t.Replace(GroupSeparator, "");
            if (DecimalSeparator != ".") t = t.Replace(DecimalSeparator, ".");
            double d;
            return double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? Math.Round(d, Math.Max(0, Decimals)) : 0;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!_writing) Number = Math.Max(Min, Math.Min(Max, Parse(Text)));
            base.OnTextChanged(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            Reformat();
            base.OnLeave(e);
        }

        /// <summary>
        /// Inserts the decimal separator at the caret, or moves the caret behind the one already there.
        /// </summary>
        internal void DecimalKey()
        {
            _decimalKeyDone = true;
            if (Decimals <= 0 || ReadOnly) return;
            int at = Text.IndexOf(DecimalSeparator, StringComparison.Ordinal);
            if (at >= 0)
            {
                SelectionStart = at + DecimalSeparator.Length;
                SelectionLength = 0;
            }
            else SelectedText = DecimalSeparator;
        }

        /// <summary>
        /// '.' and ',' both act as the decimal key and are never inserted as typed.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (c == '.' || c == ',')
            {
                if (!_decimalKeyDone) DecimalKey();
                e.Handled = true;
            }
            else if (c == '-')
            {
                e.Handled = Min >= 0 || SelectionStart != 0 || (Text.StartsWith("-") && SelectionLength == 0);
            }
            else if (!char.IsControl(c) && !char.IsDigit(c))
            {
                e.Handled = true;
            }
            _decimalKeyDone = false;
            base.OnKeyPress(e);
        }
    }

    public class DoubleTextBox : NumberTextBoxBase
    {
        public DoubleTextBox()
        {
            SetNumber(0);
        }

        public double DoubleValue
        {
            get { return Number; }
            set { SetNumber(value); }
        }

        public int NumberDecimalDigits
        {
            get { return Decimals; }
            set { Decimals = value; Reformat(); }
        }

        public string NumberDecimalSeparator
        {
            get { return DecimalSeparator; }
            set { DecimalSeparator = string.IsNullOrEmpty(value) ? "." : value; Reformat(); }
        }

        public string NumberGroupSeparator
        {
            get { return GroupSeparator; }
            set { GroupSeparator = value ?? ""; Reformat(); }
        }

        public int[] NumberGroupSizes
        {
            get { return GroupSizes; }
            set { GroupSizes = value; Reformat(); }
        }

        public double MaxValue
        {
            get { return Max; }
            set { Max = value; Reformat(); }
        }

        public double MinValue
        {
            get { return Min; }
            set { Min = value; Reformat(); }
        }

        public void HandleDecimalKey()
        {
            DecimalKey();
        }
    }

    public class IntegerTextBox : NumberTextBoxBase
    {
        public IntegerTextBox()
        {
            Decimals = 0;
            Min = long.MinValue;
            Max = long.MaxValue;
            SetNumber(0);
        }

        public long IntegerValue
        {
            get { return (long)Math.Round(Number); }
            set { SetNumber(value); }
        }

        public string NumberGroupSeparator
        {
            get { return GroupSeparator; }
            set { GroupSeparator = value ?? ""; Reformat(); }
        }
    }

    /// <summary>
    /// PercentValue is the number shown: 50 shows as "50 %".
    /// </summary>
    public class PercentTextBox : NumberTextBoxBase
    {
        public PercentTextBox()
        {
            Suffix = " %";
            SetNumber(0);
        }

        public double PercentValue
        {
            get { return Number; }
            set { SetNumber(value); }
        }

        public int PercentDecimalDigits
        {
            get { return Decimals; }
            set { Decimals = value; Reformat(); }
        }

        public string PercentSymbol
        {
            get { return Suffix.Trim(); }
            set { Suffix = string.IsNullOrEmpty(value) ? "" : " " + value; Reformat(); }
        }

        public string PercentGroupSeparator
        {
            get { return GroupSeparator; }
            set { GroupSeparator = value ?? ""; Reformat(); }
        }
    }
}
