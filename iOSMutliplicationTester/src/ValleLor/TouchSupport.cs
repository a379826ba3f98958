using CoreGraphics;
using UIKit;

namespace ValleLor.TouchSupport
{
    public static class Fonts
    {
        public static readonly nfloat TextSize_24 = 24;
        public static readonly nfloat TextSize_36 = 36;
    }

    public static class Colors
    {
        public static UIColor GreenColor { get { return UIColor.Green; } }
        public static UIColor RedColor { get { return UIColor.Red; } }
    }

    public static class SpacingAndSizing
    {
        /// <summary>
        /// Places a control at x plus offset across and y down, size wide and high. The name says
        /// which control it is, for the reader.
        /// </summary>
        public static void resizeNamedControl<T>(ref T control, string name, nfloat x, nfloat size, nfloat offset, nfloat y) where T : UIView
        {
            control.Frame = new CGRect(x + offset, y, size, size);
        }
    }
}
