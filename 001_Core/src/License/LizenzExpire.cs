/*
 * Shows the licence validity text and cancels every close request unless a handler has set
 * _closing first. The renew button opens a link. Activation runs the Lizenz dialog and closes this
 * form once the key is valid and not Demo. The last button closes the form when the licence is
 * valid and otherwise exits the application. _initDisplay reloads the licence and relabels that
 * button, and it runs on Load and again after activation.
 */
using System;
using System.Windows.Forms;
using Core.Controls;
using Core.IO;
using Core.Settings;
using Core.Utilities;

namespace Core.License {
    public partial class LizenzExpire : Form {
        private ILicense _lic;
        /// <summary>
        /// Checked in FormClosing: each intended way out sets it before closing, and any other
        /// close attempt is cancelled.
        /// </summary>
        private bool _closing;

        public LizenzExpire() {
            InitializeComponent();
        }

        private void LizenzExpire_Load(object sender, EventArgs e) {
            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(this.Controls);
            StyleFactory.SetControlStyles(this.Controls);

            labelGueltigBis.Font = StyleFactory.FontLizenz;

            _initDisplay();
        }

        /// <summary>
        /// The button text follows validity, so the same button reads Abbrechen when it will close
        /// the form and Beenden when it will exit the application.
        /// </summary>
        private void _initDisplay() {
            _lic = LicenseFactory.GetInstance();

            labelGueltigBis.Text = _lic.GetLizenzText();

            if (_lic.IsValid()) {
                buttonWeiter.Text = "Abbrechen";
            }
            else {
                buttonWeiter.Text = "Beenden";
            }
        }

        private void buttonKaufen_Click(object sender, EventArgs e) {
            FileStart.Start(LicenseFactory.GetLizenzVerlangernLink());
        }

        private void buttonRegistrieren_Click(object sender, EventArgs e) {
            Lizenz lizenz = new Lizenz();
            DialogResult select = lizenz.ShowDialog(this);

            if (select == DialogResult.OK) {
                // The licence is reread first because activation may have changed the key; a valid
                // Demo key still leaves the dialog open.
                _initDisplay();

                if (_lic.LicenseKey.Typ != LicenseTyp.LicTyp.Demo && _lic.IsValid()) {
                    _closing = true;
                    Close();
                }
            }
        }

        private void LizenzExpire_FormClosing(object sender, FormClosingEventArgs e) {
            if (!_closing) {
                e.Cancel = true; // die form darf nur über Weiter und Beenden geschlossen werden!
            }
        }

        private void buttonWeiter_Click(object sender, EventArgs e) {
            if (_lic.IsValid()) {
                _closing = true;
                Close();
            }
            else {
                // Set before exiting so that FormClosing does not cancel this form if the exit
                // closes it.
                _closing = true;
                AppExitFactory.ApplicationExit(true);
            }
        }

        private void pictureBoxFirmenlogo_Click(object sender, EventArgs e) {
            FileStart.Start(SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.Webseite, ""));
        }
    }
}
