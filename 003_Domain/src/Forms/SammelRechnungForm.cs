/*
 * Lets the user pick several invoices and merge them into one new invoice. Load fills the list,
 * restores the note text and note placement from the current user's registry, and creates the
 * repository that the create handler relies on. Create saves those settings and builds a new
 * invoice from the first selected one. It then marks each selected original with status 1200 and
 * copies its lines into the new invoice. Finally it computes the total and currency and opens the
 * result in the invoice window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataAccess.DTO;
using Core.Fields;
using Core.Settings;
using Core.Controls;
using Core.Forms;
using Core.Utilities;
using DataAccess.Models;
using Domain.Domains;

namespace Domain.Forms
{
    public partial class SammelRechnungForm : BaseForm
    {
        /// <summary>
        /// Created in Load from the shared unit of work, so buttonCreate_Click assumes Load has
        /// already run.
        /// </summary>
        private RechnungRepository _rechRep;
        #region Constructors
        public SammelRechnungForm()
        {
            logKonstruktor();
            InitializeComponent();
        }
        #endregion

        #region Form-Events
        private void SammelRechnungForm_Load(object sender, EventArgs e)
        {
            logLoad();
            loadWindowsPos();
            StyleFactory.SetWindowColor(this);
            SuspendLayout();
            SprachFactory.SetControlText(Controls);
            StyleFactory.SetControlStyles(Controls);
            StyleFactory.SetButtonStyles(this.buttonClose, StyleFactory.ImageTyp.Exit,
                                         StyleFactory.ImageSize.Middle);
            StyleFactory.SetButtonStyles(this.buttonCreate, StyleFactory.ImageTyp.Create,
                                         StyleFactory.ImageSize.Middle);
            ResumeLayout();

            groupBoxOffeneRechnungen.Controls.Add(
            HelpFactory.AddHelpBox(this.labelZusatztext,
            "Sie können hier die Variablen {Nr} und {Datum} verwenden."));

            // Falls back to the given default text when the user has never saved one.
            this.textBoxZusatztext.Text = RegistryFactory.GetCU(RegistryFactory.GetDefaultPath(), "SamRechZusatz", "Lieferschein-Nr. {Nr}");

            // Upper-casing and trimming accept differently cased or padded values; any value other
            // than DOWN, UP or NOT leaves the designer default, the bottom option, checked.
            String value = RegistryFactory.GetCU(RegistryFactory.GetDefaultPath(), "SamRechSelect", "DOWN").ToUpper().Trim();

            if (value == "DOWN") { radioButtonZusatztextUnten.Checked = true; }
            if (value == "UP") { radioButtonZusatztextOben.Checked = true; }
            if (value == "NOT") { radioButtonZusatztextKeiner.Checked = true; }

            listControlRechnungen.LoadFields(
                FieldFactory.GetFieldList(FieldFactory.FieldList.RechnungSammelList), true);

            _rechRep = new RechnungRepository(_unitOfWork);
            List<RechnungDTO> rechList = _rechRep.GetListView("ALL");
            listControlRechnungen.Data = rechList;
        }

        private void SammelRechnungForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            saveWindowPos();
            logClosed();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void buttonCreate_Click(object sender, EventArgs e)
        {
            int Zaehler = 1;
            try
            {
                // Settings are written before the selection is checked, so they persist even when
                // the merge is rejected.
                RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), "SamRechZusatz", textBoxZusatztext.Text);

                if (radioButtonZusatztextUnten.Checked) { RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), "SamRechSelect", "DOWN"); }
                if (radioButtonZusatztextOben.Checked) { RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), "SamRechSelect", "UP"); }
                if (radioButtonZusatztextKeiner.Checked) { RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), "SamRechSelect", "NOT"); }


                List<Guid> RechList = listControlRechnungen.GetAuswahlList();
                // Fewer than two selections stop here with a MsgException, which the catch shows
                // as a plain message box instead of the exception dialog.
                if (RechList.Count < 2)
                {
                    throw new MsgException("Bitte wählen Sie mindestens zwei Rechnungen aus.", "Sammelrechnung");
                }

                // The first selected invoice serves as the template handed to CopyWithoutChild for
                // the new invoice.
                Rechnung GroupRec = _rechRep.GetByID(RechList[0]);
                Rechnung NewRec = _rechRep.CopyWithoutChild(GroupRec);

                // Each original's status change is saved inside the loop, so if a later step
                // throws, the originals already processed keep their new status.
                foreach (Guid rec in RechList)
                {
                    Rechnung Rcopy = _rechRep.GetByID(rec);
                    Rcopy.RechnungStatus = new InitialPrimeOffertenRechnungen(
                        _unitOfWork).GetRechnungStatus(1200);
                    Rcopy.RechnungStatus_OID = Rcopy.RechnungStatus.OID;
                    _unitOfWork.Repository<Rechnung>().Update(Rcopy);
                    _unitOfWork.Repository<Rechnung>().Save();

                    Boolean MitZusatztext = ! radioButtonZusatztextKeiner.Checked;
                    Boolean ZusatztextUnten = ! radioButtonZusatztextOben.Checked;
                    // The counter runs through all copies: it starts at 1, the call returns an
                    // updated value, and the increment below adds one before the next invoice. For
                    // example, a return of 3 makes the next invoice start at 4.
                    Zaehler = _rechRep.CopyRechnungArtikel(Rcopy, NewRec, Zaehler, MitZusatztext, ZusatztextUnten, textBoxZusatztext.Text);

                    Zaehler++;
                }

                String curr;
                // Runs only after all lines are copied, because the amount is computed from the
                // new invoice's ID together with its Skonto, Rabatt and Bauabzug values; the
                // currency comes back through the out parameter.
                NewRec.Betrag = _rechRep.GetRechnungsBetrag(
                    NewRec.OID, NewRec.Skonto, NewRec.Rabatt, NewRec.Bauabzug, out curr);
                NewRec.Waehrung = curr;

                _rechRep.Update(NewRec);
                _rechRep.Save();

                RechnungenForm recForm = new RechnungenForm(true, NewRec.OID);
                // The new window is owned by the first open form rather than by this one, so
                // closing this form below does not close it.
                recForm.Show(Application.OpenForms[0]);
                StyleFactory.SetWindowState(Application.OpenForms[0], recForm);
                this.Close();
            }
            catch (MsgException msg)
            {
                PrimeMsgBox.Show(msg.Message, msg.Titel, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                ExceptionForm exForm = new ExceptionForm(ex,
                "beim der Sammelrechnung", "", false);
                exForm.ShowDialog(this);
                exForm.Dispose();
            }
        }

        #endregion
    }
}
