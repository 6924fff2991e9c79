/*
 * Percent entry box with the shared styles, no decimal places, a % sign and no digit grouping;
 * Value maps to PercentValue.
 */
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.TextBoxExt;

namespace Core.Controls
{
    public class PrimePercentTextBox : PercentTextBox
    {
        #region public
        public PrimePercentTextBox()
        {
            InitDisplay();
        }

        public void InitDisplay()
        {
            Font = StyleFactory.FontRegular;
            ForeColor = StyleFactory.FontColor;
            BackColor = StyleFactory.BackgroundControl;
            ReadOnlyBackColor = StyleFactory.BackgroundControl;
            BackGroundColor = StyleFactory.BackgroundControl;
            Cursor = System.Windows.Forms.Cursors.IBeam;

            // Zero decimal digits, so no decimal places are displayed.
            PercentDecimalDigits = 0;
            // Resets the value to 0; OnCreateControl keeps a value set before the control is created.
            PercentValue = 0;
            PercentSymbol = "%";

            Metrocolor = StyleFactory.MetroColor;

            Style = theme.Metro;

            NullString = "";
            PercentGroupSeparator = "";
        }
        #endregion

        /// <summary>
        /// Reapplies the presets when the control is created.
        /// </summary>
        protected override void OnCreateControl()
        {
            double value = PercentValue;
            InitDisplay();
            PercentValue = value;
            base.OnCreateControl();
        }

        public double Value
        {
            get
            {
                return base.PercentValue;
            }
            set
            {
                base.PercentValue = value;
            }
        }

    }
}
