/*
 * Converts text to Base64 through its UTF-8 bytes and back; Decode throws FormatException on
 * malformed input.
 */
#region

using System;
using System.Text;

#endregion

namespace Core.IO
{
  public static class Base64
  {
    public static string Encode(string str)
    {
      return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
    }

    public static string Decode(string str)
    {
      return Encoding.UTF8.GetString(Convert.FromBase64String(str));
    }
  }
}
