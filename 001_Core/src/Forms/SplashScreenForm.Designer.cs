namespace Core.Forms {
	partial class SplashScreenForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreenForm));
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.timerFadeOut = new System.Windows.Forms.Timer(this.components);
			this.timerFadeIn = new System.Windows.Forms.Timer(this.components);
			this.timerLoading = new System.Windows.Forms.Timer(this.components);
			this.labelLoading = new System.Windows.Forms.Label();
			this.timerClose = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox.Image = global::Core.Properties.Resources.logo_splash;
			this.pictureBox.Location = new System.Drawing.Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(400, 240);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// timerFadeOut
			// 
			this.timerFadeOut.Interval = 50;
			this.timerFadeOut.Tick += new System.EventHandler(this.timerFadeOut_Tick);
			// 
			// timerFadeIn
			// 
			this.timerFadeIn.Interval = 50;
			this.timerFadeIn.Tick += new System.EventHandler(this.timerFadeIn_Tick);
			// 
			// timerLoading
			// 
			this.timerLoading.Interval = 50;
			this.timerLoading.Tick += new System.EventHandler(this.timerLoading_Tick);
			// 
			// labelLoading
			// 
			this.labelLoading.AutoSize = true;
			this.labelLoading.BackColor = System.Drawing.Color.White;
			this.labelLoading.Location = new System.Drawing.Point(123, 218);
			this.labelLoading.Name = "labelLoading";
			this.labelLoading.Size = new System.Drawing.Size(151, 13);
			this.labelLoading.TabIndex = 1;
			this.labelLoading.Text = "Das Programm wird geladen....";
			// 
			// timerClose
			// 
			this.timerClose.Enabled = true;
			this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
			// 
			// SplashScreenForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(400, 240);
			this.ControlBox = false;
			this.Controls.Add(this.labelLoading);
			this.Controls.Add(this.pictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashScreenForm";
			this.Opacity = 0D;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Examplesoft";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SplashScreenForm_FormClosed);
			this.Load += new System.EventHandler(this.SplashScreenForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Timer timerFadeOut;
		private System.Windows.Forms.Timer timerFadeIn;
		private System.Windows.Forms.Timer timerLoading;
		private System.Windows.Forms.Label labelLoading;
		private System.Windows.Forms.Timer timerClose;
	}
}
