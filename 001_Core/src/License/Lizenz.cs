/*
 * Shows the installed licence in read-only fields and lets the user paste a new key to activate.
 * Load takes the shared licence object from LicenseFactory and fills the fields through
 * _initDisplay. TextChanged keeps the activate button enabled only while the box differs from the
 * installed key. Activation cleans the pasted text and validates it in a separate License object.
 * Only a valid key is saved, reloaded into the shared object and reported, and then the program
 * restarts; every rejection shows a message and sets DialogResult to Cancel.
 */
#region USINGS

using System;
using System.Windows.Forms;

using Core.Controls;
using Core.Forms;
using Core.Utilities;
#endregion USINGS


namespace Core.License
{
    /// <summary>
    /// Zeigt die Informationen der Lizenz an.
    /// </summary>
    public partial class Lizenz : Form
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Initialisiert das Fenster und setzt Farben, Texte und Stile.
        /// </summary>
        public Lizenz()
        {
		    InitializeComponent();

            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(this.Controls);
            StyleFactory.SetControlStyles(this.Controls);


            StyleFactory.SetButtonStyles(this.buttonAktivieren, StyleFactory.ImageTyp.Save);
            StyleFactory.SetButtonStyles(this.buttonClose, StyleFactory.ImageTyp.Cancel);

            this.labelGueltigBis.Font = StyleFactory.FontLizenz;
        }
        #endregion


        #region HANDLER
        /// <summary>
        /// Lädt die aktuelle Lizenz und zeigt sie an.
        /// </summary>
        private void Lizenz_Load(object sender, EventArgs e)
        {
            _lic = LicenseFactory.GetInstance();
            _initDisplay();
        }

        /// <summary>
        /// Init Display.
        /// </summary>
        private void _initDisplay()
        {
            // Only the key box stays editable, so the user can paste a new key while the details
            // remain display-only.
            this.textBoxLizenzTyp.ReadOnly = true;
            this.textBoxFirma.ReadOnly = true;
            this.textBoxName.ReadOnly = true;
            this.textBoxLizenzAnzahl.ReadOnly = true;
            this.textBoxEndDate.ReadOnly = true;

            // With type kein the key box is not overwritten, while the other fields are still
            // filled from the key object.
            if (_lic.LicenseKey.Typ != LicenseTyp.LicTyp.kein)
            {
                this.textBoxLizenzKey.Text = _lic.LicenseKey.Key;
            }
                this.textBoxLizenzTyp.Text = _lic.LicenseKey.Typ.ToString();
                this.textBoxFirma.Text = _lic.LicenseKey.Firma;
                this.textBoxName.Text = _lic.LicenseKey.Name;
                this.textBoxLizenzAnzahl.Text = _lic.LicenseKey.Anzahl.ToString();
                this.textBoxEndDate.Text = _lic.LicenseKey.End.ToShortDateString();
                this.labelGueltigBis.Text = _lic.GetDemoText();
            
        }

        /// <summary>
        /// Markiert den gesamten Lizenzschlüssel.
        /// </summary>
        private void textBoxLizenzKey_Click(object sender, EventArgs e)
        {
            this.textBoxLizenzKey.SelectAll();
        }

        /// <summary>
        /// Prüft den eingegebenen Lizenzschlüssel und aktiviert ihn.
        /// </summary>
        private void buttonAktivieren_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(textBoxLizenzKey.Text))
                {
                    PrimeMsgBox.Show("Dieser Lizenzschlüssel ist nicht gültig.", "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Stop);

                    this.DialogResult = DialogResult.Cancel;
                    return;
                }

                // Each line is trimmed and rejoined, then outer whitespace, '?' and spaces are
                // dropped; e.g. lines ' AB CD ' and ' EF? ' become 'AB CD\r\nEF?\r\n' and then
                // 'ABCD\r\nEF' before ReturnCleanASCII.
                String licText = "";
                foreach (string k in textBoxLizenzKey.Lines)
                {
                    licText += k.Trim() + Environment.NewLine;
                }
                
                licText = StringFactory.ReturnCleanASCII(licText.Trim().Replace("?", "").Replace(" ", ""));
                // The key is parsed into a new License object, so the installed licence stays
                // unchanged until the new key has passed IsValid.
                License newLic = new License();
                newLic.Load(licText.Trim());


                if (newLic.IsValid())
                {
                    newLic.Save();
                    // After saving, the shared instance reloads from the registry, so the
                    // redisplay and the activation data use the new key.
                    this._lic.LoadFromRegistry();

                    _initDisplay();
                    // Re-runs the button check against the key now installed; the handler ignores
                    // its arguments, so null is passed.
                    textBoxLizenzKey_TextChanged(this, null);
                    this._lic.SendActivationData();

                    PrimeMsgBox.Show("Das Programm wird neu gestartet.", "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    AppExitFactory.ApplicationRestart(true);
                }
                else if (newLic.IsValidDatum() == false)
                {
                    // The checks run in this order, so a key that fails both date and version gets
                    // the date message.
                    PrimeMsgBox.Show("Das Datum der " + newLic.LicenseKey.Typ.ToString() + " Lizenz ist nicht mehr gültig.{nl}Bitte prüfen Sie ob der Computer das richtige{nl}Datum eingestellt hat.", 
                        "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    
                    // The activate button carries DialogResult OK from the designer, so each
                    // rejection sets Cancel explicitly.
                    this.DialogResult = DialogResult.Cancel;
                }
                else if (newLic.IsValidVersion() == false)
                {
                    PrimeMsgBox.Show("Die Programmversion ist nicht gültig mit diesem Lizenzschlüssel.{nl}Kaufen Sie bitte eine neue Lizenz.", "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    PrimeMsgBox.Show("Dieser Lizenzschlüssel ist nicht gültig.", "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    
                    this.DialogResult = DialogResult.Cancel;
                }

                // Redraws the fields from the installed licence after a rejected key.
                _initDisplay();
            }
            catch (Exception)
            {
                // Any exception while parsing or checking the key is reported the same way as an
                // invalid key.
                PrimeMsgBox.Show("Dieser Lizenzschlüssel ist nicht gültig.", "Lizenz", MessageBoxButtons.OK, MessageBoxIcon.Stop);

                this.DialogResult = DialogResult.Cancel;
            }
        }
        private void textBoxLizenzKey_TextChanged(object sender, EventArgs e)
        {
            // Only spaces and outer whitespace are ignored, so 'AB CD' matches an installed
            // 'ABCD', but a different line break does not.
            if (_lic.LicenseKey.Key.Replace(" ", "").Trim() == this.textBoxLizenzKey.Text.Replace(" ", "").Trim())
            {
                this.buttonAktivieren.Enabled = false;
            }
            else
            {
                this.buttonAktivieren.Enabled = true;
            }
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion


        #region Private variable
        /// <summary>
        /// The shared licence from LicenseFactory, set in Lizenz_Load; reloading it here changes
        /// the object every other caller sees.
        /// </summary>
        private ILicense _lic;
        #endregion
    }
}
