// Stand-in for the drop-down windows and the drop-down button (ComboDropDownButton) of Syncfusion's combo box and
// date picker: the drop-down part is shown as a child control on top of the owner's form, right under (or above)
// the owner, so it never takes the focus from the owner's text box and works alike on Windows and Mono.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    internal static class DropDownHost
    {
        public static void Show(Control owner, Control dropDown, Size size)
        {
            var host = (Control)owner.FindForm() ?? owner.TopLevelControl ?? owner.Parent;
            if (host == null) return;
            if (dropDown.Parent != host) host.Controls.Add(dropDown);
            var area = host.ClientSize;
            var p = host.PointToClient(owner.PointToScreen(new Point(0, owner.Height)));
            int below = area.Height - p.Y, above = p.Y - owner.Height, height = size.Height;
            if (height > below && above > below)
            {
                height = Math.Min(height, above);
                p.Y = p.Y - owner.Height - height;
            }
            else height = Math.Min(height, below);
            int width = Math.Min(size.Width, area.Width);
            p.X = Math.Max(0, Math.Min(p.X, area.Width - width));
            dropDown.SetBounds(p.X, p.Y, width, height);
            dropDown.Visible = true;
            dropDown.BringToFront();
        }

        /// <summary>
        /// Closes the drop-down once the focus has settled outside both the owner and the drop-down.
        /// </summary>
        public static void CloseWhenFocusLeaves(Control owner, Control dropDown)
        {
            if (!owner.IsHandleCreated) return;
            owner.BeginInvoke(new Action(() =>
            {
                if (!owner.ContainsFocus && !dropDown.ContainsFocus) dropDown.Visible = false;
            }));
        }
    }

    /// <summary>
    /// Stand-in for the drop-down button of Syncfusion's combo box: a button showing a down arrow.
    /// </summary>
    public class ComboDropDownButton : Button
    {
        private ComboFlatStyle _flatStyle;

        internal ComboDropDownButton()
        {
            TabStop = false;
            base.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        public new ComboFlatStyle FlatStyle
        {
            get { return _flatStyle; }
            set { _flatStyle = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = Width / 2 - 4, y = Height / 2 - 2;
            using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                e.Graphics.FillPolygon(brush, new[] { new Point(x, y), new Point(x + 8, y), new Point(x + 4, y + 4) });
        }
    }
}
