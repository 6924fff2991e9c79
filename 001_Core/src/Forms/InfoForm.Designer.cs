namespace Core.Forms {
	partial class InfoForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.labelInfoApp = new System.Windows.Forms.Label();
			this.textBoxInfoLizenz = new System.Windows.Forms.TextBox();
			this.pictureBoxFirmenlogo = new System.Windows.Forms.PictureBox();
			this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
			this.labelInfoCopyright = new System.Windows.Forms.Label();
			this.linkLabelWww = new System.Windows.Forms.LinkLabel();
			this.linkLabelAgb = new System.Windows.Forms.LinkLabel();
			this.labelInfoAgb = new System.Windows.Forms.Label();
			this.labelInfoLizenz = new System.Windows.Forms.Label();
			this.buttonClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFirmenlogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// labelInfoApp
			// 
			this.labelInfoApp.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelInfoApp.Location = new System.Drawing.Point(93, 27);
			this.labelInfoApp.Name = "labelInfoApp";
			this.labelInfoApp.Size = new System.Drawing.Size(302, 40);
			this.labelInfoApp.TabIndex = 0;
			this.labelInfoApp.Text = "Text";
			// 
			// textBoxInfoLizenz
			// 
			this.textBoxInfoLizenz.Font = new System.Drawing.Font("Arial", 9.75F);
			this.textBoxInfoLizenz.Location = new System.Drawing.Point(96, 243);
			this.textBoxInfoLizenz.Multiline = true;
			this.textBoxInfoLizenz.Name = "textBoxInfoLizenz";
			this.textBoxInfoLizenz.ReadOnly = true;
			this.textBoxInfoLizenz.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxInfoLizenz.Size = new System.Drawing.Size(518, 158);
			this.textBoxInfoLizenz.TabIndex = 1;
			// 
			// pictureBoxFirmenlogo
			// 
			this.pictureBoxFirmenlogo.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBoxFirmenlogo.Image = global::Core.Properties.Resources.logo_150;
			this.pictureBoxFirmenlogo.Location = new System.Drawing.Point(460, 22);
			this.pictureBoxFirmenlogo.Name = "pictureBoxFirmenlogo";
			this.pictureBoxFirmenlogo.Size = new System.Drawing.Size(154, 87);
			this.pictureBoxFirmenlogo.TabIndex = 3;
			this.pictureBoxFirmenlogo.TabStop = false;
			this.pictureBoxFirmenlogo.Click += new System.EventHandler(this.pictureBoxFirmenlogo_Click);
			// 
			// pictureBoxInfo
			// 
			this.pictureBoxInfo.Image = global::Core.Properties.Resources.info;
			this.pictureBoxInfo.Location = new System.Drawing.Point(19, 22);
			this.pictureBoxInfo.Name = "pictureBoxInfo";
			this.pictureBoxInfo.Size = new System.Drawing.Size(59, 60);
			this.pictureBoxInfo.TabIndex = 2;
			this.pictureBoxInfo.TabStop = false;
			// 
			// labelInfoCopyright
			// 
			this.labelInfoCopyright.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelInfoCopyright.Location = new System.Drawing.Point(93, 78);
			this.labelInfoCopyright.Name = "labelInfoCopyright";
			this.labelInfoCopyright.Size = new System.Drawing.Size(302, 40);
			this.labelInfoCopyright.TabIndex = 4;
			this.labelInfoCopyright.Text = "Text";
			// 
			// linkLabelWww
			// 
			this.linkLabelWww.AutoSize = true;
			this.linkLabelWww.Font = new System.Drawing.Font("Arial", 9.75F);
			this.linkLabelWww.Location = new System.Drawing.Point(93, 122);
			this.linkLabelWww.Name = "linkLabelWww";
			this.linkLabelWww.Size = new System.Drawing.Size(80, 16);
			this.linkLabelWww.TabIndex = 5;
			this.linkLabelWww.TabStop = true;
			this.linkLabelWww.Text = "http://www...";
			this.linkLabelWww.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelWww_LinkClicked);
			// 
			// linkLabelAgb
			// 
			this.linkLabelAgb.AutoSize = true;
			this.linkLabelAgb.Font = new System.Drawing.Font("Arial", 9.75F);
			this.linkLabelAgb.Location = new System.Drawing.Point(93, 188);
			this.linkLabelAgb.Name = "linkLabelAgb";
			this.linkLabelAgb.Size = new System.Drawing.Size(109, 16);
			this.linkLabelAgb.TabIndex = 6;
			this.linkLabelAgb.TabStop = true;
			this.linkLabelAgb.Text = "http://www.../agb/";
			this.linkLabelAgb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAgb_LinkClicked);
			// 
			// labelInfoAgb
			// 
			this.labelInfoAgb.Font = new System.Drawing.Font("Arial", 9.75F);
			this.labelInfoAgb.Location = new System.Drawing.Point(93, 154);
			this.labelInfoAgb.Name = "labelInfoAgb";
			this.labelInfoAgb.Size = new System.Drawing.Size(302, 34);
			this.labelInfoAgb.TabIndex = 7;
			this.labelInfoAgb.Text = "Text";
			// 
			// labelInfoLizenz
			// 
			this.labelInfoLizenz.Font = new System.Drawing.Font("Arial", 9.75F);
			this.labelInfoLizenz.Location = new System.Drawing.Point(93, 221);
			this.labelInfoLizenz.Name = "labelInfoLizenz";
			this.labelInfoLizenz.Size = new System.Drawing.Size(302, 19);
			this.labelInfoLizenz.TabIndex = 8;
			this.labelInfoLizenz.Text = "Text";
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonClose.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonClose.Location = new System.Drawing.Point(522, 419);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(92, 28);
			this.buttonClose.TabIndex = 9;
			this.buttonClose.Text = "Schliessen";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// InfoForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(634, 464);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.labelInfoLizenz);
			this.Controls.Add(this.labelInfoAgb);
			this.Controls.Add(this.linkLabelAgb);
			this.Controls.Add(this.linkLabelWww);
			this.Controls.Add(this.labelInfoCopyright);
			this.Controls.Add(this.pictureBoxFirmenlogo);
			this.Controls.Add(this.pictureBoxInfo);
			this.Controls.Add(this.textBoxInfoLizenz);
			this.Controls.Add(this.labelInfoApp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Info";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Info";
			this.Load += new System.EventHandler(this.Info_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFirmenlogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label labelInfoApp;
		private System.Windows.Forms.TextBox textBoxInfoLizenz;
		private System.Windows.Forms.PictureBox pictureBoxInfo;
		private System.Windows.Forms.PictureBox pictureBoxFirmenlogo;
		private System.Windows.Forms.Label labelInfoCopyright;
		private System.Windows.Forms.LinkLabel linkLabelWww;
		private System.Windows.Forms.LinkLabel linkLabelAgb;
		private System.Windows.Forms.Label labelInfoAgb;
		private System.Windows.Forms.Label labelInfoLizenz;
		private System.Windows.Forms.Button buttonClose;
	}
}
