/*
 * Fills the totals panel of a quote. The constructor picks the grand-total caption from a system
 * setting and translates the texts. The Set methods resize the layout columns, and SetTotalValues
 * writes VAT, total, currency and the cost and margin summary.
 */
using System;
using System.Windows.Forms;
using Core.Settings;
using Core.Utilities;

namespace Domain.Controls
{
  public partial class OfferteArtikelTotalUserControl : UserControl
  {
    // **
    // ** Constructors
    // **
    public OfferteArtikelTotalUserControl()
    {
      InitializeComponent();

      // --------------------------------
      // Setze Texte in Sprache
      // --------------------------------
      if (!SettingsFactory.IsTrue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.MwstPflicht))
      {
        labelTotalBetrag.Text = SprachFactory.Get("Total Betrag exkl. MWST");
      }

      SprachFactory.SetControlText(this.Controls);
    }

    // **
    // ** Public methods
    // **
    public void SetBetragPos(int pos)
    {
      if (pos < 1) return;
      // Column 0 is sized so that columns 0 to 2 together end at pos. For example, pos 400 with
      // widths 5 and 160 gives 235, so the amount column starts at 400.
      var newWidth = pos - tableLayoutPanel.ColumnStyles[1].Width - tableLayoutPanel.ColumnStyles[2].Width;
      if (newWidth < 1) return;
      tableLayoutPanel.ColumnStyles[0].Width = newWidth;
    }

    public void SetBetragWidth(int width)
    {
      if (width < 1) return;
      tableLayoutPanel.ColumnStyles[3].Width = width;
    }

    public void SetWaehrungWidth(int width)
    {
      if (width < 1) return;
      tableLayoutPanel.ColumnStyles[4].Width = width;
    }

    public void SetTotalValues(decimal mwst, decimal total, string waehrung, decimal ektotal, bool ekvisible)
    {
      labelEkpt.Visible = ekvisible;

      textBoxMwst.Value = Convert.ToDouble(mwst);
      textBoxTotal.Value = Convert.ToDouble(total);
      textBoxWaehrung1.Text = waehrung;
      textBoxWaehrung2.Text = waehrung;

      // Margin is total minus cost minus VAT. For example, 1100 − 800 − 100 = 200.
      decimal db = total - ektotal - mwst;
      // Under inclusive VAT calculation the VAT is added back, giving 300.
      if (SettingsFactory.IsValue(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.PreisTyp, SettingsFactory.ConstInklusiveMWST)) db += mwst; // im tidb wird kein mwst DB berechnet können aber auch danach.
      var dbek = 0.0m;
      // The percentage is relative to cost. With zero cost it stays 0 instead of dividing by zero.
      if (ektotal != 0) dbek = db/ektotal*100;
      labelEkpt.Text = "EK: " + ektotal.ToString("N2") + Environment.NewLine + "M: " + db.ToString("N2") + " / " + dbek.ToString("N0") + "%";
    }
  }
}
