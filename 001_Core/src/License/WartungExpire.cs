/*
 * Shows the maintenance renewal text taken from the licence object fetched on Load, with a button
 * that opens the renewal link. Closing records a maintenance choice through SetLastWartung only
 * when the opt-out box is ticked (false) or F12 is pressed (true). Once the form is shown, a timer
 * calls Activate until the Activated event stops it.
 */
using System;
using System.Windows.Forms;
using Core.Controls;
using Core.IO;
using Core.Utilities;

namespace Core.License {
    public partial class WartungExpire : Form {
        /// <summary>
        /// Assigned in Load; the click and key handlers rely on Load having run first.
        /// </summary>
        private ILicense _lic;

        public WartungExpire() {
            InitializeComponent();
        }

        private void WartungExpire_Load(object sender, EventArgs e) {
            _lic = LicenseFactory.GetInstance();

            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(this.Controls);
            StyleFactory.SetControlStyles(this.Controls);

            labelText.Font = StyleFactory.FontLizenz;
            labelText.Text = _lic.GetWartungText();
        }

        private void buttonKaufen_Click(object sender, EventArgs e) {
            FileStart.Start(LicenseFactory.GetWartungsLink());
        }

        /// <summary>
        /// Escape also runs this handler, because the button is the CancelButton; with the box
        /// unticked the form closes without changing the licence.
        /// </summary>
        private void buttonChancel_Click(object sender, EventArgs e) {
            if (checkBoxNoWartung.Checked) {
                _lic.SetLastWartung(false);
            }

            Close();
        }

        /// <summary>
        /// Because KeyPreview is on, F12 reaches this handler whichever control has focus.
        /// </summary>
        private void WartungExpire_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F12) {
                _lic.SetLastWartung(true);
                Close();
            }
        }

        private void WartungExpire_Shown(object sender, EventArgs e) {
            timerActivate.Interval = 100;
            timerActivate.Enabled = true;
        }

        private void TimerActivate_Tick(object sender, EventArgs e) {
            Activate();
        }

        private void WartungExpire_Activated(object sender, EventArgs e) {
            timerActivate.Enabled = false;
        }
    }
}
