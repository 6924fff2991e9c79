/*
 * Adds a footer with the date and page number to every page of a PDF, without logo or letterhead.
 * The font is loaded once on open from the file named in the Schrift settings (arial.ttf if unset)
 * inside the Windows fonts folder, and a footer template is created at the same time. Every page
 * places that same template next to its number, and the template is filled with the page count
 * (the writer's page number less one: closing has already begun the next page) only when the
 * document closes.
 */
using Core.Settings;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Core.Document
{
    /// <summary>
    /// PageEvent für FooterAndDate
    /// </summary>
    public class WriteFooterAndDate : PdfPageEventHelper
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
