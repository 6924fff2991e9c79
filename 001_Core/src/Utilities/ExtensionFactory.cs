/*
 * Extension methods the code calls on strings, text lines and decimals. They hand the work to
 * SprachFactory, StringFactory and RoundFactory.
 */
namespace Core.Utilities
{
    public static class ExtensionFactory
    {
        /// <summary>
        /// The text in the user's language (SprachFactory.Get).
        /// </summary>
        public static string Get(this string text)
        {
            return SprachFactory.Get(text);
        }

        /// <summary>
        /// Rounded to two decimal places (RoundFactory.Decimal2).
        /// </summary>
        public static decimal Decimal2(this decimal value)
        {
            return RoundFactory.Decimal2(value);
        }

        public static string RemoveHtml(this string html, bool replaceBR = false)
        {
            return StringFactory.RemoveHtml(html, replaceBR);
        }

        public static string[] GetLinesFromText(this string text)
        {
            return StringFactory.GetLinesFromText(text);
        }

        public static string GetEmailFromText(this string[] lines)
        {
            return StringFactory.GetEmailFromText(lines);
        }

        public static void GetFamilyNameFromText(this string[] lines, out string anrede, out string vorname, out string name)
        {
            StringFactory.GetFamilyNameFromText(lines, out anrede, out vorname, out name);
        }
    }
}
