/*
 * File helpers: temp file paths, clean file names, plain "Key|Value" data files, lock checks and
 * writing a stream to a file. A relative data file name is taken from the program folder, as
 * CryptFactory.GetCryptDataFile does for the encrypted data files.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Core.Utilities
{
    public static class FileFactory
    {
        /// <summary>
        /// Path of file in the temp folder. With newDir true the file goes into a new empty folder
        /// of its own (DirectoryFactory.GetTempPath), so a copy still open from an earlier call is
        /// never touched; else it goes into the program's temp folder and an older file of that
        /// name is deleted.
        /// </summary>
        public static string GetTempPathWithFile(string file, bool newDir = true)
        {
            if (newDir)
            {
                return Path.Combine(DirectoryFactory.GetTempPath(), file);
            }

            var dir = DirectoryFactory.GetProductTempPath();
            var path = Path.Combine(dir, file);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            return path;
        }

        /// <summary>
        /// Drops the characters Windows forbids in file names, e.g. "Offerte Nr. 1/2" gives
        /// "Offerte Nr. 12".
        /// </summary>
        public static string CleanName(string name)
        {
            return StringFactory.RemovePathSonderzeichen(name ?? "").Trim();
        }

        /// <summary>
        /// Reads "Key|Value" lines; the key ends at the first "|". A missing file gives an empty
        /// dictionary, a repeated key keeps its last value.
        /// </summary>
        public static Dictionary<string, string> GetDataFile(string file)
        {
            var data = new Dictionary<string, string>();
            var path = _getPath(file);
            if (!File.Exists(path)) return data;

            foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            {
                int i = line.IndexOf('|');
                if (i > 0) data[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
            return data;
        }

        /// <summary>
        /// Writes one "Key|Value" line per entry, as GetDataFile reads them.
        /// </summary>
        public static void WriteDataFile(Dictionary<string, string> data, string file)
        {
            var lines = new List<string>();
            foreach (var item in data)
            {
                lines.Add(item.Key + "|" + item.Value);
            }
            File.WriteAllLines(_getPath(file), lines, Encoding.UTF8);
        }

        /// <summary>
        /// True while another program holds the file open (it cannot be opened exclusively).
        /// </summary>
        public static bool IsFileLocked(string filename)
        {
            try
            {
                using (new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        public static void StreamToFile(string file, Stream stream)
        {
            using (var fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                stream.CopyTo(fs);
            }
        }

        private static string _getPath(string file)
        {
            return Path.IsPathRooted(file) ? file : Path.Combine(Application.StartupPath, file);
        }
    }
}
