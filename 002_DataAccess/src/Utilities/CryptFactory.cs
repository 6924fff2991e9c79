/*
 * Encrypts and decrypts the program's own files and stored secrets: PrimeConfig.dat, mail.dat,
 * url.dat, ExtraHeaderFields.conf, licence keys and passwords. AES-256 (CBC, PKCS7) with key and
 * IV derived from the program's pass phrase; the output is Base64. The same text always gives the
 * same cipher text: the callers compare encrypted values (passwords, the licence's registry name).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace DataAccess.Utilities
{
    public class CryptFactory
    {
        private static readonly byte[] _salt = Encoding.UTF8.GetBytes("PrimeOffertenRechnungen.CryptFactory");
        private static readonly byte[] _key;
        private static readonly byte[] _iv;

        static CryptFactory()
        {
            using (var derive = new Rfc2898DeriveBytes("Pr1me-Offerten+Rechnungen#Schluessel", _salt, 10000))
            {
                _key = derive.GetBytes(32);
                _iv = derive.GetBytes(16);
            }
        }

        public string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(_key, _iv))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>
        /// Throws a CryptographicException or FormatException when the text was not made by
        /// Encrypt.
        /// </summary>
        public string Decrypt(string text)
        {
            byte[] data = Convert.FromBase64String(text.Trim());
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(_key, _iv))
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
        }

        /// <summary>
        /// Reads an encrypted file of "Key|Value" lines from the program folder, as
        /// FieldFactory.SetUserFields writes it. A missing file gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> GetCryptDataFile(string file)
        {
            var data = new Dictionary<string, string>();
            string path = Path.IsPathRooted(file) ? file : Path.Combine(Application.StartupPath, file);
            if (!File.Exists(path)) return data;

            string text = new CryptFactory().Decrypt(File.ReadAllText(path));
            foreach (string line in text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i = line.IndexOf('|');
                if (i > 0) data[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
            return data;
        }
    }
}
