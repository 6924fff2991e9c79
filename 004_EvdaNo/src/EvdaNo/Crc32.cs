using System.Security.Cryptography;

namespace EvdaNo
{
    /// <summary>
    /// CRC-32 (IEEE 802.3, Polynom 0xEDB88320) als HashAlgorithm; der Hash sind die vier Bytes des
    /// Werts, höchstwertiges zuerst, z.B. "123456789" ergibt cb f4 39 26.
    /// </summary>
    public class Crc32 : HashAlgorithm
    {
        private static readonly uint[] _tabelle = ErstelleTabelle();
        private uint _crc;

        public Crc32()
        {
            HashSizeValue = 32;
            Initialize();
        }

        public override void Initialize()
        {
            _crc = 0xFFFFFFFF;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (int i = ibStart; i < ibStart + cbSize; i++)
            {
                _crc = (_crc >> 8) ^ _tabelle[(_crc ^ array[i]) & 0xFF];
            }
        }

        protected override byte[] HashFinal()
        {
            uint wert = ~_crc;
            return new[] { (byte)(wert >> 24), (byte)(wert >> 16), (byte)(wert >> 8), (byte)wert };
        }

        private static uint[] ErstelleTabelle()
        {
            var tabelle = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                tabelle[i] = c;
            }
            return tabelle;
        }
    }
}
