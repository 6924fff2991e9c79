using System;
using System.Linq;
using Core.Fields;
using Core.License;
using Core.Settings;
using Core.Utilities;
using DataAccess.DAL;
using Domain.Domains;
using Xunit;

namespace Tests.Start
{
    /// <summary>
    /// The start path of FormMain on a new database: the first UnitOfWork creates the schema,
    /// SprachFactory.Load hands SettingsFactory its unit of work, InitSettings seeds the settings
    /// and the demo data, and the three lists of the main window load.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void ErsterStart_SeedetEinstellungen_und_LaedtDieDreiListen()
        {
            var uow = Datenbank.Programmstart();

            Assert.True(SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht));
            Assert.NotEmpty(FieldFactory.GetFieldList(FieldFactory.FieldList.Rechnung));
            Assert.NotNull(new RechnungRepository(uow).GetListView("all"));
            Assert.NotNull(new OfferteRepository(uow).GetListView("all"));
            Assert.NotNull(new DocumentRepository(uow).GetListView("90"));
        }

        [Fact]
        public void NeueInstallation_IstDemo_15Tage_und_BleibtEsBeimZweitenStart()
        {
            Datenbank.Init();
            Datenbank.LizenzLoeschen();
            var lic = new License();
            var heute = DateTime.Today;
            Assert.Equal(LicenseTyp.LicTyp.Demo, lic.LicenseKey.Typ);
            Assert.Equal(heute.AddDays(15), lic.LicenseKey.End);

            // A second start reads the stored trial: same key, no new trial.
            var zweiter = new License();
            Assert.Equal(lic.LicenseKey.KeyID, zweiter.LicenseKey.KeyID);
            Assert.Equal(heute.AddDays(15), zweiter.LicenseKey.End);
        }
    }
}
