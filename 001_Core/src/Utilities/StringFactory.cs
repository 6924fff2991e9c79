/*
 * Text helpers with no shared state: HTML to plain text, line and keyword lookups, name and e-mail
 * extraction, digit filtering, type checks, random codes, dated file numbering and clipboard
 * access. The line-based methods split on "\n" and trim each piece. Trimming also drops a trailing
 * "\r", so Windows and Unix line breaks behave alike. RemoveHtml finishes through
 * RemoveEmptyLines, and all the random generators draw from GetRandomString.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Core.Utilities
{
    public static class StringFactory
    {
        /// <summary>
        /// Order matters here. Breaks are converted before tags are stripped. Style and script
        /// blocks are removed with their content before the generic tag pattern runs. Entities are
        /// decoded last, so decoded "&amp;lt;" text is not removed as a tag.
        /// </summary>
        public static string RemoveHtml(string html, bool replaceBR = false)
        {
            if (replaceBR)
            {
                html = Regex.Replace(html, "<br/>", Environment.NewLine, RegexOptions.IgnoreCase);
                html = Regex.Replace(html, "<br>", Environment.NewLine, RegexOptions.IgnoreCase);
            }
            // Singleline lets "." span lines, and the lazy "+?" ends each match at the first
            // closing tag, so text between two blocks survives.
            html = Regex.Replace(html.Trim(), "(<style.+?</style>)|(<script.+?</script>)", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            html = Regex.Replace(html.Trim(), @"<.*?>", string.Empty);
            html = WebUtility.HtmlDecode(html);
            html = html.Trim();
            html = RemoveEmptyLines(html);
            return html;
        }

        /// <summary>
        /// Drops the characters Windows forbids in file names. The double-space replace is a single
        /// pass, so three spaces become two.
        /// </summary>
        public static string RemovePathSonderzeichen(string text)
        {
            return text.Replace("\\", "" + "").Replace("/", "" + "").Replace(":", "" + "").Replace("*", "" + "").Replace("?", "" + "").Replace("\"", "" + "").Replace("<", "" + "").Replace(">", "" + "").Replace("|", "" + "").Replace("  ", " ");
        }

        public static string GetHtmlLink(string link)
        {
            return "<A href=\"" + link + "\">" + link + "</A>";
        }

        /// <summary>
        /// Blank lines vanish and the rest are rejoined with the platform newline, so "a\r\n\r\n b"
        /// gives two lines, "a" and "b".
        /// </summary>
        public static string RemoveEmptyLines(string text)
        {
            var retval = new List<string>();

            var lines = text.Split(new string[] { "\n" }, StringSplitOptions.None);
            foreach (var line in lines)
            {
                if (line.Trim() != "")
                {
                    retval.Add(line.Trim());
                }
            }

            return String.Join(Environment.NewLine, retval);
        }

        /// <summary>
        /// Returns the line after one equal to the keyword, comparing both trimmed. With several
        /// hits the last one wins, and a keyword that is missing or on the final line gives "". For
        /// lines A, A, B and keyword A the result is B.
        /// </summary>
        public static string GetNextLineByKeyword(string keyword, string text)
        {
            var gefunden = false;
            var retval = "";

            var lines = text.Split(new string[] { "\n" }, StringSplitOptions.None);
            foreach (var line in lines)
            {
                if (gefunden)
                {
                    retval = line.Trim();
                    gefunden = false;
                }
                if (line.Trim() == keyword)
                {
                    gefunden = true;
                }
            }

            return retval;
        }

        /// <summary>
        /// For "Nr: 42; Ort" with "Nr:" and ";" the result is "42". Without keyword2 the whole rest
        /// after keyword1 is returned, and without keyword1 the result is "".
        /// </summary>
        public static string GetTextBetween(string keyword1, string keyword2, string text)
        {
            var part1 = text.Split(new string[] { keyword1 }, StringSplitOptions.None);
            if (part1.Length >= 2)
            {
                var part2 = part1[1].Split(new string[] { keyword2 }, StringSplitOptions.None);
                if (part2.Any())
                {
                    return part2[0].Trim();
                }
            }

            return "";
        }

        /// <summary>
        /// Blank inner lines stay as empty strings, unlike in RemoveEmptyLines.
        /// </summary>
        public static string[] GetLinesFromText(string text)
        {
            var ziele = text.Trim().Split(new string[] { "\n" }, StringSplitOptions.None);
            for (int i = 0; i < ziele.Length; i++)
            {
                ziele[i] = ziele[i].Trim();
            }
            return ziele;
        }

        /// <summary>
        /// A line counts when removing "@" shortens it. The last such line is returned lowercased
        /// and unvalidated, or "" if there is none.
        /// </summary>
        public static string GetEmailFromText(string[] text)
        {
            var retval = "";

            foreach (var line in text)
            {
                if (line.Trim().Replace("@", "").Length != line.Trim().Length)
                {
                    retval = line.Trim().ToLower();
                }
            }

            return retval;
        }

        /// <summary>
        /// A later matching line overwrites an earlier one. The last word is the surname, and
        /// removing it and the salutation leaves the first name, so "Frau Anna Maria Meier" yields
        /// Frau, "Anna Maria" and "Meier". Without a match all three outputs stay "".
        /// </summary>
        public static void GetFamilyNameFromText(string[] text, out string anrede, out string vorname, out string name)
        {
            anrede = "";
            vorname = "";
            name = "";

            foreach (var line in text)
            {
                var linelower = line.Trim().ToLower();
                var teile = line.Trim().Split(new string[] { " " }, StringSplitOptions.None);
                if (linelower.StartsWith("frau "))
                {
                    anrede = "Frau";
                    name = GetTitleCase(teile[teile.Length - 1].Trim());
                    vorname = GetTitleCase(Regex.Replace(line.Replace(teile[teile.Length - 1].Trim(), "").Trim(), "Frau", "", RegexOptions.IgnoreCase).Trim());
                }
                if (linelower.StartsWith("herr "))
                {
                    anrede = "Herr";
                    name = GetTitleCase(teile[teile.Length - 1].Trim());
                    vorname = GetTitleCase(Regex.Replace(line.Replace(teile[teile.Length - 1].Trim(), "").Trim(), "Herr", "", RegexOptions.IgnoreCase).Trim());
                }
            }
        }

        /// <summary>
        /// Lowercasing first matters because ToTitleCase leaves all-uppercase words as they are, so
        /// "MEIER" would not become "Meier".
        /// </summary>
        public static string GetTitleCase(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            else
            {
                return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower());
            }
        }
        public static string UpperCaseFirst(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            char[] a = s.ToCharArray();
            a[0] = char.ToUpper(a[0]);
            return new string(a);
        }
        /// <summary>
        /// Old separators are removed and characters are grouped by index / size, so "1234-567"
        /// with "-" and 2 gives "12-34-56-7". Size must be positive.
        /// </summary>
        public static string SplitInGroups(string data, string groupchar, int size)
        {
            var retval = data.Trim().Replace(groupchar, "").Select((c, i) => new { letter = c, group = i / size }).GroupBy(l => l.group, l => l.letter).Select(g => string.Join("", g)).ToList();
            return String.Join(groupchar, retval);
        }

        /// <summary>
        /// The writer is flushed but not disposed, because disposing it would close the memory
        /// stream. Rewinding lets the caller, who owns the stream, read from the start.
        /// </summary>
        public static Stream GetStream(string s)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Throws for an empty string, because the start index would be -1.
        /// </summary>
        public static string GetLastChar(string data)
        {
            return data.Substring(data.Length - 1, 1);
        }

        public static string GetOnlyNumbers(string data)
        {
            return new string(data.ToCharArray().Where(c => Char.IsDigit(c)).ToArray());
        }

        /// <summary>
        /// All digits are joined before parsing, so "CHF 12.50" gives 1250. No digits throws
        /// FormatException, and too many throws OverflowException.
        /// </summary>
        public static int GetNumbers(string data)
        {
            return Int32.Parse(new string(data.ToCharArray().Where(c => Char.IsDigit(c)).ToArray()));
        }

        public static bool IsNumber(string data)
        {
            int result;
            if (Int32.TryParse(data, out result))
            {
                return true;
            }
            return false;
        }

        public static bool IsDecimal(string data)
        {
            decimal result;
            if (decimal.TryParse(data, out result))
            {
                return true;
            }
            return false;
        }

        public static bool IsBool(string data)
        {
            bool result;
            if (bool.TryParse(data, out result))
            {
                return true;
            }
            return false;
        }

        #region File, Path, Directory

        /// <summary>
        /// The three characters after "yyyyMMdd_" are parsed and the highest value plus one is
        /// returned. Files numbered 000 and 003 give 004, and no files give 000. A non-numeric part
        /// counts as 000, and a name shorter than twelve characters makes Substring throw.
        /// </summary>
        public static string GetFileDayNumber(string dir, DateTime datum)
        {
            var maxnummer = 0;
            var FileNames = Directory.GetFiles(dir, datum.ToString("yyyyMMdd") + "_*");
            foreach (var item in FileNames)
            {
                var zahl = Path.GetFileName(item).Substring(9, 3);
                Int32.TryParse(zahl, out int result);
                result++;
                if (maxnummer < result)
                {
                    maxnummer = result;
                }
            }
            return datum.ToString("yyyyMMdd") + "_" + maxnummer.ToString("D3");
        }

        public static string GetFirstMonthDate(int addMonth)
        {
            var retval = "01" + ".";
            var date = DateTime.Now;
            date = date.AddMonths(addMonth);
            return retval + date.ToString("MM.yyyy");
        }
        #endregion

        public static string ReturnCleanASCII(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if ((int)c <= 127)
                    if (c != ',' && c != '"')
                        sb.Append(c);
            }
            return sb.ToString();
        }
        public static string GetRandomGutscheinString()
        {
            string chars = "ABCDEFGHKMNPRSTUVZABDEFGKNPTUVZ23456789";
            return GetRandomString(10, chars);
        }

        /// <summary>
        /// The last character is always a special one. Length 0 passes -1 to GetRandomString, which
        /// throws.
        /// </summary>
        public static string GetRandomPasswordString(int length)
        {
            string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            string spezialchars = "@$?&!%";
            return GetRandomString(length - 1, chars) + GetRandomString(1, spezialchars);
        }

        /// <summary>
        /// Each character takes eight random bytes read as a ulong, modulo the count of distinct
        /// characters. Because duplicates are removed first, repeated entries in a set such as the
        /// voucher set add no weight. The length bound keeps length * 8 within int.
        /// </summary>
        public static string GetRandomString(int length, IEnumerable<char> characterSet)
        {
            if (length < 0)
                throw new ArgumentException("length must not be negative", "length");
            if (length > int.MaxValue / 8) // 268.435.455
                throw new ArgumentException("length is too big", "length");
            if (characterSet == null)
                throw new ArgumentNullException("characterSet");
            var characterArray = characterSet.Distinct().ToArray();
            if (characterArray.Length == 0)
                throw new ArgumentException("characterSet must not be empty", "characterSet");

            var bytes = new byte[length * 8];
            new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(bytes);
            var result = new char[length];
            for (int i = 0; i < length; i++)
            {
                ulong value = BitConverter.ToUInt64(bytes, i * 8);
                result[i] = characterArray[value % (uint)characterArray.Length];
            }
            return new string(result);
        }

        #region Clipboard
        /// <summary>
        /// Blank text returns false without touching the clipboard. Any exception, such as a busy
        /// clipboard or a non-STA thread, also gives false.
        /// </summary>
        public static bool SetClipboard(string text)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(text))
                {
                    var clipboardText = text.Replace("{nl}", "" + Environment.NewLine);
                    Clipboard.SetText(clipboardText);
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns "" both on failure and when the clipboard holds no text.
        /// </summary>
        public static string GetClipboard()
        {
            try
            {
                return Clipboard.GetText();
            }
            catch
            {
                return "";
            }
        }
        #endregion
    }
}
