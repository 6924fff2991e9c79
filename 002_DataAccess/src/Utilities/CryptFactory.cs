/*
 * Encrypts and decrypts the program's own files and stored secrets: PrimeConfig.dat, mail.dat,
 * url.dat, ExtraHeaderFields.conf, licence keys and passwords. AES-256 (CBC, PKCS7) with a key
 * derived from the program's pass phrase; the output is Base64 of a random IV followed by the
 * cipher text, so the same text encrypts differently each time.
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
        private readonly byte[] _key;

        public CryptFactory()
        {
            using (var derive = new Rfc2898DeriveBytes("Pr1me-Offerten+Rechnungen#Schluessel", _salt, 10000))
                _key = derive.GetBytes(32);
        }

        public string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = _key;
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    byte[] result = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(result);
                }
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
            {
                aes.Key = _key;
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
            }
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
