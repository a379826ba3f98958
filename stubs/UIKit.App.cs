// Stand-in for Xamarin.iOS UIKit (application, delegate, window, screen, device): written from the app's calls;
// not the real framework. UIApplication.Main runs the text device in Device.cs.
using System;
using CoreGraphics;
using Foundation;

namespace UIKit
{
    public class UIApplication : NSObject
    {
        public static UIApplication SharedApplication { get; } = new UIApplication();

        // Runs the device until end of input or `quit`; see Device.cs.
        public static void Main(string[] args, Type principalClass, Type delegateClass) => Device.Run(delegateClass);

        public UIWindow KeyWindow => Device.KeyWindow;

        public bool OpenUrl(NSUrl url)
        {
            Device.Print("[open url] " + url);
            return true;
        }

        // The OS calls the expiration handler only when background time runs out: here, never.
        public nint BeginBackgroundTask(Action expirationHandler) => Device.NextTaskId();
        public void EndBackgroundTask(nint taskId) { }
    }

    public class UIApplicationDelegate : NSObject
    {
        public virtual UIWindow Window { get; set; }
        public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions) => true;
    }

    public class UIWindow : UIView
    {
        public UIWindow(CGRect frame) : base(frame) { }
        public UIViewController RootViewController { get; set; }
    }

    public class UIScreen : NSObject
    {
        public static UIScreen MainScreen { get; } = new UIScreen();
        public CGRect Bounds => new CGRect(0, 0, 375, 667);
        public CGRect ApplicationFrame => new CGRect(0, 20, 375, 647);
    }

    public enum UIUserInterfaceIdiom { Phone, Pad }
    public enum UIDeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum UIInterfaceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeRight, LandscapeLeft }

    public static class UIDeviceOrientationExtensions
    {
        public static bool IsLandscape(this UIDeviceOrientation orientation) =>
            orientation == UIDeviceOrientation.LandscapeLeft || orientation == UIDeviceOrientation.LandscapeRight;
    }

    public class UIDevice : NSObject
    {
        public static UIDevice CurrentDevice { get; } = new UIDevice();
        public UIDeviceOrientation Orientation => UIDeviceOrientation.Portrait;
        public string SystemVersion => "17.0";
        public UIUserInterfaceIdiom UserInterfaceIdiom => UIUserInterfaceIdiom.Phone;
    }
}
