/*
 * Fills the about box at load time, after StyleFactory and SprachFactory have processed the
 * controls. The company name, website and terms address come from SuperAdmin settings, each
 * defaulting to empty. The licence text is the Eula resource with its {Firmenname} and
 * {PRODUKTNAME} placeholders replaced. Clicking either link or the logo opens the stored address
 * through FileStart.
 */
using Core.Controls;
using Core.IO;
using Core.Properties;
using Core.Settings;
using Core.Utilities;
using System;
using System.Windows.Forms;

namespace Core.Forms {
	public partial class InfoForm : Form {

		public InfoForm() {
			InitializeComponent();
		}

		private void Info_Load(object sender, EventArgs e) {
			StyleFactory.SetWindowColor(this);
			SprachFactory.SetControlText(Controls);
			StyleFactory.SetControlStyles(Controls);

			labelInfoApp.Text = "";

			// The year is taken at load time, so it is always the current year.
			labelInfoCopyright.Text  = "Copyright " + DateTime.Now.Year.ToString() + " by " + SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.Firma, "") + Environment.NewLine + "Alle Rechte vorbehalten.";
			labelInfoAgb.Text        = "Es gelten die allgemeinen Geschäftsbedingungen (AGB) gemäss folgendem Link.";
			labelInfoLizenz.Text     = "Es gelten die folgenden Lizenzbedingungen.";

			linkLabelWww.Text = SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.Webseite, "").Replace("http://", "");
			linkLabelWww.Links.Add(0, linkLabelWww.Text.Length, SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.Webseite, ""));

			// Shows the shortened website plus /agb/, but a click opens the separately stored AGB
			// setting, so the two can differ.
			linkLabelAgb.Text = linkLabelWww.Text + "/agb/";
			linkLabelAgb.Links.Add(0, linkLabelAgb.Text.Length, SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.AGB, ""));

			var appname = Application.ProductName;
			labelInfoApp.Text += appname + Environment.NewLine;
			labelInfoApp.Text += "Version " + Application.ProductVersion;

			textBoxInfoLizenz.Text = Resources.Eula.Replace("{Firmenname}", SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.Firma, "")).Replace("{PRODUKTNAME}", appname);
			// Puts the caret at the start with no selection, so the licence opens at its top
			// without highlighted text.
			textBoxInfoLizenz.Select(0,0);

		}

		private void linkLabelWww_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			FileStart.Start(e.Link.LinkData.ToString());
		}
		private void linkLabelAgb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			FileStart.Start(e.Link.LinkData.ToString());
		}
		private void pictureBoxFirmenlogo_Click(object sender, EventArgs e) {
			FileStart.Start(SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.Webseite, ""));
		}
		private void buttonClose_Click(object sender, EventArgs e) {
			Close();
		}

	}
}
