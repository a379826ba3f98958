// Stand-in for the iOS device itself (run loop, main queue, screen, touch): written from the app's calls; not the real
// framework. UIApplication.Main runs it as a text device: it prints the visible screen, reads one command a line
// from Console.In (tap, switch, row, accessory, back, alert, type, wait, quit), runs it, lets the main queue settle and
// prints the screen again. The screen is what Console.Out was when Main started; while the app runs, its own console
// output goes to Console.Error, as an iOS app's goes to the device log. `[crash] <exception>` ends Main by rethrowing.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Foundation;

namespace UIKit
{
    internal static class Device
    {
        static readonly object consoleLock = new object();
        static TextWriter screen = Console.Out;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly ConcurrentQueue<Action> mainQueue = new ConcurrentQueue<Action>();
        static readonly List<NSTimer> timers = new List<NSTimer>();
        static readonly List<(double due, Action action)> afters = new List<(double, Action)>();
        static readonly AutoResetEvent wake = new AutoResetEvent(false);
        static readonly ConcurrentDictionary<(string, Type), Type> typeCache = new ConcurrentDictionary<(string, Type), Type>();
        static int pending;           // dispatched blocks running or waiting
        static long taskIds;
        static ExceptionDispatchInfo crash;
        static Thread mainThread;
        static object presented;      // the one presentation: a UIViewController or a UIAlertView
        static UIStoryboard storyboard;
        static bool storyboardRead;

        internal static UIWindow KeyWindow;
        internal static double Seconds => clock.Elapsed.TotalSeconds;
        internal static nint NextTaskId() => (nint)Interlocked.Increment(ref taskIds);

        internal static UIStoryboard Storyboard
        {
            get
            {
                if (!storyboardRead) { storyboard = UIStoryboard.Load(Path.Combine(AppContext.BaseDirectory, "Main.storyboard")); storyboardRead = true; }
                return storyboard;
            }
        }

        internal static void Print(string line)
        {
            lock (consoleLock) screen.WriteLine(line);
        }

        // ---- main queue, timers, dispatched work ----

        internal static void Post(Action action)
        {
            mainQueue.Enqueue(action);
            wake.Set();
        }


        internal static void BeginWork() => Interlocked.Increment(ref pending);

        internal static void RunWork(Action action)
        {
            // A dispatched block that throws is recorded here and rethrown on the main loop at its
            // next pass, which ends Main; on iOS, an unhandled exception on any thread ends the
            // app at once.
            try { action(); }
            catch (Exception e) { Interlocked.CompareExchange(ref crash, ExceptionDispatchInfo.Capture(e), null); }
            finally { Interlocked.Decrement(ref pending); wake.Set(); }
        }

        internal static void After(long dueNanoseconds, Action action)
        {
            BeginWork();
            lock (afters) afters.Add((dueNanoseconds / 1e9, action));
        }

        internal static void AddTimer(NSTimer timer) { lock (timers) timers.Add(timer); }
        internal static void RemoveTimer(NSTimer timer) { lock (timers) timers.Remove(timer); }

        // Runs what is due; true when something other than a repeating timer ran.
        static bool RunDue()
        {
            crash?.Throw();
            bool busy = false;
            for (int n = mainQueue.Count; n > 0 && mainQueue.TryDequeue(out var action); n--) { action(); busy = true; }
            double now = Seconds;
            NSTimer[] dueTimers;
            lock (timers) dueTimers = timers.Where(t => t.due <= now).ToArray();
            foreach (var t in dueTimers)
            {
                // A repeating timer's next due time is counted from when it actually ran, so late
                // ticks push every later tick back; NSTimer schedules repeats from its previous
                // scheduled fire time instead.
                lock (timers) { if (!timers.Contains(t)) continue; t.due = Seconds + t.interval; }
                t.tick(t);
            }
            (double due, Action action)[] ready;
            lock (afters) { ready = afters.Where(a => a.due <= now).ToArray(); afters.RemoveAll(a => a.due <= now); }
            foreach (var a in ready)
            {
                try { a.action(); } finally { Interlocked.Decrement(ref pending); }
                busy = true;
            }
            crash?.Throw();
            return busy;
        }

        // Pumps for at least `seconds`, then until nothing has happened for the quiet window (capped at 15 s more).
        static void Pump(double seconds)
        {
            double quiet = (int.TryParse(Environment.GetEnvironmentVariable("DEVICE_SETTLE_MS"), out int ms) ? ms : 250) / 1000.0;
            double start = Seconds, last = start;
            while (true)
            {
                if (RunDue() || Volatile.Read(ref pending) > 0) last = Seconds;
                double now = Seconds;
                if (now - start >= seconds && (now - last >= quiet || now - start >= seconds + 15)) return;
                wake.WaitOne(5);
            }
        }


        // ---- UIApplication.Main ----

        internal static void Run(Type delegateClass)
        {
            Reset();
            screen = Console.Out;
            Console.SetOut(Console.Error);
            try
            {
                var appDelegate = (UIApplicationDelegate)Activator.CreateInstance(delegateClass, true);
                var initial = Storyboard?.InstantiateInitial();
                if (initial != null) appDelegate.Window = new UIWindow(UIScreen.MainScreen.Bounds) { RootViewController = initial };
                appDelegate.FinishedLaunching(UIApplication.SharedApplication, null);
                KeyWindow ??= appDelegate.Window ?? throw new InvalidOperationException("No window: Main.storyboard has no initial view controller and FinishedLaunching made none.");
                if (KeyWindow.RootViewController is UINavigationController nav) nav.Show();
                else if (KeyWindow.RootViewController is UIViewController root) { _ = root.View; root.SendWillAppear(false); root.SendDidAppear(false); }
                Pump(0);
                PrintScreen();
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith('#')) continue;
                    Print("> " + line);
                    if (line == "quit") break;
                    Command(line);
                    Pump(0);
                    PrintScreen();
                }
            }
            catch (Exception e)
            {
                Print("[crash] " + e);
                throw;
            }
            finally
            {
                Console.SetOut(screen);
                mainThread = null;
            }
        }

        static void Reset()
        {
            mainThread = Thread.CurrentThread;
            mainQueue.Clear();
            lock (timers) timers.Clear();
            lock (afters) afters.Clear();
            pending = 0;
            crash = null;
            KeyWindow = null;
            presented = null;
            storyboard = null;
            storyboardRead = false;
        }

        static UIViewController Top =>
            KeyWindow?.RootViewController is UINavigationController nav ? nav.TopViewController : KeyWindow?.RootViewController;

        // ---- commands ----

        static void Command(string line)
        {
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line[..space];
            string rest = space < 0 ? "" : line[(space + 1)..];
            // An alert or share sheet takes every touch until `alert` answers it.
            if (presented != null && verb is "tap" or "switch" or "row" or "accessory" or "back") { Print("alert on screen: answer it first"); return; }
            switch (verb)
            {
                case "tap":
                    var (name, n) = NameAndIndex(rest);
                    (Find(name, n, v => v is UIControl) as UIControl)?.Send(UIControlEvent.TouchUpInside);
                    break;
                case "switch":
                    if (Find(rest.Trim(), 1, v => v is UISwitch) is UISwitch sw)
                    {
                        sw.On = !sw.On;
                        sw.Send(UIControlEvent.ValueChanged);
                    }
                    break;
                case "row":
                case "accessory":
                    var parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length != 2 || !int.TryParse(parts[0], out int section) || !int.TryParse(parts[1], out int row)) { Print($"usage: {verb} <section> <row>"); break; }
                    var table = Look(Top?.View).Controls.FirstOrDefault(c => c.visible && c.view is UITableView).view as UITableView;
                    if (table?.Source == null) { Print("no such view: table"); break; }
                    if (section < 0 || section >= table.Source.NumberOfSections(table) || row < 0 || row >= table.Source.RowsInSection(table, section)) { Print($"no such row: {section} {row}"); break; }
                    var path = NSIndexPath.FromRowSection(row, section);
                    if (verb == "row") table.Source.RowSelected(table, path);
                    else table.Source.AccessoryButtonTapped(table, path);
                    break;
                case "back":
                    // The navigation bar's back button, shown on every page above the first.
                    if (!(KeyWindow?.RootViewController is UINavigationController nav) || nav.PopViewController(false) == null) Print("no back button");
                    break;
                case "alert":
                    PickAction(rest.Trim());
                    break;
                case "type":
                    if (presented is UIAlertController alert && alert.TextFields.Length > 0) alert.TextFields[0].Text = rest;
                    else Print("no text field");
                    break;
                case "wait":
                    if (double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds)) Pump(seconds);
                    else Print("usage: wait <seconds>");
                    break;
                default:
                    Print("unknown command: " + line);
                    break;
            }
        }

        static (string, int) NameAndIndex(string rest)
        {
            var tokens = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length > 1 && int.TryParse(tokens[^1], out int n) && n > 0) return (string.Join(" ", tokens[..^1]), n);
            return (string.Join(" ", tokens), 1);
        }

        // The n-th visible match in print order; a disabled, non-interactive or hidden one is refused.
        static UIView Find(string name, int n, Func<UIView, bool> kind)
        {
            var matches = Look(Top?.View).Controls
                .Where(c => kind(c.view) && (c.name == name || (c.view is UIButton b && b.CurrentTitle == name))).ToList();
            var visible = matches.Where(c => c.visible).ToList();
            if (visible.Count >= n)
            {
                var v = visible[n - 1].view;
                if (v is UIControl { Enabled: true, UserInteractionEnabled: true }) return v;
                Print("disabled: " + name);
            }
            else Print(matches.Count > visible.Count ? "disabled: " + name : "no such view: " + name);
            return null;
        }

        // The alert is dismissed first, then the picked action's handler runs.
        static void PickAction(string which)
        {
            string[] titles = presented switch
            {
                UIAlertController a => a.Actions.Select(x => x.Title).ToArray(),
                UIAlertView v => v.buttons.ToArray(),
                UIActivityViewController => new[] { "Share", "Cancel" },
                _ => null,
            };
            if (titles == null) { Print("no alert"); return; }
            int i = Array.IndexOf(titles, which);
            if (i < 0 && int.TryParse(which, out int number) && number >= 1 && number <= titles.Length) i = number - 1;
            if (i < 0) { Print("no such action: " + which); return; }
            var shown = presented;
            Clear(shown);
            switch (shown)
            {
                case UIAlertController a:
                    var action = a.Actions[i];
                    action.handler?.Invoke(action);
                    break;
                case UIActivityViewController sheet:
                    var completion = sheet.CompletionWithItemsHandler;
                    if (i == 0)
                    {
                        Print("[share] " + Flat(sheet.text));
                        completion?.Invoke(new NSString("Share"), true, new[] { new NSExtensionItem(sheet.text) }, null);
                    }
                    else completion?.Invoke(null, false, null, null);
                    break;
            }
        }

        // ---- presentation ----

        internal static void Present(UIViewController presenter, object shown, Action completion)
        {
            if (presented != null) { Print("[warning] already presenting"); return; }
            // The presentation takes effect at once, with no transition, and the completion is
            // only queued for the next main-loop pass; in UIKit, the completion runs after the
            // presentation finishes.
            presented = shown;
            if (shown is UIViewController vc && presenter != null)
            {
                presenter.PresentedViewController = vc;
                vc.presenter = presenter;
            }
            if (completion != null) Post(completion);
        }

        internal static void Dismiss(UIViewController controller, Action completion)
        {
            var target = controller == presented ? controller : controller.PresentedViewController;
            if (target != null) Clear(target);
            if (completion != null) Post(completion);
        }

        static void Clear(object shown)
        {
            if (presented == shown) presented = null;
            if (shown is UIViewController { presenter: { } p } vc)
            {
                p.PresentedViewController = null;
                vc.presenter = null;
            }
        }

        // ---- view loading (what the storyboard would do) ----

        internal static Type FindType(string name, Type baseType) => typeCache.GetOrAdd((name, baseType), key =>
        {
            var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(LoadableTypes).Where(t => baseType.IsAssignableFrom(t) && !t.IsAbstract).ToList();
            return types.FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name == name) ?? types.FirstOrDefault(t => t.Name == name);
        });

        static IEnumerable<Type> LoadableTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static object Construct(Type type, bool preferHandle)
        {
            var byHandle = type.GetConstructor(AnyInstance, new[] { typeof(IntPtr) });
            var plain = type.GetConstructor(AnyInstance, Type.EmptyTypes);
            var ctor = preferHandle ? byHandle ?? plain : plain ?? byHandle;
            if (ctor == null) throw new MissingMethodException($"{type.Name} has neither a () nor an (IntPtr) constructor");
            return ctor.Invoke(ctor == byHandle ? new object[] { IntPtr.Zero } : null);
        }

        // A view of the outlet's type; an app UIView subclass gets its own outlets and AwakeFromNib, as from its nib.
        static UIView NewView(Type type)
        {
            var view = (UIView)Construct(type, preferHandle: false);
            if (type.Assembly != typeof(Device).Assembly)
            {
                FillOutlets(view, view);
                view.AwakeFromNib();
            }
            return view;
        }

        internal static UITableViewCell NewCell(string identifier)
        {
            var type = FindType(identifier, typeof(UITableViewCell));
            return type == null || type.GetCustomAttribute<RegisterAttribute>(false)?.Name != identifier ? null : (UITableViewCell)NewView(type);
        }

        // Every [Outlet] property (bases first, declaration order) gets a new view named after it, added to `container`.
        internal static void FillOutlets(object owner, UIView container)
        {
            var chain = new Stack<Type>();
            for (var t = owner.GetType(); t != null && t.Assembly != typeof(Device).Assembly; t = t.BaseType) chain.Push(t);
            foreach (var type in chain)
                foreach (var p in type.GetProperties(AnyInstance | BindingFlags.DeclaredOnly).OrderBy(p => p.MetadataToken))
                {
                    var setter = p.GetSetMethod(true);
                    if (setter == null || p.GetCustomAttribute<OutletAttribute>() == null || !typeof(UIView).IsAssignableFrom(p.PropertyType)) continue;
                    var view = NewView(p.PropertyType);
                    view.name = p.Name;
                    container.AddSubview(view);
                    setter.Invoke(owner, new object[] { view });
                }
        }

        // A child controller's view added to an on-screen controller's view appears then; removed, it disappears.
        internal static void ViewAdded(UIView view)
        {
            var c = view.owner;
            if (c == null || c.ParentViewController == null) return;
            var root = view;
            while (root.Superview != null) root = root.Superview;
            if (root.owner?.willShown == true)
            {
                c.SendWillAppear(false);
                c.SendDidAppear(false);
            }
        }

        internal static void ViewRemoving(UIView view)
        {
            view.owner?.SendWillDisappear(false);
            view.owner?.SendDidDisappear(false);
        }

        // ---- the screen ----

        sealed class Screen
        {
            public readonly List<string> Lines = new List<string>();
            public readonly List<(UIView view, string name, bool visible)> Controls = new List<(UIView, string, bool)>();
        }

        static string Flat(string text) => text?.Replace("\r\n", "\n").Replace("\n", " / ");
        static string Line(string head, string value) => string.IsNullOrEmpty(value) ? head + ":" : head + ": " + Flat(value);
        static string NameOf(UIView v) => v.name ?? (v.Tag != 0 ? "tag " + v.Tag : v.GetType().Name);

        static Screen Look(UIView root)
        {
            var screen = new Screen();
            if (root != null) Walk(root, true, screen);
            return screen;
        }

        internal static string Describe(UIView view) => string.Join("\n", Look(view).Lines);

        static void Walk(UIView v, bool visible, Screen s)
        {
            visible &= !v.Hidden;
            string name = NameOf(v);
            if (v is UIControl) s.Controls.Add((v, name, visible));
            if (visible)
                switch (v)
                {
                    case UILabel l: s.Lines.Add(Line("label " + name, l.Text)); break;
                    case UIButton b:
                        s.Lines.Add((string.IsNullOrEmpty(b.CurrentTitle) ? "button " + name : Line("button " + name, b.CurrentTitle))
                            + (b.Enabled ? "" : " (disabled)") + (b.Selected ? " (selected)" : ""));
                        break;
                    case UISwitch w: s.Lines.Add($"switch {name}: {(w.On ? "on" : "off")}"); break;
                    case UITextField f: s.Lines.Add(Line("field " + name, f.Text)); break;
                    case UIImageView i when i.Image != null: s.Lines.Add(Line("image " + name, i.Image.ToString())); break;
                    case UITableView t:
                        s.Controls.Add((t, name, true));
                        s.Lines.Add("table " + name);
                        Rows(t, s);
                        break;
                }
            foreach (var sub in v.Subviews) Walk(sub, visible, s);
        }

        static void Rows(UITableView t, Screen s)
        {
            var source = t.Source;
            if (source == null) return;
            int sections = (int)source.NumberOfSections(t);
            for (int sec = 0; sec < sections; sec++)
            {
                string title = source.TitleForHeader(t, sec);
                if (title != null) s.Lines.Add(Line($"  section {sec}", title));
                int rows = (int)source.RowsInSection(t, sec);
                for (int r = 0; r < rows; r++)
                {
                    var cell = source.GetCell(t, NSIndexPath.FromRowSection(r, sec))
                        ?? throw new InvalidOperationException($"NSInternalInconsistencyException: {source.GetType().Name}.GetCell returned no cell for section {sec}, row {r}");
                    var texts = new List<string>();
                    CellTexts(cell, true, texts, s);
                    s.Lines.Add(Line($"  row {sec} {r}", string.Join(" | ", texts)));
                }
            }
        }

        static void CellTexts(UIView v, bool visible, List<string> texts, Screen s)
        {
            visible &= !v.Hidden;
            if (v is UIControl) s.Controls.Add((v, NameOf(v), visible));
            string text = !visible ? null : v is UILabel l ? l.Text : v is UIButton b ? b.CurrentTitle : null;
            if (!string.IsNullOrEmpty(text)) texts.Add(Flat(text));
            foreach (var sub in v.Subviews) CellTexts(sub, visible, texts, s);
        }

        static void PrintScreen()
        {
            var top = Top;
            var lines = new List<string> { $"--- {top?.RegisterName} ---" };
            lines.AddRange(Look(top?.View).Lines);
            switch (presented)
            {
                case UIAlertController a: AlertLines(lines, "alert", a.Title, a.Message, a.TextFields.Select(f => f.Text), a.Actions.Select(x => x.Title)); break;
                case UIAlertView v: AlertLines(lines, "alert", v.Title, v.Message, Enumerable.Empty<string>(), v.buttons); break;
                case UIActivityViewController sheet:
                    AlertLines(lines, "sheet", null, sheet.text, Enumerable.Empty<string>(), new[] { "Share", "Cancel" });
                    lines.Add("  offers: " + sheet.Offered);
                    break;
                case UIViewController other: lines.Add("presented: " + other.RegisterName); break;
            }
            lock (consoleLock) foreach (var line in lines) screen.WriteLine(line);
        }

        static void AlertLines(List<string> lines, string kind, string title, string message, IEnumerable<string> fields, IEnumerable<string> actions)
        {
            lines.Add(Line(kind, title));
            if (!string.IsNullOrEmpty(message)) lines.Add("  " + Flat(message));
            int i = 0;
            foreach (var f in fields) lines.Add(Line($"  field {++i}", f));
            i = 0;
            foreach (var a in actions) lines.Add(Line($"  action {++i}", a));
        }
    }
}
