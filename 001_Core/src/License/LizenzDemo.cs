/*
 * Shows the trial period text and lets the user test the demo, buy, activate or quit. Close
 * requests are cancelled unless _closing was set by testing, by an activation that yields a valid
 * non-Demo key, or by quitting, which calls the application exit routine. _initDisplay enables
 * testing only while the licence is valid and runs on Load and after activation. The buy button
 * and the logo open URLs read from settings with an empty default. After Shown, a 100 ms timer
 * calls Activate until the Activated event switches it off.
 */
using System;
using System.Windows.Forms;
using Core.Controls;
using Core.IO;
using Core.Settings;
using Core.Utilities;

namespace Core.License {
    public partial class LizenzDemo : Form {
        private ILicense _lic;
        /// <summary>
        /// FormClosing cancels any close while this is false, including Alt+F4.
        /// </summary>
        private bool _closing;

        public LizenzDemo() {
            InitializeComponent();
        }

        private void LizenzDemo_Load(object sender, EventArgs e) {
            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(this.Controls);
            StyleFactory.SetControlStyles(this.Controls);

            labelGueltigBis.Font = StyleFactory.FontLizenz;

            _initDisplay();
        }

        private void _initDisplay() {
            _lic = LicenseFactory.GetInstance();
            labelGueltigBis.Text = _lic.GetDemoText();

            // Because the test button is also the AcceptButton, Enter does nothing once the
            // licence is invalid; only buying, activation or quitting remain.
            if (_lic.IsValid()) {
                buttonDemoTesten.Enabled = true;
            }
            else {
                buttonDemoTesten.Enabled = false;
            }
        }

        private void buttonKaufen_Click(object sender, EventArgs e) {
            FileStart.Start(SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlKauf, ""));
        }

        private void buttonRegistrieren_Click(object sender, EventArgs e) {
            Lizenz lizenz = new Lizenz();
            DialogResult select = lizenz.ShowDialog(this);

            if (select == DialogResult.OK) {
                _initDisplay();

                // The key is checked after _initDisplay has refreshed _lic, so a valid Demo key
                // keeps the dialog open with the test button enabled.
                if (_lic.LicenseKey.Typ != LicenseTyp.LicTyp.Demo && _lic.IsValid()) {
                    _closing = true;
                    Close();
                }
            }
        }

        private void buttonDemoTesten_Click(object sender, EventArgs e) {
            _closing = true;
            Close();
        }

        private void LizenzDemo_FormClosing(object sender, FormClosingEventArgs e) {
            if (!_closing) {
                e.Cancel = true; // die form darf nur über Start und Beenden geschlossen werden!
            }
        }

        /// <summary>
        /// Escape also lands here through CancelButton, so it quits the application rather than
        /// just closing the dialog.
        /// </summary>
        private void buttonBeenden_Click(object sender, EventArgs e) {
            _closing = true;
            AppExitFactory.ApplicationExit(true);
        }

        private void pictureBoxFirmenlogo_Click(object sender, EventArgs e) {
            FileStart.Start(SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.Webseite, ""));
        }

        private void timerActivate_Tick(object sender, EventArgs e) {
            Activate();
        }

        private void LizenzDemo_Activated(object sender, EventArgs e) {
            timerActivate.Enabled = false;
        }

        /// <summary>
        /// The timer is armed only after the form is first shown, and the Activated handler stops
        /// it once activation succeeds.
        /// </summary>
        private void LizenzDemo_Shown(object sender, EventArgs e) {
            timerActivate.Interval = 100;
            timerActivate.Enabled = true;
        }
    }
}
