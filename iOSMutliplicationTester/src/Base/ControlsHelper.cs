using System;
using UIKit;

namespace iOSMutliplicationTester.Base
{
    /// <summary>
    /// Tags of the views every page finds by tag, and their layout.
    /// </summary>
    public class ControlsHelper
    {
        public const int TAG_BACKGROUND_IMAGE = 100;
        public const int TAG_MAIN_DISPLAY = 101;

        public static ControlsHelper instance;

        public event EventHandler<EventData> DeviceRotated;

        /// <summary>
        /// Stretches the page's background view over the whole screen.
        /// </summary>
        public static void initializeStackView<T>(ref T view) where T : UIView
        {
            view.Frame = UIScreen.MainScreen.Bounds;
        }
    }
}
