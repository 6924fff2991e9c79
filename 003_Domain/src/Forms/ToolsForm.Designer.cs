using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Domain.Forms
{
    partial class ToolsForm
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonClose = new Button();
            this.buttonMWSTMigrate = new Button();
            this.buttonRemoveDouble = new Button();
            this.buttonRemoveDoubleArtikel = new Button();
            this.buttonRemoveDoubleKontakte = new Button();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.FlatStyle = FlatStyle.Popup;
            this.buttonClose.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonClose.Location = new Point(273, 442);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(92, 28);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Schliessen";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonMWSTMigrate
            // 
            this.buttonMWSTMigrate.FlatStyle = FlatStyle.Popup;
            this.buttonMWSTMigrate.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonMWSTMigrate.Location = new Point(42, 38);
            this.buttonMWSTMigrate.Name = "buttonMWSTMigrate";
            this.buttonMWSTMigrate.Size = new Size(290, 79);
            this.buttonMWSTMigrate.TabIndex = 7;
            this.buttonMWSTMigrate.Text = "MWST für 2024 anpassen";
            this.buttonMWSTMigrate.UseVisualStyleBackColor = true;
            this.buttonMWSTMigrate.Click += new System.EventHandler(this.buttonMWSTMigrate_Click);
            // 
            // buttonRemoveDouble
            // 
            this.buttonRemoveDouble.FlatStyle = FlatStyle.Popup;
            this.buttonRemoveDouble.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonRemoveDouble.Location = new Point(42, 333);
            this.buttonRemoveDouble.Name = "buttonRemoveDouble";
            this.buttonRemoveDouble.Size = new Size(290, 79);
            this.buttonRemoveDouble.TabIndex = 8;
            this.buttonRemoveDouble.Text = "Verwaltungsdaten bereinigen";
            this.buttonRemoveDouble.UseVisualStyleBackColor = true;
            this.buttonRemoveDouble.Click += new System.EventHandler(this.buttonRemoveDouble_Click);
            // 
            // buttonRemoveDoubleArtikel
            // 
            this.buttonRemoveDoubleArtikel.FlatStyle = FlatStyle.Popup;
            this.buttonRemoveDoubleArtikel.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonRemoveDoubleArtikel.Location = new Point(42, 236);
            this.buttonRemoveDoubleArtikel.Name = "buttonRemoveDoubleArtikel";
            this.buttonRemoveDoubleArtikel.Size = new Size(290, 79);
            this.buttonRemoveDoubleArtikel.TabIndex = 9;
            this.buttonRemoveDoubleArtikel.Text = "Doppelte Artikel entfernen";
            this.buttonRemoveDoubleArtikel.UseVisualStyleBackColor = true;
            this.buttonRemoveDoubleArtikel.Click += new System.EventHandler(this.buttonRemoveDoubleArtikel_Click);
            // 
            // buttonRemoveDoubleKontakte
            // 
            this.buttonRemoveDoubleKontakte.FlatStyle = FlatStyle.Popup;
            this.buttonRemoveDoubleKontakte.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonRemoveDoubleKontakte.Location = new Point(42, 137);
            this.buttonRemoveDoubleKontakte.Name = "buttonRemoveDoubleKontakte";
            this.buttonRemoveDoubleKontakte.Size = new Size(290, 79);
            this.buttonRemoveDoubleKontakte.TabIndex = 10;
            this.buttonRemoveDoubleKontakte.Text = "Doppelte Kontakte entfernen";
            this.buttonRemoveDoubleKontakte.UseVisualStyleBackColor = true;
            this.buttonRemoveDoubleKontakte.Click += new System.EventHandler(this.buttonRemoveDoubleKontakte_Click);
            // 
            // ToolsForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(377, 482);
            this.Controls.Add(this.buttonRemoveDoubleKontakte);
            this.Controls.Add(this.buttonRemoveDoubleArtikel);
            this.Controls.Add(this.buttonRemoveDouble);
            this.Controls.Add(this.buttonMWSTMigrate);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ToolsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Tools";
            this.Load += new System.EventHandler(this.Tools_Load);
            this.ResumeLayout(false);
        }

        private Button buttonClose;
        private Button buttonMWSTMigrate;
        private Button buttonRemoveDouble;
        private Button buttonRemoveDoubleArtikel;
        private Button buttonRemoveDoubleKontakte;
    }
}
