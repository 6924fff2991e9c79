/*
 * Writes .xlsx files with EPPlus. OpenFile opens or creates the workbook of a file, OpenSheet
 * selects a sheet by name (adding it when missing), the Set methods take 1-based row and column
 * numbers, and Save writes the workbook back to its file. GetStatistik writes a statistics list
 * with its two header lines and column titles to a new file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataAccess.DAL;
using OfficeOpenXml;

namespace Core.Utilities
{
    public class ExcelFactory
    {
        private ExcelPackage _package;
        private ExcelWorksheet _sheet;

        public void OpenFile(string file)
        {
            _package = new ExcelPackage(new FileInfo(file));
        }

        public void OpenSheet(string name)
        {
            _sheet = _package.Workbook.Worksheets[name] ?? _package.Workbook.Worksheets.Add(name);
        }

        public void SetCellValue(int row, int column, string value)
        {
            _sheet.Cells[row, column].Value = value;
        }

        public void SetCellFontBold(int row, int column)
        {
            _sheet.Cells[row, column].Style.Font.Bold = true;
        }

        /// <summary>
        /// Breite in Zeichen
        /// </summary>
        public void SetColumnWidth(int column, int width)
        {
            _sheet.Column(column).Width = width;
        }

        public void Save()
        {
            _package.Save();
            _package.Dispose();
        }

        /// <summary>
        /// Zeile 1 Titel (fett), Zeile 2 Zeitraum, Zeile 4 Spaltentitel (fett), ab Zeile 5 Name und Betrag.
        /// Mit sortieren stehen die grössten Beträge zuoberst, sonst bleibt die Reihenfolge der Liste (z.B. Monate).
        /// </summary>
        public void GetStatistik(string path, string kopfZeile, string kopfZeileDate, string spalte1, string spalte2, List<PrimeDataDecimal> list, bool sortieren)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            OpenFile(path);
            OpenSheet("Statistik");
            SetColumnWidth(1, 45);
            SetColumnWidth(2, 20);

            SetCellValue(1, 1, kopfZeile);
            SetCellFontBold(1, 1);
            SetCellValue(2, 1, kopfZeileDate);
            SetCellValue(4, 1, spalte1);
            SetCellFontBold(4, 1);
            SetCellValue(4, 2, spalte2);
            SetCellFontBold(4, 2);

            var row = 5;
            foreach (var item in sortieren ? list.OrderByDescending(o => o.Value).ToList() : list)
            {
                SetCellValue(row, 1, item.Name);
                _sheet.Cells[row, 2].Value = item.Value;
                _sheet.Cells[row, 2].Style.Numberformat.Format = "#,##0.00";
                row++;
            }

            Save();
        }
    }
}
