using System;
using System.IO;
using System.Windows.Forms;
using Core.Document;
using DataAccess.Models;
using Tests.Stammdaten;
using Xunit;

namespace Tests.Dokumente
{
    /// <summary>
    /// The document list of the main window: Öffnen, Mailen, Exportieren and Löschen hand the
    /// selected document to DocumentFactory (FormMain.btnDoc*_Click). The document is stored as
    /// the invoice code stores it: a PDF below the program folder.
    /// </summary>
    public class DokumenteTests
    {
        [Fact]
        public void Dokument_Oeffnen_Mailen_Exportieren_Loeschen()
        {
            var uow = Datenbank.Programmstart();
            var name = "Rechnung_Nr_81001_" + Guid.NewGuid().ToString("N") + ".pdf";
            var datei = Application.StartupPath + "\\Rechnungen\\" + name;
            Directory.CreateDirectory(Application.StartupPath + "\\Rechnungen");
            File.WriteAllText(datei, "%PDF-1.4 Rechnung 81001");
            var dokumente = new DocumentFactory(uow);
            dokumente.Add("Rechnung", 81001, "", "ID: 81001", datei);
            uow.Save();
            var oid = uow.Repository<Document>().GetFirst(d => d.Name == name).OID;
            var ziel = Path.Combine(Path.GetTempPath(), "d10-" + name);

            using (var meldungen = new Meldungen(DialogResult.OK))
            {
                dokumente.Open(oid);
                using (var mail = new MailProgramm())
                {
                    dokumente.Mail(oid);
                    Assert.Contains("Anhang: " + name, File.ReadAllText(Path.Combine(mail.WarteAufEntwurf(), "Entwurf.txt")));
                }
                Dialoge.DateiWaehlen(ziel);
                dokumente.Export(oid);
                Assert.Empty(meldungen.Texte);
            }
            Assert.Equal(File.ReadAllText(datei), File.ReadAllText(ziel));

            dokumente.Del(oid);
            uow.Save();
            Assert.Null(uow.Repository<Document>().GetByID(oid));
            File.Delete(ziel);
            File.Delete(datei);
        }
    }
}
