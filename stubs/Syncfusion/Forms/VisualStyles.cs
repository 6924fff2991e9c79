// Stand-in for Syncfusion's VisualStyle, Office2007Theme, OfficeScrollBars, GridVisualStyles and MetroColorTable:
// the look settings the program assigns. The replacement controls keep them but draw in the plain Windows style.
using System.Drawing;

namespace Syncfusion.Windows.Forms
{
    public enum VisualStyle { Metro, Office2007 }

    public enum Office2007Theme { Blue }

    public enum OfficeScrollBars { Office2010, Metro }

    public enum GridVisualStyles { Office2007Black }

    /// <summary>
    /// Scroll bar colours of the Metro look; only kept.
    /// </summary>
    public class MetroColorTable
    {
        public Color ArrowChecked { get; set; }
        public Color ArrowCheckedBorderColor { get; set; }
        public Color ArrowInActive { get; set; }
        public Color ArrowNormal { get; set; }
        public Color ArrowNormalBackGround { get; set; }
        public Color ArrowNormalBorderColor { get; set; }
        public Color ArrowPushed { get; set; }
        public Color ArrowPushedBackGround { get; set; }
        public Color ArrowPushedBorderColor { get; set; }
        public Color ScrollerBackground { get; set; }
        public Color ThumbChecked { get; set; }
        public Color ThumbCheckedBorderColor { get; set; }
        public Color ThumbInActive { get; set; }
        public Color ThumbNormal { get; set; }
        public Color ThumbNormalBorderColor { get; set; }
        public Color ThumbPushed { get; set; }
        public Color ThumbPushedBorder { get; set; }
        public Color ThumbPushedBorderColor { get; set; }
    }
}

namespace Syncfusion.Styles
{
    /// <summary>
    /// Marker: the namespace only has to exist, two article controls import it.
    /// </summary>
    public static class StylesNamespaceMarker
    {
    }
}

namespace Syncfusion.Windows.Forms.Tools.XPTaskBar
{
    /// <summary>
    /// Marker: the namespace only has to exist, two article controls import it.
    /// </summary>
    public static class XPTaskBarNamespaceMarker
    {
    }
}
