using System;
using System.Linq;
using DataAccess.DAL;
using DataAccess.Models;
using Xunit;

namespace Tests.DataAccess
{
    public class UnitOfWorkTests
    {
        public UnitOfWorkTests() { Datenbank.Init(); }

        [Fact]
        public void KontaktMitOfferte_Speichern_Lesen_Aendern_Loeschen()
        {
            Guid kontaktOid, offerteOid;
            using (var uow = new UnitOfWork())
            {
                var kontakt = new Kontakt { KundenNr = 4711, Firmenname = "Müller AG", Name = "Müller", Notiz = "C:\\temp 😀" };
                uow.Repository<Kontakt>().Insert(kontakt);
                var offerte = new Offerte { OffertenNr = 1001, Datum = new DateTime(2026, 3, 4, 10, 11, 12, 345), Betrag = 1234.55m, Version = 1.0m, Kontakt = kontakt };
                uow.Repository<Offerte>().Insert(offerte);
                uow.Save();
                kontaktOid = kontakt.OID; offerteOid = offerte.OID;
                Assert.NotEqual(Guid.Empty, offerteOid);
                Assert.NotNull(offerte.RowVersion);
            }

            byte[] version;
            using (var uow = new UnitOfWork())
            {
                var offerte = uow.Repository<Offerte>().GetByID(offerteOid);
                Assert.Equal(1234.55m, offerte.Betrag);
                Assert.Equal(345, offerte.Datum.Millisecond);
                Assert.Equal("C:\\temp 😀", offerte.Kontakt.Notiz);
                Assert.Equal(Environment.UserName, offerte.UserCreated);
                version = offerte.RowVersion;

                offerte.Betrag = 99m;
                uow.Repository<Offerte>().Update(offerte);
                uow.Save();
                Assert.False(version.SequenceEqual(offerte.RowVersion));
            }

            using (var uow = new UnitOfWork())
            {
                Assert.Equal(99m, uow.Repository<Offerte>().GetByID(offerteOid).Betrag);
                uow.Repository<Offerte>().Delete(offerteOid);
                uow.Repository<Kontakt>().Delete(kontaktOid);
                uow.Save();
                Assert.Null(uow.Repository<Offerte>().GetByID(offerteOid));
                Assert.Null(uow.Repository<Kontakt>().GetByID(kontaktOid));
            }
        }

        [Fact]
        public void ZweiterSchreiber_AlteVersion_UeberschreibtNach_FixUpdateConcurrency()
        {
            Guid oid;
            using (var uow = new UnitOfWork())
            {
                var k = new Kontakt { Name = "Alt" };
                uow.Repository<Kontakt>().Insert(k);
                uow.Save();
                oid = k.OID;
            }
            using (var a = new UnitOfWork())
            using (var b = new UnitOfWork())
            {
                var ka = a.Repository<Kontakt>().GetByID(oid);
                var kb = b.Repository<Kontakt>().GetByID(oid);
                ka.Name = "A"; a.Save();
                kb.Name = "B"; b.Save();
            }
            using (var uow = new UnitOfWork())
                Assert.Equal("B", uow.Repository<Kontakt>().GetByID(oid).Name);
        }

        [Fact]
        public void TsqlFunktionen_GETUTCDATE_und_DB_NAME_LaufenAufMariaDb()
        {
            using (var uow = new UnitOfWork())
            {
                Assert.True(Math.Abs((uow.GetDatabaseUtcDateTime() - DateTime.UtcNow).TotalMinutes) < 5);
                Assert.Equal(Datenbank.Name, uow.GetDatabaseName());
            }
        }

        [Fact]
        public void Benutzersitzung_EinesAnderenRechners_SperrtBisZumEnde()
        {
            using (var uow = new UnitOfWork())
            {
                var gruppe = new UserGroup { Name = "Gruppe", Firma = "Firma", Ort = "Bern" };
                uow.Repository<UserGroup>().Insert(gruppe);
                uow.Repository<User>().Insert(new User { Username = "sitzung", Password = "x", Email = "a@b.ch", Vorname = "A", Name = "B", Funktion = "F", UserGroup = gruppe });
                uow.Save();
                uow.ExecuteSqlCommand("UPDATE Users SET Session = GETUTCDATE(), SessionPC = @p0, SessionID = @p1 WHERE Username = @p2", true, "PC2", "S-1-5-21-1-2-3", "sitzung");
                string pc;
                Assert.True(uow.IsUserSession("sitzung", out pc));
                Assert.Equal("PC2", pc);

                // The own heartbeat takes the session over: the same machine never blocks itself.
                UnitOfWork.UserView = Guid.NewGuid();
                string user = UnitOfWork.LoginUserName;
                UnitOfWork.LoginUserName = "sitzung";
                try
                {
                    uow.UpdateUserSession(null, EventArgs.Empty);
                    Assert.False(uow.IsUserSession("sitzung", out pc));
                    Assert.Equal(Environment.MachineName, pc);
                    uow.EndUserSession();
                    Assert.Null(uow.Context.Database.SqlQuery<DateTime?>("SELECT Session FROM Users WHERE Username = 'sitzung'").First());
                }
                finally { UnitOfWork.UserView = Guid.Empty; UnitOfWork.LoginUserName = user; UnitOfWork.IsEndSession = false; }
            }
        }

        [Fact]
        public void PrimeConfig_VonCryptFactory_WirdVonCreateConnectionStringGelesen()
        {
            Assert.Equal(Datenbank.ConnectionString, UnitOfWork.CreateConnectionString());
            Assert.False(UnitOfWork.IsCloud());
        }
    }
}
