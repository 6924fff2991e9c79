/*
 * Lists the item lines of one quote in a top-down scrolling panel: a title row, one row control
 * per item, and then either a total row or, when there are no items, a placeholder. Callers must
 * run Init, then SetParentOid, then InitDisplay. After that, AddArtikel, DelArtikel and
 * SortArtikel change the panel in place instead of rebuilding it. Every change, whether a row
 * raises it or a discount setter does, goes to dataChanged. That method re-reads the quote's items
 * from the repository's local set and pushes VAT, gross total and the purchase-price sum into the
 * total row. Purchase prices are looked up per article and kept in _eklist for these
 * recalculations.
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
    public class OfferteArtikelUserControl : FlowLayoutPanel
    {
        public OfferteArtikelUserControl()
        {
            InitializeComponent();
            // Top-down flow without wrapping stacks the title, rows and total as one column, so a
            // control's index in Controls is its position on screen.
            this.FlowDirection = FlowDirection.TopDown;
            this.WrapContents = false;
            this.Margin = new Padding(0, 0, 0, 0);
            this.Padding = new Padding(0, 0, 0, 0);
            Core.Controls.StyleFactory.SetControlStyles(this.Controls);
        }
        /// <summary>
        /// Loads the VAT, currency and unit lookup arrays once and hands the same arrays to every
        /// row. This must run first, because SetParentOid and InitDisplay use _unitOfWork and
        /// _artikelRep.
        /// </summary>
        public void Init( IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _lmwst = new MwstRepository(_unitOfWork).GetComboView().ToArray();
            _lwaehrung = new WaehrungRepository(_unitOfWork).GetComboView().ToArray();
            _leinheit = new EinheitRepository(_unitOfWork).GetComboView().ToArray();
            // The panel never reads this setting itself; it only passes it on to each row it
            // creates.
            _betragExklMwst = Core.Settings.SettingsFactory.IsValue(Core.Settings.SettingsFactory.Tops.Allgemein, Core.Settings.SettingsFactory.Keys.BetragTyp, Core.Settings.SettingsFactory.ConstExklusiveMWST);
            _artikelRep = new OffertArtikelRepository(_unitOfWork);
        }
        /// <summary>
        /// Stores the quote key that every item query in this panel filters on.
        /// </summary>
        public void SetParentOid(Guid oid)
        {
            _oid = oid;
            _offerte = new OfferteRepository(_unitOfWork).GetByID(_oid);
        }
        /// <summary>
        /// Only a positive discount is forwarded. Zero or a negative value leaves the rows
        /// untouched, and each row applies the discount itself.
        /// </summary>
        public void SetRabatt(decimal rabatt)
        {
            if (rabatt > 0)
            {
                foreach (Control c in this.Controls)
                {
                    OfferteArtikelRowUserControl ctrItem = c as OfferteArtikelRowUserControl;
                    if (ctrItem != null)
                    {
                        ctrItem.SetRabatt(rabatt);
                    }
                }
            }
        }
        /// <summary>
        /// This setter and the two below store a value used by dataChanged. They recalculate only
        /// when the value really changes, so repeated calls with the same value do nothing.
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
        /// Disposing a control removes it from Controls, so the loop runs from the last index down
        /// to keep the remaining indexes valid.
        /// </summary>
        public void Unload()
        {
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                Controls[i].Dispose();
            }
        }
        /// <summary>
        /// Rebuilds the whole panel. The old controls are disposed, the title goes first, the rows
        /// follow in Sort order, and then comes either the total or the placeholder. Layout stays
        /// suspended while all of this is added.
        /// </summary>
        public void InitDisplay()
        {
            this.SuspendLayout();
            Unload();
            _total = null;

            _titel = new ArtikelTitelUserControl();
            _titel.Width = this.Width - 30;
            this.Controls.Add(_titel);
            // Items come from the repository's local set ordered by Sort, so the row order on
            // screen matches the stored order.
            var artikel = _artikelRep.GetLocal(o => o.Offerte_OID == _oid, o => o.OrderBy(i => i.Sort), "");

            // EINKAUFSPREISE laden
            _eklist = new ArtikelRepository(_unitOfWork).GetArtikelEinkaufspreis(artikel.Select(s => s.Artikel_OID).ToList());
            // Rows are collected first and added with a single AddRange call.
            List<Control> artikelRows = new List<Control>();
            foreach (var row in artikel)
            {
                // EINKAUFSPREIS aus Dict holen
                decimal ek = 0;
                // An item without an article id, or whose article has no entry in _eklist, gets a
                // purchase price of 0.
                if (row.Artikel_OID != null)
                    if (_eklist.ContainsKey((Guid)row.Artikel_OID))
                        ek = _eklist[(Guid)row.Artikel_OID];

                OfferteArtikelRowUserControl artikelRowCtrl = new OfferteArtikelRowUserControl(_unitOfWork, _betragExklMwst, _artikelRep, row, _lmwst, _lwaehrung, _leinheit, ek);
                // The row's Name is the item's OID as text. DelArtikel and SortArtikel find the
                // row again by this key through Controls.
                artikelRowCtrl.Name = row.OID.ToString();
                artikelRowCtrl.Width = this.Width - 30;
                // Rows report edits through DataChanged, and they ask the panel to remove or move
                // them through DelDisplay and SortDisplay.
                artikelRowCtrl.DataChanged += new System.EventHandler(dataChanged);
                artikelRowCtrl.DelDisplay += new System.EventHandler(delDisplay);
                artikelRowCtrl.SortDisplay += new System.EventHandler(sortDisplay);
                artikelRows.Add(artikelRowCtrl);
            }
            this.Controls.AddRange(artikelRows.ToArray());

            // This count decides between total and placeholder here, in AddArtikel and in
            // DelArtikel, so it must stay equal to the number of item rows.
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
            // Fills the total with the current sums. When only the placeholder was added, _total
            // can still be null and nothing happens.
            dataChanged(this, null);

            this.ResumeLayout();
        }
        /// <summary>
        /// The total takes the x position and widths of the amount and currency columns from the
        /// title so its figures line up under the headers. _titel must already exist when this
        /// runs.
        /// </summary>
        public void _addTotal()
        {
            _total = new OfferteArtikelTotalUserControl();
            _total.Width = this.Width - 30;
            _total.Name = "Total";
            this.Controls.Add(_total);
            _total.SetBetragPos(_titel.GetPosBetrag());
            _total.SetBetragWidth(_titel.GetWidthBetrag());
            _total.SetWaehrungWidth(_titel.GetWidthWaehrung());
        }
        public void _addNoText()
        {
            ArtikelTextKeineUserControl noArtikel = new ArtikelTextKeineUserControl();
            noArtikel.Name = "NoArtikel";
            noArtikel.Width = this.Width - 30;
            this.Controls.Add(noArtikel);
        }

        /// <summary>
        /// Appends one new item row without a rebuild. It relies on _eklist, which InitDisplay
        /// fills, so InitDisplay must have run first.
        /// </summary>
        public void AddArtikel(OffertArtikel artikel)
        {
            this.SuspendLayout();
            // EINKAUFSPREIS laden
            Dictionary<Guid, decimal> ekPrice = new ArtikelRepository(_unitOfWork).GetArtikelEinkaufspreis(new List<Guid?>() { artikel.Artikel_OID });
            // EINKAUFSPREIS aus Dict holen
            decimal ek = 0;
            if (artikel.Artikel_OID != null)
                if (ekPrice.ContainsKey((Guid)artikel.Artikel_OID))
                    ek = ekPrice[(Guid)artikel.Artikel_OID];
            // The fetched price is also stored in _eklist so that dataChanged includes this item.
            // An article that is already present keeps its earlier value.
            if (artikel.Artikel_OID != null)
                if (!_eklist.ContainsKey((Guid)artikel.Artikel_OID))
                    _eklist.Add((Guid)artikel.Artikel_OID, ek);
            // ARTIKEL ZEILE anzeigen
            OfferteArtikelRowUserControl artikelRowCtrl = new OfferteArtikelRowUserControl(_unitOfWork, _betragExklMwst, _artikelRep, artikel, _lmwst, _lwaehrung, _leinheit, ek);
            artikelRowCtrl.Name = artikel.OID.ToString();
            artikelRowCtrl.Width = this.Width - 30;
            artikelRowCtrl.DataChanged += new System.EventHandler(dataChanged);
            artikelRowCtrl.DelDisplay += new System.EventHandler(delDisplay);
            artikelRowCtrl.SortDisplay += new System.EventHandler(sortDisplay);
            // TabIndex uses the count before it is incremented. With 2 rows, the new row gets 2,
            // the count becomes 3, and the total gets 4.
            artikelRowCtrl.TabIndex = _countArtikel;
            this.Controls.Add(artikelRowCtrl);

            // The first item replaces the placeholder with a total row, which is added after the
            // new row.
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
            // This is set after ResumeLayout so that the scroll range already includes the new
            // row, which brings it into view.
            this.VerticalScroll.Value = this.VerticalScroll.Maximum;
        }
        /// <summary>
        /// Disposes the row found by the item's OID. When the last row goes, the total is disposed
        /// and the placeholder is shown instead.
        /// </summary>
        public void DelArtikel(OffertArtikel artikel)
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
        public void SortArtikel(OffertArtikel artikel)
        {
            this.SuspendLayout();
            // The item's Sort value is used directly as the index in Controls, and that index
            // counts every control, including the title at index 0.
            this.Controls.SetChildIndex(this.Controls[artikel.OID.ToString()], artikel.Sort);
            this.ResumeLayout();
        }

        /// <summary>
        /// Every row is validated even after one fails, so each row runs its own check. _waehrung
        /// is the currency name set by the latest dataChanged.
        /// </summary>
        public bool ValidateValues()
        {
            bool result = true;
            foreach (Control c in this.Controls)
            {
                OfferteArtikelRowUserControl ctrItem = c as OfferteArtikelRowUserControl;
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
        /// Forwards UpdateData to every item row; the panel itself stores nothing here.
        /// </summary>
        public void UpdateData()
        {
            foreach (Control c in this.Controls)
            {
                OfferteArtikelRowUserControl ctrItem = c as OfferteArtikelRowUserControl;
                if (ctrItem != null)
                {
                    ctrItem.UpdateData();
                }
            }
        }

        #region Privater Bereich --------------------------------------------------------------------------

        private Guid _oid;
        private string _waehrung;
        private Offerte _offerte;
        private OffertArtikelRepository _artikelRep;
        private IUnitOfWork _unitOfWork;

        /// <summary>
        /// Lookup arrays loaded in Init and passed to every row.
        /// </summary>
        Array _lmwst, _lwaehrung, _leinheit;
        bool _betragExklMwst = true;

        private int _countArtikel = 0;
        private ArtikelTitelUserControl _titel;
        private OfferteArtikelTotalUserControl _total;

        // Rabatte und Zahlungen
        decimal _skonto = 0, _rabatt = 0, _bauabzug = 0;
        // EINKAUFSPREIS (bei für Ergebnis relevanten Artikeln)
        private Dictionary<Guid, decimal> _eklist;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Recomputes the totals from the repository's local items of this quote, not from the row
        /// controls. It runs only when a total row exists.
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

                var artikel = _artikelRep.GetLocal(o => o.Offerte_OID == _oid, null, "");

                // WÄHRUNG TOTAL
                _waehrung = "";

                foreach (var item in artikel)
                {
                    // WÄHRUNG TOTAL
                    if (_waehrung == "")
                    {
                        // The currency name comes from the first item. Once _waehrung holds
                        // anything other than the empty string, later items are not looked up.
                        _waehrung = new WaehrungRepository(_unitOfWork).GetByID(item.Waehrung_OID)?.Name;
                    }

                    // TOTAL BETRAG
                    decimal actualBetragOhneMwst = OffertArtikelRepository.CalcBetragExklMwst(item, _skonto, _rabatt, _bauabzug);
                    // Group rows still count toward the net total here, but further down they are
                    // left out of the purchase-price sum.
                    totalBetragOhneMwst += actualBetragOhneMwst;

                    // EINKAUFSPREIS: kalkulieren wenn vorhanden
                    decimal betragMitEK = actualBetragOhneMwst;
                    // Where the article has a non-zero purchase price, the cost amount is price
                    // times quantity instead of the net amount. For example, price 12 and Menge 3
                    // give 36, while an item without a price adds its net amount. ekOn records
                    // that at least one real purchase price was used.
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
                decimal totalMwst = new MwstRepository(_unitOfWork).GetTotalMwstOfferte(_oid, _skonto, _rabatt, _bauabzug);

                // The gross total is the rounded sum of the net total and the VAT, and both are
                // computed with the same cash discount, overall discount and deduction.
                decimal totalMitMwst = MwstRepository.RoundBySettings(totalBetragOhneMwst + totalMwst);

                _total.SetTotalValues(totalMwst, totalMitMwst, _waehrung, totalBetragOhneMwststEK, ekOn);
            }
        }
        /// <summary>
        /// Rows raise DelDisplay and SortDisplay with their OffertArtikel as sender, not with the
        /// row control itself.
        /// </summary>
        private void delDisplay(object sender, EventArgs e)
        {
            DelArtikel((OffertArtikel)sender);
        }
        private void sortDisplay(object sender, EventArgs e)
        {
            SortArtikel((OffertArtikel)sender);
        }
        /// <summary>
        /// Keeps the title, total and rows at one common width after a resize. The total's column
        /// positions are then taken again from the resized title.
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
                OfferteArtikelRowUserControl ctrItem = c as OfferteArtikelRowUserControl;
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
        /// AutoScroll lets the panel scroll once the rows grow taller than it is.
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
