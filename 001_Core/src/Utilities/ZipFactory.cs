/*
 * Packs a folder into a zip file and unpacks a zip file into a folder, with
 * System.IO.Compression. Create replaces an existing zip file; Extract overwrites files of the
 * same name in the target folder.
 */
using System.IO;
using System.IO.Compression;

namespace Core.Utilities
{
    public static class ZipFactory
    {
        public static void Create(string sourceDir, string zipFile)
        {
            if (File.Exists(zipFile))
            {
                File.Delete(zipFile);
            }

            ZipFile.CreateFromDirectory(sourceDir, zipFile);
        }

        public static void Extract(string zipFile, string targetDir)
        {
            using (var zip = ZipFile.OpenRead(zipFile))
            {
                foreach (var entry in zip.Entries)
                {
                    var path = Path.Combine(targetDir, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));

                    // Einträge ohne Namen sind Ordner
                    if (entry.Name != "")
                    {
                        entry.ExtractToFile(path, true);
                    }
                }
            }
        }
    }
}
