/*
 * Builds the QR code image for a Swiss QR payment slip from the first row of the reporting table.
 * That row supplies the creditor and debtor addresses, the QR-IBAN, a QR reference, currency,
 * amount and the date passed as requested payment date. SwissQrCode validates these and renders
 * the line-based payload, which QRCoder encodes and draws with the Swiss cross image in the
 * middle.
 */
using System;
using System.Drawing;
using QRCoder;

namespace Core.ESR
{
    public class QrEsrFactory
    {
        public QrEsrFactory()
        {
        }

        public Bitmap Create(Document.ReportingDataSet.QrEsrDataTable data)
        {
            var creditor = new SwissQrCode.Contact(data[0].EmpfName, data[0].EmpfPlz, data[0].EmpfOrt, data[0].EmpfLand, data[0].EmpfStrasse, true);
            var debitor = new SwissQrCode.Contact(data[0].PflichtName, data[0].PflichtPlz, data[0].PflichtOrt, data[0].PflichtLand, data[0].PflichtStrasse, false);
            var iban = new SwissQrCode.Iban(data[0].QrIban, SwissQrCode.Iban.IbanType.QrIban);
            // Spaces are removed first because a QR reference must consist of digits only and must
            // pass its mod-10 check digit test.
            var reference = new SwissQrCode.Reference(SwissQrCode.Reference.ReferenceType.QRR, data[0].ReferenzNr.Trim().Replace(" ", ""), SwissQrCode.Reference.ReferenceTextType.QrReference, data[0].Info);
            SwissQrCode.Currency cur;
            // Only CHF and EUR are accepted, compared after trimming and upper-casing, so " chf"
            // also selects CHF.
            if (data[0].Wahrung.ToUpper().Trim() == "CHF")
                cur = SwissQrCode.Currency.CHF;
            else if (data[0].Wahrung.ToUpper().Trim() == "EUR")
                cur = SwissQrCode.Currency.EUR;
            else
                throw new Exception("Währung ungültig für QR-ESR: " + data[0].Wahrung);

            decimal amount = data[0].Betrag;

            SwissQrCode qrCode = new SwissQrCode(iban, cur, creditor, reference, debitor, amount, data[0].DatumBis);

            var qrText = qrCode.ToString();

            using QRCodeGenerator qrGenerator = new QRCodeGenerator();
            // Uses error correction level M; the true flag forces UTF-8 encoding of the payload
            // text.
            using QRCodeData qrCodeData = qrGenerator.CreateQrCode(qrText, QRCodeGenerator.ECCLevel.M, true);
            using QRCode qrCodePic = new QRCode(qrCodeData);

            // Draws ten pixels per module, black on white, with the cross icon at 14 percent of
            // the image size and a one-pixel icon border; false leaves out the quiet zone.
            using (var icon = Properties.Resources.CH_Kreuz_7mm)
            {
                Bitmap qrCodeAsBitmap = qrCodePic.GetGraphic(10, Color.Black, Color.White, icon, 14, 1, false);
                return qrCodeAsBitmap;
            }
        }
    }
}
