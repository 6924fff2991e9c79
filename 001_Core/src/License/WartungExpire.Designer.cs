namespace Core.License
{
    partial class WartungExpire
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.buttonKaufen = new System.Windows.Forms.Button();
            this.buttonChancel = new System.Windows.Forms.Button();
            this.pictureBoxLizenz = new System.Windows.Forms.PictureBox();
            this.labelText = new System.Windows.Forms.Label();
            this.checkBoxNoWartung = new System.Windows.Forms.CheckBox();
            this.timerActivate = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonKaufen
            // 
            this.buttonKaufen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonKaufen.Location = new System.Drawing.Point(379, 195);
            this.buttonKaufen.Name = "buttonKaufen";
            this.buttonKaufen.Size = new System.Drawing.Size(130, 35);
            this.buttonKaufen.TabIndex = 21;
            this.buttonKaufen.Text = "Wartung kaufen";
            this.buttonKaufen.UseVisualStyleBackColor = true;
            this.buttonKaufen.Click += new System.EventHandler(this.buttonKaufen_Click);
            // 
            // buttonChancel
            // 
            this.buttonChancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonChancel.Location = new System.Drawing.Point(515, 195);
            this.buttonChancel.Name = "buttonChancel";
            this.buttonChancel.Size = new System.Drawing.Size(130, 35);
            this.buttonChancel.TabIndex = 22;
            this.buttonChancel.Text = "Abbrechen";
            this.buttonChancel.UseVisualStyleBackColor = true;
            this.buttonChancel.Click += new System.EventHandler(this.buttonChancel_Click);
            // 
            // pictureBoxLizenz
            // 
            this.pictureBoxLizenz.Image = global::Core.Properties.Resources.Keys;
            this.pictureBoxLizenz.Location = new System.Drawing.Point(13, 33);
            this.pictureBoxLizenz.Name = "pictureBoxLizenz";
            this.pictureBoxLizenz.Size = new System.Drawing.Size(63, 60);
            this.pictureBoxLizenz.TabIndex = 23;
            this.pictureBoxLizenz.TabStop = false;
            // 
            // labelText
            // 
            this.labelText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelText.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelText.Location = new System.Drawing.Point(98, 33);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(547, 148);
            this.labelText.TabIndex = 24;
            this.labelText.Text = "Ihre Wartung...";
            // 
            // checkBoxNoWartung
            // 
            this.checkBoxNoWartung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxNoWartung.AutoSize = true;
            this.checkBoxNoWartung.Location = new System.Drawing.Point(23, 213);
            this.checkBoxNoWartung.Name = "checkBoxNoWartung";
            this.checkBoxNoWartung.Size = new System.Drawing.Size(250, 17);
            this.checkBoxNoWartung.TabIndex = 25;
            this.checkBoxNoWartung.Text = "Ich will keine Updates und Support mehr haben";
            this.checkBoxNoWartung.UseVisualStyleBackColor = true;
            // 
            // timerActivate
            // 
            this.timerActivate.Tick += new System.EventHandler(this.TimerActivate_Tick);
            // 
            // WartungExpire
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonChancel;
            this.ClientSize = new System.Drawing.Size(684, 252);
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxNoWartung);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.pictureBoxLizenz);
            this.Controls.Add(this.buttonChancel);
            this.Controls.Add(this.buttonKaufen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "WartungExpire";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wartung verlängern";
            this.Activated += new System.EventHandler(this.WartungExpire_Activated);
            this.Load += new System.EventHandler(this.WartungExpire_Load);
            this.Shown += new System.EventHandler(this.WartungExpire_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WartungExpire_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button buttonKaufen;
        private System.Windows.Forms.Button buttonChancel;
        private System.Windows.Forms.PictureBox pictureBoxLizenz;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.CheckBox checkBoxNoWartung;
        private System.Windows.Forms.Timer timerActivate;
    }
}
