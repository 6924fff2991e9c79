/*
 * Exports the invoices of the current user view whose Valuta falls within the chosen day range.
 * Clicking export asks for a zip target, then builds the package in a temp folder: first a
 * semicolon-separated list of all matching invoices, then at most one stored document per invoice,
 * with an Error.txt line for each failed document. The whole temp folder is then zipped to the
 * target and opened. Any exception along the way is shown in an ExceptionForm.
 */
#region Imports

using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Core;
using Core.Controls;
using Core.Document;
using Core.Forms;
using Core.IO;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;

#endregion

namespace Domain.Forms
{
    public partial class TreuhanderExportForm : BaseForm
    {
        #region Constructors and Destructors

        public TreuhanderExportForm()
        {
            logKonstruktor();
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Styling runs between SuspendLayout and ResumeLayout so the controls lay out once. The
        /// pickers then load their values, matching the save in ButtonClose_Click, and the export
        /// button takes focus.
        /// </summary>
        private void BuchhaltungForm_Load(object sender, EventArgs e)
        {
            logLoad();

            StyleFactory.SetWindowColor(this);
            SuspendLayout();
            SprachFactory.SetControlText(Controls);
            StyleFactory.SetControlStyles(Controls);
            StyleFactory.SetButtonStyles(buttonClose, StyleFactory.ImageTyp.Metro, StyleFactory.ImageSize.Small, 0);
            StyleFactory.SetButtonStyles(buttonExport, StyleFactory.ImageTyp.Coins, StyleFactory.ImageSize.Medium, 0);
            ResumeLayout();

            loadDateTimePickerValue(primeDateTimePickerStart);
            loadDateTimePickerValue(primeDateTimePickerEnd);

            buttonExport.Select();
        }

        private void ExportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            logClosed();
        }

        private void ButtonExport_Click(object sender, EventArgs e)
        {
            try
            {
                using var dlg = new SaveFileDialog
                {
                    InitialDirectory = Application.StartupPath,
                    CheckFileExists = false,
                    CheckPathExists = true,
                    Title = "Treuhänder Export",
                    FileName = "TreuhaenderExport",
                    Filter = "Zipfile (*.zip)|*.zip"
                };

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    var getFilename = dlg.FileName;
                    var file = dlg.FileName;
                    string tempPath;

                    // An existing archive at the target is removed first. If that fails, for
                    // example because the file is open, the error becomes a message asking the
                    // user to close it.
                    try
                    {
                        if (File.Exists(file))
                            File.Delete(file);
                    }
                    catch (Exception)
                    {
                        throw new MsgException(string.Format("Bitte schliessen Sie offene Datei:[nl]'{0}'", Path.GetFileName(file)), "Datei schliessen");
                    }

                    #region Zip

                    tempPath = DirectoryFactory.GetTempPath();

                    // Going through the short date string drops the time of day, so von is
                    // midnight of the start day. bis is pushed to 23:59:59 so the whole end day
                    // counts: an end on the 31st becomes the 31st at 23:59:59.
                    var von = DateTime.Parse(primeDateTimePickerStart.Value.ToShortDateString());
                    var bis = DateTime.Parse(primeDateTimePickerEnd.Value.ToShortDateString());
                    bis = bis.AddHours(23);
                    bis = bis.AddMinutes(59);
                    bis = bis.AddSeconds(59);

                    var rechnungen = _unitOfWork.Context.Set<Rechnung>()
                        .Where(o => o.UserView == UnitOfWork.UserView && o.Valuta >= von && o.Valuta <= bis)
                        .OrderByDescending(o => o.Valuta).ProjectTo<RechnungExportDTO>().ToList();

                    // The writer is disposed before zipping so the list is fully on disk when the
                    // temp folder is packed.
                    var csv = new CsvFactory(";");
                    try
                    {
                        csv.InitWrite(Path.Combine(tempPath, "Rechnungsliste.csv"));
                        csv.WriteHeader<RechnungExportDTO>();
                        csv.WriteAll(rechnungen);
                    }
                    finally
                    {
                        csv.Dispose();
                    }

                    var documentFactory = new DocumentFactory(_unitOfWork);

                    foreach (var rechnung in rechnungen)
                    {
                        // Documents carrying the invoice number come newest first and ESR
                        // documents are skipped. Both outcomes break, so only the first other
                        // document is tried, and each invoice adds at most one file or one
                        // Error.txt line. An invoice with no such document adds neither.
                        var documents = _unitOfWork.Repository<Document>().Get(g => g.Nummer == rechnung.RechnungsNr, o => o.OrderByDescending(x => x.Datum), "");
                        foreach (var dokument in documents)
                        {
                            if (dokument.Typ == "ESR")
                                continue;

                            try
                            {
                                documentFactory.ExportTo(dokument.OID, tempPath);
                                break;
                            }
                            catch
                            {
                                File.AppendAllText(Path.Combine(tempPath, "Error.txt"), "Die Rechnung mit der Nummer " + dokument.Nummer + " konnte nicht gefunden werden." + Environment.NewLine);
                                break;
                            }
                        }
                    }

                    ZipFactory.Create(tempPath, getFilename);

                    Cursor.Current = Cursors.Default;
                    FileStart.Start(getFilename);

                    #endregion
                }
            }

            catch (Exception ex)
            {
                using (var exceptionForm = new ExceptionForm(ex, "beim Treuhänderexport")) exceptionForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Picker values are saved only on this path. Escape also reaches it through CancelButton,
        /// but closing by the title bar does not.
        /// </summary>
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            saveDateTimePickerValue(primeDateTimePickerStart);
            saveDateTimePickerValue(primeDateTimePickerEnd);
            Close();
        }
    }
}
