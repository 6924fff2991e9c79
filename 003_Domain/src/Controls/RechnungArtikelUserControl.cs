/*
 * Lists the item lines of one invoice in a top-down scrolling panel: a title row, one row control
 * per item, and then either a total row or a placeholder when there are no items. The call order
 * is Init, then SetParentOid (which loads the invoice), then InitDisplay, and after that
 * AddArtikel, DelArtikel and SortArtikel patch the panel in place. Row edits, the discount
 * setters, the total row's own DataChanged event and RefreshData all lead to dataChanged. That
 * method rebuilds the net total, VAT, purchase-price sum and amount due from the invoice's local
 * items. The amount due deducts the payments received that are held by the total row, as well as
 * the instalment deduction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Styles;
using Syncfusion.Windows.Forms.Tools.XPTaskBar;

using Domain.Domains;
using DataAccess.Models;
using DataAccess.DAL;

namespace Domain.Controls
{
    public class RechnungArtikelUserControl : FlowLayoutPanel
    {
        public RechnungArtikelUserControl()
        {
            InitializeComponent();
            // Top-down flow without wrapping keeps the title, rows and total in one column, so a
            // control's index in Controls equals its place on screen.
            this.FlowDirection = FlowDirection.TopDown;
            this.WrapContents = false;
            this.Margin = new Padding(0, 0, 0, 0);
            this.Padding = new Padding(0, 0, 0, 0);
            Core.Controls.StyleFactory.SetControlStyles(this.Controls);
        }
        /// <summary>
        /// Loads the VAT, currency and unit lookups once and shares them with every row. It must
        /// run before SetParentOid and InitDisplay, which depend on _unitOfWork and _artikelRep.
        /// </summary>
        public void Init(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _lmwst = new MwstRepository(_unitOfWork).GetComboView().ToArray();
            _lwaehrung = new WaehrungRepository(_unitOfWork).GetComboView().ToArray();
            _leinheit = new EinheitRepository(_unitOfWork).GetComboView().ToArray();
            _betragExklMwst = Core.Settings.SettingsFactory.IsValue(Core.Settings.SettingsFactory.Tops.Allgemein, Core.Settings.SettingsFactory.Keys.BetragTyp, Core.Settings.SettingsFactory.ConstExklusiveMWST);
            _artikelRep = new RechnungArtikelRepository(_unitOfWork);
        }
        /// <summary>
        /// Stores the invoice key used by every item query and loads the invoice. _addTotal and
        /// dataChanged read _rechnung, so this must run before InitDisplay.
        /// </summary>
        public void SetParentOid(Guid oid)
        {
            _oid = oid;
            _rechnung = new RechnungRepository(_unitOfWork).GetByID(_oid);
        }
        /// <summary>
        /// A discount of zero or less is ignored; a positive one is passed to each item row.
        /// </summary>
        public void SetRabatt(decimal rabatt)
        {
            if (rabatt > 0)
            {
                foreach (Control c in this.Controls)
                {
                    RechnungArtikelRowUserControl ctrItem = c as RechnungArtikelRowUserControl;
                    if (ctrItem != null)
                    {
                        ctrItem.SetRabatt(rabatt);
                    }
                }
            }
        }
        /// <summary>
        /// This setter and the next two store a value used in every recalculation, and they
        /// recalculate only when the value actually differs.
        /// </summary>
        public void SetSkonto(decimal skonto)
        {
            if (_skonto != skonto)
            {
                _skonto = skonto;
                dataChanged(this, null);
            }
        }
        public void SetTotalRabatt(decimal rabatt)
        {
            if (_rabatt != rabatt)
            {
                _rabatt = rabatt;
                dataChanged(this, null);
            }
        }
        public void SetBauabzug(decimal bauabzug)
        {
            if (_bauabzug != bauabzug)
            {
                _bauabzug = bauabzug;
                dataChanged(this, null);
            }
        }
        /// <summary>
        /// Iterates backwards because disposing a control also removes it from Controls.
        /// </summary>
        public void Unload()
        {
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                Controls[i].Dispose();
            }
        }
        /// <summary>
        /// Disposes the previous content and rebuilds it in this order: title, rows in Sort order,
        /// then total or placeholder. Layout stays suspended until the end.
        /// </summary>
        public void InitDisplay()
        {
            this.SuspendLayout();
            Unload();
            _total = null;

            _titel = new ArtikelTitelUserControl();
            _titel.Width = this.Width - 30;
            this.Controls.Add(_titel);
            var artikel = _artikelRep.GetLocal(o => o.Rechnung_OID == _oid, o => o.OrderBy(i => i.Sort), "");

            // EINKAUFSPREISE laden
            _eklist = new ArtikelRepository(_unitOfWork).GetArtikelEinkaufspreis(artikel.Select(s => s.Artikel_OID).ToList());
            List<Control> artikelRows = new List<Control>();
            foreach (var row in artikel)
            {
                // EINKAUFSPREIS aus Dict holen
                decimal ek = 0;
                // Without an article id, or without an entry for it, the row's purchase price is
                // 0.
                if (row.Artikel_OID != null)
                    if (_eklist.ContainsKey((Guid)row.Artikel_OID))
                        ek = _eklist[(Guid)row.Artikel_OID];

                RechnungArtikelRowUserControl artikelRowCtrl = new RechnungArtikelRowUserControl(_unitOfWork, _betragExklMwst, _artikelRep, row, _lmwst, _lwaehrung, _leinheit, ek);
                // The OID text in Name is the key that DelArtikel and SortArtikel use to find the
                // row.
                artikelRowCtrl.Name = row.OID.ToString();
                artikelRowCtrl.Width = this.Width - 30;
                // Through these events, rows trigger a recalculation and request their own removal
                // or move.
                artikelRowCtrl.DataChanged += new System.EventHandler(dataChanged);
                artikelRowCtrl.DelDisplay += new System.EventHandler(delDisplay);
                artikelRowCtrl.SortDisplay += new System.EventHandler(sortDisplay);
                artikelRows.Add(artikelRowCtrl);
            }
            this.Controls.AddRange(artikelRows.ToArray());

            // This count must stay equal to the number of item rows, because AddArtikel and
            // DelArtikel use it to swap between the total and the placeholder.
            _countArtikel = artikel.Count();
            Console.WriteLine("Anzahl Artikel: " + _countArtikel.ToString());
            if (_countArtikel > 0)
            {
                _addTotal();
            }
            else
            {
                _addNoText();
            }
            // When only the placeholder exists, _total may be null and no totals are computed.
            dataChanged(this, null);

            this.ResumeLayout();
        }
        /// <summary>
        /// Creates the total row aligned to the title's amount and currency columns and subscribes
        /// to its DataChanged event. Edits to the payments held there therefore recalculate the
        /// amount due. The payments start from the invoice's ErhalteneZahlungen.
        /// </summary>
        public void _addTotal()
        {
            _total = new RechnungArtikelTotalUserControl();
            _total.DataChanged += new System.EventHandler(dataChanged);
            _total.Width = this.Width - 30;
            _total.Name = "Total";
            this.Controls.Add(_total);
            _total.SetBetragPos(_titel.GetPosBetrag());
            _total.SetBetragWidth(_titel.GetWidthBetrag());
            _total.SetWaehrungWidth(_titel.GetWidthWaehrung());
            _total.AkontoZahlungen = _rechnung.ErhalteneZahlungen;
        }
        public void _addNoText()
        {
            ArtikelTextKeineUserControl noArtikel = new ArtikelTextKeineUserControl();
            noArtikel.Name = "NoArtikel";
            noArtikel.Width = this.Width - 30;
            this.Controls.Add(noArtikel);
        }

        /// <summary>
        /// Adds a single row without a rebuild. It uses _eklist from InitDisplay, so it must follow
        /// that call.
        /// </summary>
        public void AddArtikel(RechnungArtikel artikel)
        {
            this.SuspendLayout();
            // EINKAUFSPREIS laden
            Dictionary<Guid, decimal> ekPrice = new ArtikelRepository(_unitOfWork).GetArtikelEinkaufspreis(new List<Guid?>() { artikel.Artikel_OID });
            // EINKAUFSPREIS aus Dict holen
            decimal ek = 0;
            if (artikel.Artikel_OID != null)
                if (ekPrice.ContainsKey((Guid)artikel.Artikel_OID))
                    ek = ekPrice[(Guid)artikel.Artikel_OID];
            // The new price goes into _eklist so that dataChanged includes this article; an
            // existing entry is kept unchanged.
            if (artikel.Artikel_OID != null)
                if (!_eklist.ContainsKey((Guid)artikel.Artikel_OID))
                    _eklist.Add((Guid)artikel.Artikel_OID, ek);
            // ARTIKEL ZEILE anzeigen
            RechnungArtikelRowUserControl artikelRowCtrl = new RechnungArtikelRowUserControl(_unitOfWork, _betragExklMwst, _artikelRep, artikel, _lmwst, _lwaehrung, _leinheit, ek);
            artikelRowCtrl.Name = artikel.OID.ToString();
            artikelRowCtrl.Width = this.Width - 30;
            artikelRowCtrl.DataChanged += new System.EventHandler(dataChanged);
            artikelRowCtrl.DelDisplay += new System.EventHandler(delDisplay);
            artikelRowCtrl.SortDisplay += new System.EventHandler(sortDisplay);
            // With 4 existing rows, the new row gets TabIndex 4, the count becomes 5, and the
            // total gets 6.
            artikelRowCtrl.TabIndex = _countArtikel;
            this.Controls.Add(artikelRowCtrl);

            // On the first item, the placeholder is disposed and a fresh total row is created
            // after the new row.
            if (_countArtikel == 0)
            {
                this.Controls["NoArtikel"].Dispose();
                _addTotal();
            }

            _countArtikel++;
            Console.WriteLine("Anzahl Artikel: " + _countArtikel.ToString());

            // TOTAL Position verändern
            this.Controls.SetChildIndex(_total, 999999999);
            _total.TabIndex = _countArtikel + 1;

            dataChanged(this, null);

            this.ResumeLayout();
            // Scrolling is set after ResumeLayout so that the range already covers the new row.
            this.VerticalScroll.Value = this.VerticalScroll.Maximum;
        }
        /// <summary>
        /// Disposes the row keyed by the item's OID. If no rows remain, the total row is disposed
        /// and the placeholder is shown.
        /// </summary>
        public void DelArtikel(RechnungArtikel artikel)
        {
            this.SuspendLayout();

            this.Controls[artikel.OID.ToString()].Dispose();
            _countArtikel--;
            if (_countArtikel == 0)
            {
                this.Controls["Total"].Dispose();
                _total = null;
                _addNoText();
            }
            Console.WriteLine("Anzahl Artikel: " + _countArtikel.ToString());
            dataChanged(this, null);

            this.ResumeLayout();
        }
        public void SortArtikel(RechnungArtikel artikel)
        {
            this.SuspendLayout();
            // Sort is used as the raw index in Controls, which also counts the title at index 0.
            this.Controls.SetChildIndex(this.Controls[artikel.OID.ToString()], artikel.Sort);
            this.ResumeLayout();
        }
        /// <summary>
        /// Returns the payments currently held by the total row, or 0 when there is no total row,
        /// as happens with an empty invoice.
        /// </summary>
        public decimal GetErhalteneZahlungen()
        {
            if (_total != null)
                return _total.AkontoZahlungen;
            return 0;
        }
        /// <summary>
        /// All rows are checked, so each one validates itself even after an earlier row has failed.
        /// The currency name passed in comes from the last dataChanged.
        /// </summary>
        public bool ValidateValues()
        {
            bool result = true;
            foreach (Control c in this.Controls)
            {
                RechnungArtikelRowUserControl ctrItem = c as RechnungArtikelRowUserControl;
                if (ctrItem != null)
                {
                    if (!ctrItem.Validate(_waehrung))
                    {
                        result = false;
                    }
                }
            }
            return result;
        }
        public int Count()
        {
            return _countArtikel;
        }

        /// <summary>
        /// Forwards UpdateData to each item row.
        /// </summary>
        public void UpdateData()
        {
            foreach (Control c in this.Controls)
            {
                RechnungArtikelRowUserControl ctrItem = c as RechnungArtikelRowUserControl;
                if (ctrItem != null)
                {
                    ctrItem.UpdateData();
                }
            }
        }
        /// <summary>
        /// Public way for callers to force a recalculation of the totals.
        /// </summary>
        public void RefreshData()
        {
            dataChanged(this, null);
        }
        #region Privater Bereich --------------------------------------------------------------------------

        private Guid _oid;
        private string _waehrung;
        private Rechnung _rechnung;
        private RechnungArtikelRepository _artikelRep;
        private IUnitOfWork _unitOfWork;

        /// <summary>
        /// Lookup arrays from Init, handed to every row.
        /// </summary>
        Array _lmwst, _lwaehrung, _leinheit;
        bool _betragExklMwst = true;

        private int _countArtikel = 0;
        private ArtikelTitelUserControl _titel;
        private RechnungArtikelTotalUserControl _total;

        // Rabatte und Zahlungen
        decimal _skonto = 0, _rabatt = 0, _bauabzug = 0;
        // EINKAUFSPREIS (bei für Ergebnis relevanten Artikeln)
        private Dictionary<Guid, decimal> _eklist;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sums run over the repository's local items of this invoice, not over the row controls,
        /// and only when a total row exists.
        /// </summary>
        private void dataChanged(object sender, EventArgs e)
        {
            if (_total != null)
            {
                // FLAG ob EINKAUFSPREIS vorhanden ist
                bool ekOn = false;
                // TOTAL BETRAG ohne MWST EINKAUFSPREIS - SUMME
                decimal totalBetragOhneMwststEK = 0;
                decimal totalBetragOhneMwst = 0;

                var artikel = _artikelRep.GetLocal(o => o.Rechnung_OID == _oid, null, "");

                // WÄHRUNG TOTAL
                _waehrung = "";

                foreach (var item in artikel)
                {
                    // WÄHRUNG TOTAL
                    if (_waehrung == "")
                    {
                        // Only the first item's currency is looked up. Any later item is skipped
                        // once _waehrung is no longer the empty string.
                        _waehrung = new WaehrungRepository(_unitOfWork).GetByID(item.Waehrung_OID)?.Name;
                    }

                    // TOTAL BETRAG
                    decimal actualBetragOhneMwst = RechnungArtikelRepository.CalcBetragExklMwst(item, _skonto, _rabatt, _bauabzug);
                    // Group rows add to the net total but are excluded from the purchase-price sum
                    // below.
                    totalBetragOhneMwst += actualBetragOhneMwst;

                    // EINKAUFSPREIS: kalkulieren wenn vorhanden
                    decimal betragMitEK = actualBetragOhneMwst;
                    // A non-zero purchase price replaces the net amount in the cost sum with price
                    // times quantity: price 8 and Menge 5 give 40. ekOn is set whenever such a
                    // price was used.
                    if (item.Artikel_OID != null)
                        if (_eklist.ContainsKey((Guid)item.Artikel_OID))
                            if (_eklist[(Guid)item.Artikel_OID] != 0)
                            {
                                ekOn = true;
                                betragMitEK = _eklist[(Guid)item.Artikel_OID] * item.Menge;
                            }
                    // Subtotals nicht mit EKBetrag kalkulieren
                    if (!item.Gruppe)
                        totalBetragOhneMwststEK += betragMitEK;
                }

                // TOTAL MWST
                decimal totalMwst = new MwstRepository(_unitOfWork).GetTotalMwstRechnung(_oid, _skonto, _rabatt, _bauabzug);

                // Anzahlungen
                decimal aconto = Math.Abs(_total.AkontoZahlungen);

                // The instalment deduction is a percentage of the rounded gross. For example, net
                // 1000 plus VAT 77 gives 1077, and TeilzahlungsAbzug 10 gives 107.70. With
                // payments of 200, the amount due is 1077 − 200 − 107.70 = 769.30, with each
                // intermediate result passed through RoundBySettings.
                decimal totalAnzahlung = Domains.MwstRepository.RoundBySettings(Domains.MwstRepository.RoundBySettings(totalBetragOhneMwst + totalMwst) / 100 * _rechnung.TeilzahlungsAbzug);
                decimal totalMitMwst = Domains.MwstRepository.RoundBySettings(totalBetragOhneMwst + totalMwst - aconto - totalAnzahlung);
                _total.SetTotalValues(totalMwst, totalMitMwst, _waehrung, totalBetragOhneMwststEK, ekOn);
            }
        }
        /// <summary>
        /// Rows send their RechnungArtikel as sender for removal and reordering.
        /// </summary>
        private void delDisplay(object sender, EventArgs e)
        {
            DelArtikel((RechnungArtikel)sender);
        }
        private void sortDisplay(object sender, EventArgs e)
        {
            SortArtikel((RechnungArtikel)sender);
        }
        /// <summary>
        /// After a resize, the title, total and rows get the same width, and the total takes the
        /// column positions again from the title.
        /// </summary>
        private void ArtikelUserControl_SizeChanged(object sender, System.EventArgs e)
        {
            this.SuspendLayout();
            if (_titel != null && _total != null)
            {
                _titel.Width = this.Width - 30;
                _total.Width = this.Width - 30;
                _total.SetBetragPos(_titel.GetPosBetrag());
                _total.SetBetragWidth(_titel.GetWidthBetrag());
                _total.SetWaehrungWidth(_titel.GetWidthWaehrung());
            }
            foreach (Control c in this.Controls)
            {
                RechnungArtikelRowUserControl ctrItem = c as RechnungArtikelRowUserControl;
                if (ctrItem != null)
                {
                    ctrItem.Width = this.Width - 30;
                }
            }
            this.ResumeLayout();
        }
        #endregion -------------------------------------------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScroll makes the panel scrollable once the rows exceed its height.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScroll = true;
            this.Size = new System.Drawing.Size(952, 277);
            this.SizeChanged += new System.EventHandler(this.ArtikelUserControl_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
