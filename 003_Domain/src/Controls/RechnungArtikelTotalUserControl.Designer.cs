namespace Domain.Controls
{
    partial class RechnungArtikelTotalUserControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TextBox textBoxWaehrung3;
        private System.Windows.Forms.TextBox textBoxWaehrung2;
        private System.Windows.Forms.Label labelLine3;
        private System.Windows.Forms.Label labelLine2;
        private Core.Controls.PrimeDecimalTextBox textBoxZahlungen;
        private Core.Controls.PrimeDecimalTextBox textBoxTotal;
        private Core.Controls.PrimeDecimalTextBox textBoxMwst;
        private System.Windows.Forms.Label labelLine1;
        private System.Windows.Forms.Label labelTotalMwst;
        private System.Windows.Forms.Label labelTotalZahlungen;
        private System.Windows.Forms.Label labelTotalBetrag;
        private System.Windows.Forms.TextBox textBoxWaehrung1;
        private System.Windows.Forms.Label labelEkpt;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxWaehrung3 = new System.Windows.Forms.TextBox();
            this.textBoxWaehrung2 = new System.Windows.Forms.TextBox();
            this.labelLine3 = new System.Windows.Forms.Label();
            this.labelLine2 = new System.Windows.Forms.Label();
            this.textBoxZahlungen = new Core.Controls.PrimeDecimalTextBox();
            this.textBoxTotal = new Core.Controls.PrimeDecimalTextBox();
            this.textBoxMwst = new Core.Controls.PrimeDecimalTextBox();
            this.labelLine1 = new System.Windows.Forms.Label();
            this.labelTotalMwst = new System.Windows.Forms.Label();
            this.labelTotalZahlungen = new System.Windows.Forms.Label();
            this.labelTotalBetrag = new System.Windows.Forms.Label();
            this.textBoxWaehrung1 = new System.Windows.Forms.TextBox();
            this.labelEkpt = new System.Windows.Forms.Label();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxZahlungen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxMwst)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 7;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.Controls.Add(this.textBoxWaehrung3, 4, 3);
            this.tableLayoutPanel.Controls.Add(this.textBoxWaehrung2, 4, 2);
            this.tableLayoutPanel.Controls.Add(this.labelLine3, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.labelLine2, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.textBoxZahlungen, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.textBoxTotal, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.textBoxMwst, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.labelLine1, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelTotalMwst, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.labelTotalZahlungen, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.labelTotalBetrag, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.textBoxWaehrung1, 4, 1);
            this.tableLayoutPanel.Controls.Add(this.labelEkpt, 6, 2);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 6;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(952, 88);
            this.tableLayoutPanel.TabIndex = 99990;
            // 
            // textBoxWaehrung3
            // 
            this.textBoxWaehrung3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxWaehrung3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxWaehrung3.Location = new System.Drawing.Point(567, 54);
            this.textBoxWaehrung3.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxWaehrung3.Name = "textBoxWaehrung3";
            this.textBoxWaehrung3.ReadOnly = true;
            this.textBoxWaehrung3.Size = new System.Drawing.Size(197, 20);
            this.textBoxWaehrung3.TabIndex = 99996;
            // 
            // textBoxWaehrung2
            // 
            this.textBoxWaehrung2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxWaehrung2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxWaehrung2.Location = new System.Drawing.Point(567, 30);
            this.textBoxWaehrung2.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxWaehrung2.Name = "textBoxWaehrung2";
            this.textBoxWaehrung2.ReadOnly = true;
            this.textBoxWaehrung2.Size = new System.Drawing.Size(197, 20);
            this.textBoxWaehrung2.TabIndex = 99995;
            // 
            // labelLine3
            // 
            this.labelLine3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel.SetColumnSpan(this.labelLine3, 5);
            this.labelLine3.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLine3.Location = new System.Drawing.Point(200, 84);
            this.labelLine3.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.labelLine3.Name = "labelLine3";
            this.labelLine3.Size = new System.Drawing.Size(570, 2);
            this.labelLine3.TabIndex = 8;
            // 
            // labelLine2
            // 
            this.labelLine2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel.SetColumnSpan(this.labelLine2, 5);
            this.labelLine2.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLine2.Location = new System.Drawing.Point(200, 80);
            this.labelLine2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelLine2.Name = "labelLine2";
            this.labelLine2.Size = new System.Drawing.Size(570, 2);
            this.labelLine2.TabIndex = 7;
            // 
            // textBoxZahlungen
            // 
            this.textBoxZahlungen.BackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxZahlungen.BeforeTouchSize = new System.Drawing.Size(197, 22);
            this.textBoxZahlungen.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxZahlungen.DecimalDigits = 2;
            this.textBoxZahlungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxZahlungen.DoubleValue = 0D;
            this.textBoxZahlungen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.textBoxZahlungen.Location = new System.Drawing.Point(367, 30);
            this.textBoxZahlungen.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxZahlungen.MaxValue = 9.99999999999E+11D;
            this.textBoxZahlungen.Metrocolor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.textBoxZahlungen.MinValue = -9.99999999999E+11D;
            this.textBoxZahlungen.Name = "textBoxZahlungen";
            this.textBoxZahlungen.NullString = "";
            this.textBoxZahlungen.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxZahlungen.Size = new System.Drawing.Size(197, 22);
            this.textBoxZahlungen.Style = Syncfusion.Windows.Forms.Tools.TextBoxExt.theme.Default;
            this.textBoxZahlungen.TabIndex = 99992;
            this.textBoxZahlungen.Text = "0.00";
            this.textBoxZahlungen.Value = 0D;
            this.textBoxZahlungen.TextChanged += new System.EventHandler(this.textBoxZahlungen_TextChanged);
            // 
            // textBoxTotal
            // 
            this.textBoxTotal.BackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxTotal.BeforeTouchSize = new System.Drawing.Size(197, 22);
            this.textBoxTotal.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxTotal.DecimalDigits = 2;
            this.textBoxTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxTotal.DoubleValue = 0D;
            this.textBoxTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.textBoxTotal.Location = new System.Drawing.Point(367, 54);
            this.textBoxTotal.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxTotal.MaxValue = 9.99999999999E+11D;
            this.textBoxTotal.Metrocolor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.textBoxTotal.MinValue = -9.99999999999E+11D;
            this.textBoxTotal.Name = "textBoxTotal";
            this.textBoxTotal.NullString = "";
            this.textBoxTotal.ReadOnly = true;
            this.textBoxTotal.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxTotal.Size = new System.Drawing.Size(197, 22);
            this.textBoxTotal.Style = Syncfusion.Windows.Forms.Tools.TextBoxExt.theme.Default;
            this.textBoxTotal.TabIndex = 99993;
            this.textBoxTotal.Text = "0.00";
            this.textBoxTotal.Value = 0D;
            // 
            // textBoxMwst
            // 
            this.textBoxMwst.BackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxMwst.BeforeTouchSize = new System.Drawing.Size(197, 22);
            this.textBoxMwst.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxMwst.DecimalDigits = 2;
            this.textBoxMwst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxMwst.DoubleValue = 0D;
            this.textBoxMwst.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.textBoxMwst.Location = new System.Drawing.Point(367, 6);
            this.textBoxMwst.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxMwst.MaxValue = 9.99999999999E+11D;
            this.textBoxMwst.Metrocolor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.textBoxMwst.MinValue = -9.99999999999E+11D;
            this.textBoxMwst.Name = "textBoxMwst";
            this.textBoxMwst.NullString = "";
            this.textBoxMwst.ReadOnly = true;
            this.textBoxMwst.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxMwst.Size = new System.Drawing.Size(197, 22);
            this.textBoxMwst.Style = Syncfusion.Windows.Forms.Tools.TextBoxExt.theme.Default;
            this.textBoxMwst.TabIndex = 99991;
            this.textBoxMwst.Text = "0.00";
            this.textBoxMwst.Value = 0D;
            // 
            // labelLine1
            // 
            this.labelLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel.SetColumnSpan(this.labelLine1, 5);
            this.labelLine1.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLine1.Location = new System.Drawing.Point(200, 2);
            this.labelLine1.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.labelLine1.Name = "labelLine1";
            this.labelLine1.Size = new System.Drawing.Size(570, 2);
            this.labelLine1.TabIndex = 1;
            // 
            // labelTotalMwst
            // 
            this.labelTotalMwst.AutoSize = true;
            this.labelTotalMwst.Location = new System.Drawing.Point(206, 10);
            this.labelTotalMwst.Margin = new System.Windows.Forms.Padding(1, 5, 0, 0);
            this.labelTotalMwst.Name = "labelTotalMwst";
            this.labelTotalMwst.Size = new System.Drawing.Size(68, 13);
            this.labelTotalMwst.TabIndex = 0;
            this.labelTotalMwst.Text = "Total MWST";
            // 
            // labelTotalZahlungen
            // 
            this.labelTotalZahlungen.AutoSize = true;
            this.labelTotalZahlungen.Location = new System.Drawing.Point(206, 34);
            this.labelTotalZahlungen.Margin = new System.Windows.Forms.Padding(1, 5, 0, 0);
            this.labelTotalZahlungen.Name = "labelTotalZahlungen";
            this.labelTotalZahlungen.Size = new System.Drawing.Size(106, 13);
            this.labelTotalZahlungen.TabIndex = 0;
            this.labelTotalZahlungen.Text = "Erhaltene Zahlungen";
            // 
            // labelTotalBetrag
            // 
            this.labelTotalBetrag.AutoSize = true;
            this.labelTotalBetrag.Location = new System.Drawing.Point(206, 58);
            this.labelTotalBetrag.Margin = new System.Windows.Forms.Padding(1, 5, 0, 0);
            this.labelTotalBetrag.Name = "labelTotalBetrag";
            this.labelTotalBetrag.Size = new System.Drawing.Size(124, 13);
            this.labelTotalBetrag.TabIndex = 0;
            this.labelTotalBetrag.Text = "Total Betrag inkl. MWST";
            // 
            // textBoxWaehrung1
            // 
            this.textBoxWaehrung1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxWaehrung1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxWaehrung1.Location = new System.Drawing.Point(567, 6);
            this.textBoxWaehrung1.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxWaehrung1.Name = "textBoxWaehrung1";
            this.textBoxWaehrung1.ReadOnly = true;
            this.textBoxWaehrung1.Size = new System.Drawing.Size(197, 20);
            this.textBoxWaehrung1.TabIndex = 99994;
            // 
            // labelEkpt
            // 
            this.labelEkpt.AutoSize = true;
            this.labelEkpt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelEkpt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEkpt.Location = new System.Drawing.Point(771, 29);
            this.labelEkpt.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.labelEkpt.Name = "labelEkpt";
            this.tableLayoutPanel.SetRowSpan(this.labelEkpt, 4);
            this.labelEkpt.Size = new System.Drawing.Size(181, 59);
            this.labelEkpt.TabIndex = 99997;
            this.labelEkpt.Text = "EK: 666.00";
            this.labelEkpt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RechnungArtikelTotalUserControl
            // 
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RechnungArtikelTotalUserControl";
            this.Size = new System.Drawing.Size(952, 88);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxZahlungen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxMwst)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
