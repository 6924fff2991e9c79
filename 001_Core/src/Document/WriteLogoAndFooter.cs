/*
 * Decorates every page of a generated PDF. At page start it draws the logo and slogan and imports
 * a letterhead template, one for the first page and another for all later pages. At page end it
 * writes the document ID and the page number. The font and the footer template are created once
 * when the document opens; the template is placed on every page but receives its text only at
 * close.
 */
using Core.Settings;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Core.Document
{
    /// <summary>
    /// PageEvent für LogoAndFooter
    /// </summary>
    public class WriteLogoAndFooter : PdfPageEventHelper
    {
        private BaseFont _bfont;
        /// <summary>
        /// One template is placed in every page footer, so the text written into it in
        /// OnCloseDocument appears on all pages at once.
        /// </summary>
        private PdfTemplate _footerTemplate;

        public override void OnOpenDocument(PdfWriter writer, global::iTextSharp.text.Document document)
        {
            var fontPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Fonts);
            var bfontPath = System.IO.Path.Combine(fontPath, SettingsFactory.Get(SettingsFactory.Tops.Schrift, SettingsFactory.Keys.Schriftart, "arial.ttf"));
            _bfont = PdfFactory.CreateFont(bfontPath);
            _footerTemplate = writer.DirectContent.CreateTemplate(50, 50);
        }

        public override void OnStartPage(PdfWriter writer, global::iTextSharp.text.Document document)
        {
            base.OnStartPage(writer, document);

            PdfFactory.WritePageLogo(writer, document);
            PdfFactory.WritePageSlogan(writer, document);

            // Page 1 uses the PdfTemplate1 setting; pages 2 and up use PdfTemplate2.
            if (writer.PageNumber == 1)
                PdfFactory.ImportPageTemplate(writer, SettingsFactory.Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PdfTemplate1, ""));
            else
                PdfFactory.ImportPageTemplate(writer, SettingsFactory.Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PdfTemplate2, ""));
        }

        public override void OnEndPage(PdfWriter writer, global::iTextSharp.text.Document document)
        {
            base.OnEndPage(writer, document);

            PdfFactory.WritePageDocId(writer, document);
            PdfFactory.WritePageNr(writer, document, _footerTemplate, _bfont);
        }

        public override void OnCloseDocument(PdfWriter writer, global::iTextSharp.text.Document document)
        {
            base.OnCloseDocument(writer, document);

            PdfFactory.WritePageTemplate(_footerTemplate, _bfont, (writer.PageNumber - 1).ToString());
        }
    }
}
