using Foundation;
using UIKit;
using iOSMutliplicationTester.Models.Quiz;

namespace iOSMutliplicationTester.Tools
{
    /// <summary>
    /// Which kind of device the screen is, by its idiom and height in points, and the share message.
    /// </summary>
    public static class MNC
    {
        public static bool isPad { get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Pad; } }
        public static bool isPhone6Plus { get { return !isPad && UIScreen.MainScreen.Bounds.Height == 736; } }
        public static bool isPhone6 { get { return !isPad && UIScreen.MainScreen.Bounds.Height == 667; } }
        public static bool isPhone5 { get { return !isPad && UIScreen.MainScreen.Bounds.Height == 568; } }
        public static bool isPhone4 { get { return !isPad && UIScreen.MainScreen.Bounds.Height == 480; } }

        /// <summary>
        /// The message shared with a result: its link holds the finished test's ShareData in Base32.
        /// </summary>
        public static string buildShareMesage(string userName)
        {
            var results = TestResult.instance.resultsPageModel;
            var share = new Models.ShareData()
            {
                questions = results.questionSequence,
                testTime = (int)(results.testTimeMillisecs / 1000),
                letterGrade = results.gradeLetter,
                completedAt = results.completedAt.ToString("yyyy-MM-dd HH:mm"),
            };
            return Settings.SHARE_MESSAGE_TEST + " for " + userName + ": " + Settings.URL_SHARE_RESULTS_PREFIX + share.toBase32();
        }
    }

    public static class ViewExtensions
    {
        /// <summary>
        /// A JPEG snapshot of the view and its subviews.
        /// </summary>
        public static NSData ToJpegImage(this UIView view)
        {
            UIGraphics.BeginImageContext(view.Bounds.Size);
            view.DrawViewHierarchy(view.Bounds, true);
            UIImage image = UIGraphics.GetImageFromCurrentImageContext();
            UIGraphics.EndImageContext();
            return image.AsJPEG();
        }
    }
}
