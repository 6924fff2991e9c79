/*
 * Merges PDFs with iTextSharp. MergePDFs appends whole documents into a new file, and MergePages
 * lays the first page of one PDF beneath the last page of another, in place. Both report failure
 * by returning false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Core.Utilities
{
    public static class PdfFactory
    {
        /// <summary>
        /// The target is created or truncated before any input is read, so a failure leaves a
        /// partial file. The document must be open before pages are added. Each reader is closed right
        /// after copying, and the catch closes the last reader opened. Closing the document in
        /// finally finishes the output. The title comes from the first input that has one.
        /// </summary>
        public static bool MergePDFs(IEnumerable<string> fileNames, string targetPdf)
        {
            var retval = true;
            using (FileStream stream = new FileStream(targetPdf, FileMode.Create))
            {
                iTextSharp.text.Document document = new iTextSharp.text.Document();
                PdfCopy pdf = new PdfCopy(document, stream);
                PdfReader reader = null;
                try
                {
                    document.Open();
                    var title = "";
                    foreach (string file in fileNames)
                    {
                        reader = new PdfReader(file);
                        if (title == "" && reader.Info.ContainsKey("Title"))
                        {
                            title = reader.Info["Title"];
                        }
                        for (int i = 1; i <= reader.NumberOfPages; i++) pdf.AddPage(pdf.GetImportedPage(reader, i));
                        reader.Close();
                    }
                    Core.Document.PdfFactory.SetPdfInfo(title, document);
                }
                catch (Exception)
                {
                    retval = false;
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
                finally
                {
                    document.Close();
                }
            }
            return retval;
        }

        /// <summary>
        /// Stamps into a temporary file, because the output can't be written to the file still
        /// being read. The result is copied over the first file only after every reader is closed.
        /// Form fields are flattened, and the imported page sits at the origin under the existing
        /// content.
        /// </summary>
        public static bool MergePages(string fistPdf, string importPdf)
        {
            PdfReader mainReader = null;
            PdfReader importReader = null;
            FileStream tempStream = null;
            try
            {
                var temp = FileFactory.GetTempPathWithFile("merge.pdf", false);
                iTextSharp.text.Document document = new iTextSharp.text.Document();
                mainReader = new PdfReader(fistPdf);
                importReader = new PdfReader(importPdf);
                var title = "";
                if (mainReader.Info.ContainsKey("Title"))
                {
                    title = mainReader.Info["Title"];
                }
                Core.Document.PdfFactory.SetPdfInfo(title, document);
                tempStream = new FileStream(temp, FileMode.Create);
                PdfStamper stamper = new PdfStamper(mainReader, tempStream);
                PdfImportedPage importPage = stamper.GetImportedPage(importReader, 1);
                stamper.GetUnderContent(mainReader.NumberOfPages).AddTemplate(importPage, 0, 0);
                stamper.FormFlattening = true;
                stamper.Close();
                document.Close();
                mainReader.Close();
                importReader.Close();
                File.Copy(temp, fistPdf, true);
                File.Delete(temp);
                return true;
            }
            catch (Exception)
            {
                if (tempStream != null)
                {
                    tempStream.Close();
                }
                if (mainReader != null)
                {
                    mainReader.Close();
                }
                if (importReader != null)
                {
                    importReader.Close();
                }
                return false;
            }
        }

    }
}
