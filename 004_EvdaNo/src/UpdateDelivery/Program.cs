/*
 * Builds, publishes and installs application updates. The publishing side zips a build folder and
 * writes a four-line version file holding the version, package name, byte size and CRC checksum,
 * then sends both files over FTP and compares the remote sizes. The install side downloads that
 * version file and the package over HTTP into a temp folder, checks the size and checksum, and
 * unpacks every entry into the startup folder. A second path writes a manifest of every .exe with
 * its timestamp and checksum and uploads those executables one by one, with progress going through
 * the caller's BackgroundWorker throughout.
 */
using EvdaNo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace UpdateDelivery
{
    internal static class UpdateInstaller
    {
        /// <summary>
        /// The version file is written by CreateUpdatePackage and read by DownloadAndApplyUpdate;
        /// the same name is used in the local temp folder and under RemoteFolder.
        /// </summary>
        static readonly string VersionFileName = "version.txt";
        static readonly string PackageFileName = "MelnoVik.zip";
        static readonly string FtpHost = "127.0.0.1:2121";
        static readonly string FtpUser = "updater";
        static readonly string FtpPassword = "<FTP_PASSWORD>";
        /// <summary>
        /// FTP uploads go to RemoteFolder/name and downloads come from
        /// DownloadBaseUrl/RemoteFolder/name, so both sides must resolve to the same content for an
        /// update to be found.
        /// </summary>
        static readonly string RemoteFolder = "www";
        static readonly string DownloadBaseUrl = "http://127.0.0.1:8099/download";
        /// <summary>
        /// Runs on the worker thread; any failed step throws and stops the update, and the temp
        /// folder is only removed when every step succeeds.
        /// </summary>
        public static void DownloadAndApplyUpdate(BackgroundWorker worker)
        {
            // Short pauses with DoEvents let queued window messages be processed so the progress
            // display can redraw between steps.
            Thread.Sleep(200);
            Application.DoEvents();
            string baseUrl = DownloadBaseUrl + "/" + RemoteFolder;
            string tempDir = Path.Combine(Path.GetTempPath(), Application.CompanyName);
            // The version file is deleted before downloading so a stale copy from an earlier run
            // can never be parsed.
            string versionFilePath = tempDir + @"\" + VersionFileName;
            if (File.Exists(versionFilePath))
            {
                File.Delete(versionFilePath);
            }
            // Each download is given its slice of the progress bar: 0 to 2 percent for the version
            // file, then 2 to 70 for the package.
            DownloadToFile(baseUrl + "/" + VersionFileName, versionFilePath, worker, 0, 2);
            string[] lines = File.ReadAllLines(versionFilePath);
            worker.ReportProgress(2);
            // Lines follow the order CreateUpdatePackage writes them: index 0 version, 1 package
            // file name, 2 size in bytes, 3 CRC hex string; a file with fewer than four lines
            // throws here.
            long expectedSize = long.Parse(lines[2]);
            string expectedChecksum = lines[3];
            string packagePath = tempDir + @"\" + PackageFileName;
            if (File.Exists(packagePath))
            {
                File.Delete(packagePath);
            }
            DownloadToFile(baseUrl + "/" + lines[1], packagePath, worker, 2, 70);
            Thread.Sleep(250);
            Application.DoEvents();
            worker.ReportProgress(75);
            Thread.Sleep(250);
            Application.DoEvents();
            // The size is checked first and the checksum second.
            if (new FileInfo(packagePath).Length != expectedSize)
            {
                throw new Exception("ダウンロードしたファイルのファイルサイズが正しくありません。ファイル名=" + PackageFileName + "。アップデートを中止します。");
            }
            // Checksum comparison ignores case and surrounding whitespace, so an uppercase
            // checksum written by hand still matches.
            if (VerifyChecksum(packagePath, expectedChecksum) == false)
            {
                if (File.Exists(packagePath))
                {
                    File.Delete(packagePath);
                }
                throw new Exception("ダウンロードしたファイルのチェックサムが正しくありません。ファイル名=" + PackageFileName + "。アップデートを中止します。");
            }
            worker.ReportProgress(80);
            using (var archive = ZipFile.OpenRead(packagePath))
            {
                int extracted = 0;
                foreach (var entry in archive.Entries)
                {
                    // Each entry path is resolved against the startup folder, and any result
                    // outside that folder, such as one climbing out with "..", throws before
                    // anything is written.
                    string targetPath = Path.GetFullPath(Application.StartupPath + @"\" + entry.FullName);
                    if (!targetPath.StartsWith(Path.GetFullPath(Application.StartupPath + @"\"), StringComparison.OrdinalIgnoreCase))
                    {
                        throw new Exception("展開先が不正です。ファイル名=" + entry.FullName + "。アップデートを中止します。");
                    }
                    string targetDir = Path.GetDirectoryName(targetPath);
                    if (!Directory.Exists(targetDir))
                    {
                        Directory.CreateDirectory(targetDir);
                    }
                    LogFactory.WriteInfo("◆" + entry.FullName);
                    // Resetting attributes clears flags such as read-only, so the overwriting copy
                    // below is not refused on an existing file.
                    if (File.Exists(targetPath))
                    {
                        File.SetAttributes(targetPath, FileAttributes.Normal);
                    }
                    // Entries with an empty Name are folder entries; their folder was already
                    // created above, so they only advance progress.
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        extracted++;
                        // Progress runs from 80 to 100 in proportion to entries processed; with 10
                        // entries, the fifth reports 80 + 5 * 20 / 10 = 90.
                        worker.ReportProgress(80 + extracted * 20 / archive.Entries.Count);
                        continue;
                    }
                    // Entries are extracted flat into the temp folder under their bare file name,
                    // then copied to their real path, and the temp copy is removed after each
                    // entry.
                    string extractedPath = tempDir + @"\" + entry.Name;
                    entry.ExtractToFile(extractedPath, true);
                    CopyWithRetry(extractedPath, targetPath);
                    if (File.Exists(extractedPath))
                    {
                        File.Delete(extractedPath);
                    }
                    extracted++;
                    worker.ReportProgress(80 + extracted * 20 / archive.Entries.Count);
                }
            }
            Thread.Sleep(250);
            Application.DoEvents();
            Thread.Sleep(250);
            Application.DoEvents();
            if (File.Exists(versionFilePath))
            {
                File.Delete(versionFilePath);
            }
            if (File.Exists(packagePath))
            {
                File.Delete(packagePath);
            }
            // The whole temp folder is deleted recursively, so anything else placed under it is
            // removed too.
            if (Directory.Exists(tempDir))
            {
                Directory.Delete(tempDir, true);
            }
            worker.ReportProgress(100);
        }
        /// <summary>
        /// Produces the package and version file that DownloadAndApplyUpdate later consumes,
        /// writing them in the line order it expects.
        /// </summary>
        public static void CreateUpdatePackage(string sourceDir, string versionFilePath, BackgroundWorker worker)
        {
            var lines = new List<string>();
            var versionInfo = FileVersionInfo.GetVersionInfo(sourceDir + @"\MelnoVik.exe");
            string version = versionInfo.ProductVersion.Substring(0, versionInfo.ProductVersion.Length - 2);
            lines.Add(version);
            LogFactory.WriteInfo("バージョン番号 = " + version);
            // Log4NetConfig.xml is renamed to MelnoVik.exe.config inside the source folder before
            // zipping, so the package carries it under the new name; the move throws if that
            // config file already exists.
            string logConfigPath = sourceDir + @"\Log4NetConfig.xml";
            if (File.Exists(logConfigPath))
            {
                File.Move(logConfigPath, sourceDir + @"\MelnoVik.exe.config");
            }
            string packagePath = Application.StartupPath + @"\" + PackageFileName;
            if (File.Exists(packagePath))
            {
                File.Delete(packagePath);
            }
            // Passing false keeps the source folder itself out of the archive, so entry paths are
            // relative to it and unpack straight into the startup folder.
            ZipFile.CreateFromDirectory(sourceDir, packagePath, CompressionLevel.Optimal, false);
            worker.ReportProgress(33);
            string checksum = ComputeCrc32Hex(packagePath);
            long size = new FileInfo(packagePath).Length;
            lines.Add(PackageFileName);
            lines.Add((size).ToString());
            lines.Add(checksum);
            File.WriteAllLines(versionFilePath, lines.ToArray());
        }
        /// <summary>
        /// Uploads the version file before the package, then reads both sizes back from the server
        /// and throws on the first mismatch.
        /// </summary>
        public static void UploadPackage(string packagePath, string versionFilePath, BackgroundWorker worker)
        {
            var ftp = new FtpFactory(FtpHost, FtpUser, FtpPassword, false);
            ftp.Upload(RemoteFolder + "/" + VersionFileName, versionFilePath);
            worker.ReportProgress(66);
            LogFactory.WriteInfo("転送完了 = /" + VersionFileName);
            ftp.Upload(RemoteFolder + "/" + PackageFileName, packagePath);
            worker.ReportProgress(100);
            LogFactory.WriteInfo("転送完了 = /" + PackageFileName);
            long remoteSize = ftp.GetFileSize(RemoteFolder + "/" + VersionFileName);
            if (new FileInfo(versionFilePath).Length != remoteSize)
            {
                throw new Exception("アップロードしたファイルのファイルサイズが正しくありません。ファイル名=" + VersionFileName + "。アップデートを中止します。");
            }
            remoteSize = ftp.GetFileSize(RemoteFolder + "/" + PackageFileName);
            if (new FileInfo(packagePath).Length != remoteSize)
            {
                throw new Exception("アップロードしたファイルのファイルサイズが正しくありません。ファイル名=" + PackageFileName + "。アップデートを中止します。");
            }
        }
        /// <summary>
        /// The first line is the trimmed product version; each further line holds an executable's
        /// relative path, last write time and CRC hex string.
        /// </summary>
        public static void WriteFileManifest(string sourceDir, string manifestPath)
        {
            var lines = new List<string>();
            string[] files = Directory.GetFiles(sourceDir, "*.exe", SearchOption.AllDirectories);
            var versionInfo = FileVersionInfo.GetVersionInfo(sourceDir + @"\MelnoVik.exe");
            string version = versionInfo.ProductVersion.Substring(0, versionInfo.ProductVersion.Length - 2);
            lines.Add(version);
            LogFactory.WriteInfo("バージョン番号 = " + version);
            foreach (var file in files)
            {
                string checksum = ComputeCrc32Hex(file);
                var lastWrite = File.GetLastWriteTime(file);
                // The date and time text follows the current culture's formats, so the same file
                // can produce different lines on differently configured machines.
                lines.Add(GetRelativePath(file, sourceDir) + ", " + lastWrite.ToShortDateString() + " " + lastWrite.ToLongTimeString() + ", " + checksum);
            }
            File.WriteAllLines(manifestPath, lines.ToArray());
        }
        /// <summary>
        /// The manifest goes up as program.txt, then every .exe under the source folder, then each
        /// remote size is compared with the local one.
        /// </summary>
        public static void UploadFiles(string sourceDir, string manifestPath, BackgroundWorker worker)
        {
            var ftp = new FtpFactory(FtpHost, FtpUser, FtpPassword, false);
            ftp.Upload(RemoteFolder + "/program.txt", manifestPath);
            LogFactory.WriteInfo("プログラム一覧ファイルの転送を完了しました。");
            int count = 1;
            string[] files = Directory.GetFiles(sourceDir, "*.exe", SearchOption.AllDirectories);
            foreach (var file in files)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                // Progress uses integer division first: with 4 files it reports 25, 50, 75 and
                // 100; with 3 files it reports 33, 66 and 99.
                worker.ReportProgress(100 / files.Length * (count++));
                string relativePath = GetRelativePath(file, sourceDir);
                ftp.Upload(RemoteFolder + "/" + relativePath, file);
                LogFactory.WriteInfo("転送完了 = /" + relativePath);
            }
            foreach (var file in files)
            {
                var info = new FileInfo(file);
                string relativePath = GetRelativePath(file, sourceDir);
                long remoteSize = ftp.GetFileSize(RemoteFolder + "/" + relativePath);
                if (info.Length != remoteSize)
                {
                    throw new Exception("アップロードしたファイルのファイルサイズが正しくありません。ファイル名=" + relativePath + "。アップデートを中止します。");
                }
            }
        }
        /// <summary>
        /// Backslashes become hyphens and "-dotnet.exe" is removed, so a startup path of C:\App
        /// gives "C:-App-MelnoVikLog.txt".
        /// </summary>
        public static string GetNormalizedStartupPath()
        {
            return (Application.StartupPath.Replace(@"\", "-") + "-MelnoVikLog.txt").Replace(@"-dotnet.exe", "");
        }
        /// <summary>
        /// Strips baseDir plus a backslash wherever it occurs; a path ending in a backslash gives
        /// an empty string, and a path outside baseDir comes back unchanged.
        /// </summary>
        public static string GetRelativePath(string path, string baseDir)
        {
            if (path.EndsWith(@"\") == false)
            {
                return path.Replace(baseDir + @"\", "");
            }
            return "";
        }
        public static bool VerifyChecksum(string filePath, string expectedChecksum)
        {
            string actual = ComputeCrc32Hex(filePath);
            if (expectedChecksum.Trim().ToUpper() != actual.Trim().ToUpper())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Hashes the whole file with Crc32 and returns the bytes as lowercase hex, two characters
        /// per byte, in the order ComputeHash returns them.
        /// </summary>
        public static string ComputeCrc32Hex(string filePath)
        {
            var crc = new Crc32();
            string result = String.Empty;
            using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                foreach (byte b in crc.ComputeHash(stream))
                {
                    result += b.ToString("x2").ToLower();
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the MD5 digest of the file as a 24-character Base64 string.
        /// </summary>
        public static string ComputeMd5Base64(string filePath)
        {
            using (MD5 md5 = MD5.Create())
            {
                using (FileStream stream = File.OpenRead(filePath))
                {
                    return Convert.ToBase64String(md5.ComputeHash(stream));
                }
            }
        }
        public static void DownloadToFile(string url, string filePath, BackgroundWorker worker, int progressStart, int progressEnd)
        {
            string directory = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            DownloadWithRetry(url, filePath, worker, progressStart, progressEnd);
        }
        /// <summary>
        /// Makes up to four attempts, each with a new client built with 5000; earlier failures are
        /// swallowed and only the fourth attempt's exception reaches the caller.
        /// </summary>
        public static void DownloadWithRetry(string url, string filePath, BackgroundWorker worker, int progressStart, int progressEnd)
        {
            try
            {
                var client = new PrimeWebClient(5000);
                client.DownloadFileProgress(url, filePath, worker, progressStart, progressEnd);
            }
            catch
            {
                try
                {
                    var client = new PrimeWebClient(5000);
                    client.DownloadFileProgress(url, filePath, worker, progressStart, progressEnd);
                }
                catch
                {
                    try
                    {
                        var client = new PrimeWebClient(5000);
                        client.DownloadFileProgress(url, filePath, worker, progressStart, progressEnd);
                    }
                    catch
                    {
                        var client = new PrimeWebClient(5000);
                        client.DownloadFileProgress(url, filePath, worker, progressStart, progressEnd);
                    }
                }
            }
        }
        /// <summary>
        /// Makes up to four attempts to copy with overwrite, waiting one second before each retry,
        /// which gives time for a target held open by another process to be released; the last
        /// failure propagates.
        /// </summary>
        public static void CopyWithRetry(string sourcePath, string targetPath)
        {
            try
            {
                File.Copy(sourcePath, targetPath, true);
            }
            catch
            {
                try
                {
                    Thread.Sleep(1000);
                    Application.DoEvents();
                    File.Copy(sourcePath, targetPath, true);
                }
                catch
                {
                    try
                    {
                        Thread.Sleep(1000);
                        Application.DoEvents();
                        File.Copy(sourcePath, targetPath, true);
                    }
                    catch
                    {
                        Thread.Sleep(1000);
                        Application.DoEvents();
                        File.Copy(sourcePath, targetPath, true);
                    }
                }
            }
        }
    }
}
