// Stand-in for the accounting program (Banana Buchhaltung) that BuchungRepository.ExportBanana
// starts with its import command line; the setting Buchhaltung/Programm names this exe:
//   Buchhaltung.exe -cmd=import -cmd_file="<accounting file>" -cmd_table=Transactions -cmd_p1="<buchungen.txt>"
// It reads the tab-separated import file (header Date, Doc, DocLink, Description, AccountDebit,
// AccountCredit, Amount and, with VAT, VatCode) and records what it read in Importe/<time>/ beside
// this program: the import file as received and Import.txt (the command, the files, the table and
// one line per booking). Exit code 0 after an import, 1 when the command or a file is missing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Buchhaltung
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var werte = new Dictionary<string, string>();
            foreach (var arg in args)
            {
                var i = arg.IndexOf('=');
                if (arg.StartsWith("-") && i > 0) werte[arg.Substring(1, i - 1)] = arg.Substring(i + 1).Trim('"');
            }
            werte.TryGetValue("cmd", out var befehl);
            werte.TryGetValue("cmd_file", out var buchhaltungsfile);
            werte.TryGetValue("cmd_table", out var tabelle);
            werte.TryGetValue("cmd_p1", out var importfile);
            if (befehl != "import" || !File.Exists(buchhaltungsfile) || !File.Exists(importfile))
            {
                Console.Error.WriteLine("Buchhaltung: erwartet -cmd=import -cmd_file=<Buchhaltungsfile> -cmd_table=<Tabelle> -cmd_p1=<Importfile>");
                return 1;
            }

            var ordner = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Importe", DateTime.Now.ToString("yyyyMMdd-HHmmss-fff"));
            Directory.CreateDirectory(ordner);
            File.Copy(importfile, Path.Combine(ordner, Path.GetFileName(importfile)));

            var zeilen = File.ReadAllLines(importfile).Where(z => z.Trim() != "").ToList();
            var spalten = zeilen.Count > 0 ? zeilen[0].Split('\t').ToList() : new List<string>();
            var text = new StringBuilder();
            text.AppendLine("Befehl: " + befehl);
            text.AppendLine("Buchhaltungsfile: " + buchhaltungsfile);
            text.AppendLine("Tabelle: " + tabelle);
            text.AppendLine("Importfile: " + importfile);
            text.AppendLine("Spalten: " + string.Join(", ", spalten));
            text.AppendLine("Buchungen: " + (zeilen.Count - 1));
            foreach (var zeile in zeilen.Skip(1))
            {
                var felder = zeile.Split('\t');
                string Feld(string name) { var i = spalten.IndexOf(name); return i >= 0 && i < felder.Length ? felder[i] : ""; }
                text.AppendLine(Feld("Date") + " | " + Feld("Description") + " | Soll " + Feld("AccountDebit") + " | Haben " + Feld("AccountCredit")
                    + " | " + Feld("Amount") + (spalten.Contains("VatCode") ? " | MWST " + Feld("VatCode") : ""));
            }
            File.WriteAllText(Path.Combine(ordner, "Import.txt"), text.ToString());
            return 0;
        }
    }
}
