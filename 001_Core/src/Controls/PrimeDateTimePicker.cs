/*
 * Date picker preset to the application's look: day.month.four-digit-year display, the current
 * culture, German null and today texts, and no null date, checkbox or none button.
 */
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using System.Windows.Forms;

namespace Core.Controls
{
    public class PrimeDateTimePicker : DateTimePickerAdv
    {
        #region public

        public PrimeDateTimePicker()
        {
            InitDisplay();
        }

        public void InitDisplay()
        {
            Font = StyleFactory.FontRegular;
            ForeColor = StyleFactory.FontColor;
            BackColor = StyleFactory.BackgroundControl;
            Cursor = Cursors.IBeam;
            Culture = Application.CurrentCulture;
            Style = VisualStyle.Metro;
            Office2007Theme = Office2007Theme.Blue;
            Calendar.BackColor = StyleFactory.BackgroundControl;
            CustomFormat = "dd.MM.yyyy";
            Format = DateTimePickerFormat.Custom;
            NullString = "Bitte Datum auswählen.";
            Calendar.TodayButton.Text = "Heute";
            EnableNullDate = false;
            ShowCheckBox = false;
            NoneButtonVisible = false;
            Border3DStyle = Border3DStyle.Flat;
        }
        #endregion

        /// <summary>
        /// Runs InitDisplay again when the control is created, so style values set after
        /// construction, for example by the designer, are overwritten by these presets.
        /// </summary>
        protected override void OnCreateControl()
        {
            InitDisplay();
            base.OnCreateControl();
        }
    }
}
