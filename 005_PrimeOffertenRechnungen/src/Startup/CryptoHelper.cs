/*
 * Program.Main reads its strings (licence key, log names, command-line switches) through this
 * class from a hidden resource. The resource is not decoded: each id is returned as its own text
 * (0xE9E gives "0xE9E"), so Main runs with the ids where the hidden strings were and the switches
 * are not reachable by their original names.
 */
namespace Text
{
    internal static class CryptoHelper
    {
        internal static string DecodeResourceString(int id)
        {
            return "0x" + id.ToString("X");
        }
    }
}
