/*
 * Holds the app's fixed page number and heading texts, and loads a named image from the app
 * bundle, which gives null when no image matches.
 */
using UIKit;

namespace iOSMutliplicationTester
{
    /// <summary>
    /// The app's texts, images and page numbers.
    /// </summary>
    public static class R
    {
        public const int Page_Menu = 0;
        public const string Text_Settings_Heading = "Settings";
        public const string Text_SwitchUser_Heading = "Switch User";
        public const string Text_Settings_AboutText = "Multiplication Tester";

        public static UIImage GetImage(string name)
        {
            return UIImage.FromBundle(name);
        }
    }
}
