/*
 * CRC-32 checksum (IEEE 802.3, the one of zip and PNG) of a text's UTF-8 bytes, as eight hex
 * digits; MachineFactory builds the support ID from it.
 */
using System.Text;

namespace Core.IO
{
    public static class Crc32
    {
        private static readonly uint[] _table = _createTable();

        public static string GetCRC(string text)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in Encoding.UTF8.GetBytes(text ?? ""))
            {
                crc = (crc >> 8) ^ _table[(crc ^ b) & 0xFF];
            }
            return (crc ^ 0xFFFFFFFF).ToString("X8");
        }

        private static uint[] _createTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }
    }
}
