// Stand-in for the filter-expression language of Syncfusion's grouping engine, used by conditional formats and
// the Excel filter's conditions: [Field] references, 'text' and numbers, + - * /, = <> != < <= > >=, LIKE (with
// * ? %), MATCH (regular expression), AND, OR, NOT and parentheses. A condition compared with 0 is its negation,
// because true counts as 1 and false as 0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Syncfusion.Grouping
{
    internal sealed class FilterExpression
    {
        private delegate object Node(Func<string, object> field);

        private readonly List<KeyValuePair<char, string>> _tokens = new List<KeyValuePair<char, string>>();
        private int _pos;
        private readonly Node _root;

        private FilterExpression(string text)
        {
            Tokenize(text);
            _root = ParseOr();
            if (_pos < _tokens.Count) throw new FormatException("Unerwartetes Zeichen: " + _tokens[_pos].Value);
        }

        /// <summary>
        /// Parses the text once; null when it is empty or not understood.
        /// </summary>
        public static FilterExpression Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            try
            {
                return new FilterExpression(text);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        public bool IsTrue(Func<string, object> field)
        {
            try
            {
                return ToBool(_root(field));
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException)
            {
                return false;
            }
        }

        // Token kinds: F field, S string, N number, W word, O operator or bracket.
        private void Tokenize(string s)
        {
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '[')
                {
                    int end = s.IndexOf(']', i);
                    if (end < 0) throw new FormatException("] fehlt");
                    Add('F', s.Substring(i + 1, end - i - 1).Trim());
                    i = end + 1;
                }
                else if (c == '\'' || c == '"')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= s.Length) throw new FormatException("Text nicht beendet");
                        if (s[i] == c)
                        {
                            if (i + 1 < s.Length && s[i + 1] == c) { sb.Append(c); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(s[i++]);
                    }
                    Add('S', sb.ToString());
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    int start = i;
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    Add('N', s.Substring(start, i - start));
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                    Add('W', s.Substring(start, i - start));
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "==")
                    {
                        Add('O', two == "==" ? "=" : two);
                        i += 2;
                    }
                    else if ("=<>()+-*/".IndexOf(c) >= 0)
                    {
                        Add('O', c.ToString());
                        i++;
                    }
                    else throw new FormatException("Unbekanntes Zeichen: " + c);
                }
            }
        }

        private void Add(char kind, string text)
        {
            _tokens.Add(new KeyValuePair<char, string>(kind, text));
        }

        private bool Take(char kind, string text)
        {
            if (_pos < _tokens.Count && _tokens[_pos].Key == kind &&
                string.Equals(_tokens[_pos].Value, text, StringComparison.OrdinalIgnoreCase))
            {
                _pos++;
                return true;
            }
            return false;
        }

        private Node ParseOr()
        {
            var left = ParseAnd();
            while (Take('W', "OR"))
            {
                Node a = left, b = ParseAnd();
                left = f => ToBool(a(f)) || ToBool(b(f));
            }
            return left;
        }

        private Node ParseAnd()
        {
            var left = ParseNot();
            while (Take('W', "AND"))
            {
                Node a = left, b = ParseNot();
                left = f => ToBool(a(f)) && ToBool(b(f));
            }
            return left;
        }

        private Node ParseNot()
        {
            if (Take('W', "NOT"))
            {
                var a = ParseNot();
                return f => !ToBool(a(f));
            }
            return ParseCompare();
        }

        private Node ParseCompare()
        {
            var left = ParseSum();
            foreach (var op in new[] { "=", "<>", "!=", "<=", ">=", "<", ">", "LIKE", "MATCH" })
            {
                if (Take(op.Length > 2 ? 'W' : 'O', op))
                {
                    Node a = left, b = ParseSum();
                    return f => Test(op, a(f), b(f));
                }
            }
            return left;
        }

        private Node ParseSum()
        {
            var left = ParseProduct();
            while (true)
            {
                Node a = left;
                if (Take('O', "+")) { var b = ParseProduct(); left = f => ToNumber(a(f)) + ToNumber(b(f)); }
                else if (Take('O', "-")) { var b = ParseProduct(); left = f => ToNumber(a(f)) - ToNumber(b(f)); }
                else return left;
            }
        }

        private Node ParseProduct()
        {
            var left = ParseUnary();
            while (true)
            {
                Node a = left;
                if (Take('O', "*")) { var b = ParseUnary(); left = f => ToNumber(a(f)) * ToNumber(b(f)); }
                else if (Take('O', "/")) { var b = ParseUnary(); left = f => ToNumber(a(f)) / ToNumber(b(f)); }
                else return left;
            }
        }

        private Node ParseUnary()
        {
            if (Take('O', "-"))
            {
                var a = ParseUnary();
                return f => -ToNumber(a(f));
            }
            return ParsePrimary();
        }

        private Node ParsePrimary()
        {
            if (Take('O', "("))
            {
                var inner = ParseOr();
                if (!Take('O', ")")) throw new FormatException(") fehlt");
                return inner;
            }
            if (_pos >= _tokens.Count) throw new FormatException("Ausdruck unvollständig");
            var t = _tokens[_pos++];
            switch (t.Key)
            {
                case 'F':
                    return f => f(t.Value);
                case 'S':
                    return f => t.Value;
                case 'N':
                    double d = double.Parse(t.Value, CultureInfo.InvariantCulture);
                    return f => d;
                case 'W':
                    if (t.Value.Equals("true", StringComparison.OrdinalIgnoreCase)) return f => true;
                    if (t.Value.Equals("false", StringComparison.OrdinalIgnoreCase)) return f => false;
                    if (t.Value.Equals("null", StringComparison.OrdinalIgnoreCase)) return f => null;
                    return f => f(t.Value);
            }
            throw new FormatException("Unerwartet: " + t.Value);
        }

        private static bool Test(string op, object a, object b)
        {
            switch (op)
            {
                case "LIKE":
                    var pattern = "^" + Regex.Escape(Text(b)).Replace("\\*", ".*").Replace("\\?", ".").Replace("%", ".*") + "$";
                    return Regex.IsMatch(Text(a), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                case "MATCH":
                    return Regex.IsMatch(Text(a), Text(b), RegexOptions.IgnoreCase);
            }
            return Matches(op, a, b);
        }

        /// <summary>
        /// Applies a comparison operator; a missing value is equal only to another missing value.
        /// </summary>
        internal static bool Matches(string op, object a, object b)
        {
            bool aNull = a == null || a is DBNull, bNull = b == null || b is DBNull;
            if (aNull || bNull)
            {
                if (op == "=") return aNull && bNull;
                if (op == "<>" || op == "!=") return aNull != bNull;
                return false;
            }
            int c = Compare(a, b);
            switch (op)
            {
                case "=": return c == 0;
                case "<>":
                case "!=": return c != 0;
                case "<": return c < 0;
                case "<=": return c <= 0;
                case ">": return c > 0;
                default: return c >= 0;
            }
        }

        /// <summary>
        /// Orders two values: numbers (and bools) as numbers, dates as dates, like types by their own order, the
        /// rest as text without regard to case. Missing values come first.
        /// </summary>
        internal static int Compare(object a, object b)
        {
            bool aNull = a == null || a is DBNull, bNull = b == null || b is DBNull;
            if (aNull || bNull) return aNull == bNull ? 0 : aNull ? -1 : 1;
            double x, y;
            if ((IsNumber(a) || IsNumber(b)) && TryNumber(a, out x) && TryNumber(b, out y)) return x.CompareTo(y);
            DateTime d1, d2;
            if ((a is DateTime || b is DateTime) && TryDate(a, out d1) && TryDate(b, out d2)) return d1.CompareTo(d2);
            if (a.GetType() == b.GetType() && a is IComparable && !(a is string)) return ((IComparable)a).CompareTo(b);
            return string.Compare(Text(a), Text(b), StringComparison.CurrentCultureIgnoreCase);
        }

        internal static bool IsNumber(object v)
        {
            switch (Type.GetTypeCode(v?.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
            }
            return false;
        }

        internal static bool TryNumber(object v, out double d)
        {
            d = 0;
            if (v is bool) { d = (bool)v ? 1 : 0; return true; }
            if (IsNumber(v)) { d = Convert.ToDouble(v, CultureInfo.InvariantCulture); return true; }
            var s = v as string;
            return s != null && (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ||
                                 double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d));
        }

        internal static bool TryDate(object v, out DateTime d)
        {
            d = DateTime.MinValue;
            if (v is DateTime) { d = (DateTime)v; return true; }
            var s = v as string;
            return s != null && (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d) ||
                                 DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d));
        }

        private static double ToNumber(object v)
        {
            double d;
            if (TryNumber(v, out d)) return d;
            throw new FormatException("Keine Zahl: " + v);
        }

        private static bool ToBool(object v)
        {
            if (v is bool) return (bool)v;
            double d;
            if (TryNumber(v, out d)) return d != 0;
            return string.Equals(Text(v), "true", StringComparison.OrdinalIgnoreCase);
        }

        private static string Text(object v)
        {
            return Convert.ToString(v, CultureInfo.CurrentCulture) ?? "";
        }
    }
}
