/*
 * Placeholder that the article list of a quote or an invoice shows in place of the total row while
 * the document has no article rows yet.
 */
using System.Drawing;
using System.Windows.Forms;
using Core.Utilities;

namespace Domain.Controls
{
    public class ArtikelTextKeineUserControl : UserControl
    {
        private Label labelKeineArtikel;

        public ArtikelTextKeineUserControl()
        {
            InitializeComponent();
            SprachFactory.SetControlText(Controls);
        }

        private void InitializeComponent()
        {
            this.labelKeineArtikel = new Label();
            this.SuspendLayout();
            // 
            // labelKeineArtikel
            // 
            this.labelKeineArtikel.Dock = DockStyle.Fill;
            this.labelKeineArtikel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Italic);
            this.labelKeineArtikel.Name = "labelKeineArtikel";
            this.labelKeineArtikel.Padding = new Padding(2, 0, 0, 0);
            this.labelKeineArtikel.Text = "Keine Artikel vorhanden. Bitte fügen Sie Artikel hinzu.";
            this.labelKeineArtikel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ArtikelTextKeineUserControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.labelKeineArtikel);
            this.Margin = new Padding(0);
            this.Name = "ArtikelTextKeineUserControl";
            this.Size = new Size(800, 40);
            this.TabStop = false;
            this.ResumeLayout(false);
        }
    }
}
