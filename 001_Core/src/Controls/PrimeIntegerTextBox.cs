/*
 * Integer entry box with the shared styles and no digit grouping; Value exposes IntegerValue as a
 * long.
 */
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.TextBoxExt;
using System.Windows.Forms;

namespace Core.Controls
{
    public class PrimeIntegerTextBox : IntegerTextBox
    {
        #region public
        public PrimeIntegerTextBox()
        {
            InitDisplay();
        }

        public void InitDisplay()
        {
            // Text and IntegerValue are both reset to 0 on every InitDisplay call; OnCreateControl
            // restores the value afterwards.
            Text = "0";
            Font = StyleFactory.FontRegular;
            ForeColor = StyleFactory.FontColor;
            BackColor = StyleFactory.BackgroundControl;
            ReadOnlyBackColor = StyleFactory.BackgroundControl;
            BackGroundColor = StyleFactory.BackgroundControl;
            Cursor = Cursors.IBeam;

            IntegerValue = 0;
            Metrocolor = StyleFactory.MetroColor;

            Style = theme.Metro;
            NullString = "";
            // With an empty separator, 1234567 is shown without grouping.
            NumberGroupSeparator = "";
        }
        #endregion

        /// <summary>
        /// Runs after designer-assigned properties, so these presets take precedence over them.
        /// </summary>
        protected override void OnCreateControl()
        {
            long value = IntegerValue;
            InitDisplay();
            IntegerValue = value;
            base.OnCreateControl();
        }

        public long Value
        {
            get
            {
                return base.IntegerValue;
            }
            set
            {
                base.IntegerValue = value;
            }
        }
    }
}
