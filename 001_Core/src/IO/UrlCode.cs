/*
 * URL encoding of values for query strings and form data; a missing value gives "".
 */
using System.Web;

namespace Core.IO
{
    public static class UrlCode
    {
        public static string Encode(string text)
        {
            return HttpUtility.UrlEncode(text ?? "");
        }
    }
}
