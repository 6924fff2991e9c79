/*
 * The column header row above the article rows of a quote or an invoice. Its table has the same
 * thirteen columns as OfferteArtikelRowUserControl and RechnungArtikelRowUserControl (nine percent
 * columns for the fields, four absolute ones for the group box and the delete and move buttons),
 * so at the same width each caption stands above its field. GetPosBetrag, GetWidthBetrag and
 * GetWidthWaehrung hand the amount and currency columns to the total row, which aligns its own
 * columns with them.
 */
using System.Drawing;
using System.Windows.Forms;
using Core.Utilities;

namespace Domain.Controls
{
    public class ArtikelTitelUserControl : UserControl
    {
        /// <summary>
        /// Column indexes of the amount and currency, as in the row controls.
        /// </summary>
        private const int ColBetrag = 7;
        private const int ColWaehrung = 8;

        private TableLayoutPanel tableLayoutPanel;

        public ArtikelTitelUserControl()
        {
            InitializeComponent();
            SprachFactory.SetControlText(Controls);
        }

        /// <summary>
        /// Left edge of the amount column in pixels, i.e. the sum of the widths of the columns
        /// before it.
        /// </summary>
        public int GetPosBetrag()
        {
            var widths = getColumnWidths();
            var pos = 0;
            for (int i = 0; i < ColBetrag; i++)
            {
                pos += widths[i];
            }
            return pos;
        }

        public int GetWidthBetrag()
        {
            return getColumnWidths()[ColBetrag];
        }

        public int GetWidthWaehrung()
        {
            return getColumnWidths()[ColWaehrung];
        }

        /// <summary>
        /// Shares the width as the table does: the absolute columns keep their size, the percent
        /// columns split the rest by their percentages, and the pixels lost by rounding go to the
        /// last percent column. It is computed from the width, so it also holds before the table
        /// has been laid out.
        /// </summary>
        private int[] getColumnWidths()
        {
            float absolut = 0, prozent = 0;
            foreach (ColumnStyle style in tableLayoutPanel.ColumnStyles)
            {
                if (style.SizeType == SizeType.Absolute) absolut += style.Width;
                if (style.SizeType == SizeType.Percent) prozent += style.Width;
            }
            int rest = ClientSize.Width - (int)absolut;
            if (rest < 0) rest = 0;

            var widths = new int[tableLayoutPanel.ColumnStyles.Count];
            int verteilt = 0, letzte = -1;
            for (int i = 0; i < widths.Length; i++)
            {
                ColumnStyle style = tableLayoutPanel.ColumnStyles[i];
                if (style.SizeType == SizeType.Absolute) widths[i] = (int)style.Width;
                if (style.SizeType == SizeType.Percent && prozent > 0)
                {
                    widths[i] = (int)(rest * style.Width / prozent);
                    verteilt += widths[i];
                    letzte = i;
                }
            }
            if (letzte >= 0) widths[letzte] += rest - verteilt;
            return widths;
        }

        private void addTitel(int column, string name, string text)
        {
            Label label = new Label();
            label.AutoSize = false;
            label.Dock = DockStyle.Fill;
            label.Margin = new Padding(2, 1, 1, 1);
            label.Name = name;
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleLeft;
            tableLayoutPanel.Controls.Add(label, column, 0);
        }

        /// <summary>
        /// The column styles are those of the row controls' tableLayoutPanel.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new TableLayoutPanel();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 13;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.792626F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 34.447F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5.529954F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.75576F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.907834F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5.645161F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 7.603687F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.67742F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.640553F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 23F));
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.addTitel(0, "labelArtikelNr", "Artikel-Nr.");
            this.addTitel(1, "labelText", "Text");
            this.addTitel(2, "labelMenge", "Menge");
            this.addTitel(3, "labelEinheit", "Einheit");
            this.addTitel(4, "labelPreis", "Preis");
            this.addTitel(5, "labelRabatt", "Rabatt %");
            this.addTitel(6, "labelMwst", "MWST");
            this.addTitel(ColBetrag, "labelBetrag", "Betrag");
            this.addTitel(ColWaehrung, "labelWaehrung", "Währung");
            this.addTitel(9, "labelGruppe", "Titel");
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(0, 0);
            this.tableLayoutPanel.Margin = new Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Size = new Size(800, 20);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // ArtikelTitelUserControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.Margin = new Padding(0);
            this.Name = "ArtikelTitelUserControl";
            this.Size = new Size(800, 20);
            this.TabStop = false;
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
