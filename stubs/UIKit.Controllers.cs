// Stand-in for Xamarin.iOS UIKit (view controllers, navigation, storyboard, alerts, share sheet): written from the
// app's calls; not the real framework. View loading, appearance callbacks and presentation follow UIKit's order
// for what the app uses, all synchronously; see Device.cs for the device that shows them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Foundation;

namespace UIKit
{
    public class UIViewController : NSObject
    {
        UIView view;
        UINavigationController navigationController;
        readonly List<UIViewController> children = new List<UIViewController>();
        internal bool willShown, didShown;   // appearance state: after ViewWillAppear / ViewDidAppear
        internal UIViewController presenter;

        public UIViewController() { }
        public UIViewController(IntPtr handle) { }
        public UIViewController(NSCoder coder) { }
        protected UIViewController(NSObjectFlag t) { }
        public UIViewController(string nibName, NSBundle bundle) { }

        // Loaded on first read, as the storyboard would: scene views, then outlets, then ViewDidLoad.
        public UIView View
        {
            get
            {
                if (view == null)
                {
                    view = new UIView(UIScreen.MainScreen.Bounds) { owner = this };
                    // The scene is found in the device's storyboard by class, so a controller
                    // built with new also gets the views of a scene of its class. In UIKit only a
                    // controller instantiated from that storyboard gets them, and one built in
                    // code without a nib gets an empty view.
                    Device.Storyboard?.AddSceneViews(this, view);
                    Device.FillOutlets(this, view);
                    ViewDidLoad();
                }
                return view;
            }
        }

        public bool IsViewLoaded => view != null;
        public UIStoryboard Storyboard { get; internal set; }
        public UINavigationController NavigationController
        {
            get => navigationController ?? ParentViewController?.NavigationController;
            internal set => navigationController = value;
        }
        public UIViewController ParentViewController { get; private set; }
        public bool IsMovingFromParentViewController { get; internal set; }
        public UIViewController PresentedViewController { get; internal set; }

        public void AddChildViewController(UIViewController childController)
        {
            childController.RemoveFromParentViewController();
            children.Add(childController);
            childController.ParentViewController = this;
            if (willShown && childController.IsViewLoaded && childController.view.IsInside(view))
            {
                childController.SendWillAppear(false);
                childController.SendDidAppear(false);
            }
        }

        public void RemoveFromParentViewController()
        {
            ParentViewController?.children.Remove(this);
            ParentViewController = null;
        }

        public void PresentViewController(UIViewController viewControllerToPresent, bool animated, Action completionHandler) =>
            Device.Present(this, viewControllerToPresent, completionHandler);

        public void DismissViewController(bool animated, Action completionHandler) => Device.Dismiss(this, completionHandler);
        public void DismissModalViewController(bool animated) => Device.Dismiss(this, null);
        public void SetNeedsStatusBarAppearanceUpdate() { }

        public virtual void ViewDidLoad() { }
        public virtual void ViewWillAppear(bool animated) { }
        public virtual void ViewDidAppear(bool animated) { }
        public virtual void ViewWillDisappear(bool animated) { }
        public virtual void ViewDidDisappear(bool animated) { }
        public virtual void DidReceiveMemoryWarning() { }
        public virtual void WillRotate(UIInterfaceOrientation toInterfaceOrientation, double duration) { }
        public virtual void DidRotate(UIInterfaceOrientation fromInterfaceOrientation) { }

        // Appearance goes to this controller, then to the children whose view is in its view tree.
        internal void SendWillAppear(bool animated)
        {
            if (willShown) return;
            willShown = true;
            ViewWillAppear(animated);
            foreach (var c in ShownChildren()) c.SendWillAppear(animated);
        }

        internal void SendDidAppear(bool animated)
        {
            if (didShown) return;
            didShown = true;
            ViewDidAppear(animated);
            foreach (var c in ShownChildren()) c.SendDidAppear(animated);
        }

        internal void SendWillDisappear(bool animated)
        {
            if (!willShown) return;
            willShown = false;
            ViewWillDisappear(animated);
            foreach (var c in ShownChildren()) c.SendWillDisappear(animated);
        }

        internal void SendDidDisappear(bool animated)
        {
            if (!didShown) return;
            didShown = false;
            ViewDidDisappear(animated);
            foreach (var c in ShownChildren()) c.SendDidDisappear(animated);
        }

        IEnumerable<UIViewController> ShownChildren() =>
            children.ToArray().Where(c => view != null && c.IsViewLoaded && c.view.IsInside(view));

        internal string RegisterName => GetType().GetCustomAttribute<RegisterAttribute>(false)?.Name ?? GetType().Name;
    }

    public class UINavigationController : UIViewController
    {
        readonly List<UIViewController> stack = new List<UIViewController>();

        public UINavigationController(UIViewController rootViewController)
        {
            stack.Add(rootViewController);
            rootViewController.NavigationController = this;
        }

        public UIViewController TopViewController => stack.LastOrDefault();
        public UIViewController[] ViewControllers => stack.ToArray();

        internal void Show()
        {
            willShown = didShown = true;
            var top = TopViewController;
            _ = top.View;
            top.SendWillAppear(false);
            top.SendDidAppear(false);
        }

        /// <summary>
        /// Pushing a controller that is already on the stack adds it a second time here, unlike
        /// UIKit, which throws an NSInvalidArgumentException for it.
        /// </summary>
        public void PushViewController(UIViewController viewController, bool animated)
        {
            var covered = TopViewController;
            stack.Add(viewController);
            viewController.NavigationController = this;
            _ = viewController.View;
            if (!willShown) return;
            viewController.SendWillAppear(animated);
            covered?.SendWillDisappear(animated);
            covered?.SendDidDisappear(animated);
            viewController.SendDidAppear(animated);
        }

        // With only the root left, nothing happens and null is returned, as in UIKit.
        public UIViewController PopViewController(bool animated)
        {
            if (stack.Count <= 1) return null;
            var popped = stack[^1];
            stack.RemoveAt(stack.Count - 1);
            if (willShown)
            {
                popped.IsMovingFromParentViewController = true;
                try
                {
                    popped.SendWillDisappear(animated);
                    popped.SendDidDisappear(animated);
                }
                finally { popped.IsMovingFromParentViewController = false; }
                TopViewController.SendWillAppear(animated);
                TopViewController.SendDidAppear(animated);
            }
            popped.NavigationController = null;
            return popped;
        }
    }

    // Main.storyboard in its plainest Interface Builder XML: scenes of view controllers (customClass,
    // storyboardIdentifier) with their <view key="view"><subviews>; the initial one may be a navigationController.
    public class UIStoryboard : NSObject
    {
        readonly XElement root;
        UIStoryboard(XElement root) { this.root = root; }

        internal static UIStoryboard Load(string path) => File.Exists(path) ? new UIStoryboard(XDocument.Load(path).Root) : null;

        IEnumerable<XElement> Controllers => root.Descendants().Where(e => (string)e.Attribute("sceneMemberID") == "viewController");
        XElement ById(string id) => Controllers.FirstOrDefault(e => (string)e.Attribute("id") == id);

        public UIViewController InstantiateViewController(string identifier)
        {
            var scene = Controllers.FirstOrDefault(e => (string)e.Attribute("storyboardIdentifier") == identifier)
                ?? throw new InvalidOperationException($"NSInvalidArgumentException: Storyboard doesn't contain a view controller with identifier '{identifier}'");
            return Create(scene);
        }

        internal UIViewController InstantiateInitial()
        {
            var scene = ById((string)root.Attribute("initialViewController"));
            if (scene == null) return null;
            var c = Create(scene);
            // A plain initial controller is wrapped in a new navigation controller here, unlike
            // UIKit, which returns the initial scene's controller as it is.
            return c as UINavigationController ?? new UINavigationController(c) { Storyboard = this };
        }

        UIViewController Create(XElement scene)
        {
            UIViewController c;
            if (scene.Name.LocalName == "navigationController")
            {
                string rootId = scene.Descendants("segue").FirstOrDefault(s => (string)s.Attribute("relationship") == "rootViewController")?.Attribute("destination")?.Value;
                c = new UINavigationController(Create(ById(rootId) ?? throw new InvalidOperationException("navigationController without a rootViewController")));
            }
            else
            {
                string cls = (string)scene.Attribute("customClass");
                var type = cls == null ? typeof(UIViewController) : Device.FindType(cls, typeof(UIViewController));
                if (type == null) Device.Print($"[warning] Unknown class {cls} in Interface Builder file.");
                c = (UIViewController)Device.Construct(type ?? typeof(UIViewController), preferHandle: true);
            }
            c.Storyboard = this;
            return c;
        }

        internal void AddSceneViews(UIViewController controller, UIView into)
        {
            var names = new[] { controller.RegisterName, controller.GetType().Name };
            var scene = Controllers.FirstOrDefault(e => names.Contains((string)e.Attribute("customClass")));
            var view = scene?.Elements().FirstOrDefault(e => (string)e.Attribute("key") == "view");
            if (view != null) AddSubviews(view, into);
        }

        static readonly Dictionary<string, Func<UIView>> kinds = new Dictionary<string, Func<UIView>>
        {
            ["view"] = () => new UIView(), ["label"] = () => new UILabel(), ["button"] = () => new UIButton(),
            ["imageView"] = () => new UIImageView(), ["tableView"] = () => new UITableView(), ["switch"] = () => new UISwitch(),
            ["textField"] = () => new UITextField(), ["scrollView"] = () => new UIScrollView(),
        };

        static void AddSubviews(XElement parent, UIView into)
        {
            foreach (var e in parent.Element("subviews")?.Elements() ?? Enumerable.Empty<XElement>())
            {
                // An element whose kind is not in the table is skipped together with everything
                // inside it, so labels inside a stackView never appear. UIKit builds every view in
                // the scene.
                if (!kinds.TryGetValue(e.Name.LocalName, out var make)) continue;
                var v = make();
                v.Tag = (nint)((long?)e.Attribute("tag") ?? 0);
                v.name = (string)e.Attribute("userLabel");
                v.Hidden = (string)e.Attribute("hidden") == "YES";
                if (v is UILabel label) label.Text = (string)e.Attribute("text");
                if (v is UITextField field) field.Text = (string)e.Attribute("text");
                if (v is UIButton button && e.Attribute("title") != null) button.SetTitle((string)e.Attribute("title"), UIControlState.Normal);
                into.AddSubview(v);
                AddSubviews(e, v);
            }
        }
    }

    public enum UIAlertControllerStyle { ActionSheet, Alert }
    public enum UIAlertActionStyle { Default, Cancel, Destructive }

    public class UIAlertAction : NSObject
    {
        internal Action<UIAlertAction> handler;
        /// <summary>
        /// The style is dropped here, unlike UIKit, which keeps it as Style and places and colours
        /// the button by it.
        /// </summary>
        public static UIAlertAction Create(string title, UIAlertActionStyle style, Action<UIAlertAction> handler) =>
            new UIAlertAction { Title = title, handler = handler };
        public string Title { get; private init; }
    }

    public class UIAlertController : UIViewController
    {
        readonly List<UIAlertAction> actions = new List<UIAlertAction>();
        readonly List<UITextField> fields = new List<UITextField>();

        public static UIAlertController Create(string title, string message, UIAlertControllerStyle preferredStyle) =>
            new UIAlertController { Title = title, Message = message };

        public string Title { get; set; }
        public string Message { get; set; }
        public UIAlertAction[] Actions => actions.ToArray();
        public UITextField[] TextFields => fields.ToArray();
        public void AddAction(UIAlertAction action) => actions.Add(action);

        /// <summary>
        /// Text fields are accepted whatever style Create was given, unlike UIKit, which throws
        /// when one is added to an action sheet.
        /// </summary>
        public void AddTextField(Action<UITextField> configurationHandler)
        {
            var field = new UITextField();
            fields.Add(field);
            configurationHandler?.Invoke(field);
        }
    }

    public interface IUIAlertViewDelegate { }

    // No delegate, no callbacks: showing it only puts it on top until an `alert` command picks a button.
    public class UIAlertView : UIView
    {
        internal readonly List<string> buttons = new List<string>();

        public UIAlertView() { }
        public UIAlertView(string title, string message, IUIAlertViewDelegate del, string cancelButtonTitle, params string[] otherButtons)
        {
            Title = title;
            Message = message;
            if (cancelButtonTitle != null) buttons.Add(cancelButtonTitle);
            if (otherButtons != null) buttons.AddRange(otherButtons.Where(b => b != null));
        }

        public string Title { get; set; }
        public string Message { get; set; }

        public nint AddButton(string title)
        {
            buttons.Add(title);
            return buttons.Count - 1;
        }

        public void Show() => Device.Present(null, this, null);
    }

    public class UIActivity : NSObject { }

    public delegate void UIActivityViewControllerCompletion(NSString activityType, bool completed, NSExtensionItem[] returnedItems, NSError activityError);

    // The sheet offers two actions to the `alert` command: Share and Cancel. Its completion handler is read then.
    // The screen lists the activity types it offers: every UIActivityType that ExcludedActivityTypes leaves.
    public class UIActivityViewController : UIViewController
    {
        internal readonly string text;
        public UIActivityViewController(NSObject[] activityItems, UIActivity[] applicationActivities)
        {
            text = string.Join(" ", (activityItems ?? Array.Empty<NSObject>()).Select(i => i?.ToString()));
        }
        public NSString[] ExcludedActivityTypes { get; set; }
        internal string Offered => string.Join(", ", typeof(UIActivityType).GetProperties().Select(p => p.GetValue(null).ToString())
            .Except((ExcludedActivityTypes ?? Array.Empty<NSString>()).Select(t => t.ToString())).Select(t => t.Split('.')[^1]));
        public UIActivityViewControllerCompletion CompletionWithItemsHandler { get; set; }
    }

    public static class UIActivityType
    {
        static NSString T(string name) => new NSString("com.apple.UIKit.activity." + name);
        public static NSString PostToFacebook { get; } = T("PostToFacebook");
        public static NSString PostToTwitter { get; } = T("PostToTwitter");
        public static NSString PostToWeibo { get; } = T("PostToWeibo");
        public static NSString Message { get; } = T("Message");
        public static NSString Mail { get; } = T("Mail");
        public static NSString Print { get; } = T("Print");
        public static NSString CopyToPasteboard { get; } = T("CopyToPasteboard");
        public static NSString AssignToContact { get; } = T("AssignToContact");
        public static NSString SaveToCameraRoll { get; } = T("SaveToCameraRoll");
        public static NSString AddToReadingList { get; } = T("AddToReadingList");
        public static NSString PostToFlickr { get; } = T("PostToFlickr");
        public static NSString PostToVimeo { get; } = T("PostToVimeo");
        public static NSString PostToTencentWeibo { get; } = T("TencentWeibo");
        public static NSString AirDrop { get; } = T("AirDrop");
        public static NSString OpenInIBooks { get; } = T("OpenInIBooks");
    }
}
