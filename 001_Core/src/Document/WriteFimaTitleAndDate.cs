/*
 * Writes the company name, date and page number on every page of a PDF, and the title on every
 * page except the first. The font and a shared footer template are created when the document
 * opens. Each page places the template beside its page number, and the template receives the
 * page count only at close (the writer's page number less one: closing has already begun the
 * next page), so all pages show the same value there.
 */
using System;
using Core.Settings;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Core.Document
{
    /// <summary>
    /// PageEvent für FimaTitleAndDate
    /// </summary>
    public class WriteFimaTitleAndDate : PdfPageEventHelper
    {
        private BaseFont _bfont;
        private PdfTemplate _footerTemplate;

        public override void OnOpenDocument(PdfWriter writer, global::iTextSharp.text.Document document)
        {
            var fontPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Fonts);
            var bfontPath = System.IO.Path.Combine(fontPath, SettingsFactory.Get(SettingsFactory.Tops.Schrift, SettingsFactory.Keys.Schriftart, "arial.ttf"));
            _bfont = PdfFactory.CreateFont(bfontPath);
            _footerTemplate = writer.DirectContent.CreateTemplate(50, 50);
        }

        public override void OnEndPage(PdfWriter writer, global::iTextSharp.text.Document document)
        {
            base.OnEndPage(writer, document);

            PdfFactory.WritePageFirma(writer, document);
            // Page 1 carries no title; from page 2 on it is written on every page.
            if (writer.PageNumber != 1) // nicht auf der ersten Seite
                PdfFactory.WritePageTitel(writer, document);
            PdfFactory.WritePageDate(writer, document);
            PdfFactory.WritePageNr(writer, document, _footerTemplate, _bfont);
        }

        public override void OnCloseDocument(PdfWriter writer, global::iTextSharp.text.Document document)
        {
            base.OnCloseDocument(writer, document);

            PdfFactory.WritePageTemplate(_footerTemplate, _bfont, (writer.PageNumber - 1).ToString());
        }
    }

 
}
