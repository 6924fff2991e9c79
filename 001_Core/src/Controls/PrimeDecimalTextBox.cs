/*
 * Double entry box with the shared styles, a fixed range and apostrophe grouping. It accepts
 * either '.' or ',' as the decimal key and exposes the value as Value and the digit count as
 * DecimalDigits.
 */
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.TextBoxExt;
using System.Windows.Forms;

namespace Core.Controls
{
    public class PrimeDecimalTextBox : DoubleTextBox
    {
        #region public
        public PrimeDecimalTextBox()
        {
            InitDisplay();
        }

        public void InitDisplay()
        {
            // Each call resets the value to 0; OnCreateControl restores the value afterwards.
            Text = "0";
            DoubleValue = 0;
            Font = StyleFactory.FontRegular;
            ForeColor = StyleFactory.FontColor;
            BackColor = StyleFactory.BackgroundControl;
            ReadOnlyBackColor = StyleFactory.BackgroundControl;
            NumberGroupSeparator = "";
            BackGroundColor = StyleFactory.BackgroundControl;
            Cursor = Cursors.IBeam;

            Metrocolor = StyleFactory.MetroColor;

            NullString = "";

            // The limits are plus and minus 999,999,999,999.
            MaxValue = 9.99999999999E11;
            MinValue = -9.99999999999E11;

            NumberDecimalSeparator = StyleFactory.NumberDecimalSeparator;
            // Groups of three digits: 1234567 is shown as 1'234'567.
            NumberGroupSeparator = "'";
            NumberGroupSizes = new int[] { 3, 3, 3, 3, 3, 3, 3, 3, 3 };

            Style = theme.Metro;
        }
        #endregion


        protected override void OnCreateControl()
        {
            double value = DoubleValue;
            InitDisplay();
            DoubleValue = value;
            base.OnCreateControl();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Both keys go to HandleDecimalKey before the base handler runs, so either one can be
            // typed as the decimal key.
            if (e.KeyChar == '.' || e.KeyChar == ',')
                this.HandleDecimalKey();
            base.OnKeyPress(e);
        }

        public double Value
        {
            get { return base.DoubleValue; }
            set { base.DoubleValue = value; }
        }

        public int DecimalDigits
        {
            get { return base.NumberDecimalDigits; }
            set { base.NumberDecimalDigits = value; }
        }
    }
}
