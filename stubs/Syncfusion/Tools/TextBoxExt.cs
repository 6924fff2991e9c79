// Stand-in for Syncfusion's TextBoxExt: a Windows Forms TextBox with the theme settings the program assigns and
// a background colour of its own for read-only boxes. It is the base of the number, percent and mask boxes.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class TextBoxExt : TextBox, ISupportInitialize
    {
        private Color _backColor = Color.Empty, _readOnlyBackColor = Color.Empty;

        public enum theme { Default, Metro, None }

        public theme Style { get; set; }
        public Color Metrocolor { get; set; }
        public Color BackGroundColor { get; set; }
        public Size BeforeTouchSize { get; set; }

        /// <summary>
        /// Background shown while the box is read-only.
        /// </summary>
        public Color ReadOnlyBackColor
        {
            get { return _readOnlyBackColor; }
            set
            {
                _readOnlyBackColor = value;
                ShowBackColor();
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                _backColor = value;
                ShowBackColor();
            }
        }

        protected override void OnReadOnlyChanged(EventArgs e)
        {
            ShowBackColor();
            base.OnReadOnlyChanged(e);
        }

        private void ShowBackColor()
        {
            base.BackColor = ReadOnly && !_readOnlyBackColor.IsEmpty ? _readOnlyBackColor : _backColor;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
