using System;
using System.IO;
using System.Windows.Forms;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.Models;
using Domain.Forms;
using Tests.Stammdaten;
using Xunit;

namespace Tests.Tools
{
    /// <summary>
    /// Verwalten › Tools (ToolsForm): the duplicate clean-up, which first writes an SQL backup
    /// (SqlFactory.Export) and then merges the duplicates with raw SQL; the VAT migration of 2024.
    /// </summary>
    public class ToolsTests
    {
        [Fact]
        public void DoppelteKontakte_NachSicherung_BleibtEiner_und_DieOfferteZeigtAufIhn()
        {
            Datenbank.Programmstart();
            Guid erster, doppelter, offerte;
            using (var uow = new UnitOfWork())
            {
                Kontakt Neu(long nr) => new Kontakt { KundenNr = nr, Firmenname = "Doppel AG", Name = "Meier", Vorname = "Anna", Email = "anna@doppel.example" };
                var a = Neu(82001);
                uow.Repository<Kontakt>().Insert(a);
                uow.Save();
                var b = Neu(82002);
                uow.Repository<Kontakt>().Insert(b);
                var o = new Offerte { OffertenNr = 82001, Datum = DateTime.Now, Version = 1, Kontakt = b };
                uow.Repository<Offerte>().Insert(o);
                uow.Save();
                erster = a.OID; doppelter = b.OID; offerte = o.OID;
            }
            var sicherung = DirectoryFactory.GetUserDocumentsWithProductNamePath() + "Backup_Remove_Kontakte_" + DateTime.Now.ToString("yyyyMMdd") + ".sql";
            File.Delete(sicherung);

            using (var meldungen = new Meldungen(DialogResult.Yes))
            using (var form = new ToolsForm())
            {
                form.Show();
                Dialoge.Knopf(form, "buttonRemoveDoubleKontakte");
                Assert.Equal(3, meldungen.Texte.Count);
            }

            Assert.Contains("INSERT INTO [Kontakte]", File.ReadAllText(sicherung));
            using (var uow = new UnitOfWork())
            {
                Assert.NotNull(uow.Repository<Kontakt>().GetByID(erster));
                Assert.Null(uow.Repository<Kontakt>().GetByID(doppelter));
                Assert.Equal(erster, uow.Repository<Offerte>().GetByID(offerte).Kontakt_OID);
            }
        }

        [Fact]
        public void Mwst2024_AlterSatzUmbenannt_ArtikelAufNeuemSatz()
        {
            Datenbank.Programmstart();
            Guid artikel;
            using (var uow = new UnitOfWork())
            {
                var alt = new Mwst { Prozent = 7.7m, Beschreibung = "MWST Normalsatz" };
                uow.Repository<Mwst>().Insert(alt);
                var a = new Artikel { ArtikelNr = "d10-7.7", Name = "Artikel zu 7.7%", Preis = 10m, Mwst = alt, Einheit = uow.Repository<Einheit>().GetFirst(), Waehrung = uow.Repository<Waehrung>().GetFirst() };
                uow.Repository<Artikel>().Insert(a);
                uow.Save();
                artikel = a.OID;
            }

            using (new Meldungen(DialogResult.OK))
            using (var form = new ToolsForm())
            {
                form.Show();
                Dialoge.Knopf(form, "buttonMWSTMigrate");
            }

            using (var uow = new UnitOfWork())
            {
                Assert.Equal(8.1m, uow.Repository<Artikel>().GetByID(artikel).Mwst.Prozent);
                Assert.Equal("MWST Normalsatz bis 2023", uow.Repository<Mwst>().GetFirst(m => m.Prozent == 7.7m).Beschreibung);
            }
        }
    }
}
