/*
 * Keeps an invoice's bookings in step with the invoice and exports bookings to an external
 * accounting program. AddRechnungsBuchung calls WriteBuchung to insert or update one booking per
 * invoice and type, and ClearBuchungen to remove types that no longer apply. ExportBanana reads
 * account settings, builds a tab-separated import file, and starts the configured program with
 * command-line arguments so that program imports the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using AutoMapper;
using DataAccess.DAL;
using DataAccess.Models;
using DataAccess.DTO;
using Core.Utilities;
using Core.Forms;
using Core.Settings;
using System.IO;
using System.Diagnostics;


namespace Domain.Domains
{
    public class BuchungRepository : Repository<Buchung>
    {


        public BuchungRepository(IUnitOfWork unitOfWork) : base(unitOfWork.Context)
        {
            _unitOfWork = unitOfWork;
        }

        public override List<Buchung> GetAll()
        {
            return _dbSet
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Datum)
                .ToList();
        }

        public override List<Buchung> GetAllReadOnly()
        {
            return _dbSet.AsNoTracking()
                .Where(o => o.UserView == UnitOfWork.UserView)
                .OrderBy(o => o.Datum)
                .ToList();
        }


        public void AddRechnungsBuchung(Rechnung rechnung)
        {
            if (rechnung == null)
                throw new ArgumentNullException(typeof(Rechnung).Name);


            // The "Rechnung" booking is always written and carries the invoice date, while Storno
            // and Abschreibung bookings are dated with the current time.
            WriteBuchung(rechnung, "Rechnung", rechnung.Datum, rechnung.Betrag, "");

            // RechnungStatus must not be null, because its Code is read without a check. Code 300
            // keeps a Storno booking and any other code removes it; code 900 does the same for
            // Abschreibung. For example, an invoice with code 300 ends up with a Rechnung and a
            // Storno booking and no Abschreibung.
            if (rechnung.RechnungStatus.Code == 300)
                WriteBuchung(rechnung, "Storno", DateTime.Now, rechnung.Betrag, "");
            else
                ClearBuchungen(rechnung, "Storno");

            if (rechnung.RechnungStatus.Code == 900)
                WriteBuchung(rechnung, "Abschreibung", DateTime.Now, rechnung.Betrag, "");
            else
                ClearBuchungen(rechnung, "Abschreibung");
        }

        /// <summary>
        /// Upserts the single booking for an invoice and type: it looks the booking up by
        /// Rechnung_OID and Typ and creates it if none exists. The resulting text reads, for
        /// example, "Storno der Rechnung-Nr. 17", or "Rechnung mit Rechnung-Nr. 17" when the type
        /// is "Rechnung".
        /// </summary>
        public void WriteBuchung(Rechnung rechnung, string typ, DateTime datum, decimal betrag, string refnr)
        {
            string divTxt = " der ";
            if (typ == "Rechnung") divTxt = " mit ";

            // A booking staged by an earlier Update of the same unit of work is not yet in the
            // database, so the context's own bookings are looked at first.
            Expression<Func<Buchung, bool>> filter = r => r.Rechnung_OID == rechnung.OID && r.Typ == typ;
            var buchung = GetFirstLocal(filter) ?? GetFirst(filter);
            if (buchung == null)
            {
                Buchung entity = Create();

                entity.Betrag = betrag;
                entity.Datum = datum;
                entity.Referenznummer = refnr;
                entity.Typ = typ;
                entity.Text = typ + divTxt + "Rechnung-Nr. " + rechnung.RechnungsNr;
                entity.Exportiert = false;
                entity.Rechnung = rechnung;
                Insert(entity);
            }
            else
            {
                // An existing booking keeps its Datum and Exportiert flag; only the amount,
                // reference number and text are replaced.
                buchung.Betrag = betrag;
                buchung.Referenznummer = refnr;
                buchung.Text = typ + divTxt + "Rechnung-Nr. " + rechnung.RechnungsNr;
                Update(buchung);
            }
        }

        public void ClearBuchungen(Rechnung rechnung, string typ)
        {
            // Deletes every booking of that type for the invoice; an empty result deletes nothing.
            List<Buchung> list = Get(r => r.Rechnung_OID == rechnung.OID && r.Typ == typ).ToList();

            foreach (Buchung entity in list)
            {
                Delete(entity);
            }
        }


        public void ExportBanana(List<Buchung> buchungen)
        {
            if (buchungen == null)
                throw new ArgumentNullException(typeof(Buchung).Name);


            // The VAT setting decides whether every row, the header included, gets a seventh
            // VatCode column. Rows without a VAT code still get the tab, so the columns stay
            // aligned.
            bool useVat = SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht);


            string dataString = "Date\tDoc\tDocLink\tDescription\tAccountDebit\tAccountCredit\tAmount";
            if (useVat) dataString += "\tVatCode";
            dataString += "\n";


            // The import file is always buchungen.txt in the application's startup folder, and
            // each export overwrites it.
            string dataPath = Application.StartupPath + "\\" + "buchungen.txt";
            string exeString = SettingsFactory.Get(SettingsFactory.Tops.Buchhaltung, SettingsFactory.Keys.Programm, "");
            string filePath = SettingsFactory.Get(SettingsFactory.Tops.Buchhaltung, SettingsFactory.Keys.File, "");
            string vatCode = SettingsFactory.Get(SettingsFactory.Tops.Buchhaltung, SettingsFactory.Keys.MWST, "");
            string debitAckRef = SettingsFactory.Get(SettingsFactory.Tops.Buchhaltung, SettingsFactory.Keys.KontoDebitorenVerluste, "");
            string debitAck = SettingsFactory.Get(SettingsFactory.Tops.Buchhaltung, SettingsFactory.Keys.KontoDebitoren, "");
            string creditAck = SettingsFactory.Get(SettingsFactory.Tops.Buchhaltung, SettingsFactory.Keys.KontoErlöse, "");
            string debitAckAbg = SettingsFactory.Get(SettingsFactory.Tops.Buchhaltung, SettingsFactory.Keys.KontoBank, "");
            bool gtwEnabled = SettingsFactory.IsTrue(SettingsFactory.Tops.Buchhaltung, SettingsFactory.Keys.Vereinnahmt);


            // Both the program and its accounting file must exist. Otherwise an error box is shown
            // and the method returns before any file is written or any program is started.
            if (!File.Exists(exeString))
            {
                PrimeMsgBox.Show("Das Buchhaltungsprogramm '" + exeString + "' wurde nicht gefunden. Bitte korrigieren die Buchhaltungseinstellungen in den Einstellungen. Der Export wird abgebrochen.", "Buchhaltungsprogramm Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!File.Exists(filePath))
            {
                PrimeMsgBox.Show("Das Buchhaltungsfile '" + filePath + "' wurde nicht gefunden. Bitte korrigieren die Buchhaltungseinstellungen in den Einstellungen. Der Export wird abgebrochen.", "Buchhaltungsprogramm Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            foreach (Buchung buchung in buchungen)
            {
                // Each row holds the date as yyyy-MM-dd, empty Doc and DocLink columns, then Text,
                // the debit account, the credit account and Betrag, all separated by tabs.
                string datum = buchung.Datum.ToString("yyyy-MM-dd");

                // With Vereinnahmt set, only Gutschrift rows are exported, debiting
                // KontoBank and crediting KontoErlöse; every other type is skipped.
                if (gtwEnabled)
                {
                    if (buchung.Typ == "Gutschrift")
                    {
                        dataString += datum + "\t\t\t" + buchung.Text + "\t" + debitAckAbg + "\t" + creditAck + "\t" + buchung.Betrag;
                        if (useVat) dataString += "\t" + vatCode;
                        dataString += "\n";
                    }
                }
                else
                {
                    // Otherwise each type has its own account pair. Rechnung debits KontoDebitoren
                    // and credits KontoErlöse; Gutschrift debits KontoBank against
                    // KontoDebitoren; Storno reverses the Rechnung pair; Abschreibung debits
                    // KontoDebitorenVerluste against KontoDebitoren. Any other type writes no row.
                    if (buchung.Typ == "Rechnung")
                    {
                        dataString += datum + "\t\t\t" + buchung.Text + "\t" + debitAck + "\t" + creditAck + "\t" + buchung.Betrag;
                        if (useVat) dataString += "\t";
                        dataString += "\n";
                    }


                    if (buchung.Typ == "Gutschrift")
                    {
                        dataString += datum + "\t\t\t" + buchung.Text + "\t" + debitAckAbg + "\t" + debitAck + "\t" + buchung.Betrag;
                        if (useVat) dataString += "\t" + vatCode;
                        dataString += "\n";
                    }


                    if (buchung.Typ == "Storno")
                    {
                        dataString += datum + "\t\t\t" + buchung.Text + "\t" + creditAck + "\t" + debitAck + "\t" + buchung.Betrag;
                        if (useVat) dataString += "\t";
                        dataString += "\n";
                    }

                    if (buchung.Typ == "Abschreibung")
                    {
                        dataString += datum + "\t\t\t" + buchung.Text + "\t" + debitAckRef + "\t" + debitAck + "\t" + buchung.Betrag;
                        if (useVat) dataString += "\t";
                        dataString += "\n";
                    }
                }
            }

            // WriteAllText replaces any earlier file, and rows are separated by a bare line feed.
            File.WriteAllText(dataPath, dataString);


            string tableName = "Transactions";
            // The import table depends on the executable: a path ending in the checked file name
            // imports into "Buchungen", and any other path imports into "Transactions".
            if (exeString.EndsWith("BananaPlus.exe")) tableName = "Buchungen";

            string arguments = "-cmd=import -cmd_file=\"" + filePath + "\" -cmd_table=" + tableName + " -cmd_p1=\"" + dataPath + "\"";
            // Process.Start returns once the program is launched; the import itself runs in that
            // program, and this method neither waits for it nor checks its result.
            Process.Start(exeString, arguments);
        }
    }
}
