namespace Domain.Controls
{
  partial class OfferteArtikelTotalUserControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.textBoxWaehrung2 = new System.Windows.Forms.TextBox();
      this.labelLine3 = new System.Windows.Forms.Label();
      this.labelLine2 = new System.Windows.Forms.Label();
      this.textBoxTotal = new Core.Controls.PrimeDecimalTextBox();
      this.textBoxMwst = new Core.Controls.PrimeDecimalTextBox();
      this.labelLine1 = new System.Windows.Forms.Label();
      this.labelTotalMwst = new System.Windows.Forms.Label();
      this.labelTotalBetrag = new System.Windows.Forms.Label();
      this.textBoxWaehrung1 = new System.Windows.Forms.TextBox();
      this.labelEkpt = new System.Windows.Forms.Label();
      this.tableLayoutPanel.SuspendLayout();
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
      this.tableLayoutPanel.Controls.Add(this.textBoxWaehrung2, 4, 2);
      this.tableLayoutPanel.Controls.Add(this.labelLine3, 1, 4);
      this.tableLayoutPanel.Controls.Add(this.labelLine2, 1, 3);
      this.tableLayoutPanel.Controls.Add(this.textBoxTotal, 3, 2);
      this.tableLayoutPanel.Controls.Add(this.textBoxMwst, 3, 1);
      this.tableLayoutPanel.Controls.Add(this.labelLine1, 1, 0);
      this.tableLayoutPanel.Controls.Add(this.labelTotalMwst, 2, 1);
      this.tableLayoutPanel.Controls.Add(this.labelTotalBetrag, 2, 2);
      this.tableLayoutPanel.Controls.Add(this.textBoxWaehrung1, 4, 1);
      this.tableLayoutPanel.Controls.Add(this.labelEkpt, 6, 1);
      this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel.Name = "tableLayoutPanel";
      this.tableLayoutPanel.RowCount = 5;
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel.Size = new System.Drawing.Size(952, 65);
      this.tableLayoutPanel.TabIndex = 0;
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
      this.textBoxWaehrung2.TabIndex = 11;
      // 
      // labelLine3
      // 
      this.labelLine3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.tableLayoutPanel.SetColumnSpan(this.labelLine3, 5);
      this.labelLine3.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelLine3.Location = new System.Drawing.Point(200, 60);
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
      this.labelLine2.Location = new System.Drawing.Point(200, 56);
      this.labelLine2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
      this.labelLine2.Name = "labelLine2";
      this.labelLine2.Size = new System.Drawing.Size(570, 2);
      this.labelLine2.TabIndex = 7;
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
      this.textBoxTotal.Location = new System.Drawing.Point(367, 30);
      this.textBoxTotal.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
      this.textBoxTotal.MaxValue = 999999999999.99D;
      this.textBoxTotal.Metrocolor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
      this.textBoxTotal.MinValue = -999999999999.99D;
      this.textBoxTotal.Name = "textBoxTotal";
      this.textBoxTotal.NullString = "";
      this.textBoxTotal.ReadOnly = true;
      this.textBoxTotal.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
      this.textBoxTotal.Size = new System.Drawing.Size(197, 22);
      this.textBoxTotal.Style = Syncfusion.Windows.Forms.Tools.TextBoxExt.theme.Default;
      this.textBoxTotal.TabIndex = 5;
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
      this.textBoxMwst.MaxValue = 999999999999.99D;
      this.textBoxMwst.Metrocolor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
      this.textBoxMwst.MinValue = -999999999999.99D;
      this.textBoxMwst.Name = "textBoxMwst";
      this.textBoxMwst.NullString = "";
      this.textBoxMwst.ReadOnly = true;
      this.textBoxMwst.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
      this.textBoxMwst.Size = new System.Drawing.Size(197, 22);
      this.textBoxMwst.Style = Syncfusion.Windows.Forms.Tools.TextBoxExt.theme.Default;
      this.textBoxMwst.TabIndex = 4;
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
      // labelTotalBetrag
      // 
      this.labelTotalBetrag.AutoSize = true;
      this.labelTotalBetrag.Location = new System.Drawing.Point(206, 34);
      this.labelTotalBetrag.Margin = new System.Windows.Forms.Padding(1, 5, 0, 0);
      this.labelTotalBetrag.Name = "labelTotalBetrag";
      this.labelTotalBetrag.Size = new System.Drawing.Size(124, 13);
      this.labelTotalBetrag.TabIndex = 3;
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
      this.textBoxWaehrung1.TabIndex = 9;
      // 
      // labelEkpt
      // 
      this.labelEkpt.AutoSize = true;
      this.labelEkpt.Dock = System.Windows.Forms.DockStyle.Fill;
      this.labelEkpt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelEkpt.Location = new System.Drawing.Point(771, 5);
      this.labelEkpt.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
      this.labelEkpt.Name = "labelEkpt";
      this.tableLayoutPanel.SetRowSpan(this.labelEkpt, 4);
      this.labelEkpt.Size = new System.Drawing.Size(181, 60);
      this.labelEkpt.TabIndex = 99997;
      this.labelEkpt.Text = "EK: 666.00";
      this.labelEkpt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // OfferteArtikelTotalUserControl
      // 
      this.Controls.Add(this.tableLayoutPanel);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "OfferteArtikelTotalUserControl";
      this.Size = new System.Drawing.Size(952, 65);
      this.tableLayoutPanel.ResumeLayout(false);
      this.tableLayoutPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.textBoxTotal)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textBoxMwst)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    private System.Windows.Forms.Label labelTotalMwst;
    private System.Windows.Forms.Label labelLine1;
    private System.Windows.Forms.Label labelTotalBetrag;
    private System.Windows.Forms.Label labelLine3;
    private System.Windows.Forms.Label labelLine2;
    private Core.Controls.PrimeDecimalTextBox textBoxMwst;
    private Core.Controls.PrimeDecimalTextBox textBoxTotal;
    private System.Windows.Forms.TextBox textBoxWaehrung1;
    private System.Windows.Forms.TextBox textBoxWaehrung2;
    private System.Windows.Forms.Label labelEkpt;
  }
}
