/*
 * At the start of each page, draws the logo and slogan and then imports the letterhead template
 * named by the PdfTemplate3 setting, the same template on every page, with no footer.
 */
using Core.Settings;
using iTextSharp.text.pdf;

namespace Core.Document
{
    /// <summary>
    /// PageEvent für Logo
    /// </summary>
    public class WriteLogo : PdfPageEventHelper
    {
        public override void OnStartPage(PdfWriter writer, global::iTextSharp.text.Document document)
        {
            base.OnStartPage(writer, document);

            PdfFactory.WritePageLogo(writer, document);
            PdfFactory.WritePageSlogan(writer, document);

            PdfFactory.ImportPageTemplate(writer, SettingsFactory.Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PdfTemplate3, ""));
        }
    }
}
