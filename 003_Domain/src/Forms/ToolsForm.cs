/*
 * Runs maintenance jobs from a Tools dialog: a VAT migration through MwstRepository, and duplicate
 * cleanup for lookup tables, contacts and articles. Each cleanup button first exports an SQL
 * backup, asks for confirmation, then calls RemoveDuplicate once per table. RemoveDuplicate asks
 * the repository for pairs of duplicate OIDs and hands each pair to RemoveDuplicateSql. That
 * method points every referencing row at one OID of the pair and deletes the other, filtered by
 * UnitOfWork.UserView. All repositories and raw SQL go through the single static unit of work.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Forms;
using Core.Utilities;
using Core.Controls;
using DataAccess.DAL;
using Domain.Domains;

namespace Domain.Forms
{
    public partial class ToolsForm : Form
    {
        /// <summary>
        /// Static, so every ToolsForm instance and every repository created here share one unit of
        /// work and its context.
        /// </summary>
        private static readonly IUnitOfWork _unitOfWork = new UnitOfWork();
        public ToolsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Styles and translates the controls on load, then gives each action button its large
        /// icon.
        /// </summary>
        private void Tools_Load(object sender, EventArgs e)
        {
            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(Controls);
            StyleFactory.SetControlStyles(Controls);
            StyleFactory.SetButtonStyles(buttonMWSTMigrate, StyleFactory.ImageTyp.Tax, StyleFactory.ImageSize.Large);
            StyleFactory.SetButtonStyles(buttonRemoveDouble, StyleFactory.ImageTyp.NotFolder, StyleFactory.ImageSize.Large);
            StyleFactory.SetButtonStyles(buttonRemoveDoubleArtikel, StyleFactory.ImageTyp.Artikel, StyleFactory.ImageSize.Large);
            StyleFactory.SetButtonStyles(buttonRemoveDoubleKontakte, StyleFactory.ImageTyp.Company, StyleFactory.ImageSize.Large);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs with no backup or confirmation, unlike the cleanup buttons.
        /// </summary>
        private void buttonMWSTMigrate_Click(object sender, EventArgs e)
        {
            var mwstRepository = new MwstRepository(_unitOfWork);
            mwstRepository.MwstMigrate2024();
        }

        private void buttonRemoveDouble_Click(object sender, EventArgs e)
        {
            // The backup is exported before the Yes/No question, so it is written even when the
            // user then declines.
            PrimeMsgBox.Show("Es wird zuerst eine Sicherung erstellt{nl}bevor die doppelten Einträge entfernt werden.",
                            "Sicherung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Cursor.Current = Cursors.WaitCursor;
            // The file name carries a yyyyMMdd stamp, so runs on the same day produce the same
            // file name.
            SqlFactory.Export(DirectoryFactory.GetUserDocumentsWithProductNamePath() + "Backup_Remove_Verwaltung_" + DateTime.Now.ToString("yyyyMMdd") + ".sql");
            Cursor.Current = Cursors.Default;
            if (PrimeMsgBox.Show("Wollen Sie wirklich die doppelten Einträge entfernen?", "Bereinigung",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Tables holding a foreign key to units, currencies and VAT rates; each of the
                // three calls below repoints all three tables.
                var rechnung_fk = new List<string>() { "RechnungArtikels", "OffertArtikels", "Artikels" };
                //Einheiten 
                RemoveDuplicate(new EinheitRepository(_unitOfWork), rechnung_fk, "Einheiten", "Einheit_OID");
                //Waehrungen 
                RemoveDuplicate(new WaehrungRepository(_unitOfWork), rechnung_fk, "Waehrungen", "Waehrung_OID");
                //Mwst 
                RemoveDuplicate(new MwstRepository(_unitOfWork), rechnung_fk, "Mwst", "Mwst_OID");

                //ZahlungsArt 
                rechnung_fk = new List<string>() { "Rechnungen" };
                // Payment type, delivery type, delivery status and invoice status are referenced
                // only from Rechnungen.
                RemoveDuplicate(new ZahlungsArtRepository(_unitOfWork), rechnung_fk, "ZahlungsArt", "ZahlungsArt_OID");
                //LieferArt 
                RemoveDuplicate(new LieferArtRepository(_unitOfWork), rechnung_fk, "LieferArt", "LieferArt_OID");

                //LieferStatus  
                RemoveDuplicate(new LieferStatusRepository(_unitOfWork), rechnung_fk, "LieferStatus", "LieferStatus_OID");

                //RechnungStatus  
                RemoveDuplicate(new RechnungStatusRepository(_unitOfWork), rechnung_fk, "RechnungStatus", "RechnungStatus_OID");

                //OffertenStatus   
                rechnung_fk = new List<string>() { "Offerten" };
                // Quote status is referenced only from Offerten.
                RemoveDuplicate(new OffertenStatusRepository(_unitOfWork), rechnung_fk, "OffertenStatus", "OffertenStatus_OID");


                Cursor.Current = Cursors.Default;
                PrimeMsgBox.Show("Es wurden alle doppelten Einträge bereinigt.", "Bereinigung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The repository is dynamic, so GetDuplicateData and RefreshContext are bound at run time,
        /// and a repository without them throws only when this runs. If no duplicates are found, no
        /// SQL runs, but the context is still refreshed.
        /// </summary>
        public static void RemoveDuplicate(dynamic repository, List<string> fktabels, string tabel, string fk)
        {
            repository.GetDuplicateData(out List<Guid> oldOIDs, out List<Guid> newOIDs);
            // The two lists are paired by index: the entry at oldOIDs[i] is kept and newOIDs[i] is
            // removed. newOIDs must therefore have at least as many entries as oldOIDs.
            for (int i = 0; i < oldOIDs.Count; i++)
            {
                RemoveDuplicateSql(fktabels, tabel, fk, oldOIDs[i], newOIDs[i]);
            }
            // Called once per table after all raw SQL for it has run.
            repository.RefreshContext();
        }

        /// <summary>
        /// With fktabels { "Rechnungen" }, fk "ZahlungsArt_OID", oldOID A and newOID B, this runs
        /// one UPDATE on Rechnungen setting ZahlungsArt_OID from B to A. It then runs a DELETE of
        /// row B in ZahlungsArt, both limited to the current UserView.
        /// </summary>
        public static void RemoveDuplicateSql(List<string> fktabels, string tabel, string fk, Guid oldOID, Guid newOID)
        {
            string SQLcmd;
            foreach (var fktabel in fktabels)
            {
                // Rows pointing at newOID are moved to oldOID; the table name is bracketed, but
                // the column name is inserted as is.
                SQLcmd = "UPDATE [" + fktabel + "] SET " + fk + " = '" + oldOID + "'"
                       + " WHERE " + fk + " = '" + newOID + "'"
                       + " AND UserView = '" + UnitOfWork.UserView + "';";

                _unitOfWork.ExecuteSqlCommand(SQLcmd);
                Console.WriteLine(SQLcmd);
            }

            // The delete runs only after every referencing table has been repointed, so no updated
            // row is left pointing at the deleted OID.
            SQLcmd = "DELETE FROM [" + tabel + "]"
                   + " WHERE OID = '" + newOID + "'"
                   + " AND UserView = '" + UnitOfWork.UserView + "';";
            _unitOfWork.ExecuteSqlCommand(SQLcmd);
            Console.WriteLine(SQLcmd);
        }

        private void buttonRemoveDoubleKontakte_Click(object sender, EventArgs e)
        {
            PrimeMsgBox.Show("Es wird zuerst eine Sicherung erstellt{nl}bevor die doppelten Einträge entfernt werden.",
                            "Sicherung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Cursor.Current = Cursors.WaitCursor;
            SqlFactory.Export(DirectoryFactory.GetUserDocumentsWithProductNamePath() + "Backup_Remove_Kontakte_" + DateTime.Now.ToString("yyyyMMdd") + ".sql");
            Cursor.Current = Cursors.Default;
            if (PrimeMsgBox.Show("Wollen Sie wirklich die doppelten Einträge entfernen?", "Bereinigung",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Contacts are referenced from both invoices and quotes.
                var rechnung_fk = new List<string>() { "Rechnungen", "Offerten" };
                //Kontakt 
                RemoveDuplicate(new KontaktRepository(_unitOfWork), rechnung_fk, "Kontakte", "Kontakt_OID");

                Cursor.Current = Cursors.Default;
                PrimeMsgBox.Show("Es wurden alle doppelten Einträge bereinigt.", "Bereinigung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void buttonRemoveDoubleArtikel_Click(object sender, EventArgs e)
        {
            PrimeMsgBox.Show("Es wird zuerst eine Sicherung erstellt{nl}bevor die doppelten Einträge entfernt werden.",
                            "Sicherung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Cursor.Current = Cursors.WaitCursor;
            SqlFactory.Export(DirectoryFactory.GetUserDocumentsWithProductNamePath() + "Backup_Remove_Artikel_" + DateTime.Now.ToString("yyyyMMdd") + ".sql");
            Cursor.Current = Cursors.Default;
            if (PrimeMsgBox.Show("Wollen Sie wirklich die doppelten Einträge entfernen?", "Bereinigung",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Articles are referenced from invoice and quote line items.
                var rechnung_fk = new List<string>() { "RechnungArtikels", "OffertArtikels" };
                //Artikel 
                RemoveDuplicate(new ArtikelRepository(_unitOfWork), rechnung_fk, "Artikels", "Artikel_OID");

                Cursor.Current = Cursors.Default;
                PrimeMsgBox.Show("Es wurden alle doppelten Einträge bereinigt.", "Bereinigung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
