namespace Core.Controls
{
    partial class PrimeHtmlTextboxControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.Button buttonBold;
        private System.Windows.Forms.Button buttonKursiv;
        private System.Windows.Forms.Button buttonUnter;
        private System.Windows.Forms.Button buttonList;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.buttonBold = new System.Windows.Forms.Button();
            this.buttonKursiv = new System.Windows.Forms.Button();
            this.buttonUnter = new System.Windows.Forms.Button();
            this.buttonList = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBoxText
            // 
            this.textBoxText.AcceptsReturn = true;
            this.textBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxText.HideSelection = false;
            this.textBoxText.Location = new System.Drawing.Point(0, 0);
            this.textBoxText.Multiline = true;
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxText.Size = new System.Drawing.Size(342, 153);
            this.textBoxText.TabIndex = 0;
            this.textBoxText.Leave += new System.EventHandler(this.textBoxText_Leave);
            // 
            // buttonBold
            // 
            this.buttonBold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBold.FlatAppearance.BorderSize = 0;
            this.buttonBold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBold.Location = new System.Drawing.Point(341, 0);
            this.buttonBold.Name = "buttonBold";
            this.buttonBold.Size = new System.Drawing.Size(22, 21);
            this.buttonBold.TabIndex = 1;
            this.buttonBold.Text = "F";
            this.buttonBold.UseVisualStyleBackColor = true;
            this.buttonBold.Click += new System.EventHandler(this.buttonBold_Click);
            // 
            // buttonKursiv
            // 
            this.buttonKursiv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonKursiv.FlatAppearance.BorderSize = 0;
            this.buttonKursiv.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonKursiv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonKursiv.Location = new System.Drawing.Point(341, 20);
            this.buttonKursiv.Name = "buttonKursiv";
            this.buttonKursiv.Size = new System.Drawing.Size(22, 21);
            this.buttonKursiv.TabIndex = 2;
            this.buttonKursiv.Text = "K";
            this.buttonKursiv.UseVisualStyleBackColor = true;
            this.buttonKursiv.Click += new System.EventHandler(this.buttonKursiv_Click);
            // 
            // buttonUnter
            // 
            this.buttonUnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUnter.FlatAppearance.BorderSize = 0;
            this.buttonUnter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonUnter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUnter.Location = new System.Drawing.Point(341, 40);
            this.buttonUnter.Name = "buttonUnter";
            this.buttonUnter.Size = new System.Drawing.Size(22, 21);
            this.buttonUnter.TabIndex = 3;
            this.buttonUnter.Text = "U";
            this.buttonUnter.UseVisualStyleBackColor = true;
            this.buttonUnter.Click += new System.EventHandler(this.buttonUnter_Click);
            // 
            // buttonList
            // 
            this.buttonList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonList.FlatAppearance.BorderSize = 0;
            this.buttonList.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonList.Location = new System.Drawing.Point(341, 60);
            this.buttonList.Name = "buttonList";
            this.buttonList.Size = new System.Drawing.Size(22, 21);
            this.buttonList.TabIndex = 4;
            this.buttonList.Text = "A";
            this.buttonList.UseVisualStyleBackColor = true;
            this.buttonList.Click += new System.EventHandler(this.buttonList_Click);
            // 
            // PrimeHtmlTextboxControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.buttonUnter);
            this.Controls.Add(this.buttonKursiv);
            this.Controls.Add(this.buttonBold);
            this.Controls.Add(this.buttonList);
            this.Name = "PrimeHtmlTextboxControl";
            this.Size = new System.Drawing.Size(363, 153);
            this.Load += new System.EventHandler(this.PrimeHtmlTextboxControl_Load);
            this.Resize += new System.EventHandler(this.PrimeHtmlTextboxControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
