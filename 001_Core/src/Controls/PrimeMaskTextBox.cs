/*
 * Masked edit box that applies the shared styles and Metro theme in its constructor and again when
 * the control is created; Value reads and writes the base Text unchanged.
 */
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.TextBoxExt;
using System.Drawing;

namespace Core.Controls
{
    public class PrimeMaskTextBox : MaskedEditBox
    {
        #region public
        public PrimeMaskTextBox()
        {
            InitDisplay();
        }

        public void InitDisplay()
        {
            Font = StyleFactory.FontRegular;
            ForeColor = StyleFactory.FontColor;
            BackColor = StyleFactory.BackgroundControl;
            Cursor = System.Windows.Forms.Cursors.IBeam;

            Metrocolor = StyleFactory.MetroColor;
            Style = theme.Metro;
        }
        #endregion

        /// <summary>
        /// Reapplying here overrides style properties that were set between construction and
        /// creation.
        /// </summary>
        protected override void OnCreateControl()
        {
            InitDisplay();
            base.OnCreateControl();
        }

        public string Value
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }
    }
}
