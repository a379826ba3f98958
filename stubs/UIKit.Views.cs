// Stand-in for Xamarin.iOS UIKit (views, controls, images, colours): written from the app's calls; not the real framework.
// Nothing is drawn. The device prints views as text (see Device.cs); DrawViewHierarchy "renders" a view as that text,
// the image keeps it, and AsJPEG gives NSData whose bytes are its UTF-8 (no real JPEG).
using System;
using System.Collections.Generic;
using System.Text;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
    public class UIView : NSObject
    {
        readonly List<UIView> subviews = new List<UIView>();
        internal string name;            // outlet property name or storyboard userLabel
        internal UIViewController owner; // the controller whose root view this is

        public UIView() { }
        public UIView(CGRect frame) { Frame = frame; }

        public CGRect Frame { get; set; }
        public CGRect Bounds => new CGRect(0, 0, Frame.Width, Frame.Height);
        public nint Tag { get; set; }
        public bool Hidden { get; set; }
        public UIColor BackgroundColor { get; set; }
        public bool UserInteractionEnabled { get; set; } = true;
        public UIView[] Subviews => subviews.ToArray();
        public UIView Superview { get; private set; }

        public void AddSubview(UIView view) => InsertSubview(view, int.MaxValue);

        public void InsertSubview(UIView view, nint atIndex)
        {
            // A view added to itself is silently ignored here, unlike UIKit, which throws an
            // exception for it.
            if (view == null || view == this) return;
            view.Superview?.subviews.Remove(view);
            subviews.Insert((int)Math.Clamp(atIndex, 0, subviews.Count), view);
            view.Superview = this;
            Device.ViewAdded(view);
        }

        public void RemoveFromSuperview()
        {
            if (Superview == null) return;
            Device.ViewRemoving(this);
            Superview.subviews.Remove(this);
            Superview = null;
        }

        public void BringSubviewToFront(UIView view)
        {
            if (subviews.Remove(view)) subviews.Add(view);
        }

        public void SetNeedsDisplay() { }

        public UIView ViewWithTag(nint tag)
        {
            if (Tag == tag) return this;
            foreach (var sub in subviews)
                if (sub.ViewWithTag(tag) is UIView found) return found;
            return null;
        }

        public bool DrawViewHierarchy(CGRect rect, bool afterScreenUpdates) => UIGraphics.Draw(this);

        internal bool IsInside(UIView ancestor)
        {
            for (var v = this; v != null; v = v.Superview) if (v == ancestor) return true;
            return false;
        }
    }

    public class UILabel : UIView
    {
        public string Text { get; set; }
        public UIColor TextColor { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class UITextField : UIView
    {
        public string Text { get; set; }
    }

    public class UIImageView : UIView
    {
        public UIImageView() { }
        public UIImageView(CGRect frame) : base(frame) { }
        public UIImage Image { get; set; }
    }

    public class UIActivityIndicatorView : UIView
    {
        public void StopAnimating() { }
    }

    public class DraggingEventArgs : EventArgs { }

    public class UIScrollView : UIView
    {
        // Never raised: the device has no scrolling.
        public event EventHandler<DraggingEventArgs> DraggingEnded { add { } remove { } }
        public event EventHandler ScrollAnimationEnded { add { } remove { } }
    }

    [Flags]
    public enum UIControlEvent { TouchUpInside = 1 << 6, ValueChanged = 1 << 12 }

    [Flags]
    public enum UIControlState { Normal = 0, Selected = 4 }

    public enum UIButtonType { Custom, System }

    // TouchUpInside/ValueChanged += and -= are AddTarget/RemoveTarget on the same per-event handler list.
    // A handler added twice fires twice; removing it takes out every registration of it.
    public class UIControl : UIView
    {
        readonly Dictionary<UIControlEvent, List<EventHandler>> targets = new Dictionary<UIControlEvent, List<EventHandler>>();

        public bool Enabled { get; set; } = true;
        public bool Selected { get; set; }
        public bool Highlighted { get; set; }

        public void AddTarget(EventHandler notification, UIControlEvent events)
        {
            if (notification == null) return;
            // Handlers are keyed by the exact events value, so one added for TouchUpInside |
            // ValueChanged is never run by Send for either single event. In UIKit a target added
            // for several events fires for each of them.
            if (!targets.TryGetValue(events, out var list)) targets[events] = list = new List<EventHandler>();
            list.Add(notification);
        }

        public void RemoveTarget(EventHandler notification, UIControlEvent events)
        {
            if (targets.TryGetValue(events, out var list)) list.RemoveAll(h => h == notification);
        }


        public event EventHandler TouchUpInside
        {
            add => AddTarget(value, UIControlEvent.TouchUpInside);
            remove => RemoveTarget(value, UIControlEvent.TouchUpInside);
        }

        public event EventHandler ValueChanged
        {
            add => AddTarget(value, UIControlEvent.ValueChanged);
            remove => RemoveTarget(value, UIControlEvent.ValueChanged);
        }

        internal void Send(UIControlEvent e)
        {
            if (targets.TryGetValue(e, out var list))
                foreach (var handler in list.ToArray()) handler(this, EventArgs.Empty);
        }
    }

    public class UIButton : UIControl
    {
        readonly Dictionary<UIControlState, string> titles = new Dictionary<UIControlState, string>();
        readonly Dictionary<UIControlState, UIImage> images = new Dictionary<UIControlState, UIImage>();

        public static UIButton FromType(UIButtonType type) => new UIButton();

        public UILabel TitleLabel { get; } = new UILabel();

        public string CurrentTitle =>
            Selected && titles.TryGetValue(UIControlState.Selected, out var t) ? t : titles.GetValueOrDefault(UIControlState.Normal);

        public void SetTitle(string title, UIControlState forState)
        {
            titles[forState] = title;
            if (forState == UIControlState.Normal) TitleLabel.Text = title;
        }

        public void SetTitleColor(UIColor color, UIControlState forState) { }
        public void SetImage(UIImage image, UIControlState forState) => images[forState] = image;
        public UIImage ImageForState(UIControlState state) => images.GetValueOrDefault(state);
        public void SetBackgroundImage(UIImage image, UIControlState forState) { }
    }

    public class UISwitch : UIControl
    {
        public bool On { get; set; }
    }

    // Resources are placeholders: an image only carries its name (or, for a snapshot, the text drawn into it).
    public class UIImage : NSObject
    {
        readonly string name, text;
        internal UIImage(string name, string text = null) { this.name = name; this.text = text; }
        /// <summary>
        /// An image is made for any name here, unlike UIKit, whose FromFile and FromBundle give
        /// null when no such image exists.
        /// </summary>
        public static UIImage FromFile(string filename) => new UIImage(filename);
        public static UIImage FromBundle(string name) => new UIImage(name);
        public NSData AsJPEG() => new NSData(Encoding.UTF8.GetBytes(text ?? name ?? ""));
        public override string ToString() => name;
    }

    public class UIColor : NSObject
    {
        readonly string name;
        UIColor(string name) { this.name = name; }
        public static UIColor White { get; } = new UIColor("white");
        public static UIColor LightGray { get; } = new UIColor("lightGray");
        public static UIColor Green { get; } = new UIColor("green");
        public static UIColor Red { get; } = new UIColor("red");
        public override string ToString() => name;
    }

    public static class UIGraphics
    {
        static readonly Stack<StringBuilder> contexts = new Stack<StringBuilder>();
        public static void BeginImageContext(CGSize size) => contexts.Push(new StringBuilder());
        public static UIImage GetImageFromCurrentImageContext() =>
            contexts.Count == 0 ? null : new UIImage("snapshot", contexts.Peek().ToString());
        public static void EndImageContext() { if (contexts.Count > 0) contexts.Pop(); }

        internal static bool Draw(UIView view)
        {
            if (contexts.Count == 0) return false;
            contexts.Peek().Append(Device.Describe(view));
            return true;
        }
    }
}
