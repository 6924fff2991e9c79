/*
 * Builds PDF pages with iTextSharp from a static ReportingDataSet and the user's settings, and
 * places everything by centimetre values converted to points. Callers fill Data through NewDataSet
 * or SetData, AddHeaderRow and GetDocumentRow, may blank sender or logo parts with
 * CheckEinstellungen, and then call Save or Create. Create applies SetTemplateStyles and then
 * either flows a letter, quote or invoice body or places the QR payment slip fields at fixed
 * positions. The picking slip, reorder list and grid export methods each open their own A4
 * document. Data, the fonts, Sprache and Titel are static, so every instance and the static page
 * writers share them.
 */
using DataAccess.Models;
using System;
using Core.Utilities;
using System.IO;
using System.Web;
using Core.IO;
using Core.Settings;
using System.Linq;
using iTextSharp.text.pdf.draw;
using Syncfusion.Windows.Forms.Grid.Grouping;
using  iTextSharp.text;
using  iTextSharp.text.pdf;
using Core.ESR;
using System.Text.RegularExpressions;
using System.Collections.Generic;



namespace Core.Document
{
    public class PdfFactory
    {
        /// <summary>
        /// Selects the layout in Create. ESR takes the payment slip branch with the WriteLogo page
        /// event, and every other value takes the letter body with WriteLogoAndFooter.
        /// SetTemplateStyles sets it from the template name.
        /// </summary>
        public enum DocumentTyp { Rechnung, Offerte, ESR, Brief}
        /// <summary>
        /// Chooses how AddCell draws borders and padding. Rahmen boxes every cell and OhneRahmen
        /// draws no border. Linien and Costum draw only the top and bottom borders passed in, and
        /// Costum also takes its padding from the toppending argument. In the product totals,
        /// Linien additionally draws rules around the grand total.
        /// </summary>
        public enum TableStyle {Rahmen, Linien, OhneRahmen, Costum}

        /// <summary>
        /// Static, so the language passed to the latest constructor applies to every instance and
        /// to the static page writers that look up texts such as the page number label.
        /// </summary>
        public static string Sprache = "DE";
        /// <summary>
        /// Set once per instance in the constructor. GetDocumentRow writes it into the document row
        /// with the prefix "ID: ", and WritePageDocId prints it from there.
        /// </summary>
        public readonly string DocId = "";
        /// <summary>
        /// Shared data set read by Create, the table builders and the static page writers. They
        /// index row 0 of Dokument, Absender, Empfänger, Texte and QrEsr, so those rows must exist
        /// before a document is written. NewDataSet and SetData replace it for all instances at
        /// once.
        /// </summary>
        public static ReportingDataSet Data = null;

        public readonly string FontPath;
        public readonly string FontPathOcrB;
        public readonly string FontPathArial;

        /// <summary>
        /// Base fonts that every constructor call recreates. GetFont builds sized fonts from Bfont,
        /// or from BfontArial when its OCR-B flag is set, and AddTextBoxEsr measures text widths
        /// with BfontArial.
        /// </summary>
        public static BaseFont Bfont;
        public static BaseFont BfontOcrB;
        public static BaseFont BfontArial;

        /// <summary>
        /// A price equal to this placeholder is treated like a decimal or empty price, so
        /// AddTableProduct draws the row as a normal item row and not as a spanning label row.
        /// </summary>
        public static string DeviStr = "____________";
        /// <summary>
        /// Static page title. CreateBestellList sets it and WritePageTitel reads it, and it stays
        /// set for documents written afterwards.
        /// </summary>
        public static string Titel = "";

        /// <summary>
        /// Document and writer of the current output. Each Create method replaces both, so one
        /// instance writes one file at a time. The Add helpers that use these fields only work
        /// between a Create method's Open and Close.
        /// </summary>
        iTextSharp.text.Document _pdf;
        PdfWriter _writer;

        private string _template = "";

        /// <summary>
        /// Centimetre shift that AddTextBoxEsr adds to x and subtracts from y; the QR image
        /// placement adds it too. Create resets both to zero before it lays out the payment slip,
        /// so values from SetOffset are discarded there.
        /// </summary>
        private decimal _xoffset;
        private decimal _yoffset;

        /// <summary>
        /// Layout switches that SetTemplateStyles sets per template. Create reads them to decide
        /// whether the signature block, the item table and the info header table are drawn. The
        /// defaults shown here hold when the template name is unknown.
        /// </summary>
        bool _isUnterschrift = false;
        bool _isProdukteTabelle = true;
        bool _isInfoTabelle = true;

        private PdfFactory.DocumentTyp _documentTyp;
        private TableStyle _tableStyle = TableStyle.Linien;


        //Konstruktor
        public PdfFactory(string sprache)
        {
            // Resolves three font files and builds their base fonts. The configurable font comes
            // from the Windows fonts folder, with arial.ttf as default. OCR-B is looked up in the
            // application folder first and in the fonts folder second, and arial.ttf is loaded as
            // well. CreateFont turns an IOException into a MsgException, so a missing font file
            // makes construction fail.
            PdfFactory.Sprache = sprache;

            //Ocrb Fontpath
            string fontsPath = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);

            FontPath = Path.Combine(fontsPath, SettingsFactory.Get(SettingsFactory.Tops.Schrift, SettingsFactory.Keys.Schriftart, "arial.ttf"));

            var ocrbfont = "Ocrb.ttf";
            var arialuni = "arial.ttf";

            FontPathOcrB = Path.Combine(System.Windows.Forms.Application.StartupPath, ocrbfont);

            if (!File.Exists(FontPathOcrB))
            {
                FontPathOcrB = Path.Combine(fontsPath, ocrbfont);
            }

            FontPathArial = Path.Combine(fontsPath, arialuni);

            // Index 24 is where the last group of the 36-character 8-4-4-4-12 GUID string starts,
            // so the id consists of its final 12 hex digits.
            DocId = Guid.NewGuid().ToString().Substring(24);

            // These assignments overwrite static fonts used by every PdfFactory. A second instance
            // created with a different font setting therefore changes the output of the first one
            // as well.
            Bfont = CreateFont(FontPath);
            BfontOcrB = CreateFont(FontPathOcrB);
            BfontArial = CreateFont(FontPathArial);
        }


        /// <summary>
        /// Creates an empty data set and makes it the static Data. The caller fills it before Save,
        /// Create or one of the other Create methods reads it.
        /// </summary>
        public ReportingDataSet NewDataSet()
        {
            Data = new ReportingDataSet();    
            return Data;
        }



        /// <summary>
        /// Adds one label/value pair to the Header table, with both strings trimmed. AddTableHeader
        /// shows rows with spalte 1 in its left pair of columns and rows with spalte 2 in its right
        /// pair, in insertion order. Rows with any other spalte value are not shown.
        /// </summary>
        public void AddHeaderRow(string titel, string text, int spalte)
        {
            var newrow = Data.Header.NewHeaderRow();
            newrow.Name = titel.Trim();
            newrow.Text = text.Trim();
            newrow.Spalte = spalte;
            Data.Header.AddHeaderRow(newrow);
        }

        /// <summary>
        /// Builds a Dokument row prefilled from the settings with the document id, company name,
        /// logo path, logo distance and slogan, and with empty texts. The row is not added to
        /// Data.Dokument here, so it must be added before Create reads Dokument[0].
        /// </summary>
        public ReportingDataSet.DokumentRow GetDocumentRow()
        {
            //Hintegrund
            var row = Data.Dokument.NewDokumentRow();
            row.DocID = "ID: " + DocId;
            row.Firma = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Firma, "").Trim();
            row.Logo = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Logo, "");
            // The logo distance setting is parsed as a 16-bit integer, its sign is dropped and
            // "pt" is appended, so "-15" becomes "15pt". A value with decimals or outside the
            // Int16 range throws.
            row.LogoAbstand = Math.Abs(Convert.ToInt16(SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.LogoAbstand, SettingsFactory.ConstLogoAbstand).Trim())) + "pt";

            row.Slogan = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Slogan, "").Trim(); 
            row.Sprache = "DE";
            row.TextStart = "";
            row.TextEnd = "";
            row.Unterschrift = "";
            
            return row;
        }

        /// <summary>
        /// Blanks parts of row 0 that the chosen stationery already carries, before the document is
        /// created. Hiding the company address always applies. When PostPrintSend is set the method
        /// stops right after that, so the paper type rules are skipped. With isPaper true,
        /// LogoPaper removes the logo, AdressPaper removes the slogan and sender blocks, and
        /// LogoAdressPaper removes all three. WritePageLogo checks Dokument[0].Logo, so an emptied
        /// logo also stops the page logo.
        /// </summary>
        public void CheckEinstellungen(ReportingDataSet data, bool isPaper)
        {
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.HideFirmaAdress))
            {
                data.Absender[0].AdressBlock = "";
                data.Absender[0].KontaktBlock = "";
            }

            if (SettingsFactory.IsTrue(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.PostPrintSend))
            {
                return;
            }

            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PapierTyp, "LogoPaper") & isPaper)
            {
                data.Dokument[0].Logo = "";
            }

            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PapierTyp, "AdressPaper") & isPaper)
            {
                data.Dokument[0].Slogan = "";
                data.Absender[0].AdressBlock = "";
                data.Absender[0].KontaktBlock = "";
            }

            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PapierTyp, "LogoAdressPaper") & isPaper)
            {
                data.Dokument[0].Logo = "";
                data.Dokument[0].Slogan = "";
                data.Absender[0].AdressBlock = "";
                data.Absender[0].KontaktBlock = "";
            }
        }

        /// <summary>
        /// Replaces the static Data for all instances, so the next document is built from this set.
        /// </summary>
        public void SetData(ReportingDataSet data)
        {
            Data = data;
        }


        ////Versetzungen
        public void SetOffset(decimal x, decimal y)
        {
            _xoffset = x;
            _yoffset = y;
        }


        //PDF Creator Methoden
        public static float GetPixel(double cm)
        {
            // Converts centimetres to PDF points. Multiplying by 0.393701 gives inches, and
            // multiplying by 72 gives points, so 2.0 cm becomes about 56.69 points. Almost every
            // position and margin in this class passes through here.
            return Convert.ToSingle(cm) * 0.393701f * 72f;
        }

        public static double GetCentimeter(float pixel)
        {
            // Inverse of GetPixel, using 28.346472 points per centimetre, so 56.69 points gives
            // about 2.0 cm. It turns margins and text positions back into centimetre coordinates.
            return pixel / 28.346472f;
        }

        public static void OpenFile(string file)
        {
            // Copies the file into the temp folder under the same file name and starts that copy,
            // so the viewer works on the copy and not on the saved file.
            var f = FileFactory.GetTempPathWithFile(Path.GetFileName(file));

            File.Copy(file, f);
            FileStart.Start(f);
        }


        public void SaveAndOpen(string dir, string name, string typ, string template, string deftemplate, long nummer = 0, decimal version = 0)
        {
            // Save returns the full path it wrote, and that file is then copied and opened.
            var filename = Save(dir, name, typ, template, deftemplate, nummer, version);
            OpenFile(filename);
        }


        public string Save(string dir, string name, string typ, string template, string deftemplate, long nummer = 0, decimal version = 0)
        {

            // The folder is resolved under the application's startup directory and created if it
            // is missing, so dir is a relative subfolder name.
            var dirpath = System.Windows.Forms.Application.StartupPath + "\\" + dir;

            //Create dir
            if (!Directory.Exists(dirpath))
            {
                Directory.CreateDirectory(dirpath);
            }

            // The file name is built in this order: the cleaned name, then _Nr_ and the number if
            // it is positive, then _V and the version with one decimal if it is positive, then the
            // short date with dots and commas removed, then .pdf. For name "Offerte", number 42
            // and version 1.5 this gives Offerte_Nr_42_V1_5_ followed by the date digits.
            var f = dirpath + "\\" + FileFactory.CleanName(name);
            if (nummer > 0)
            {
                f = f + "_Nr_" + nummer;
            }
            if (version > 0)
            {
                // Both comma and dot are replaced, so the version reads the same under either
                // decimal separator; 1.5 becomes 1_5.
                f = f + "_V" + version.ToString("N1").Replace(",", "_").Replace(".", "_");
            }
            f = f + "_" + DateTime.Now.ToShortDateString().Replace(".", "").Replace(",", "");

            f += ".pdf";

            try
            {
                // An existing file with the same name is replaced. If deleting it fails, for
                // example because a viewer holds it open, the user gets a message asking to close
                // that file.
                if (File.Exists(f))
                {
                    File.Delete(f);
                }
            }
            catch
            {
                throw new MsgException(String.Format("Bitte schliessen Sie offene Datei:[nl]'{0}'", Path.GetFileName(f)), "Datei schliessen");
            }

            // A blank template falls back to deftemplate, and the resulting name selects the
            // layout in SetTemplateStyles.
            if (template.Trim() == "")
            {
                template = deftemplate;
            }

            Create(f, template, typ);

            return f;
        }


        /// <summary>
        /// Erstellen des Dokuments
        /// </summary>
        /// <param name="file"></param>
        /// <param name="template"></param>
        /// <param name="typ"></param>
        public void Create(String file, string template, string typ)
        {
            // Margins and vertical positions come from the page setup settings in centimetres,
            // with the shown defaults. double.Parse uses the current culture, so a setting that
            // doesn't parse throws here. empftop is the sender box offset, empftitel is the spacer
            // height before place and date, and spacetop is the space before the title.
            double left = double.Parse(SettingsFactory.Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.SeitenrandLinks, "2.0"));
            double right = double.Parse(SettingsFactory.Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.SeitenrandRechts, "1.5"));
            double top = double.Parse(SettingsFactory.Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.SeitenrandOben, "3.9"));
            double empftop = double.Parse(SettingsFactory.Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.AbsenderSpaceTop, "0.00"));
            double empftitel = double.Parse(SettingsFactory.Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.OrtDatumSpaceTop, "5.90"));
          
            var spacetop = double.Parse(SettingsFactory.Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.TitelSpaceTop, "1.00"));
                
            double bottompage = double.Parse(SettingsFactory.Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.SeitenrandUnten, "1.5"));
 
            // Must run before the document type checks and the page event choice below, because it
            // sets _documentTyp, the table style and the block flags used later.
            SetTemplateStyles(template);

            // For an invoice with EsrOnePage set, and for the three reminder types with
            // EsrMahnungOnePage set, the bottom margin becomes 10.5 cm, so the flowed text ends
            // 10.5 cm above the page bottom. typ is compared in lower case.
            if ((typ.ToLower() == "rechnung")
                && SettingsFactory.IsTrue(SettingsFactory.Tops.Esr, SettingsFactory.Keys.EsrOnePage))
            {
                bottompage = 10.5;
            }

            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Esr, SettingsFactory.Keys.EsrMahnungOnePage))
            {
                if ((typ.ToLower() == "erstemahnung") || (typ.ToLower() == "zweitemahnung") || (typ.ToLower() == "drittemahnung"))
                {
                    bottompage = 10.5;
                }
            }

            //Define page
            _pdf = new iTextSharp.text.Document(PageSize.A4, GetPixel(left), GetPixel(right), GetPixel(top), GetPixel(bottompage)); 

            // PdfWriter is opened with FileMode.CreateNew, which fails if the file exists, so an
            // old file is removed first.
            if (File.Exists(file))
            {
                File.Delete(file);
            }

            //Create a file writer
            var stream = new FileStream(file, FileMode.CreateNew);
            _writer = PdfWriter.GetInstance(_pdf, stream);
            _writer.PdfVersion = PdfWriter.VERSION_1_7;
            
            //Set the writer event method
            if (_documentTyp != DocumentTyp.ESR)
            {
                _writer.PageEvent = new WriteLogoAndFooter();
            }
            else
            {
                _writer.PageEvent = new WriteLogo();
            }

            //Open the PDF.
            _pdf.Open();

            //Infos
            SetPdfInfo(Data.Dokument[0].Titel, _pdf);

            // Letter body. The address boxes are drawn at absolute positions on the direct
            // content. Everything after the spacer table flows down from the top margin in the
            // order it is added, so the call order below is the vertical order on the page.
            if (_documentTyp != DocumentTyp.ESR)
            {
                //Get offset, empfpos
                double empfpos = 12.7 - GetCentimeter(_pdf.LeftMargin);
                // empfpos is the recipient's x measured from the left margin, chosen so the
                // recipient block starts 12.7 cm from the page edge; with a 2.0 cm margin it is
                // 10.7. When the Couvert setting is ConstLeft, the recipient moves to the margin
                // and the sender box takes that position instead.
                double absender = 0;

                if(SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Couvert, SettingsFactory.ConstLeft))
                {
                    empfpos = 0;
                    absender = 12.7 - GetCentimeter(_pdf.LeftMargin);
                }

                // The sender box is measured from inside the top margin. The postage line and the
                // recipient address below are measured from the page top, at 4.08 cm and 5.3 cm.
                AddAbsenderBox(Data.Absender[0].AdressBlock, Data.Absender[0].KontaktBlock, absender, empftop, 8, 5);
                AddPPTextBox(_pdf, _writer, Data.Absender[0].PostText, empfpos, 4.08, 1);
                // The recipient block is 8 cm wide and 4 cm high. It uses the PostAdresseSize font
                // with leading of that size plus 1.
                AddTextBox(_pdf, _writer, Data.Empfänger[0].AdressBlock, empfpos, 5.3, 8, 4,
                    GetFontSize(SettingsFactory.Keys.PostAdresseSize), 1, 4);

                //Logo, Titel, Ort, Datum
                _pdf.Add(GetSpaceTable(GetPixel(empftitel), 1f));
                // The spacer, empftitel centimetres high, moves the flow below the address area.
                // Place and date are then indented by empfpos so they line up with the recipient.
                AddParagraph(Data.Dokument[0].Ort + ", " + Data.Dokument[0].Datum, GetFontSize(SettingsFactory.Keys.OrtDatumSize), 0f, 0, GetPixel(empfpos));
                AddParagraph(Data.Dokument[0].Titel, GetFontSize(SettingsFactory.Keys.TitelSize), GetPixel(spacetop));

                //Nummern
                if (_isInfoTabelle)
                {
                    AddTableHeader();
                }

                AddParagraph(Data.Dokument[0].TextStart, GetFontSize(SettingsFactory.Keys.StartTextSize), 13f);

                //Artikel tabelle
                if (_isProdukteTabelle)
                {
                    AddTableProduct();
                }

                AddParagraph(Data.Dokument[0].TextEnd, GetFontSize(SettingsFactory.Keys.EndTextSize), 13f);

                if (_isUnterschrift)
                {
                    AddUnterschrift(empfpos);
                }

                AddVertragsUnterschriften();

            }
            else  //ESR
            {
                //Top Header Space
                _pdf.Add(GetSpaceTable(GetPixel(0.4), 1f));

                // Payment slip. The title and end text flow first, and the slip fields are then
                // placed absolutely. AddTextBoxEsr measures x from the page's left edge and y
                // upward from its bottom edge, so a smaller y is lower on the page.
                AddParagraph(Data.Dokument[0].Titel, GetFontSize(SettingsFactory.Keys.TitelSize));
                AddParagraph(Data.Dokument[0].TextEnd, GetFontSize(SettingsFactory.Keys.EndTextSize), 15f);

                _xoffset = 0;
                _yoffset = 0;
                // Amounts use a space as group separator and a dot as decimal separator regardless
                // of culture, so 1234.5 prints as 1 234.50.
                var newProvider = new System.Globalization.NumberFormatInfo { NumberGroupSeparator = " ", NumberDecimalSeparator = "." };

                //Trennlinien
                var xx0 = 0 - GetCentimeter(_pdf.LeftMargin - 0);
                // Subtracting the left and top margins cancels the offsets that AddLine adds, so
                // these values are measured from the page edges. The result is a horizontal line
                // about 19.19 cm below the page top, running from the left edge across the page.
                // The second line is vertical, 6.3 cm from the left edge, running from the
                // horizontal line down to the page bottom.
                var xx = 6.2 - GetCentimeter(_pdf.LeftMargin - 0) + 0.1;
                var xy = 19.2 - GetCentimeter(_pdf.TopMargin - 0) - 0.014;
                AddLine(xx0, xy, _pdf.PageSize.Width, xy, 0.4);
                AddLine(xx, xy, xx, _pdf.PageSize.Height, 0.4);

                var align = 8;
                var align2 = 8;
                var align3 = 10;


                double betrag2x = 6.55;

                //Empfangsschein
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Empfangsschein", Sprache), 0.5, 9.8, 5.3, 1.8, 11, 12, 0, 1, true);



                // Section headings of both parts use 11 point bold on 12 point leading. betrag2x
                // is the left edge of the right-hand part and is reused for that part's currency
                // and amount.
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Zahlteil", Sprache), betrag2x, 9.8, 5.3, 1.8, 11, 12, 0, 1, true);



                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Annahmestelle", Sprache), 3.8, 2, 5.3, 1.8, 6, 8, 0, 1, true);

                //qrcode
                string qrdir = FileFactory.GetTempPathWithFile("qr.png", true);
                // Errors from QrEsrFactory are rethrown as a MsgException carrying their message,
                // so bm is only used after a successful create. The bitmap goes through a temp PNG
                // because AddImage reads from a file.
                System.Drawing.Bitmap bm = null;

                try
                {
                    bm = new QrEsrFactory().Create(Data.QrEsr);
                }
                catch (Exception e)
                {
                    throw new MsgException(e.Message, "QR-Rechnung");
                }

                bm.Save(qrdir, System.Drawing.Imaging.ImageFormat.Png);
                // The x argument works out to 6.71 cm plus 3 points from the page's left edge once
                // AddImage adds the left margin back. With inklHeader false, the image top is
                // 20.88 cm below the page top, and the image is fitted into a 4.61 cm square.
                AddImage(_writer, _pdf, qrdir, 6.71 - GetCentimeter(_pdf.LeftMargin - 3) + Convert.ToDouble(_xoffset), 20.88 + Convert.ToDouble(_yoffset), GetPixel(4.61), GetPixel(4.61), false);

                //Links
                double datax = 0.5;
                // The left-hand fields start at y 8.9 cm from the page bottom. GetNewHeight
                // returns the current y and then lowers it, so each call places one line and moves
                // the next one down. Labels step by 0.35 cm, values by 0.32 cm and the last
                // address line by 0.42 cm: label at 8.9, IBAN at 8.55, name at 8.23.
                double datay = 8.9;

                var newdatay1 = 0.32;

                var newdatay2 = 0.35;
                var newdatay0 = 0.00;

                //Konto
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Konto / Zahlbar an", Sprache), datax, GetNewHeight(ref datay, newdatay2), 7.3, 1.8, 6, 9, 0, 1, true);
                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].QrIban, datax, GetNewHeight(ref datay, newdatay1), 7.3, 1.8, align2, align2 + 1, 0, 0, true);
                newdatay0 = AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].EmpfName, datax, GetNewHeight(ref datay, newdatay1), 5.3, 1.8, align2, align2 + 1, 0, 0, true);


                // The return value is the name's unwrapped width in points, and the name box is
                // 5.3 cm, about 150.2 points, wide. When the width exceeds 150.15 points, an extra
                // 0.31 cm step leaves room for a second name line before the street.
                if (newdatay0 > 150.15)
                {
                    GetNewHeight(ref datay, 0.31);
                }

                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].EmpfStrasse.Trim(), datax, GetNewHeight(ref datay, newdatay1), 7.3, 1.8, align2, align2 + 1, 0, 0, true);


                AddTextBoxEsr(_pdf, _writer, (Data.QrEsr[0].EmpfPlz + " " + Data.QrEsr[0].EmpfOrt).Trim(), datax, GetNewHeight(ref datay, newdatay1 + 0.10),
                    7.3, 1.8, align2, align2 + 1, 0, 0, true);
                // An extra step without a box leaves a blank gap before the next group.
                GetNewHeight(ref datay, newdatay1);

                //Ref
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Referenz", Sprache), datax, GetNewHeight(ref datay, newdatay2), 7.3, 1.8, 6, 9, 0, 1, true);
                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].ReferenzNr, datax, GetNewHeight(ref datay, newdatay1 + 0.10), 7.3, 1.8, align2, align2 + 1, 0, 0, true);
                GetNewHeight(ref datay, newdatay1);

                //Zahlbar Check
				AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Zahlbar durch", Sprache), datax, GetNewHeight(ref datay, newdatay2), 7.3, 1.8, 6, 9, 0, 1, true);
                newdatay0 = AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].PflichtName, datax, GetNewHeight(ref datay, newdatay1), 5.3, 1.8, align2, align2 + 1, 0, 0, true);
				if (newdatay0 > 150.15)
				{
					GetNewHeight(ref datay, 0.31);
				}
               
                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].PflichtStrasse.Trim(), datax, GetNewHeight(ref datay, newdatay1), 7.3, 1.8, align2, align2 + 1, 0, 0, true);

                AddTextBoxEsr(_pdf, _writer, (Data.QrEsr[0].PflichtPlz + " " + Data.QrEsr[0].PflichtOrt).Trim(), datax, GetNewHeight(ref datay, newdatay1 + 0.10)
                    , 7.3, 1.8, align2, align2 + 1, 0, 0, true);

                //Währung und Betrag
                var betragy = 3.3;
                // Currency and amount sit at a fixed y of 3.3 cm, however far the address lines
                // stepped down. The amount starts 1.45 cm to the right of the currency.
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Währung", Sprache) , datax, betragy, 5.3, 1.8, 6, 9, 0, 1, true);
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Betrag", Sprache), datax + 1.45, betragy, 5.3, 1.8, 6, 9, 0, 1, true);
                GetNewHeight(ref betragy, newdatay1);
                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].Wahrung, datax, betragy, 5.3, 1.8, align2, align2 + 3, 0, 0, true);
                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].Betrag.ToString("N2", newProvider), datax + 1.45, betragy, 5.3, 1.8, align2, align2 + 3, 0, 0, true);

                //Rechts
                datax = 11.8;
                // The right-hand part uses its own start and larger steps: 0.39 cm after labels
                // and 0.36 cm after values. Its values are 10 point and its labels 8 point bold.
                datay = 9.4;
                newdatay1 = 0.36;
                newdatay2 = 0.39;

                //Konto
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Konto / Zahlbar an", Sprache), datax, GetNewHeight(ref datay, newdatay2), 7.3, 1.8, align, align + 3, 0, 1, true);
                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].QrIban, datax, GetNewHeight(ref datay, newdatay1), 7.3, 1.8, align3, align3 + 1, 0, 0, true);
                newdatay0 = AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].EmpfName, datax, GetNewHeight(ref datay, newdatay1), 6.65, 1.8, align3, align3 + 1, 0, 0, true);

                // Here the name box is 6.65 cm, about 188.5 points, wide. A name wider than 187.69
                // points adds one label step before the street.
                if (newdatay0 > 187.69)
                {
                    GetNewHeight(ref datay, newdatay2);
                }

                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].EmpfStrasse.Trim(), datax, GetNewHeight(ref datay, newdatay1), 7.3, 1.8, align3, align3 + 1, 0, 0, true);
                AddTextBoxEsr(_pdf, _writer, (Data.QrEsr[0].EmpfPlz + " " + Data.QrEsr[0].EmpfOrt).Trim(), datax, GetNewHeight(ref datay, newdatay1 + 0.10), 
                    7.3, 1.8, align3, align3 + 1, 0, 0, true);

                //Ref
                GetNewHeight(ref datay, newdatay1);
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Referenz", Sprache), datax, GetNewHeight(ref datay, newdatay2), 7.3, 1.8, align, align + 3, 0, 1, true);
                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].ReferenzNr, datax, GetNewHeight(ref datay, newdatay1 + 0.10), 7.3, 1.8, align3, align3 + 1, 0, 0, true);

                //Info
                GetNewHeight(ref datay, newdatay1);
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Zusätzliche Informationen", Sprache), datax, GetNewHeight(ref datay, newdatay2), 7.3, 1.8, align, align + 3, 0, 1, true);
                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].Info, datax, GetNewHeight(ref datay, newdatay1 + 0.10), 7.3, 1.8, align3, align3 + 1, 0, 0, true);

                //Check zahlbar durch
                GetNewHeight(ref datay, newdatay1);
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Zahlbar durch", Sprache), datax, GetNewHeight(ref datay, newdatay2), 7.3, 1.8, align, align + 3, 0, 1, true);
                newdatay0 = AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].PflichtName, datax, GetNewHeight(ref datay, newdatay1), 6.65, 1.8, align3, align3 + 1, 0, 0, true);

                if (newdatay0 > 187.69)
                {
                    GetNewHeight(ref datay, newdatay2);
                }

                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].PflichtStrasse.Trim(), datax, GetNewHeight(ref datay, newdatay1), 7.3, 1.8, align3, align3 + 1, 0, 0, true);

                AddTextBoxEsr(_pdf, _writer, (Data.QrEsr[0].PflichtPlz + " " + Data.QrEsr[0].PflichtOrt).Trim(), datax, GetNewHeight(ref datay, newdatay1 + 0.10)
                    , 7.3, 1.8, align3, align3 + 1, 0, 0, true);

                //Betrag Währung


                betragy = 3.4;
                // The right-hand currency and amount sit at y 3.4 cm, with the amount 1.7 cm to
                // the right of the currency.
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Währung", Sprache), betrag2x, betragy, 5.3, 1.8, align, align + 3, 0, 1, true);
                AddTextBoxEsr(_pdf, _writer, SprachFactory.Get("Betrag", Sprache), betrag2x + 1.7, betragy, 5.3, 1.8, align, align + 3, 0, 1, true);
                GetNewHeight(ref betragy, newdatay2);               
                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].Wahrung, betrag2x, betragy, 5.3, 1.8, align3, align3 + 3, 0, 0, true);
                AddTextBoxEsr(_pdf, _writer, Data.QrEsr[0].Betrag.ToString("N2", newProvider), betrag2x + 1.7, betragy, 5.3, 1.8, align3, align3 + 3, 0, 0, true);
            }

            //Close the PDF.
            _pdf.Close();
            // iTextSharp.LGPLv2.Core's writer leaves the file stream open on Close (its stream
            // wrapper does not pass Dispose on), which keeps the file locked: RechnungRepository's
            // OpenMailOrOpen then could not copy the merged PDF over it (sharing violation).
            stream.Close();
        }

        /// <summary>
        /// Writes a picking slip to file according to the Ruestschein Template setting. Liste gives
        /// one table of all articles with a remark column. Paletten gives one block per pallet that
        /// repeats the addresses and the article list. Either way the content is collected as rows
        /// of the one-column table2, which is added once at the end.
        /// </summary>
        public void CreateRüstschein(String file)
        {
            //Define page
            _pdf = new iTextSharp.text.Document(PageSize.A4, GetPixel(1), GetPixel(0.5), GetPixel(1), GetPixel(1.5));

            if (File.Exists(file))
            {
                File.Delete(file);
            }

            //Create a file writer
            _writer = PdfWriter.GetInstance(_pdf, new FileStream(file, FileMode.CreateNew));
            _writer.PdfVersion = PdfWriter.VERSION_1_7;

            //Set the writer event method
            _writer.PageEvent = new WriteFooterAndDate();
            
            //Open the PDF.
            _pdf.Open();

            //Infos
            SetPdfInfo(Data.Dokument[0].Titel, _pdf);

            // table2 is narrower than the space between the margins. Its width is the page width
            // minus the right margin minus 50 points, and it is left aligned.
            PdfPTable table2 = new PdfPTable(1);
            table2.TotalWidth = _pdf.PageSize.Width - _pdf.RightMargin - 50;
            table2.LockedWidth = true;
            table2.DefaultCell.BorderWidth = 0;
            table2.DefaultCell.PaddingTop = 0;
            table2.DefaultCell.PaddingBottom = 0;
            table2.HorizontalAlignment = 0;
            table2.SpacingBefore = 0f;
            table2.SpacingAfter = 0f;

            float fontsized = GetFontSize(SettingsFactory.Keys.RuestscheinTextSize);

            // Costum applies to the title cell only. The column headings and rows below switch to
            // Linien, so they get 0.25 bottom rules.
            _tableStyle = TableStyle.Costum;

            int nr = 0;
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Ruestschein, SettingsFactory.Keys.Template, "Liste"))
            {
                PdfPTable table = new PdfPTable(4);
                table.SetWidths(new float[] { 2f, 6f, 2f, 3.5f });
                table.KeepTogether = false;

                // Under Costum, a toppending of 15 gives the title 15 points of padding above and
                // 19 below. The title spans all four columns in a font 15 points larger than the
                // body text.
                AddCell(table, Data.Dokument[0].Titel, fontsized + 15f, 0, 4, 0f, 0f, 15f);

                float f6 = 6f;
                _tableStyle = TableStyle.Linien;

                AddCell(table, "<B>ArtikelNr.:</B>", fontsized + 1f, 0, 0, 0f, 0.25f, f6);
                AddCell(table, "<B>Beschreibung:</B>", fontsized + 1f, 0, 0, 0f, 0.25f, f6);
                AddCell(table, "<B>Menge:</B>", fontsized + 1f, 0, 0, 0f, 0.25f, f6);
                AddCell(table, "<B>Bemerkung / Visum:</B>", fontsized + 1f, 0, 0, 0f, 0.25f, f6);
                // With two header rows, the title and the column headings repeat on every page the
                // table breaks onto.
                table.HeaderRows = 2;

                foreach (var row in Data.Artikel)
                {
                    nr++;
                    AddCell(table, row.Nummer, fontsized, 0, 0, 0f, 0.25f, f6);
                    AddCell(table, row.Text, fontsized, 0, 0, 0f, 0.25f, f6);
                    AddCell(table, row.Menge + " " +row.Einheit, fontsized, 0, 0, 0f, 0.25f, f6);
                    // The remark cell holds two line breaks and a dotted line in 7 point, leaving
                    // space to write on.
                    AddCell(table, "<BR><BR>................................................................",
                        7f, 0, 0, 0f, 0.25f, f6);
                }

                table2.AddCell(table);
            }



            if (SettingsFactory.IsValue(SettingsFactory.Tops.Ruestschein, SettingsFactory.Keys.Template, "Paletten"))
            {
                string ladeadresse = "<B>Ladeadresse:</B><BR>" + Data.Absender[0].AdressBlock + "<BR><BR>";
                string lieferadresse  = "<B>Lieferadresse:</B><BR>" + Data.Empfänger[0].AdressBlock + "<BR><BR>";

                var datum = "<B>Lieferdatum: " + Data.Dokument[0].Lieferdatum.Trim() + "</B><BR><BR>";
                var palettentext = "<B>Anzahl Paletten: " + Data.Dokument[0].Paletten.Trim() + "</B><BR><BR>";

                // table0 starts with the delivery date and pallet count, each spanning all three
                // columns and shown only when not blank. The column headings and one row per
                // article follow. The same table0 is embedded in every pallet block below.
                PdfPTable table0 = new PdfPTable(3);
                table0.SetWidths(new float[] { 2.5f, 6f, 4f });
                table0.KeepTogether = true;

                if (!String.IsNullOrWhiteSpace(Data.Dokument[0].Lieferdatum))
                {
                    AddCell(table0, datum, fontsized, 0, 3);
                }

                if (!String.IsNullOrWhiteSpace(Data.Dokument[0].Paletten))
                {
                    AddCell(table0, palettentext, fontsized, 0, 3);
                }

                AddCell(table0, "<B>ArtikelNr.</B>", fontsized, 0, 0);
                AddCell(table0, "<B>Beschreibung</B>", fontsized, 0, 0);
                AddCell(table0, "<B>Menge</B>", fontsized, 0, 0);

                foreach (var row in Data.Artikel)
                {
                    AddCell(table0, row.Nummer, fontsized, 0, 0);
                    AddCell(table0, row.Text, fontsized, 0, 0);
                    AddCell(table0, row.Menge + " " + row.Einheit, fontsized, 0, 0);
                }

                // The pallet count stays 1 when Paletten is empty or not an integer. A value of 0
                // or less produces no pallet blocks.
                int paletten = 1;

                try
                {
                    paletten = int.Parse(Data.Dokument[0].Paletten.Trim());
                }
                catch
                {
                    
                }
                

                for (int i = 0; i< paletten; i++)
                {
                    PdfPTable table = new PdfPTable(3);
                    table.SetWidths(new float[] { 5f, 9f, 4f });
                    table.KeepTogether = true;                    

                    // nr counts the blocks, so with three pallets the headings read 1 / 3, 2 / 3
                    // and 3 / 3.
                    nr++;

                    // The table style is still Costum at this point. The 0.25 top border therefore
                    // separates the blocks, and a toppending of 10 gives 10 points above and 14
                    // below the heading.
                    AddCell(table, Data.Dokument[0].Titel, fontsized + 10f, 0, 2, 0.25f, 0f, 10f);
                    AddCell(table, nr.ToString() + " / " + paletten.ToString(), fontsized + 10f, 0, 0, 0.25f, 0f, 10f);

                    AddCell(table, ladeadresse + lieferadresse, fontsized, 0, 0, 0f, 0.25f, 0f);

                    // The article table is wrapped in a borderless cell with a bottom rule so it
                    // can sit inside the block table.
                    iTextSharp.text.pdf.PdfPCell cell2 = new iTextSharp.text.pdf.PdfPCell(table0);
                    cell2.Colspan = 0;
                    cell2.Border = 0;
                    cell2.BorderWidthBottom = 0.25f;
                    cell2.Padding = 2f;
                    table.AddCell(cell2);


                    // The remark cell appends two signature lines in 7 point, separated by blank
                    // lines.
                    AddCell(table, "<B>Bemerkung / Visum:</B>", fontsized, 0, 0, 0f, 0.25f, 0f, new Chunk(Environment.NewLine + Environment.NewLine + Environment.NewLine +
                        "___________________________" + Environment.NewLine + Environment.NewLine + Environment.NewLine +
                        "___________________________"
                        , GetFont(7)));

                    table2.AddCell(table);
                }
            }


           _pdf.Add(table2);

            //Close the PDF.
           _pdf.Close();
        }


        /// <summary>
        /// Writes a landscape reorder list of the given articles to the temp folder and opens it.
        /// Each article gets one row: number, name with description, stock and minimum stock with
        /// unit, supplier, and supplier article number.
        /// </summary>
        public void CreateBestellList(IEnumerable<Artikel> list)
        {
            // Setting the static Titel makes WritePageTitel print it, and it remains set for
            // documents written later.
            Titel = "Bestellliste";
            
           //Define page
           _pdf = new iTextSharp.text.Document(PageSize.A4, GetPixel(1.0), GetPixel(1.0), GetPixel(1.5), GetPixel(1.5));
           // The page size is set before Open, so the first page is already landscape.
           _pdf.SetPageSize(PageSize.A4.Rotate());

            string file = FileFactory.GetTempPathWithFile(Titel.Replace(" ", "_") + ".pdf");

            if (File.Exists(file))
            {
                File.Delete(file);
            }
           
           //Create a file writer
           _writer = PdfWriter.GetInstance(_pdf, new FileStream(file, FileMode.CreateNew));
           _writer.PdfVersion = PdfWriter.VERSION_1_7;

           //Set the writer event method
           _writer.PageEvent = new WriteFimaTitleAndDate();
           
           //Open the PDF.
           _pdf.Open();
           
           //Infos
           SetPdfInfo(Titel, _pdf);
           AddTitel(Titel, 24, -22);

           PdfPTable table = new PdfPTable(6);
           table.SetWidths(new float[] { 2.0f, 5f, 2f, 2f, 3f, 2f });
           table.TotalWidth = _pdf.PageSize.Width - _pdf.RightMargin - _pdf.LeftMargin;
           table.LockedWidth = true;
           table.KeepTogether = false;
           table.DefaultCell.BorderWidth = 0f;
           table.DefaultCell.PaddingTop = 0f;
           table.DefaultCell.PaddingBottom = 0f;
           table.HorizontalAlignment = 0;
           table.SpacingBefore = 0f;
           table.SpacingAfter = 0f;

           var fontsized = 8f;
           _tableStyle = TableStyle.Costum;

            int nr = 0;
            // Only this second assignment takes effect. Every cell uses Rahmen, a full 0.25 box
            // with 4 point padding.
            _tableStyle = TableStyle.Rahmen;

            //Table Header
            AddCell(table, "<B>ArtikelNr.:</B>", fontsized);
            AddCell(table, "<B>Artikel:</B>", fontsized);
            AddCell(table, "<B>Lagerbestand:</B>", fontsized);
            AddCell(table, "<B>Minimum Bestand:</B>", fontsized);
            AddCell(table, "<B>Lieferant:</B>", fontsized);
            AddCell(table, "<B>Lieferanten-ArtikelNr:</B>", fontsized);
            
            table.HeaderRows = 1;

           foreach (var art in list)
           {
               nr++;
               AddCell(table, art.ArtikelNr, fontsized);
               // The description follows the name after a line break, as a 7 point chunk appended
               // to the name's paragraph.
               AddCell(table, art.Name + "<BR>", fontsized, 0, 0,0f, 0f, 0f, new Chunk(art.Beschreibung, GetFont(7)));
               // GetZahl with zero decimals shows whole quantities and keeps decimals when they
               // exist, so 12 prints as 12 and 12.75 as 12.75.
               AddCell(table, GetZahl(art.Lagerbestand, 0) + " " + art.Einheit.Name, fontsized);
               AddCell(table, GetZahl(art.MinimumLagerbestand, 0) + " " + art.Einheit.Name, fontsized);
               AddCell(table, art.Lieferant, fontsized);
               AddCell(table, art.LieferantArtikelNr, fontsized);

           }

           _pdf.Add(table);

           //Close the PDF.
           _pdf.Close();

           OpenFile(file);
        }
        

        /// <summary>
        /// Exports the grid rows that pass its filter to a PDF in the temp folder and returns the
        /// path. The columns follow the grid's visible columns. The font size shrinks as the column
        /// count grows, and each column's relative width is the widest text measured in it,
        /// including the bold header.
        /// </summary>
        public string CreateFromListControl(string titel, bool landscape, Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl control)
        {
            _pdf = new iTextSharp.text.Document(PageSize.A4, GetPixel(1.0), GetPixel(0.5), GetPixel(0.8), GetPixel(1.5));

            if (landscape)
            {
                _pdf.SetPageSize(PageSize.A4.Rotate());
            }

            string file = FileFactory.GetTempPathWithFile(titel.Replace(" ", "_") + ".pdf");

            if (File.Exists(file))
            {
                File.Delete(file);
            }

            //Create a file writer
            _writer = PdfWriter.GetInstance(_pdf, new FileStream(file, FileMode.CreateNew));
            _writer.PdfVersion = PdfWriter.VERSION_1_7;

            //Set the writer event method
            _writer.PageEvent = new WriteFooterAndDate();
           
            //Open the PDF.
            _pdf.Open();
 
            //Infos
            SetPdfInfo(titel, _pdf);

            Paragraph text = new Paragraph(10, titel, GetFont(15));
            text.SetLeading(10f, 0f);
            text.Alignment = Element.ALIGN_TOP;
            text.SpacingBefore = 0f;
            text.SpacingAfter = 0f;

            //Add titel
            _pdf.Add(text);
            
            // Four or fewer columns use 9 point, five or six use 8 point, and more than six use 7
            // point.
            int cols = control.TableDescriptor.VisibleColumns.Count;
            
            float fsize = 9;
            if (cols > 4)
            {
                fsize = 8;
            }

            if (cols > 6)
            {
                fsize = 7;
            }

            PdfPTable table = new PdfPTable(cols);
            table.TotalWidth = _pdf.PageSize.Width - _pdf.RightMargin - 50;
            table.LockedWidth = true;
            table.DefaultCell.BorderWidth = 0.25f;
            table.DefaultCell.PaddingBottom = 0f;
            table.HorizontalAlignment = 0;
            table.SpacingBefore = 16f;
            table.SpacingAfter = 0f;
            table.HeaderRows = 1;

            // Header widths are measured with the bold font, and any wider data cell raises the
            // value. SetWidths at the end treats these as relative widths, so wide content gets a
            // wide column.
            Dictionary<string, float> widths = new Dictionary<string, float>();

            //Table Header
            foreach (GridVisibleColumnDescriptor descriptor in control.TableDescriptor.VisibleColumns)
            {
                widths.Add(descriptor.Name, new Chunk(control.TableDescriptor.Columns[descriptor.Name].HeaderText, GetFont(fsize, 1)).GetWidthPoint());             
                AddCellHeader(table, control.TableDescriptor.Columns[descriptor.Name].HeaderText, fsize, 0, 3, 1, 0.25f, 2, 2, 3);
            }

            //Summen
            Dictionary<string, decimal> summen = new Dictionary<string, decimal>();
            
            //Daten
            foreach (var row in control.Table.Records)
            {
                // Only records that pass the grid's current filter are written, so the PDF matches
                // what is shown on screen.
                if (row.MeetsFilterCriteria())
                {
                    foreach(GridVisibleColumnDescriptor descriptor in control.TableDescriptor.VisibleColumns)
                    {
                        var size = fsize;

                        // A column named Email always uses 5 point text, and that size also enters
                        // its width measurement.
                        if (descriptor.Name == "Email")
                        {
                            size = 5;
                        }

                        var val = row.GetRecord().GetValue(descriptor.Name);
                        string text2 = "";

                        if (val != null)
                        {
                            text2 = val.ToString();

                            // Dates print as short dates only. Decimals print with two decimals
                            // and are summed per column for the total row.
                            if (val is DateTime)
                            {
                                text2 = ((DateTime) val).ToShortDateString();
                            }

                            if (val is decimal)
                            {
                                var f = (decimal) val;
                                text2 = f.ToString("N2");

                                //Summen für offene Rechnungen
                                if (!summen.ContainsKey(descriptor.Name))
                                {
                                    summen.Add(descriptor.Name, 0);
                                }

                                summen[descriptor.Name] = summen[descriptor.Name] + f;
                            }
                        }

                        var width = new Chunk(text2, GetFont(size, 0)).GetWidthPoint();

                        if (widths[descriptor.Name] < width)
                        {
                            widths[descriptor.Name] = width;
                        }
                        
                        AddCellHeader(table, text2, size, 0, 3, 0, 0.25f, 2, 2, 3);
                    }
                }
            }

            // Only a grid titled "offene rechnungen" (in any case, after trimming) gets a total
            // row. It holds a Total label spanning four columns, the sums of Betrag, OffenerBetrag
            // and FaelligerBetrag, and an empty cell spanning four columns. Each of those three
            // columns must have held at least one decimal value, or the dictionary lookup throws.
            if (titel.ToLower().Trim() == "offene rechnungen" && summen.Count > 0)
            {
                AddCellHeader(table, SprachFactory.Get("Total", ""), fsize, 4, 3, 1, 0.25f, 2, 2, 3);
                AddCellHeader(table, summen["Betrag"].ToString("N2"), fsize, 0, 3, 1, 0.25f, 2, 2, 3);
                AddCellHeader(table, summen["OffenerBetrag"].ToString("N2"), fsize, 0, 3, 1, 0.25f, 2, 2, 3);
                AddCellHeader(table, summen["FaelligerBetrag"].ToString("N2"), fsize, 0, 3, 1, 0.25f, 2, 2, 3);
                AddCellHeader(table, "", fsize, 4, 3, 1, 0.25f, 2, 2, 3);
            }

            // The texts of the total row were not measured, so they don't widen any column.
            table.SetWidths(widths.Values.ToArray());
            _pdf.Add(table);

            //Close the PDF.
            _pdf.Close();

            return file;
        }


        /// <summary>
        /// Turns a small tag language into a Paragraph of styled chunks. It handles &lt;B&gt;,
        /// &lt;U&gt;, &lt;I&gt; and their pairs, &lt;BR&gt;, &lt;TAB&gt;, &lt;NP&gt; for a page
        /// break, and &lt;UL&gt;/&lt;LI&gt; lists. A | marker goes before every opening tag and
        /// after every closing tag, adjacent pairs merge into combined tags, and the text is split
        /// at the markers. Each piece is styled by the tag it starts with. A literal | in the text
        /// is therefore a split point and disappears. Leading is fontsize plus leadingoffset, with
        /// 10 points after the paragraph.
        /// </summary>
        Paragraph createHtmlParagraph(string text, float fontsize, int align = 0, float leadingoffset = 1f)
        {
            if (text == null)
            {
                text = "";
            }

            // Style values 0 to 3 give the normal, bold, italic and bold italic fonts used for the
            // chunk kinds below.
            var font1 = GetFont(fontsize, 0 | align);
            var font2 = GetFont(fontsize, 1 | align);
            var font3 = GetFont(fontsize, 2 | align);
            var font4 = GetFont(fontsize, 3 | align);
            
            var paragraph = new Paragraph(fontsize + leadingoffset, "", font1);
            paragraph.SpacingBefore = 0;
            paragraph.SpacingAfter = 10;

            var elist = new List();

            // Every <...> sequence, including one spanning newlines, is upper-cased so that
            // lower-case tags match the replacements below. Any other text inside angle brackets
            // is upper-cased as well.
            text = Regex.Replace(text, @"<(.|\n)*?>", m => m.Value.ToUpper());
            
            // <BR> becomes a line break, a tab becomes two spaces, and the private-use character
            // U+F0D8 becomes a bullet.
            text = text.Replace("<BR>", Environment.NewLine).Replace("\t", "  ").Replace("\uF0D8", "•");
            // Example: "Hallo <B>Welt</B> da" becomes "Hallo |<B>Welt</B>| da" and splits into a
            // normal, a bold and a normal chunk.
            text = text.Replace("<B>", "|<B>").Replace("<U>", "|<U>").Replace("<I>", "|<I>").Replace("<UL>", "|<UL>").Replace("<LI>", "|<LI>").Replace("</UL>", "|</UL>");
            text = text.Replace("</B>", "</B>|").Replace("</U>", "</U>|").Replace("</I>", "</I>|").Replace("</LI>", "</LI>|").Replace("<NP>", "|<NP>").Replace("<TAB>", "|<TAB>");
            
            // Example of merging: "<B><U>x</U></B>" first becomes "|<B>|<U>x</U>|</B>|". Then
            // "<B>|<U>" turns into <BU> and "</U>|</B>" into </BU>, leaving the single piece
            // <BU>x</BU>, drawn bold and underlined. Only directly adjacent tags merge; tags with
            // text between them stay separate pieces.
            text = text.Replace("<B>|<U>", "<BU>").Replace("<U>|<B>", "<BU>").Replace("</U>|</B>", "</BU>").Replace("</B>|</U>", "</BU>");
            text = text.Replace("<B>|<I>", "<BI>").Replace("<I>|<B>", "<BI>").Replace("</I>|</B>", "</BI>").Replace("</B>|</I>", "</BI>");
            text = text.Replace("<U>|<I>", "<UI>").Replace("<I>|<U>", "<UI>").Replace("</I>|</U>", "</UI>").Replace("</U>|</I>", "</UI>") ;
            
            var textlist = text.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var textentrie in textlist)
            {
                // <NP> inserts a page break. Any text after it in the same piece is added as a
                // normal chunk with </B> removed.
                if (textentrie.StartsWith("<NP>"))
                {
                    paragraph.Add(Chunk.Nextpage);
                    
                    if (textentrie.Replace("<NP>", "") != "")
                    {
                        paragraph.Add(new iTextSharp.text.Chunk(textentrie.Replace("<NP>", "").Replace("</B>", ""), font1));
                    }
                }
                else if (textentrie.StartsWith("<TAB>"))
                {
                    // <TAB> puts the piece's text at 60 points from the paragraph's left edge, on
                    // the next line when the line already reaches past that point.
                    paragraph.Add(new Chunk(new VerticalPositionMark(), 60, true));
                    paragraph.Add(new iTextSharp.text.Chunk(textentrie.Replace("<TAB>", ""), font1));
                }
                else if (textentrie.StartsWith("<UI>"))
                {
                    paragraph.Add(new iTextSharp.text.Chunk(textentrie.Replace("<UI>", "").Replace("</UI>", ""), font3).SetUnderline(0.7f, -1.5f));
                }
                else if (textentrie.StartsWith("<BU>"))
                {
                    paragraph.Add(new iTextSharp.text.Chunk(textentrie.Replace("<BU>", "").Replace("</BU>", ""), font2).SetUnderline(0.7f, -1.5f));
                }
                else if (textentrie.StartsWith("<BI>"))
                {
                    paragraph.Add(new iTextSharp.text.Chunk(textentrie.Replace("<BI>", "").Replace("</BI>", ""), font4));
                }
                else if (textentrie.StartsWith("<B>"))
                {
                    paragraph.Add(new iTextSharp.text.Chunk(textentrie.Replace("<B>", "").Replace("</B>", ""), font2));
                }
                else if (textentrie.StartsWith("<U>"))
                {
                    paragraph.Add(new iTextSharp.text.Chunk(textentrie.Replace("<U>", "").Replace("</U>", ""), font1).SetUnderline(0.7f, -1.5f));
                }
                else if (textentrie.StartsWith("<I>"))
                {
                    paragraph.Add(new iTextSharp.text.Chunk(textentrie.Replace("<I>", "").Replace("</I>", ""), font3));
                }
                else if (textentrie.StartsWith("<UL>"))
                {
                    // <UL> starts a new unnumbered list with an 8-point symbol indent and a
                    // 17-point left indent. <LI> pieces are added to it, and only </UL> appends
                    // the list to the paragraph.
                    elist = new List(false, 8);
                    elist.IndentationLeft = 17;
                }
                else if (textentrie.StartsWith("<LI>"))
                {
                    elist.Add(new ListItem(fontsize + leadingoffset, textentrie.Replace("<LI>", "").Replace("</LI>", ""), font1));
                }
                else if (textentrie.StartsWith("</UL>"))
                {
                    paragraph.Add(elist);
                }
                else
                {
                    paragraph.Add(new iTextSharp.text.Chunk(textentrie, font1));
                }
            }

            return paragraph;
        }
        
        /// <summary>
        /// Adds a styled paragraph to the flow. It skips the text when the text is blank or the
        /// font size is zero or less. GetFontSize returns 0 for settings of 0 or below, so such a
        /// setting hides the matching text block. align also becomes the paragraph alignment.
        /// </summary>
        public void AddParagraph(string text, float fontsize = 10f, float spacebefore=0f, float spaceafter=0f, float spaceleft = 0, int align = 0, bool keeptogether = false, float leadingoffset = 1f)
        {
            if (!string.IsNullOrWhiteSpace(text) && fontsize > 0)
            {
                var paragraph = createHtmlParagraph(text, fontsize, align, leadingoffset);
                paragraph.Alignment = align;
                paragraph.SpacingBefore = spacebefore;
                paragraph.SpacingAfter = spaceafter;
                paragraph.IndentationLeft = spaceleft;
                paragraph.KeepTogether = keeptogether;
                _pdf.Add(paragraph);
            }
        }

        /// <summary>
        /// The leading offset is lowered by 7. With the defaults, a 24 point title sits on 17 point
        /// leading with 15 points after it.
        /// </summary>
        public void AddTitel(string text, float fontsize1=24, float leadingoffset=0, float spacebefore = 0f, float spaceafter = 15f)
        {
            AddParagraph(text, fontsize1, spacebefore, spaceafter, 0, 0, false, leadingoffset - 7f);
        }    

        /// <summary>
        /// Draws the postage line above the recipient as a one-cell table whose bottom rule is
        /// exactly as wide as its text. A leading P.P. is set in 11 point bold. A following
        /// A-PRIORITY or B-ECONOMY gets its first letter in 11 point bold and the rest in 7 point
        /// bold. The remaining text is 7 point. x is measured from the left margin and y from the
        /// page top, and blank text draws nothing.
        /// </summary>
        public static void AddPPTextBox(iTextSharp.text.Document pdf, PdfWriter writer, string text, double x, double y, double height)
        {
            if (text.Trim()== "")
            {
                return;
            }
           
            var font1 = GetFont(7);
            var font2 = GetFont(7, 1);
            var font3 = GetFont(11, 1);


            PdfContentByte cb2 = writer.DirectContent;

            PdfPTable table2 = new PdfPTable(1);

            Paragraph text2 = new Paragraph();

            if (text.StartsWith("P.P."))
            {
                text2.Add(new iTextSharp.text.Chunk("P.P.  ", font3));
            }

            // Each marker is removed wherever it appears, not only at the start. The text is
            // trimmed before the next marker is tested, which is why A-PRIORITY is recognised
            // after P.P.
            text = text.Replace("P.P.", "").Trim();

            if (text.StartsWith("A-PRIORITY"))
            {
                text2.Add(new iTextSharp.text.Chunk("A", font3));
                text2.Add(new iTextSharp.text.Chunk("-PRIORITY  ", font2));
            }

            text = text.Replace("A-PRIORITY", "").Trim();

            if (text.StartsWith("B-ECONOMY"))
            {
                text2.Add(new iTextSharp.text.Chunk("B", font3));
                text2.Add(new iTextSharp.text.Chunk("-ECONOMY  ", font2));
            }


            text = text.Replace("B-ECONOMY", "").Trim();

            text2.Add(new iTextSharp.text.Chunk(text.Trim(), font1));

            // The table width is the sum of the chunk widths plus one point, so the rule under the
            // cell spans only the text.
            table2.SetTotalWidth((new[] { text2.Chunks.Select(s => s.GetWidthPoint()).Sum() + 1 }));

            PdfPCell cell = new PdfPCell(text2);
            cell.Padding = 0f;
            cell.PaddingBottom = 2f;
            cell.BorderWidth = 0f;
            cell.BorderWidthBottom = 0.25f;
            // The cell has a fixed height of height centimetres with its text at the bottom, so
            // the rule lies at y plus height below the page top.
            cell.VerticalAlignment = Element.ALIGN_BOTTOM;
            cell.FixedHeight = GetPixel(height);

            table2.AddCell(cell);

            var xx = pdf.LeftMargin + GetPixel(x);           
            var xy = pdf.PageSize.Height - GetPixel(y);

            table2.WriteSelectedRows(0, -1, xx, xy, cb2);
        }
        
        /// <summary>
        /// Draws wrapped text in a box at an absolute position, with x from the left margin and y
        /// from the page top. The box extends with centimetres to the right and height centimetres
        /// down, and {nl} marks line breaks. Returns, in centimetres, how far below the top margin
        /// the last line ended, read from the column's YLine after Go.
        /// </summary>
        public static double AddTextBox(iTextSharp.text.Document pdf, PdfWriter writer, string text, double x, double y, double with,
             double height, float fontsize = 10, float leadingoffset = 1, int align = Element.ALIGN_TOP)
        {
            // With a font size of zero or less nothing is drawn, and page height minus top margin
            // is returned.
            if (fontsize <= 0)
            {
                return pdf.PageSize.Height - pdf.TopMargin;
            }

            ColumnText ct = new ColumnText(writer.DirectContent);
            Phrase p = new Phrase(text.Replace("{nl}", Environment.NewLine), GetFont(fontsize));

            var xx = pdf.LeftMargin + GetPixel(x);
            var xy = pdf.PageSize.Height - GetPixel(y);

            ct.SetSimpleColumn(p, xx, xy, xx + GetPixel(with), xy - GetPixel(height), fontsize + leadingoffset, align);
            ct.Go();

            return GetCentimeter((pdf.PageSize.Height - ct.YLine - pdf.TopMargin));
        }

        /// <summary>
        /// Places one payment slip field. x is measured from the page's left edge plus 0.302 cm and
        /// _xoffset. y is measured upward from the bottom edge plus 0.151 cm minus _yoffset.
        /// Returns the unwrapped text width in points, measured with BfontArial, which the slip
        /// layout compares with the box width to detect a wrapped name. With isOcrBFont set, the
        /// phrase is a single chunk with the given character spacing.
        /// </summary>
        public double AddTextBoxEsr(iTextSharp.text.Document pdf, PdfWriter writer, string text, double x, double y, double with, double height,
             float fontsize = 10f, float leading = 11f, int align = Element.ALIGN_TOP, int fontstyle = 0, bool isOcrBFont = false, float charSpacing = 0)
        {
            if (fontsize <= 0)
            {
                return pdf.PageSize.Height - pdf.TopMargin;
            }

            ColumnText ct = new ColumnText(writer.DirectContent);
            var textwith = BfontArial.GetWidthPoint(text, fontsize);

            Phrase p = new Phrase(text, GetFont(fontsize, fontstyle, isOcrBFont));

            if (isOcrBFont)
            {
               p = new Phrase(new iTextSharp.text.Chunk(text, GetFont(fontsize, fontstyle, true)));
               ct.Canvas.SetCharacterSpacing(charSpacing);
            }

            var xx = GetPixel(x + 0.302 + Convert.ToDouble(_xoffset));
            // GetBottom adds its argument to the page's bottom edge, so y is measured upward, and
            // the box extends height centimetres downward from there.
            var xy = pdf.PageSize.GetBottom((GetPixel(y + 0.151 - Convert.ToDouble(_yoffset))));
            ct.SetSimpleColumn(p, xx, xy, xx + GetPixel(with), xy - GetPixel(height), leading, align);
            ct.UpdateFilledWidth(400);
            ct.Go();
            ct.Canvas.SetCharacterSpacing(0);

            return textwith;
        }

        /// <summary>
        /// Draws the sender's address block and contact block in one column. Each block has its own
        /// font size with leading of that size plus 1. A size of zero hides that block, and zero
        /// for both draws nothing. Unlike AddTextBox, y is measured from the top margin. Returns
        /// how many centimetres below the top margin the text ended.
        /// </summary>
        public double AddAbsenderBox(string text, string text2, double x, double y, double with, double height)
        {
            float fontfirma = GetFontSize(SettingsFactory.Keys.FirmaAdresseSize);
            float fontkontakt = GetFontSize(SettingsFactory.Keys.FirmaKontaktSize);

            ColumnText ct = new ColumnText(_writer.DirectContent);

            var xx = _pdf.LeftMargin + GetPixel(x);
            var xy = _pdf.PageSize.Height - GetPixel(y) - _pdf.TopMargin;

            if (fontfirma > 0 || fontkontakt > 0)
            {
                if (fontfirma > 0)
                {
                    // The address block gets {nl} converted and a trailing line break, so the
                    // contact block starts on a new line.
                    ct.AddElement(new Phrase(fontfirma + 1, text.Replace("{nl}", Environment.NewLine) + Environment.NewLine, GetFont(fontfirma)));
                }

                if (fontkontakt > 0)
                {
                    ct.AddElement(new Phrase(fontkontakt + 1, text2, GetFont(fontkontakt)));
                }

                ct.SetSimpleColumn(xx, xy, xx + GetPixel(with), xy - GetPixel(height));
                ct.Go();
            }

            return GetCentimeter(_pdf.PageSize.Height - ct.YLine - _pdf.TopMargin);
        }

        /// <summary>
        /// Adds the info header below the title. It is a four-column table of label/value pairs
        /// with relative widths 5, 8, 4.5 and 9, followed by an optional two-column table of extra
        /// rows. All cells of the first table use the HeaderTextSize font, so a size of zero leaves
        /// that table empty.
        /// </summary>
        public void AddTableHeader()
        {
            //Absender
            PdfPTable table = new PdfPTable(4);
            table.TotalWidth = _pdf.PageSize.Width - _pdf.RightMargin - _pdf.LeftMargin;
            table.LockedWidth = true;

            float[] widths = new[] { 5f, 8f, 4.5f, 9f };

            table.SetWidths(widths);
            table.DefaultCell.BorderWidth = 0;
            table.DefaultCell.PaddingBottom = 1;
            table.HorizontalAlignment = 0;
            table.SpacingBefore = 11f;
            table.SpacingAfter = 0f;

            float headerfontsize = GetFontSize(SettingsFactory.Keys.HeaderTextSize);

            // A non-empty delivery address fills the first row with the billing label and address
            // and the delivery label and address. Two blank lines follow each address.
            if (Data.Empfänger[0].AdressBlockLieferung != "")
            {
                AddCellHeader(table, SprachFactory.Get("Rechnungsadresse", Sprache) + ":", headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);
                AddCellHeader(table, Data.Empfänger[0].AdressBlockRechnung + Environment.NewLine + Environment.NewLine, headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);

                AddCellHeader(table, SprachFactory.Get("Lieferadresse", Sprache) + ":", headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);
                AddCellHeader(table, Data.Empfänger[0].AdressBlockLieferung + Environment.NewLine + Environment.NewLine, headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);
            }

            var rows1 = Data.Header.Where(x => x.Spalte == 1).ToList();
            var rows2 = Data.Header.Where(x => x.Spalte == 2).ToList();

            // The loop runs until the longer list ends, at most 100 times (empty rows would take
            // the cell padding as height). In each pass, spalte 1 entries fill the first two
            // cells and spalte 2 entries the last two, with empty cells where one list is shorter.
            // Every row therefore holds exactly four cells, and entries past the hundredth in
            // either list are not shown.
            for (int i = 0; i < 100 && (i < rows1.Count || i < rows2.Count); i++)
            {
                if (rows1.Count > i)
                {
                    AddCellHeader(table, rows1[i].Name + ":", headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);
                    AddCellHeader(table, rows1[i].Text, headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);
                }
                else
                {
                    AddCellHeader(table, "", headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);
                    AddCellHeader(table, "", headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);
                }


                if (rows2.Count > i)
                {
                    AddCellHeader(table, rows2[i].Name + ":", headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);
                    AddCellHeader(table, rows2[i].Text, headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);
                }
                else
                {
                    AddCellHeader(table, "", headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);
                    AddCellHeader(table, "", headerfontsize, 0, 2, 0, 0f, 0f, 0, 2);
                }

            }

            _pdf.Add(table);

            //Extra Informationen
            if (Data.HeaderExtra.Count > 0)
            {
                // Each extra header row carries its own text size and style. A TextStyle of BOLD,
                // in any case and after trimming, sets both the label and the value in bold.
                PdfPTable table2 = new PdfPTable(2);
                table2.TotalWidth = _pdf.PageSize.Width - _pdf.RightMargin - _pdf.LeftMargin;
                table2.LockedWidth = true;

                float[] widths2 = new[] { 5f, 20f };

                table2.SetWidths(widths2);
                table2.DefaultCell.BorderWidth = 0;
                table2.DefaultCell.PaddingBottom = 1;
                table2.HorizontalAlignment = 0;
                table2.SpacingBefore = 11f;
                table2.SpacingAfter = 0f;

                foreach (var row in Data.HeaderExtra)
                {
                    if (row.TextStyle.Trim().ToUpper() == "BOLD")
                    {
                        AddCellHeader(table2, row.Name + ":", row.TextSize, 0, 2, 1, 0f, 0, 0, 2);
                        AddCellHeader(table2, row.Text, row.TextSize, 0, 2, 1, 0f, 0, 0, 2);
                    }
                    else
                    {
                        AddCellHeader(table2, row.Name + ":", row.TextSize, 0, 2, 0, 0f, 0, 0, 2);
                        AddCellHeader(table2, row.Text, row.TextSize, 0, 2, 0, 0f, 0, 0, 2);
                    }
                }

                _pdf.Add(table2);
            }
        }

        /// <summary>
        /// Adds the closing greeting and the sender's signature, indented by the recipient x so
        /// they line up with the address. The greeting paragraph is kept together; it holds a line
        /// break and the signature image if its file exists. The contact name and function follow
        /// in a paragraph of their own. Nothing is added when the end text size is zero.
        /// </summary>
        public void AddUnterschrift(double empaengerPos)
        {
            float fontenden = GetFontSize(SettingsFactory.Keys.EndTextSize);

            if (fontenden > 0)
            {
                var p1 = createHtmlParagraph(Data.Texte[0].TextGruss, fontenden);
                p1.SpacingBefore = 7;
                p1.SpacingAfter = 0;
                p1.KeepTogether = true;
                p1.IndentationLeft = GetPixel(empaengerPos);

                // Contact name and function start 1.6 cm lower, leaving room for a handwritten
                // signature. When an image is inserted, that spacing is set to 0 because the image
                // fills the gap.
                var p2 = createHtmlParagraph(Data.Dokument[0].Kontakt + "<BR>" + Data.Dokument[0].Funktion, fontenden);
                p2.SpacingBefore = GetPixel(1.6);
                p2.SpacingAfter = 0;
                p2.IndentationLeft = GetPixel(empaengerPos);
                
                // An image file that exists but can't be loaded is reported as a broken picture.
                // Any other failure here is reported as a missing one.
                try
                {
                    if (File.Exists(Data.Dokument[0].Unterschrift))
                    {
                        iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(Data.Dokument[0].Unterschrift);
                        image.ScaleToFit(GetPixel(10), GetPixel(1.6));
                        image.IndentationLeft = GetPixel(empaengerPos);
                        image.SpacingBefore = 0;
                        image.SpacingAfter = 0;
                        image.Border = 0;
                        p1.Add(new Chunk(Environment.NewLine));
                        // The image is scaled to fit 10 × 1.6 cm while keeping its proportions,
                        // and placed inline 2 points below the baseline with adjusted leading.
                        p1.Add(new Chunk(image, 0, -2f, true));
                        p2.SpacingBefore = 0f;
                    }
                }
                catch
                {
                    if (File.Exists(Data.Dokument[0].Unterschrift))
                    {
                        throw new MsgException(
                            "Die ausgewählte Unterschrift '" + Data.Dokument[0].Unterschrift +
                            "' ist leider defekt.",
                            "Bild defekt");
                    }
                    
                    throw new MsgException(
                            "Das Bild '" + Data.Dokument[0].Unterschrift +
                            "' wurde leider nicht gefunden.",
                            "Bild Pfad");
                }

                // iTextSharp 4 (LGPL) runs a nested paragraph on in the greeting's line and drops
                // its spacing (iText 5 started it on a line of its own), so the contact paragraph
                // follows the greeting.
                _pdf.Add(p1);
                _pdf.Add(p2);
            }
        }

        /// <summary>
        /// Adds a two-column block of signature fields for two parties. It is shown only when
        /// Data.Unterschrift has rows and at least one of the first two names is non-blank. The
        /// first row is the intro text spanning both columns. Place, date, signature label and a
        /// signature line with the name follow, each as a left/right pair, and a party with a blank
        /// name gets empty cells. Once any rows exist, rows 0 and 1 are both read.
        /// </summary>
        public void AddVertragsUnterschriften()
        {
            if (Data.Unterschrift != null && Data.Unterschrift.Count > 0)
            {
                bool showUnterschrift1 = true;
                bool showUnterschrift2 = true;

                if (String.IsNullOrWhiteSpace(Data.Unterschrift[0].Name))
                {
                    showUnterschrift1 = false;
                }

                if (String.IsNullOrWhiteSpace(Data.Unterschrift[1].Name))
                {
                    showUnterschrift2 = false;
                }


                if (showUnterschrift1 || showUnterschrift2)
                { 
                    float fontenden = GetFontSize(SettingsFactory.Keys.EndTextSize);
                    
                    if (fontenden > 0)
                    {
                        PdfPTable table = new PdfPTable(2);
                        table.TotalWidth = _pdf.PageSize.Width - _pdf.RightMargin - 10;
                        table.LockedWidth = true;

                        float[] widths = new[] { 5f, 5f };

                        table.SetWidths(widths);
                        table.DefaultCell.BorderWidth = 0;
                        table.DefaultCell.PaddingBottom = 1;
                        table.HorizontalAlignment = 0;
                        table.SpacingBefore = 12f;
                        table.SpacingAfter = 0f;
                        table.KeepTogether = true;

                        //unterschrift
                        AddCellHeader(table, Data.Unterschrift[0].Text, fontenden, 2, 21);

                        //Ort datum
                        if (showUnterschrift1)
                        {
                            // Top paddings of 20, 12, 14 and 36 points space the place, date,
                            // label and signature line rows. Empty cells use 2 points.
                            AddCellHeader(table, Data.Texte[0].TextOrt + ": ______________________________", fontenden, 0, 20);
                        }
                        else
                        {
                            AddCellHeader(table, "", fontenden, 0, 2);
                        }

                        if (showUnterschrift2)
                        {
                            AddCellHeader(table, Data.Texte[0].TextOrt + ": ______________________________", fontenden, 0, 20);
                        }
                        else
                        {
                            AddCellHeader(table, "", fontenden, 0, 2);
                        }

                        if (showUnterschrift1)
                        {
                            AddCellHeader(table, Data.Texte[0].TextDatum + ": ___________________________", fontenden, 0, 12);
                        }
                        else
                        {
                            AddCellHeader(table, "", fontenden, 0, 2);
                        }

                        if (showUnterschrift2)
                        {
                            AddCellHeader(table, Data.Texte[0].TextDatum + ": ___________________________", fontenden, 0, 12);
                        }
                        else
                        {
                            AddCellHeader(table, "", fontenden, 0, 2);
                        }

                        if (showUnterschrift1)
                        {
                            AddCellHeader(table, Data.Texte[0].TextUnterschrift + ":", fontenden, 0, 14);
                        }
                        else
                        {
                            AddCellHeader(table, "", fontenden, 0, 2);
                        }

                        if (showUnterschrift2)
                        {
                            AddCellHeader(table, Data.Texte[0].TextUnterschrift + ":", fontenden, 0, 14);
                        }
                        else
                        {
                            AddCellHeader(table, "", fontenden, 0, 2);
                        }

                        if (showUnterschrift1)
                        {
                            // AddCellHeader turns {nl} into a line break, so the name prints under
                            // the line.
                            AddCellHeader(table, "_________________________________{nl}" + Data.Unterschrift[0].Name, fontenden, 0, 36);
                        }
                        else
                        {
                            AddCellHeader(table, "", fontenden, 0, 2);
                        }

                        if (showUnterschrift2)
                        {
                            AddCellHeader(table, "_________________________________{nl}" + Data.Unterschrift[1].Name, fontenden, 0, 36);
                        }
                        else
                        {
                            AddCellHeader(table, "", fontenden, 0, 2);
                        }

                        _pdf.Add(table);
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds the item table and, when the amount column is shown, a totals table under it. The
        /// position, price, VAT and amount columns follow the Dokument flags; the discount column
        /// also needs a non-blank discount heading. All flags on gives seven columns, and each
        /// hidden column removes one, so hiding discount and VAT gives five. The whole block is
        /// skipped when the ArtikelTextSize setting is zero.
        /// </summary>
        public void AddTableProduct()
        {
            bool isRabatt = true;

            bool isPosition = Data.Dokument[0].ShowColPosition;
            bool isPreis = Data.Dokument[0].ShowColPreis;
            bool isMwst = Data.Dokument[0].ShowColMwst;
            bool isBetrag = Data.Dokument[0].ShowColBetrag;
            
            float fontsize = GetFontSize(SettingsFactory.Keys.ArtikelTextSize);
            
            int mengealign = Element.ALIGN_LEFT;
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Artikel, SettingsFactory.Keys.MengeLinksOderRechts, SettingsFactory.ConstRight))
            {
                mengealign = Element.ALIGN_RIGHT;
            }

            if (fontsize > 0)
            {
                if (string.IsNullOrWhiteSpace(Data.Texte[0].Tabelle1Col5))
                {
                    isRabatt = false;
                }

                if (!Data.Dokument[0].ShowColRabatt)
                {
                    isRabatt = false;
                }

                int colums = 7;

                if (!isRabatt)
                {
                    colums--;
                }

                if (!isPosition)
                {
                    colums--;
                }

                if (!isPreis)
                {
                    colums--;
                }

                if (!isMwst)
                {
                    colums--;
                }

                if (!isBetrag)
                {
                    colums--;
                }

                //SMALL FONT
                Font fontsmall = GetFont(fontsize - 2, 1);

                // table
                PdfPTable table = new PdfPTable(colums);
                table.TotalWidth = _pdf.PageSize.Width - _pdf.RightMargin - _pdf.LeftMargin;
                table.LockedWidth = true;
                
                // The relative widths come from GetProductTableWidth with the same flags, so its
                // list length matches colums.
                table.SetWidths(GetProductTableWidth(colums, isPosition, isPreis, isRabatt, isMwst, isBetrag));

                table.HorizontalAlignment = 0;
                table.SpacingBefore = 15f;
                table.SpacingAfter = 0f;

                // The header row repeats on every page the table spans.
                table.HeaderRows = 1;

                if (isPosition)
                {
                    AddCell(table, "<B>" + Data.Texte[0].Tabelle1Col1 + "</B>", fontsize, 0, 0, 0f, 0.25f);
                }

                AddCell(table, "<B>" + Data.Texte[0].Tabelle1Col2 + "</B>", fontsize, 0, 0, 0f, 0.25f);
                AddCell(table, "<B>" + Data.Texte[0].Tabelle1Col3 + "</B>", fontsize, mengealign, 0, 0f, 0.25f);

                if (isPreis)
                {
                    // The price and amount headings get a second line from Tabelle1Col8 or
                    // Tabelle1Col9. It uses a bold font 2 points smaller than the body.
                    AddCell(table, "<B>" + Data.Texte[0].Tabelle1Col4 + "</B><BR>", fontsize, Element.ALIGN_RIGHT, 0, 0f, 0.25f, 0f, 
                        new Chunk(Data.Texte[0].Tabelle1Col8, fontsmall));   
                }

                if (isRabatt)
                {
                    AddCell(table, "<B>" + Data.Texte[0].Tabelle1Col5 + "</B>", fontsize, Element.ALIGN_RIGHT, 0, 0f, 0.25f);
                }

                if (isMwst)
                {
                    AddCell(table, "<B>" + Data.Texte[0].Tabelle1Col6 + "</B>", fontsize, Element.ALIGN_RIGHT, 0, 0f, 0.25f);
                }

                if (isBetrag)
                {
                    AddCell(table, "<B>" + Data.Texte[0].Tabelle1Col7 + "</B><BR>", fontsize, Element.ALIGN_RIGHT, 0, 0f, 0.25f, 0f,
                        new Chunk(Data.Texte[0].Tabelle1Col9, fontsmall));
                }
    
                int i = 1;
                foreach (var row in Data.Artikel)
                {
                    // An <NP> in an item's text ends the page. The rows so far are written, a new
                    // page starts, and the written rows are flushed so the same table object
                    // continues. The marker is removed from the stored row text before the row is
                    // drawn.
                    if (row.Text.IndexOf("<NP>", StringComparison.Ordinal) > -1)
                    {
                        _pdf.Add(table);
                        _pdf.NewPage();
                        table.FlushContent();
                        table.SpacingBefore = 0;
                        row.Text = row.Text.Replace("<NP>", "");
                    }

                   float bb = 0f;
                   // Only the last item gets a 0.25 bottom border, closing the table. It shows
                   // only in Linien and Costum style, because Rahmen and OhneRahmen ignore the
                   // border arguments.
                   if (i == Data.Artikel.Count)
                   {
                        bb = 0.25f;
                   }
                   else
                   {
                        bb = 0f;
                   }

                    // A row whose price is a decimal, empty or the DeviStr placeholder is an item
                    // row with one cell per column. Any other price text, such as a subtotal
                    // label, is drawn right-aligned across colums minus 1 columns, followed by the
                    // amount.
                    if (StringFactory.IsDecimal(row.Preis) || row.Preis.Trim() == "" || row.Preis.Trim() == DeviStr)
                    {
                        if (isPosition)
                        {
                            AddCell(table, row.Nummer, fontsize, 0, 0, 0f, bb);
                        }

                        AddCell(table, row.Text.Replace("<BR>", Environment.NewLine), fontsize, 0, 0, 0f, bb);
                        AddCell(table, (row.Menge + " " + row.Einheit).Trim(), fontsize, mengealign, 0, 0f, bb);

                        if (isPreis)
                        {
                            AddCell(table, row.Preis, fontsize, Element.ALIGN_RIGHT, 0, 0f, bb);
                        }

                        if (isRabatt)
                        {
                            AddCell(table, row.Rabatt, fontsize, Element.ALIGN_RIGHT, 0, 0f, bb);
                        }

                        if (isMwst)
                        {
                            AddCell(table, row.MWST, fontsize, Element.ALIGN_RIGHT, 0, 0f, bb);
                        }

                        if (isBetrag)
                        {
                            AddCell(table, row.Betrag, fontsize, Element.ALIGN_RIGHT, 0, 0f, bb);
                        }
                    }
                    else
                    {
                        if (isPreis)
                        {
                            AddCell(table, row.Preis, fontsize, Element.ALIGN_RIGHT, colums - 1, 0f, bb);
                        }

                        if (isBetrag)
                        {
                            AddCell(table, row.Betrag, fontsize, Element.ALIGN_RIGHT, 0, 0f, bb);
                        }
                    }

                    i++;
                }

                _pdf.Add(table);

                // The totals table repeats the item table's column widths so the amounts align,
                // and KeepTogether keeps it on one page. It lists the net total when its label is
                // set, one line per VAT row, and then the bold gross total with the currency.
                if(isBetrag)
                { 
                    PdfPTable table2 = new PdfPTable(colums);
                    table2.KeepTogether = true;
                    table2.TotalWidth = _pdf.PageSize.Width - _pdf.RightMargin - _pdf.LeftMargin;
                    table2.LockedWidth = true;
                    table2.SetWidths(GetProductTableWidth(colums, isPosition, isPreis, isRabatt, isMwst, isBetrag));
                    table2.HorizontalAlignment = 0;
                    table2.SpacingBefore = 0f;
                    table2.SpacingAfter = 0f;
                    
                    List<float> widths = new List<float>();

                    // Each label's width is recorded so the rules can be sized to the widest
                    // label.
                    if (Data.Texte[0].TotalExklMwst != "")
                    {
                        string vtext = Data.Texte[0].TotalExklMwst + " " + Data.Dokument[0].Waehrung;
                        widths.Add(GetWidth(vtext, fontsize));
                        // The top padding of 7 only takes effect in OhneRahmen and Costum style.
                        AddCell(table2, vtext, fontsize, Element.ALIGN_RIGHT, colums - 1, 0f, 0f, 7f);
                        AddCell(table2, Data.Dokument[0].TotalOhneMwst, fontsize, Element.ALIGN_RIGHT, 0, 0, 0, 7);
                    }

                    foreach (var row in Data.Mwst)
                    {
                        var mwsttext = row.Mwst + " " + row.Total;
                        widths.Add(GetWidth(mwsttext, fontsize));

                        AddCell(table2, mwsttext, fontsize, Element.ALIGN_RIGHT, colums - 1);
                        AddCell(table2, row.Betrag, fontsize, Element.ALIGN_RIGHT, 0);
                    }

                    var text = "<B>" + Data.Texte[0].TotalInklMwst + " " + Data.Dokument[0].Waehrung + "</B>";
                 
                    widths.Add(GetWidth(text, fontsize));

                    // In Linien style, a single rule precedes the gross total when VAT rows exist,
                    // and a double rule always follows it. Each rule is right aligned and as wide
                    // as the widest label plus the last column plus 10 points, so it covers both
                    // label and amount.
                    if (_tableStyle == TableStyle.Linien && Data.Mwst.Count > 0)
                    {
                       AddLineCell(table2, colums, widths.Max() + table2.AbsoluteWidths.Last() + 10);
                    }
                        AddCell(table2, text, fontsize, Element.ALIGN_RIGHT, colums - 1);
                        AddCell(table2, "<B>" + Data.Dokument[0].TotalInklMwst + "</B>", fontsize, Element.ALIGN_RIGHT, 0);

                    if (_tableStyle == TableStyle.Linien)
                    {
                        AddDoubleLineCell(table2, colums, widths.Max() + table2.AbsoluteWidths.Last() + 10);
                    }

                    _pdf.Add(table2);
                }
            }
        }

        /// <summary>
        /// Returns relative column widths in column order for the given flags. The position column
        /// is 2.7 when ArtikelOrPos is Positionen and 3.8 otherwise. The two fixed columns are 9.7
        /// and 3.4. Price, discount, VAT and amount are 3.1, 2.2, 2.2 and 3.4. colums must equal
        /// the number of widths added. The difference to 26.7 is then spread over some columns, and
        /// small tables get fixed ratios instead.
        /// </summary>
        public float[] GetProductTableWidth(int colums, bool isPosition, bool isPreis, bool isRabatt, bool isMwst, bool isBetrag)
        {
            List<float> widths = new List<float>();

            if (isPosition)
            {
                if(SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.ArtikelOrPos, "Positionen"))
                { 
                    widths.Add(2.7f);
                }
                else
                {
                    widths.Add(3.8f);
                }
            }

            widths.Add(9.7f);
            widths.Add(3.4f);

            if (isPreis)
            {
                widths.Add(3.1f);
            }

            if (isRabatt)
            {
                widths.Add(2.2f);
            }

            if (isMwst)
            {
                widths.Add(2.2f);
            }


            if (isBetrag)
            {
                widths.Add(3.4f);
            }

            // Half the gap to 26.7 goes to index 1, which is the description when a position
            // column exists and the quantity otherwise. The other half is split between the last
            // two columns. Example with all seven columns and 3.8: the sum is 27.8 and addw is
            // −0.55, so index 1 becomes 9.15. Because discount or VAT is shown, the last column
            // loses 0.18 and the one before it loses 0.37.
            float addw = (26.7f - widths.Sum()) / 2f;
            widths[1] = widths[1] + addw;

            // With discount or VAT shown, the last column gets a third of addw and its neighbour
            // gets two thirds. Otherwise the split is reversed.
            if (isRabatt | isMwst)
            {
                widths[colums - 1] = widths[colums - 1] + addw / 3;
                widths[colums - 2] = widths[colums - 2] + addw / 3 * 2;
            }
            else
            {
                widths[colums - 1] = widths[colums - 1] + addw / 3 * 2;
                widths[colums - 2] = widths[colums - 2] + addw / 3;
            }

            // Tables of two to five columns replace the computed widths with fixed ratios, such as
            // 2:1 for two columns or 1:2:1 for three columns with a position column. Four and five
            // columns get ratios only when there is no position column.
            if (colums == 2)
            {
                widths[0] = 2;
                widths[1] = 1;
            }

            if (colums == 3)
            {
                if (isPosition)
                {
                    widths[0] = 1;
                    widths[1] = 2;
                    widths[2] = 1;
                }
                else
                {
                    widths[0] = 2;
                    widths[1] = 1;
                    widths[2] = 1;
                }
            }

            if (colums == 4 && !isPosition)
            {
                widths[0] = 3.5f;
                widths[1] = 1f;
                widths[2] = 1f;
                widths[3] = 1f;
            }

            if (colums == 5 && !isPosition)
            {
                widths[0] = 3.5f;
                widths[1] = 1f;
                widths[2] = 1f;
                widths[3] = 1f;
                widths[4] = 1f;
            }

            return widths.ToArray();
        }

        /// <summary>
        /// Creates a font of the given size and style from the static base fonts: BfontArial when
        /// isOcrB is set, Bfont otherwise. style takes the iTextSharp values: 1 bold, 2 italic, 3
        /// bold italic.
        /// </summary>
        public static Font GetFont(double size, int style = 0, bool isOcrB = false)
        {
            if (isOcrB)
            {
                return new Font(BfontArial, Convert.ToSingle(size), style);
            }
            else
            {
                return new Font(Bfont, Convert.ToSingle(size), style);
            }
        }

        /// <summary>
        /// Reads a font size from the Schrift settings. A value that can't be converted keeps the
        /// default of 10, and the result is clamped to 0 through 100, so "-3" gives 0, "250" gives
        /// 100 and "abc" gives 10. Callers treat 0 as a signal not to draw the element.
        /// </summary>
        public static float GetFontSize(SettingsFactory.Keys key)
        {
            float fontsize = 10;

            try
            {
                fontsize = Convert.ToSingle(SettingsFactory.Get(SettingsFactory.Tops.Schrift, key, ""));
            }
            catch
            {
            }

            if (fontsize < 0)
            {
                fontsize = 0;
            }

            if (fontsize > 100)
            {
                fontsize = 100;
            }

            return fontsize;
        }

        /// <summary>
        /// Adds a row spanning all columns that holds a right-aligned single rule of the given
        /// width, built by GetLineTable with only a top border.
        /// </summary>
        public void AddLineCell(PdfPTable table, int colums, float width)
        {
            PdfPCell c1 = new PdfPCell(GetLineTable(0.25f, 0f, width));
            c1.BorderWidth = 0f;
            c1.PaddingLeft = 0;
            c1.Colspan = colums;
            c1.UseAscender = true;
            table.AddCell(c1);
        }

        /// <summary>
        /// Works like AddLineCell, but the cell has top and bottom borders 2 points apart, which
        /// gives a double rule.
        /// </summary>
        public void AddDoubleLineCell(PdfPTable table, int colums, float width)
        {
            PdfPCell c1 = new PdfPCell(GetLineTable(0.25f, 0.25f, width));
            c1.BorderWidth = 0f;
            c1.PaddingLeft = 0;
            c1.Colspan = colums;
            c1.UseAscender = true;
            table.AddCell(c1);
        }

        /// <summary>
        /// Builds a one-cell table of fixed width whose only visible parts are its top and bottom
        /// borders. The cell is 0.25 point high for a single rule and 2 points high when a bottom
        /// border is given.
        /// </summary>
        public PdfPTable GetLineTable(float top, float bottom, float width)
        {
            PdfPTable lineTable = new PdfPTable(1);
            lineTable.HorizontalAlignment = Element.ALIGN_RIGHT;
            lineTable.TotalWidth = width;
            lineTable.LockedWidth = true;
            lineTable.DefaultCell.BorderWidth = 0f;
            lineTable.DefaultCell.PaddingBottom = 0f;
            lineTable.SpacingBefore = 0f;
            lineTable.SpacingAfter = 0f;
            
            //Setting header Cell and inserting into Table 
            PdfPCell c = new PdfPCell();

            if (bottom == 0f)
            {
                c.FixedHeight = 0.25f;
            }
            else
            {
                c.FixedHeight = 2f;
            }

            c.Padding = 0;
            c.BorderWidthLeft = 0;
            c.BorderWidthRight = 0;
            c.BorderWidthTop = top;
            c.BorderWidthBottom = bottom;
            c.UseAscender = false;
           

            lineTable.AddCell(c);
            return lineTable;
        }

        /// <summary>
        /// Builds an invisible one-cell table of fixed height that serves as a vertical spacer in
        /// the flow. Only its height matters, so callers pass a width of 1 point.
        /// </summary>
        public PdfPTable GetSpaceTable(float height, float width)
        {
            PdfPTable lineTable = new PdfPTable(1);
            lineTable.HorizontalAlignment =  Element.ALIGN_RIGHT;
            lineTable.TotalWidth = width;
            lineTable.LockedWidth = true;
            lineTable.SpacingBefore = 0f;
            lineTable.SpacingAfter = 0f;

            PdfPCell c = new PdfPCell();
            c.FixedHeight = height;

            c.Padding = 0;            
            c.Border = 0;
            
            c.UseAscender = true;
            lineTable.AddCell(c);
            return lineTable;
        }

        /// <summary>
        /// Adds a plain-text cell without tag parsing; only {nl} is turned into a line break.
        /// Border width, paddings, alignment and a font style of 0 to 3 are set explicitly. Nothing
        /// is added at a font size of zero or less, so a table built only from these cells stays
        /// empty when its size setting is 0.
        /// </summary>
        public void AddCellHeader(PdfPTable table, string text, float fontsize, int colspan = 0,
            int pendingTop = 2, int fontstyle = 0, float borderwidth = 0f, float pendingLeft = 0, float pendingRight = 0, float pendingBottom = 2, int align = 0)
        {
            if (fontsize > 0)
            {
                PdfPCell c1 = new PdfPCell(new Phrase(new Paragraph(text.Replace("{nl}", Environment.NewLine),
                    GetFont(fontsize, fontstyle))));

                c1.BorderWidth = borderwidth;
                c1.UseAscender = true;
                c1.Colspan = colspan;

                c1.PaddingTop = pendingTop;
                c1.PaddingBottom = pendingBottom;
                c1.PaddingLeft = pendingLeft;
                c1.PaddingRight = pendingRight;
                
                c1.HorizontalAlignment =  align;
                                
                table.AddCell(c1);
            }
        }

        /// <summary>
        /// Adds a cell whose text goes through createHtmlParagraph, optionally followed by an extra
        /// chunk in its own font. Leading is the font size plus 1, and borders and padding follow
        /// the current _tableStyle. Returns the summed chunk width of the paragraph in points, or 0
        /// when the font size is zero or less and no cell is added.
        /// </summary>
        public float AddCell(PdfPTable table, string text, float fontsize,
            int align = Element.ALIGN_LEFT, int colspan = 0, float topborder = 0f, float bottomborder = 0f, float toppending = 0f,
            Chunk addchunk = null)
        {
            if (fontsize > 0)
            {
                var p = createHtmlParagraph(text, fontsize);

                if (addchunk != null)
                {
                   p.Add(addchunk);
                }

                PdfPCell c1 = new PdfPCell(p);
                
                c1.SetLeading(fontsize + 1, 0);
                c1.HorizontalAlignment = align;
                
                if (_tableStyle == TableStyle.Rahmen)
                {
                    c1.PaddingLeft = 2;
                    c1.PaddingRight = 2; 
                    c1.BorderWidth = 0.25f;
                    c1.PaddingTop = 4;
                    c1.PaddingBottom = 4;
                }

                if (_tableStyle == TableStyle.OhneRahmen)
                {
                    c1.PaddingLeft = 2;
                    c1.PaddingRight = 2;
                    c1.BorderWidth = 0;
                    c1.PaddingTop = 4 + toppending;
                    c1.PaddingBottom = 4;
                }

                // Linien ignores toppending and draws only the top and bottom border widths passed
                // in.
                if (_tableStyle == TableStyle.Linien)
                {
                    c1.PaddingLeft = 2;
                    c1.PaddingRight = 2;

                    c1.BorderWidthLeft = 0;
                    c1.BorderWidthRight = 0;
                    c1.BorderWidthTop = topborder;
                    c1.BorderWidthBottom = bottomborder;

                    c1.PaddingTop = 4;
                    c1.PaddingBottom = 4;
                }

                // Costum pads by toppending above and by 4 plus toppending below, so a toppending
                // of 15 gives 15 and 19 points.
                if (_tableStyle == TableStyle.Costum)
                {
                    c1.PaddingLeft = 2;
                    c1.PaddingRight = 2;
                    c1.BorderWidthLeft = 0;
                    c1.BorderWidthRight = 0;
                    c1.BorderWidthTop = topborder;
                    c1.BorderWidthBottom = bottomborder;

                    c1.PaddingTop = toppending;
                    c1.PaddingBottom = 4 + toppending;
                }
  
                c1.UseAscender = true;
                c1.Colspan = colspan;
                table.AddCell(c1);

                return GetWidthOfP(p);
            }
            return 0;
        }

        /// <summary>
        /// Maps a template file name to a table style, the visible blocks and the document type.
        /// Invoice templates show the info and item tables without a signature, and quote templates
        /// add the signature. The letter shows only text and signature, and the ESR template
        /// switches Create to the payment slip layout. The suffix Nothing gives OhneRahmen, Lines
        /// gives Linien and no suffix gives Rahmen. Any other name leaves every field as it was.
        /// </summary>
        public void SetTemplateStyles(string template)
        {
            _template = template;

            if (_template == "ReportRechnung.rdlc")
            {
                _tableStyle = TableStyle.Rahmen;
                _isInfoTabelle = true;
                _isProdukteTabelle = true;
                _isUnterschrift = false;

                _documentTyp = DocumentTyp.Rechnung;
            }

            if (_template == "ReportRechnungNothing.rdlc")
            {
                _tableStyle = TableStyle.OhneRahmen;
                _isInfoTabelle = true;
                _isProdukteTabelle = true;
                _isUnterschrift = false;
                
                _documentTyp = DocumentTyp.Rechnung;
            }

            if (_template == "ReportRechnungLines.rdlc")
            {
                _tableStyle = TableStyle.Linien;
                _isInfoTabelle = true;
                _isProdukteTabelle = true;
                _isUnterschrift = false;

                _documentTyp = DocumentTyp.Rechnung;
            }

            if (_template == "ReportOfferte.rdlc")
            {
                _tableStyle = TableStyle.Rahmen;
                _isInfoTabelle = true;
                _isProdukteTabelle = true;
                _isUnterschrift = true;

                _documentTyp = DocumentTyp.Offerte;
            }

            if (_template == "ReportOfferteNothing.rdlc")
            {
                _tableStyle = TableStyle.OhneRahmen;
                _isInfoTabelle = true;
                _isProdukteTabelle = true;
                _isUnterschrift = true;

                _documentTyp = DocumentTyp.Offerte;
            }

            if (_template == "ReportOfferteLines.rdlc")
            {
                _tableStyle = TableStyle.Linien;
                _isInfoTabelle = true;
                _isProdukteTabelle = true;
                _isUnterschrift = true;

                _documentTyp = DocumentTyp.Offerte;
            }

            if (_template == "ReportBrief.rdlc")
            {
                _tableStyle = TableStyle.Linien;
                _isInfoTabelle = false;
                _isProdukteTabelle = false;
                _isUnterschrift = true;

                _documentTyp = DocumentTyp.Brief;
            }

            if (_template == "ReportEsr.rdlc")
            {
                _tableStyle = TableStyle.Linien;
                _isInfoTabelle = false;
                _isProdukteTabelle = false;
                _isUnterschrift = false;

                _documentTyp = DocumentTyp.ESR;
            }
        }


        /// <summary>
        /// Draws an image file on the direct content beneath the page text. x is in centimetres
        /// from the left margin. y is in centimetres from below the top margin, or from the page
        /// top when inklHeader is false. width and height are in points and bound the image, which
        /// ScaleToFit fits while keeping its proportions.
        /// </summary>
        public static void AddImage(PdfWriter writer, iTextSharp.text.Document pdf, string file, double x, double y, double width, double height, bool inklHeader = true)
        {
            try
            {
                if (File.Exists(file))
                {
                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(file);
                    var xx = pdf.LeftMargin + GetPixel(x);
                    // The lower-left corner is set height points below y. y is therefore the top
                    // edge only when the scaled image uses the full height; a shorter image ends
                    // lower.
                    var xy = pdf.PageSize.Height - GetPixel(y) - pdf.TopMargin - Convert.ToSingle(height);

                    if (!inklHeader)
                    {
                        xy = pdf.PageSize.Height - GetPixel(y) - Convert.ToSingle(height);
                    }

                    gif.SetAbsolutePosition(xx, xy);
                    gif.ScaleToFit(Convert.ToSingle(width), Convert.ToSingle(height));

                    writer.DirectContentUnder.AddImage(gif);
                }
                else if (file.Trim() != string.Empty)
                {
                    // A non-empty path to a missing file raises an exception, which the catch
                    // below turns into the missing-picture message. An empty path draws nothing
                    // and raises nothing.
                    throw new Exception("Bildnotfound");
                }
            }
            catch
            {
                // A file that exists but fails to load is reported as broken; every other failure
                // is reported as not found.
                if (File.Exists(file))
                {
                    throw new MsgException(
                        "Das ausgewählte Bild '" + file +
                        "' ist leider defekt. Bitte wählen Sie im Hauptmenü unter Verwalten->Einstellungen->Allgemein ein anderes Logo Bild aus.",
                        "Bild defekt");
                }

                throw new MsgException(
                        "Das Bild '" + file +
                        "' wurde leider nicht gefunden. Bitte im Hauptmenü unter Verwalten->Einstellungen->Allgemein das Logo Bild korrekt angeben.",
                        "Bild Pfad");

            }
        }

        /// <summary>
        /// Strokes a straight line between two points given in centimetres, with x from the left
        /// margin and y downward from the top margin. with is the line width in points.
        /// </summary>
        public void AddLine(double x, double y, double zx, double zy, double with = 0.6)
        {
            var xx = _pdf.LeftMargin + GetPixel(x);
            var xy = _pdf.PageSize.Height - GetPixel(y) - _pdf.TopMargin;
           
            var zxx = _pdf.LeftMargin + GetPixel(zx);
            var zzy = _pdf.PageSize.Height - GetPixel(zy) - _pdf.TopMargin;

            PdfContentByte cb = _writer.DirectContent;
            cb.MoveTo(xx, xy);
            cb.LineTo(zxx, zzy);
            // The line width belongs to the graphics state applied at Stroke, so setting it after
            // the path is built still takes effect.
            cb.SetLineWidth((float)with);
            cb.Stroke();
        }

        /// <summary>
        /// Formats a number with komma fixed decimals unless that hides digits. The "0.####" result
        /// is used instead when it differs and is longer. Under an en-US culture with komma 0, 12
        /// gives "12" and 12.75 gives "12.75" instead of "13". 1234 keeps the grouped "1,234",
        /// because the ungrouped text is shorter.
        /// </summary>
        public string GetZahl(decimal zahl, int komma = 2)
        {
            var text = zahl.ToString("N" + komma);
            var text2 = zahl.ToString("0.####");

            if (text != text2 && text2.Length > text.Length)
            {
                return text2;
            }

            return text;
        }

        //Font
        public static BaseFont CreateFont(string fontPath)
        {
            // Loads a font file for embedding. A file named ARIALUNI.TTF gets the Identity-H
            // Unicode encoding, and any other font gets Windows-1252, so characters outside that
            // code page only print with ARIALUNI.TTF. An IOException while loading becomes a
            // MsgException naming the file.
            try
            {
                if (Path.GetFileName(fontPath)?.ToUpper() == "ARIALUNI.TTF")
                {
                    return BaseFont.CreateFont(fontPath, BaseFont.IDENTITY_H, true);
                }

                return BaseFont.CreateFont(fontPath, BaseFont.CP1252, true);
            }
            catch (IOException)
            {
                throw new MsgException("Die Schrift '" + Path.GetFileName(fontPath) + "' wurde nicht gefunden.",
                    "Schrift");
            }
        }

        /// <summary>
        /// Sums the widths of all chunks, which gives the text's length in points as a single
        /// unwrapped line.
        /// </summary>
        public float GetWidthOfP(Paragraph p)
        {
            float width = 0;
            foreach (Chunk c in p.Chunks)
            {               
                width = width + c.GetWidthPoint();
            }

            return width;
        }

        /// <summary>
        /// Measures the text after tag parsing, so tags add no width and bold parts are measured in
        /// the bold font.
        /// </summary>
        public float GetWidth(string text, float fontsize)
        {
            return (GetWidthOfP(createHtmlParagraph(text, fontsize)));
        }

        /// <summary>
        /// Returns the current value and then lowers the referenced one by minus, like a
        /// post-decrement. With height 8.9 and minus 0.35 it returns 8.9 and leaves 8.55. The
        /// payment slip uses it to step its lines downward.
        /// </summary>
        public double GetNewHeight(ref double height, double minus)
        {
            var result = height;
            height = height - minus;
            return result;
        }



        /// <summary>
        /// Sets the PDF metadata: the company setting as author, the given title, a fixed language
        /// of DE regardless of Sprache, and the creation date and producer.
        /// </summary>
        public static void SetPdfInfo(string titel, iTextSharp.text.Document document)
        {
            document.AddAuthor(SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Firma, ""));
            document.AddCreator("www.hersteller.example");
            document.AddTitle(titel);
            document.AddHeader("Language", "DE");
            document.AddCreationDate();
            document.AddProducer();
        }

        /// <summary>
        /// Draws the logo from the settings path at the top of a page. It is skipped after page 1
        /// when LogoOnlyFirstPage is set, when HideLogo is set, or when Dokument[0].Logo is empty,
        /// which CheckEinstellungen produces for preprinted paper. The file drawn is always the
        /// settings path, never the row's value.
        /// </summary>
        public static void WritePageLogo(PdfWriter writer, iTextSharp.text.Document document)
        {
            //Logo
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.LogoOnlyFirstPage) && writer.PageNumber > 1)
            {
                return;
            }

            if (SettingsFactory.IsTrue(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.HideLogo))
            {
                return;
            }

            //Lese das Logo
            string logo = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Logo, "");

            float logoabstand = 0;
            float logoseit = 1;
            float logohöhe = 63;
            float logobreite = 450;
            
            // Distance, height, width and top offset are parsed in that order. If one fails, it
            // and every later value keep their defaults, because the catch ends the sequence.
            try
            {
                logoabstand = float.Parse(SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.LogoAbstand, "0"));
                logohöhe = float.Parse(SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.LogoHeight, "63"));
                logobreite = float.Parse(SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.LogoWidth, "450"));
                logoseit = float.Parse(SettingsFactory.Get(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.LogoSpaceTop, "1"));
            }
            catch
            {
            }

            // The horizontal distance in points is clamped between −LeftMargin, which is the
            // page's left edge, and 50 points short of the right margin. With a 2 cm margin, a
            // distance of −100 becomes about −56.69. Height is clamped to 10 through the page
            // height, and width to 10 through the page width.
            if (logoabstand < 0 - document.LeftMargin)
            {
                logoabstand = 0 - document.LeftMargin;
            }

            if (logoabstand > (document.PageSize.Width - document.LeftMargin - document.RightMargin - 50))
            {
                logoabstand = document.PageSize.Width - document.LeftMargin - document.RightMargin - 50;
            }

            if (logohöhe < 10)
            {
                logohöhe = 10;
            }

            if (logohöhe > document.PageSize.Height)
            {
                logohöhe = document.PageSize.Height;
            }

            if (logobreite < 10)
            {
                logobreite = 10;
            }

            if (logobreite > document.PageSize.Width)
            {
                logobreite = document.PageSize.Width;
            }

            // The distance is converted back to centimetres because AddImage measures x in
            // centimetres from the left margin. logoseit is the top offset in centimetres from the
            // page top.
            if (Data.Dokument[0].Logo != "")
            {
               AddImage(writer, document, logo, GetCentimeter(logoabstand), logoseit, logobreite, logohöhe, false);
            }
        }

        /// <summary>
        /// Draws the slogan right-aligned between the margins, with its top 0.9 cm below the page
        /// top. &lt;BR&gt; becomes a line break, but no other tag is parsed. It is skipped when
        /// HideSlogan is set, when the slogan is blank, or when its size is 0.
        /// </summary>
        public static void WritePageSlogan(PdfWriter writer, iTextSharp.text.Document document)
        {
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.HideSlogan))
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(Data.Dokument[0].Slogan))
            {
                float fontslogan = GetFontSize(SettingsFactory.Keys.SloganTextSize);

                if (fontslogan > 0)
                {
                    ColumnText ct = new ColumnText(writer.DirectContent);
                    Phrase p = new Phrase(Data.Dokument[0].Slogan.Replace("<BR>", Environment.NewLine), GetFont(fontslogan));
                    var xx = document.LeftMargin;
                    var xy = document.PageSize.Height - GetPixel(0.9);
                    ct.SetSimpleColumn(p, xx, xy, document.PageSize.Width - document.RightMargin, xy - 200, fontslogan + 1, Element.ALIGN_RIGHT);
                    ct.Go();
                }
            }
        }

        /// <summary>
        /// Draws the static Titel left-aligned 0.6 cm below the page top in the page number font
        /// size. Nothing is drawn when the title is blank or the size is 0.
        /// </summary>
        public static void WritePageTitel(PdfWriter writer, iTextSharp.text.Document document)
        {
            if (!string.IsNullOrWhiteSpace(Titel))
            {
                float ft = GetFontSize(SettingsFactory.Keys.PageNrTextSize);

                if (ft > 0)
                {
                    ColumnText ct = new ColumnText(writer.DirectContent);
                    Phrase p = new Phrase(Titel, GetFont(ft));
                    var xx = document.LeftMargin;
                    var xy = document.PageSize.Height - GetPixel(0.6);
                    ct.SetSimpleColumn(p, xx, xy, xx + 800, xy - 200, ft + 1, Element.ALIGN_LEFT);
                    ct.Go();
                }
            }
        }
        
        /// <summary>
        /// Draws the company name from the settings right-aligned at the same height as
        /// WritePageTitel, so both share the top line.
        /// </summary>
        public static void WritePageFirma(PdfWriter writer, iTextSharp.text.Document document)
        {
            var f = SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Firma, "");

            if (!string.IsNullOrWhiteSpace(f))
            {
                float fontenden = GetFontSize(SettingsFactory.Keys.PageNrTextSize);

                if (fontenden > 0)
                {
                    ColumnText ct = new ColumnText(writer.DirectContent);
                    Phrase p = new Phrase(f, GetFont(fontenden));
                    var xx = document.LeftMargin;
                    var xy = document.PageSize.Height - GetPixel(0.6);
                    ct.SetSimpleColumn(p, xx, xy, document.PageSize.Width - document.RightMargin, xy - 200, fontenden + 1, Element.ALIGN_RIGHT);
                    ct.Go();
                }
            }
        }

        /// <summary>
        /// Draws the document id at the left margin, 21 points above the page bottom. It is skipped
        /// whenever EsrOnePage or EsrMahnungOnePage is set, for any document, and also when the id
        /// is blank or the page number font size is 0.
        /// </summary>
        public static void WritePageDocId(PdfWriter writer, iTextSharp.text.Document document)
        {
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Esr, SettingsFactory.Keys.EsrOnePage))
            {
                //Kein Dok Id bei zahlungsteil page schreiben
                return;
            }

            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Esr, SettingsFactory.Keys.EsrMahnungOnePage))
            {
                //Kein Dok Id bei zahlungsteil page schreiben
                return;
            }
     
            if (!string.IsNullOrWhiteSpace(Data.Dokument[0].DocID))
            {
                //Seitennummerierung
                float fontenden = GetFontSize(SettingsFactory.Keys.PageNrTextSize);

                if (fontenden > 0)
                {
                    ColumnText ct = new ColumnText(writer.DirectContent);
                    Phrase p = new Phrase(Data.Dokument[0].DocID, GetFont(fontenden));
                    var xx = document.LeftMargin;
                    var xy = document.PageSize.GetBottom(21);
                    ct.SetSimpleColumn(p, xx, xy, xx + 350, xy - 30, 0, Element.ALIGN_LEFT);
                    ct.Go();
                }
            }
        }

        /// <summary>
        /// Draws the current date and time at the left margin, 21 points above the page bottom, in
        /// the same spot WritePageDocId uses.
        /// </summary>
        public static void WritePageDate(PdfWriter writer, iTextSharp.text.Document document)
        {
           //Seitennummerierung
            string datum = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
            float fontenden = GetFontSize(SettingsFactory.Keys.PageNrTextSize);

            if (fontenden > 0)
            {
                ColumnText ct = new ColumnText(writer.DirectContent);
                Phrase p = new Phrase(datum, GetFont(fontenden));

                var xx = document.LeftMargin;
                var xy = document.PageSize.GetBottom(21);

                ct.SetSimpleColumn(p, xx, xy, xx + 350, xy - 30, 0, Element.ALIGN_LEFT);
                ct.Go();
            }  
        }

        /// <summary>
        /// Draws "Seite N von " in the current language, centred 21 points above the page bottom,
        /// and places the template right after it. A template's content can be written after the
        /// template is placed, so WritePageTemplate can fill in the total once the page count is
        /// known. Skipped when HideSeitenNr or either one-page payment slip setting is set, or when
        /// the size is 0.
        /// </summary>
        public static void WritePageNr(PdfWriter writer, iTextSharp.text.Document document, PdfTemplate template, BaseFont bfont)
        {
            if (SettingsFactory.IsTrue(SettingsFactory.Tops.SeitenEinrichten, SettingsFactory.Keys.HideSeitenNr))
            {
                return;
            }

            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Esr, SettingsFactory.Keys.EsrOnePage))
            {
                //Keine Seitennummer bei zahlungsteil page schreiben
                return;
            }

            if (SettingsFactory.IsTrue(SettingsFactory.Tops.Esr, SettingsFactory.Keys.EsrMahnungOnePage))
            {
                return;
            }

            //Seitennummerierung
            float fontenden = GetFontSize(SettingsFactory.Keys.PageNrTextSize);

            if (fontenden > 0)
            {
                //Nummerierung
                string text = SprachFactory.Get("Seite", Sprache) + " " + writer.PageNumber.ToString() + " " + SprachFactory.Get("von", Sprache) + " ";

                // The width is measured with the same font and size that draw the text, so the
                // centring and the template position match. On a 595.3-point A4 page, a 60-point
                // label starts at about 267.6.
                float len = bfont.GetWidthPoint(text, fontenden);
                float xx = document.PageSize.Width / 2 - len / 2;
                
                PdfContentByte cb = writer.DirectContent;
                cb.BeginText();
                cb.SetFontAndSize(bfont, fontenden);
                cb.SetTextMatrix(xx, document.PageSize.GetBottom(21));
                cb.ShowText(text);
                cb.EndText();
                cb.AddTemplate(template, xx + len, document.PageSize.GetBottom(21));
            }
        }

        /// <summary>
        /// Draws the first page of a PDF file at the origin beneath the page content, as a
        /// background. It does nothing unless the path is non-blank, the file exists and its
        /// extension is .pdf in any case.
        /// </summary>
        public static void ImportPageTemplate(PdfWriter writer, string file)
        {
            if (!string.IsNullOrWhiteSpace(file) && File.Exists(file) && Path.GetExtension(file).ToUpper() == ".PDF")
            {
                PdfReader reader = new PdfReader(file);
                PdfImportedPage page = writer.GetImportedPage(reader, 1);
                writer.DirectContentUnder.AddTemplate(page, 0, 0);
            }
        }

        /// <summary>
        /// Writes text into the page count template at its origin in the page number font size, and
        /// writes nothing at size 0. The font should match the one WritePageNr uses so both parts
        /// look continuous.
        /// </summary>
        public static void WritePageTemplate(PdfTemplate template, BaseFont bfont, string text)
        {
            //Seitennummerierung
            float fontenden = GetFontSize(SettingsFactory.Keys.PageNrTextSize);

            if (fontenden > 0)
            {
                template.BeginText();
                template.SetFontAndSize(bfont, fontenden);
                template.SetTextMatrix(0, 0);
                template.ShowText(text);
                template.EndText();
            }
        }
    }
}
