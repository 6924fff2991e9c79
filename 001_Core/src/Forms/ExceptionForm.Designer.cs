namespace Core.Forms
{
    partial class ExceptionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.pictureBoxException = new System.Windows.Forms.PictureBox();
            this.textBoxExceptionMsg = new System.Windows.Forms.TextBox();
            this.buttonInfos = new System.Windows.Forms.Button();
            this.checkBoxSend = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxException)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonNext.Location = new System.Drawing.Point(248, 127);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(98, 29);
            this.buttonNext.TabIndex = 12;
            this.buttonNext.Text = "Weiter";
            this.buttonNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonExit.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonExit.Location = new System.Drawing.Point(352, 127);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(98, 29);
            this.buttonExit.TabIndex = 13;
            this.buttonExit.Text = "Beenden";
            this.buttonExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // pictureBoxException
            // 
            this.pictureBoxException.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxException.Name = "pictureBoxException";
            this.pictureBoxException.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxException.TabIndex = 14;
            this.pictureBoxException.TabStop = false;
            // 
            // textBoxExceptionMsg
            // 
            this.textBoxExceptionMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExceptionMsg.BackColor = System.Drawing.Color.White;
            this.textBoxExceptionMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxExceptionMsg.Location = new System.Drawing.Point(76, 16);
            this.textBoxExceptionMsg.Multiline = true;
            this.textBoxExceptionMsg.Name = "textBoxExceptionMsg";
            this.textBoxExceptionMsg.ReadOnly = true;
            this.textBoxExceptionMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxExceptionMsg.Size = new System.Drawing.Size(373, 104);
            this.textBoxExceptionMsg.TabIndex = 15;
            this.textBoxExceptionMsg.Click += new System.EventHandler(this.textBoxExceptionMsg_Click);
            // 
            // buttonInfos
            // 
            this.buttonInfos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInfos.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonInfos.Location = new System.Drawing.Point(154, 127);
            this.buttonInfos.Name = "buttonInfos";
            this.buttonInfos.Size = new System.Drawing.Size(88, 29);
            this.buttonInfos.TabIndex = 16;
            this.buttonInfos.Text = "Mehr Infos";
            this.buttonInfos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonInfos.UseVisualStyleBackColor = false;
            this.buttonInfos.Click += new System.EventHandler(this.buttonInfos_Click);
            // 
            // checkBoxSend
            // 
            this.checkBoxSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxSend.AutoSize = true;
            this.checkBoxSend.Checked = true;
            this.checkBoxSend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSend.Location = new System.Drawing.Point(12, 145);
            this.checkBoxSend.Name = "checkBoxSend";
            this.checkBoxSend.Size = new System.Drawing.Size(93, 17);
            this.checkBoxSend.TabIndex = 17;
            this.checkBoxSend.Text = "Fehler senden";
            this.checkBoxSend.UseVisualStyleBackColor = true;
            // 
            // ExceptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonExit;
            this.ClientSize = new System.Drawing.Size(462, 168);
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxSend);
            this.Controls.Add(this.buttonInfos);
            this.Controls.Add(this.textBoxExceptionMsg);
            this.Controls.Add(this.pictureBoxException);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonExit);
            this.Name = "ExceptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ExceptionForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxException)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.PictureBox pictureBoxException;
        private System.Windows.Forms.TextBox textBoxExceptionMsg;
        private System.Windows.Forms.Button buttonInfos;
        private System.Windows.Forms.CheckBox checkBoxSend;
    }
}
