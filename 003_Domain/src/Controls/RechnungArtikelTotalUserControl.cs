/*
 * Fills and sizes the totals panel. The host calls SetTotalValues to fill the read-only VAT, total
 * and currency boxes and the purchase-cost/margin label, and the Set…Pos/Width methods to set
 * absolute pixel widths of columns 0, 3 and 4. The payments box stays editable: AkontoZahlungen
 * reads or writes it as a decimal, and each text change there raises DataChanged.
 */
using System;
using System.Windows.Forms;
using Core.Settings;
using Core.Utilities;

namespace Domain.Controls
{
    public partial class RechnungArtikelTotalUserControl : UserControl
    {
        public event EventHandler DataChanged;

        public RechnungArtikelTotalUserControl()
        {
            InitializeComponent();
            // When the MwstPflicht setting is off, the total is labelled as net instead of
            // gross.
            if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht))
            {
                labelTotalBetrag.Text = SprachFactory.Get("Total Betrag exkl. MWST", "");
            }
            SprachFactory.SetControlText(Controls);
        }

        public void SetBetragPos(int pos)
        {
            if (pos < 1)
            {
                return;
            }
            // pos is where the amount column should start, so column 0 takes what is left after
            // the 5 px and 160 px columns; pos 400 gives 235. Any pos of 165 or less leaves the
            // width unchanged.
            var w = pos - tableLayoutPanel.ColumnStyles[1].Width - tableLayoutPanel.ColumnStyles[2].Width;
            if (w < 1f)
            {
                return;
            }
            tableLayoutPanel.ColumnStyles[0].Width = w;
        }

        public void SetBetragWidth(int width)
        {
            if (width < 1)
            {
                return;
            }
            tableLayoutPanel.ColumnStyles[3].Width = width;
        }

        public void SetWaehrungWidth(int width)
        {
            if (width < 1)
            {
                return;
            }
            tableLayoutPanel.ColumnStyles[4].Width = width;
        }

        public decimal AkontoZahlungen
        {
            get
            {
                return Convert.ToDecimal(textBoxZahlungen.Value);
            }
            set
            {
                // Raises the minimum from the designer's negative bound to zero before the value
                // is assigned.
                textBoxZahlungen.MinValue = 0d;
                textBoxZahlungen.MaxValue = 9.99999999999E+11;
                textBoxZahlungen.Value = Convert.ToDouble(value);
            }
        }

        public void SetTotalValues(decimal mwst, decimal total, string waehrung, decimal ektotal, bool ekvisible)
        {
            labelEkpt.Visible = ekvisible;
            textBoxMwst.Value = Convert.ToDouble(mwst);
            textBoxTotal.Value = Convert.ToDouble(total);
            textBoxWaehrung1.Text = waehrung;
            textBoxWaehrung2.Text = waehrung;
            textBoxWaehrung3.Text = waehrung;

            // Margin is total minus purchase cost minus VAT, with the VAT added back under the
            // inclusive-price setting: total 1200, cost 800, VAT 100 gives 300, or 400 if
            // inclusive.
            var total1 = total - ektotal - mwst;
            if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PreisTyp, SettingsFactory.ConstInklusiveMWST))
            {
                total1 += mwst;
            }
            decimal pt = 0;
            // The percentage is relative to purchase cost (300 / 800 * 100 = 37.5, shown as 38%);
            // a zero cost leaves it at 0 instead of dividing by zero.
            if (ektotal != 0)
            {
                pt = total1 / ektotal * 100;
            }
            labelEkpt.Text = "EK: " + ektotal.ToString("N2") + Environment.NewLine + "M: " + total1.ToString("N2") + " / " + pt.ToString("N0") + "%";
        }

        private void textBoxZahlungen_TextChanged(object sender, EventArgs e)
        {
            // Raised on every text change with null arguments.
            DataChanged?.Invoke(this, null);
        }
    }
}
