// EvdaNo (004): its jobs as the program starts them (mono EvdaNo.exe <job>, or UpdateInstaller called
// as FormMain calls it), against the stand-ins that .ci/services starts: the web service on
// 127.0.0.1:8099 and the FTP server on 127.0.0.1:2121, whose folder the web service serves.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EvdaNo;
using UpdateDelivery;
using Xunit;

namespace Tests.EvdaNo
{
    public class EvdaNoTests : IDisposable
    {
        // EvdaNo.exe and resources/curl.exe are copied beside the tests
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string _temp = Path.Combine(Path.GetTempPath(), "evdano-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_temp)) Directory.Delete(_temp, true);
            if (Directory.Exists(_temp + "-MelnoVikLog.txt")) Directory.Delete(_temp + "-MelnoVikLog.txt", true);
        }

        private static string Hex(byte[] hash) => string.Concat(hash.Select(b => b.ToString("x2")));

        [Fact]
        public void Crc32_Pruefwerte()
        {
            Assert.Equal("cbf43926", Hex(new Crc32().ComputeHash(Encoding.ASCII.GetBytes("123456789"))));
            Assert.Equal("00000000", Hex(new Crc32().ComputeHash(new byte[0])));
            Directory.CreateDirectory(_temp);
            var datei = Path.Combine(_temp, "fox.txt");
            File.WriteAllText(datei, "The quick brown fox jumps over the lazy dog");
            Assert.Equal("414fa339", UpdateInstaller.ComputeCrc32Hex(datei));
            Assert.True(UpdateInstaller.VerifyChecksum(datei, " 414FA339 "));
            Assert.False(UpdateInstaller.VerifyChecksum(datei, "414fa338"));
        }

        [Fact]
        public void Upload_dann_Install_bringt_das_Programm_vom_Lieferanten_zum_Kunden()
        {
            // upload packs the folder GetNormalizedStartupPath names: beside the exe folder, "-MelnoVikLog.txt" appended
            var lieferant = Programm("lieferant");
            var quelle = lieferant + "-MelnoVikLog.txt";
            Directory.CreateDirectory(quelle);
            File.Copy(Path.Combine(Bin, "EvdaNo.exe"), Path.Combine(quelle, "MelnoVik.exe"));
            var marke = Guid.NewGuid().ToString();
            File.WriteAllText(Path.Combine(quelle, "Neu.txt"), marke);
            Directory.CreateDirectory(Path.Combine(quelle, "Leer"));

            // after the upload a message box waits for OK: the test ends the job once the log reports it done
            using (var upload = Starte(lieferant, "upload"))
            {
                var log = Path.Combine(lieferant, "log.log");
                for (int i = 0; i < 120 && !(File.Exists(log) && File.ReadAllText(log).Contains("Alle changes aus EvdaNo.zip wurden angewendet")); i++)
                {
                    Thread.Sleep(500);
                }
                if (!upload.HasExited) upload.Kill();
                Assert.Contains("Alle changes aus EvdaNo.zip wurden angewendet", File.ReadAllText(log));
                Assert.DoesNotContain("[ERROR]", File.ReadAllText(log));
            }

            var kunde = Programm("kunde");
            using (var install = Starte(kunde, "install"))
            {
                Assert.True(install.WaitForExit(120000));
                Assert.Equal(0, install.ExitCode);
            }
            Assert.Equal(marke, File.ReadAllText(Path.Combine(kunde, "Neu.txt")));
            Assert.True(File.Exists(Path.Combine(kunde, "MelnoVik.exe")));
            Assert.True(Directory.Exists(Path.Combine(kunde, "Leer")));
        }

        [Theory]
        [InlineData(2, "ファイルサイズ")]
        [InlineData(3, "チェックサム")]
        public void Install_verwirft_ein_Paket_mit_falscher_Groesse_oder_Pruefsumme(int zeile, string meldung)
        {
            // the package is published with the program's upload, its version file altered in one line
            Directory.CreateDirectory(Path.Combine(_temp, "quelle"));
            File.WriteAllText(Path.Combine(_temp, "quelle", "Verworfen.txt"), "x");
            var paket = Path.Combine(_temp, "MelnoVik.zip");
            ZipFile.CreateFromDirectory(Path.Combine(_temp, "quelle"), paket);
            var versionsdatei = Path.Combine(_temp, "version.txt");
            var zeilen = new[] { "1.0.0", "MelnoVik.zip", new FileInfo(paket).Length.ToString(), UpdateInstaller.ComputeCrc32Hex(paket) };
            zeilen[zeile] = zeile == 2 ? "1" : "00000000";
            File.WriteAllLines(versionsdatei, zeilen);
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            UpdateInstaller.UploadPackage(paket, versionsdatei, worker);

            var fehler = Assert.ThrowsAny<Exception>(() => UpdateInstaller.DownloadAndApplyUpdate(worker));
            Assert.Contains(meldung, fehler.Message);
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "Verworfen.txt")));
        }

        [Fact]
        public void Update_raeumt_die_Reste_der_Installation_weg()
        {
            var programm = Programm("update");
            File.WriteAllText(Path.Combine(programm, "MelnoVik.Updater.Binary.exe"), "");
            File.WriteAllText(Path.Combine(programm, "EvdaNo.zip"), "");
            using (var update = Starte(programm, "update"))
            {
                Assert.True(update.WaitForExit(60000));
                Assert.Equal(0, update.ExitCode);
            }
            Assert.False(File.Exists(Path.Combine(programm, "MelnoVik.Updater.Binary.exe")));
            Assert.False(File.Exists(Path.Combine(programm, "EvdaNo.zip")));
        }

        [Fact]
        public void Manifest_nennt_Version_und_Pruefsumme_jeder_exe()
        {
            var quelle = Path.Combine(_temp, "quelle");
            Directory.CreateDirectory(quelle);
            var exe = Path.Combine(quelle, "MelnoVik.exe");
            File.Copy(Path.Combine(Bin, "EvdaNo.exe"), exe);
            var manifest = Path.Combine(_temp, "program.txt");
            UpdateInstaller.WriteFileManifest(quelle, manifest);
            var zeilen = File.ReadAllLines(manifest);
            Assert.Equal(2, zeilen.Length);
            Assert.Equal("1.0.0", zeilen[0]);
            Assert.EndsWith(", " + UpdateInstaller.ComputeCrc32Hex(exe), zeilen[1]);
        }

        /// <summary>
        /// A program folder of its own: EvdaNo.exe with what it loads and resources/curl.exe.
        /// </summary>
        private string Programm(string name)
        {
            var dir = Path.Combine(_temp, name);
            Directory.CreateDirectory(Path.Combine(dir, "resources"));
            foreach (var datei in Directory.GetFiles(Bin, "EvdaNo.exe*").Concat(Directory.GetFiles(Bin, "System.*.dll")))
            {
                File.Copy(datei, Path.Combine(dir, Path.GetFileName(datei)));
            }
            File.Copy(Path.Combine(Bin, "resources", "curl.exe"), Path.Combine(dir, "resources", "curl.exe"));
            return dir;
        }

        private static Process Starte(string dir, string job)
        {
            var start = new ProcessStartInfo("mono", "EvdaNo.exe " + job) { WorkingDirectory = dir, UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }
    }
}
