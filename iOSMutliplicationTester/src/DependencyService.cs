using Foundation;
using UIKit;

namespace iOSMutliplicationTester
{
    /// <summary>
    /// The device services the views use: opening a link.
    /// </summary>
    public class DependencyService
    {
        public static DependencyService instance = new DependencyService();

        public void openURL(string url)
        {
            UIApplication.SharedApplication.OpenUrl(new NSUrl(url));
        }
    }
}
