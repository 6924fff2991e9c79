/*
 * List box with checkboxes whose ItemHeight is a sealed property preset to 18.
 */
using System.Windows.Forms;

namespace Core.Controls
{
    public class PrimeCheckedListBox : CheckedListBox
    {
        public PrimeCheckedListBox()
        {
            ItemHeight = 18;
        }
        public override sealed int ItemHeight { get; set; }
    }
}
