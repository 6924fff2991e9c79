/*
 * Keeps the register of produced business documents and runs the actions on them. Add records a
 * file once per name and day and mirrors it to cloud storage. Open, Export, ExportTo and Mail
 * resolve the local file through GetPath; in cloud mode, they download a missing file from the
 * blob named by the user's company plus type and file name. Del removes the cloud copy, tolerating
 * failure, and then the record; all database access goes through the injected unit of work.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Core.Forms;
using Core.IO;
using Core.Login;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.Models;

namespace Core.Document
{
    public class DocumentFactory
    {
        private static readonly LogFactory _log = new LogFactory(MethodBase.GetCurrentMethod()?.DeclaringType);

        private readonly IUnitOfWork _unitOfWork;

        public DocumentFactory(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public void Add(string typ, long nummer, string version, string id, string file)
        {
            var name = Path.GetFileName(file);
            // Keeps only the day: a call at 14:35 yields today at 00:00 after the round trip
            // through the current culture's short date string, so equal names on one day compare
            // equal.
            var datum = DateTime.Parse(DateTime.Now.ToShortDateString());
            var repo = _unitOfWork.Repository<DataAccess.Models.Document>();

            // Checked first with Any and then with AnyLocal on the same repository. A record is
            // created only when neither finds this name on this day, so repeated Add calls on one
            // day keep a single entry.
            if (!repo.Any(d => d.Name == name && d.Datum == datum))
                if (!repo.AnyLocal(d => d.Name == name && d.Datum == datum))
                {
                    var document = repo.Create();
                    document.OID = Guid.NewGuid();
                    document.Typ = FileFactory.CleanName(typ);
                    document.Nummer = nummer;
                    // Removes the "ID: " prefix, e.g. "ID: 4711" is stored as "4711".
                    document.ID = id.Replace("ID: ", "");
                    document.Name = name;
                    // Stored without the startup path, so GetPath can rebuild it under the current
                    // startup directory.
                    document.File = DirectoryFactory.RemoveStartupPath(file);
                    document.Version = version;
                    document.Datum = datum;
                    repo.Insert(document);
                }

            // Cloud-Upload
            if (UnitOfWork.IsCloud())
            {
                var azure = new AzureStorageFactory();
                // The blob name is the cleaned type, a slash and the file name, under the user's
                // Firma. The other methods rebuild it from the stored Typ, which already holds the
                // cleaned type.
                azure.UploadBlob(LoginFactory.GetUser().UserGroup.Firma, FileFactory.CleanName(typ) + "/" + name, file);
            }
        }

        public void Open(Guid oid)
        {
            var document = _unitOfWork.Repository<DataAccess.Models.Document>().GetByID(oid);
            if (document != null)
            {
                var file = GetPath(document.File);
                // The local copy wins; a cloud download writes to this same path, so later calls
                // find the file locally.
                if (File.Exists(file))
                    FileStart.Start(file);

                else if (UnitOfWork.IsCloud())
                {
                    var azure = new AzureStorageFactory();
                    azure.DownloadBlob(LoginFactory.GetUser().UserGroup.Firma, document.Typ + "/" + document.Name, file);
                    if (File.Exists(file))
                        FileStart.Start(file);
                    else
                        PrimeMsgBox.Show($"Die Datei '{file}' wurde leider nicht gefunden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else
                    PrimeMsgBox.Show($"Die Datei '{file}' wurde leider nicht gefunden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void Export(Guid oid)
        {
            var document = _unitOfWork.Repository<DataAccess.Models.Document>().GetByID(oid);
            if (document != null)
            {
                var sourceFile = GetPath(document.File);
                // Downloads the file when it is missing, then checks again, because cloud mode may
                // be off or the blob may not arrive. Only a file that exists is offered for
                // saving.
                if (!File.Exists(sourceFile))
                {
                    if (UnitOfWork.IsCloud())
                    {
                        var azure = new AzureStorageFactory();
                        azure.DownloadBlob(LoginFactory.GetUser().UserGroup.Firma, document.Typ + "/" + document.Name, sourceFile);
                    }

                    if (!File.Exists(sourceFile))
                    {
                        PrimeMsgBox.Show($"Die Datei '{sourceFile}' wurde leider nicht gefunden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                using (var sfddialog = new SaveFileDialog())
                {
                    sfddialog.InitialDirectory = Application.StartupPath;
                    sfddialog.CheckFileExists = false;
                    sfddialog.CheckPathExists = true;
                    sfddialog.Title = @"PDF Export";
                    sfddialog.FileName = document.Name;
                    sfddialog.Filter = @"Pdf (*.pdf)|*.pdf";
                    if (sfddialog.ShowDialog() == DialogResult.OK)
                    {
                        var requestFileName = sfddialog.FileName;
                        try
                        {
                            // An existing target is deleted first, because File.Copy without overwrite
                            // fails on an existing file. If deleting throws, e.g. because the file is
                            // open, the user is asked to close it and nothing is copied.
                            if (File.Exists(requestFileName))
                                File.Delete(requestFileName);
                        }
                        catch
                        {
                            PrimeMsgBox.Show($"Bitte schliessen Sie offene Datei:[nl]'{Path.GetFileName(requestFileName)}'", "Datei schliessen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        File.Copy(sourceFile, requestFileName);
                    }
                }
            }
        }

        public void ExportTo(Guid oid, string dir)
        {
            var document = _unitOfWork.Repository<DataAccess.Models.Document>().GetByID(oid);
            if (document != null)
            {
                var sourceFile = GetPath(document.File);
                if (!File.Exists(sourceFile))
                {
                    if (UnitOfWork.IsCloud())
                    {
                        var azure = new AzureStorageFactory();
                        azure.DownloadBlob(LoginFactory.GetUser().UserGroup.Firma, document.Typ + "/" + document.Name, sourceFile);
                    }

                    if (!File.Exists(sourceFile))
                    {
                        PrimeMsgBox.Show($"Die Datei '{sourceFile}' wurde leider nicht gefunden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                var requestFileName = Path.Combine(dir, document.Name);
                // Uses the stored file name inside dir; File.Copy without overwrite throws when
                // dir already holds a file of that name.
                File.Copy(sourceFile, requestFileName);
            }
        }

        public void Mail(Guid oid)
        {
            var document = _unitOfWork.Repository<DataAccess.Models.Document>().GetByID(oid);
            if (document != null)
            {
                var file = GetPath(document.File);
                // Without cloud mode, a missing file ends here with a message; in cloud mode it is
                // downloaded to the same path before being attached.
                if (!File.Exists(file))
                {
                    if (UnitOfWork.IsCloud())
                    {
                        var azure = new AzureStorageFactory();
                        azure.DownloadBlob(LoginFactory.GetUser().UserGroup.Firma, document.Typ + "/" + document.Name, file);
                        if (!File.Exists(file))
                        {
                            PrimeMsgBox.Show($"Die Datei '{file}' wurde leider nicht gefunden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else
                    {
                        PrimeMsgBox.Show($"Die Datei '{file}' wurde leider nicht gefunden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                var mail = new MailFactory();
                mail.AddAttachment(file);
                mail.SendMailPopup("", "");
            }
        }

        public void Del(Guid oid)
        {
            var document = _unitOfWork.Repository<DataAccess.Models.Document>().GetByID(oid);
            if (document != null)
            {
                // Cloud-Del (Fehler ignorieren),.
                if (UnitOfWork.IsCloud())
                    try
                    {
                        var azure = new AzureStorageFactory();
                        azure.DeleteBlob(LoginFactory.GetUser().UserGroup.Firma, document.Typ + "/" + document.Name);
                    }
                    catch (Exception ex)
                    {
                        // Logging instead of rethrowing lets the record be deleted below even when
                        // the blob cannot be removed.
                        _log.Error("Error Del Cloud Doc", ex);
                    }

                _unitOfWork.Repository<DataAccess.Models.Document>().Delete(document);
            }
        }

        public string GetPath(string file)
        {
            // Plain concatenation: a stored path that starts with a backslash is appended as is,
            // e.g. "\Docs\A.pdf" gives StartupPath + "\Docs\A.pdf". Any other path goes through
            // DirectoryFactory.GetRelativPath first.
            if (file.StartsWith("\\")) // directory
                return Application.StartupPath + file; // Absoluter Pfad

            return Application.StartupPath + DirectoryFactory.GetRelativPath(file, 2);
        }
    }
}
