// Stand-in for Xamarin.iOS CoreFoundation (dispatch queues): written from the app's calls; not the real framework.
// Blocks run on .NET thread-pool threads; the device counts them as pending work while it settles,
// and an exception escaping a block crashes the device, as it crashes an iOS app.
using System;
using System.Threading.Tasks;
using UIKit;

namespace CoreFoundation
{
    public class DispatchQueue
    {
        readonly bool serial;
        readonly object gate = new object();
        Task tail = Task.CompletedTask;

        public DispatchQueue(string label) { serial = true; }
        DispatchQueue() { }

        public static DispatchQueue DefaultGlobalQueue { get; } = new DispatchQueue();

        public void DispatchAsync(Action action)
        {
            Device.BeginWork();
            if (!serial) { Task.Run(() => Device.RunWork(action)); return; }
            lock (gate) tail = tail.ContinueWith(_ => Device.RunWork(action), TaskScheduler.Default);
        }

        public void DispatchAfter(DispatchTime when, Action action) => Device.After(when.nanoseconds, () => DispatchAsync(action));
    }

    public readonly struct DispatchTime
    {
        internal readonly long nanoseconds;
        DispatchTime(long ns) { nanoseconds = ns; }
        public DispatchTime(DispatchTime when, long deltaNanoseconds) : this(when.nanoseconds + deltaNanoseconds) { }
        public static DispatchTime Now => new DispatchTime((long)(Device.Seconds * 1e9));
    }
}
