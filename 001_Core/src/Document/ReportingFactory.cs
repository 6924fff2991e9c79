/*
 * Writes the reports that the callers name by their .rdlc template (address list, article list,
 * advertising letter) from a ReportingDataSet to a PDF. No .rdlc exists and no report viewer runs
 * here, so the PDF is drawn with iTextSharp through PdfFactory's pieces: the data set, document
 * row, fonts, page events and OpenFile are PdfFactory's. A list template gives a landscape page
 * with the title of the Dokument row and a table of the rows of its data table; the letter
 * template gives the recipient in the address window, place and date, title, start and end text.
 */
using System;
using System.Data;
using System.IO;
using Core.Settings;
using Core.Utilities;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Core.Document
{
    public class ReportingFactory
    {
        /// <summary>
        /// Liefert Data, Dokument-Row, Schriften und Masse; die Sprache bleibt die zuletzt gesetzte.
        /// </summary>
        private readonly PdfFactory _pdfFactory = new PdfFactory(PdfFactory.Sprache);
        private ReportingDataSet _data;

        public ReportingDataSet NewDataSet()
        {
            _data = _pdfFactory.NewDataSet();
            return _data;
        }

        public ReportingDataSet.DokumentRow GetDocumentRow()
        {
            return _pdfFactory.GetDocumentRow();
        }

        public void OpenFile(string pdf)
        {
            PdfFactory.OpenFile(pdf);
        }

        public void SaveAndOpen(string dir, string name, string template, string deftemplate, long nummer = 0, decimal version = 0)
        {
            OpenFile(Save(dir, name, template, deftemplate, nummer, version));
        }

        /// <summary>
        /// Speichert wie PdfFactory.Save unter StartupPath\dir\Name[_Nr_n][_Vv]_Datum.pdf und gibt den Pfad zurück.
        /// </summary>
        public string Save(string dir, string name, string template, string deftemplate, long nummer = 0, decimal version = 0)
        {
            var dirpath = Path.Combine(System.Windows.Forms.Application.StartupPath, dir);
            Directory.CreateDirectory(dirpath);

            var f = Path.Combine(dirpath, FileFactory.CleanName(name));
            if (nummer > 0)
            {
                f = f + "_Nr_" + nummer;
            }
            if (version > 0)
            {
                f = f + "_V" + version.ToString("N1").Replace(",", "_").Replace(".", "_");
            }
            f = f + "_" + DateTime.Now.ToShortDateString().Replace(".", "").Replace(",", "") + ".pdf";

            try
            {
                if (File.Exists(f))
                {
                    File.Delete(f);
                }
            }
            catch
            {
                throw new MsgException(String.Format("Bitte schliessen Sie offene Datei:[nl]'{0}'", Path.GetFileName(f)), "Datei schliessen");
            }

            Create(f, template.Trim() == "" ? deftemplate : template);
            return f;
        }

        private void Create(string file, string template)
        {
            var dok = _data.Dokument[0];
            var brief = template == "ReportBriefWerbung.rdlc";

            if (!brief && template != "ReportAdressList.rdlc" && template != "ReportArtikelList.rdlc")
            {
                throw new MsgException("Die Vorlage '" + template + "' ist unbekannt.", "Vorlage");
            }

            var pdf = brief
                ? new iTextSharp.text.Document(PageSize.A4, PdfFactory.GetPixel(2.0), PdfFactory.GetPixel(1.5), PdfFactory.GetPixel(3.9), PdfFactory.GetPixel(1.5))
                : new iTextSharp.text.Document(PageSize.A4.Rotate(), PdfFactory.GetPixel(1.0), PdfFactory.GetPixel(1.0), PdfFactory.GetPixel(1.5), PdfFactory.GetPixel(1.5));

            var writer = PdfWriter.GetInstance(pdf, new FileStream(file, FileMode.Create));
            writer.PdfVersion = PdfWriter.VERSION_1_7;

            // Die Listen tragen Firma, Titel (ab Seite 2), Datum und Seite wie die Bestellliste,
            // der Brief Logo, Vorlage und Seite wie die übrigen Briefe.
            PdfFactory.Titel = dok.Titel;
            if (brief)
            {
                writer.PageEvent = new WriteLogoAndFooter();
            }
            else
            {
                writer.PageEvent = new WriteFimaTitleAndDate();
            }

            pdf.Open();
            PdfFactory.SetPdfInfo(dok.Titel, pdf);

            if (template == "ReportAdressList.rdlc")
            {
                AddTitel(pdf, dok.Titel);
                AddListe(pdf, _data.Adressen,
                    new[] { "KundenNr", "Firma", "Name", "Vorname", "Adresse", "Telefon", "Email", "Webseite", "Rabatt", "Notiz" },
                    new[] { "Nr.", "Firma", "Name", "Vorname", "Adresse", "Telefon", "E-Mail", "Webseite", "Rabatt", "Notiz" },
                    new[] { 1.2f, 3f, 2f, 2f, 3.5f, 2.5f, 3f, 2.5f, 1.2f, 3f }, new[] { 8 });
            }
            else if (template == "ReportArtikelList.rdlc")
            {
                AddTitel(pdf, dok.Titel);
                AddListe(pdf, _data.Artikel,
                    new[] { "Nummer", "Titel", "Text", "Preis", "MWST", "Menge", "Einheit", "EinkauftsPreis" },
                    new[] { "Artikel-Nr.", "Artikel", "Beschreibung", "Preis", "MWST", "Menge", "Einheit", "Einkaufspreis" },
                    new[] { 2f, 3.5f, 6f, 2f, 1.2f, 1.5f, 1.5f, 2f }, new[] { 3, 4, 5, 7 });
            }
            else
            {
                AddBrief(pdf, writer, dok);
            }

            pdf.Close();
        }

        private static void AddTitel(iTextSharp.text.Document pdf, string titel)
        {
            var p = new Paragraph(17f, titel, PdfFactory.GetFont(24));
            p.SpacingAfter = 15f;
            pdf.Add(p);
        }

        /// <summary>
        /// Tabelle mit Kopfzeile (auf jeder Seite wiederholt) und einer Zeile je Row; die Spalten in rechts stehen rechtsbündig.
        /// </summary>
        private static void AddListe(iTextSharp.text.Document pdf, DataTable data, string[] spalten, string[] titel, float[] breiten, int[] rechts)
        {
            var table = new PdfPTable(spalten.Length);
            table.SetWidths(breiten);
            table.TotalWidth = pdf.PageSize.Width - pdf.RightMargin - pdf.LeftMargin;
            table.LockedWidth = true;
            table.HeaderRows = 1;

            for (int i = 0; i < spalten.Length; i++)
            {
                AddZelle(table, titel[i], PdfFactory.GetFont(8, 1), Array.IndexOf(rechts, i) >= 0);
            }

            foreach (DataRow row in data.Rows)
            {
                for (int i = 0; i < spalten.Length; i++)
                {
                    AddZelle(table, row.IsNull(spalten[i]) ? "" : row[spalten[i]].ToString(), PdfFactory.GetFont(8), Array.IndexOf(rechts, i) >= 0);
                }
            }

            pdf.Add(table);
        }

        private static void AddZelle(PdfPTable table, string text, Font font, bool rechts)
        {
            var cell = new PdfPCell(new Phrase(text, font));
            cell.BorderWidth = 0.25f;
            cell.PaddingLeft = 2;
            cell.PaddingRight = 2;
            cell.PaddingTop = 4;
            cell.PaddingBottom = 4;
            cell.HorizontalAlignment = rechts ? Element.ALIGN_RIGHT : Element.ALIGN_LEFT;
            table.AddCell(cell);
        }

        /// <summary>
        /// Brief: Empfänger im Adressfenster 12.7 cm vom Blattrand, darunter Ort und Datum, Titel, Anfangs- und Schlusstext.
        /// </summary>
        private void AddBrief(iTextSharp.text.Document pdf, PdfWriter writer, ReportingDataSet.DokumentRow dok)
        {
            double empfpos = 12.7 - PdfFactory.GetCentimeter(pdf.LeftMargin);

            if (_data.Empfänger.Count > 0)
            {
                PdfFactory.AddTextBox(pdf, writer, _data.Empfänger[0].AdressBlock, empfpos, 5.3, 8, 4,
                    PdfFactory.GetFontSize(SettingsFactory.Keys.PostAdresseSize), 1, 4);
            }

            pdf.Add(_pdfFactory.GetSpaceTable(PdfFactory.GetPixel(5.9), 1f));
            AddAbsatz(pdf, dok.Ort + ", " + dok.Datum, PdfFactory.GetFontSize(SettingsFactory.Keys.OrtDatumSize), 0f, PdfFactory.GetPixel(empfpos));
            AddAbsatz(pdf, dok.Titel, PdfFactory.GetFontSize(SettingsFactory.Keys.TitelSize), PdfFactory.GetPixel(1.0), 0f);
            AddAbsatz(pdf, dok.TextStart, PdfFactory.GetFontSize(SettingsFactory.Keys.StartTextSize), 13f, 0f);
            AddAbsatz(pdf, dok.TextEnd, PdfFactory.GetFontSize(SettingsFactory.Keys.EndTextSize), 13f, 0f);
        }

        private static void AddAbsatz(iTextSharp.text.Document pdf, string text, float fontsize, float spacebefore, float spaceleft)
        {
            if (!string.IsNullOrWhiteSpace(text) && fontsize > 0)
            {
                var p = new Paragraph(fontsize + 1, text, PdfFactory.GetFont(fontsize));
                p.SpacingBefore = spacebefore;
                p.SpacingAfter = 10;
                p.IndentationLeft = spaceleft;
                pdf.Add(p);
            }
        }
    }
}
