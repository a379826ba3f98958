using UIKit;

namespace iOSMutliplicationTester
{
    public class Application
    {
        // The app's start: UIApplication.Main runs the app until it ends.
        static void Main(string[] args)
        {
            UIApplication.Main(args, null, typeof(AppDelegate));
        }
    }
}
