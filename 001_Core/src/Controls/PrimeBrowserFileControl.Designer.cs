namespace Core.Controls
{
    partial class PrimeBrowserFileControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBoxFile;
        private System.Windows.Forms.Button buttonDialog;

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
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.buttonDialog = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBoxFile
            // 
            this.textBoxFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFile.Location = new System.Drawing.Point(0, 0);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.Size = new System.Drawing.Size(240, 20);
            this.textBoxFile.TabIndex = 0;
            this.textBoxFile.Click += new System.EventHandler(this.textBoxFile_Click);
            this.textBoxFile.Leave += new System.EventHandler(this.textBoxFile_Leave);
            // 
            // buttonDialog
            // 
            this.buttonDialog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDialog.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonDialog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDialog.Image = global::Core.Properties.Resources.impressions_general_folder_16;
            this.buttonDialog.Location = new System.Drawing.Point(237, -1);
            this.buttonDialog.Name = "buttonDialog";
            this.buttonDialog.Size = new System.Drawing.Size(30, 22);
            this.buttonDialog.TabIndex = 1;
            this.buttonDialog.UseVisualStyleBackColor = true;
            this.buttonDialog.Click += new System.EventHandler(this.buttonDialog_Click);
            // 
            // PrimeBrowserFileControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.buttonDialog);
            this.Controls.Add(this.textBoxFile);
            this.Name = "PrimeBrowserFileControl";
            this.Size = new System.Drawing.Size(267, 21);
            this.Load += new System.EventHandler(this.PrimeBrowserFileControl_Load);
            this.Resize += new System.EventHandler(this.PrimeBrowserFileControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
