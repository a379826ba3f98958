// Stand-in for Xamarin.iOS Foundation and ObjCRuntime: written from the app's calls; not the real framework.
using System;
using System.IO;
using System.Runtime.InteropServices;
using UIKit;

namespace Foundation
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OutletAttribute : Attribute { }

    public class NSObject : IDisposable
    {
        public virtual void AwakeFromNib() { }
        public void BeginInvokeOnMainThread(Action action) => Device.Post(action);
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
    }

    public sealed class NSObjectFlag { }
    public class NSCoder : NSObject { }
    public class NSDictionary : NSObject { }

    public class NSString : NSObject
    {
        readonly string text;
        public NSString(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public class NSError : NSObject
    {
        public string Description { get; init; }
    }

    // Bytes points at unmanaged memory holding a copy of the data until Dispose.
    public class NSData : NSObject
    {
        IntPtr bytes;
        internal NSData(byte[] data)
        {
            bytes = Marshal.AllocHGlobal(Math.Max(1, data.Length));
            Marshal.Copy(data, 0, bytes, data.Length);
            Length = (nuint)data.Length;
        }
        ~NSData() => Dispose(false);
        public nuint Length { get; }
        public IntPtr Bytes => bytes != IntPtr.Zero ? bytes : throw new ObjectDisposedException(nameof(NSData));
        protected override void Dispose(bool disposing)
        {
            if (bytes != IntPtr.Zero) { Marshal.FreeHGlobal(bytes); bytes = IntPtr.Zero; }
        }
    }

    public class NSUrl : NSObject
    {
        readonly string text;
        public NSUrl(string urlString) { text = urlString ?? throw new ArgumentNullException(nameof(urlString)); }
        public static NSUrl FromFilename(string path)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            return new NSUrl("file://" + path) { Path = path };
        }
        public string Path { get; private init; }
        public override string ToString() => text;
    }

    // The bundle root is the app's output folder.
    public class NSBundle : NSObject
    {
        public static NSBundle MainBundle { get; } = new NSBundle();
        public string PathForResource(string name, string ofType)
        {
            string file = Path.Combine(AppContext.BaseDirectory, string.IsNullOrEmpty(ofType) ? name : name + "." + ofType);
            return File.Exists(file) ? file : null;
        }
    }

    public class NSIndexPath : NSObject
    {
        public static NSIndexPath FromRowSection(nint row, nint section) => new NSIndexPath { Row = (int)row, Section = (int)section };
        public int Row { get; private init; }
        public int Section { get; private init; }
    }

    // Fires on the device's main loop while it pumps (between commands and during `wait`).
    public class NSTimer : NSObject
    {
        internal double interval, due;
        internal Action<NSTimer> tick;
        public static NSTimer CreateRepeatingScheduledTimer(double seconds, Action<NSTimer> action)
        {
            var timer = new NSTimer { interval = Math.Max(seconds, 0.001), due = Device.Seconds + seconds, tick = action };
            Device.AddTimer(timer);
            return timer;
        }
        public void Invalidate() => Device.RemoveTimer(this);
    }

    public class NSProcessInfo : NSObject
    {
        public static NSProcessInfo ProcessInfo { get; } = new NSProcessInfo();
        public void DisableAutomaticTermination(string reason) { }
        public void EnableAutomaticTermination(string reason) { }
    }

    public class NSExtensionItem : NSObject
    {
        readonly string text;
        internal NSExtensionItem(string text) { this.text = text; }
        public override string ToString() => text;
    }
}

namespace ObjCRuntime
{
    public class Selector
    {
        /// <summary>
        /// The name is dropped and the object carries nothing. ObjCRuntime's Selector registers the
        /// name with the Objective-C runtime and exposes its handle.
        /// </summary>
        public Selector(string name) { }
    }
}
