using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using SQLite;
using UIKit;
using iOSMutliplicationTester;
using Xunit;

// The app runs on one device at a time: Console and the app's singletons are the process's.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The app on the stand-in device, started through UIApplication.Main with HOME in a folder of its
/// own: Do sends one command and returns the screen the device prints after it.
/// </summary>
public sealed class Phone : IDisposable
{
    readonly BlockingCollection<string> commands = new BlockingCollection<string>();
    readonly BlockingCollection<string> screens = new BlockingCollection<string>();
    readonly TextWriter stdout = Console.Out;
    readonly TextReader stdin = Console.In;
    readonly Thread device;
    Exception crash;

    public readonly string Home;
    public string Screen { get; private set; }

    public Phone(string home = null, Type appDelegate = null)
    {
        Home = home ?? Directory.CreateTempSubdirectory("phone").FullName;
        Environment.SetEnvironmentVariable("HOME", Home);
        var output = new StringWriter();
        int shown = 0;
        Console.SetOut(TextWriter.Synchronized(output));
        Console.SetIn(new Keys(() =>
        {
            string all = output.ToString();
            screens.Add(all.Substring(shown));
            shown = all.Length;
            return commands.Take();
        }));
        device = new Thread(() =>
        {
            try { UIApplication.Main(new string[0], null, appDelegate ?? typeof(AppDelegate)); }
            catch (Exception e) { crash = e; }
            finally { screens.Add(null); }
        });
        device.Start();
        Screen = screens.Take();
    }

    public string Do(string command)
    {
        commands.Add(command);
        return Screen = screens.Take() ?? throw new InvalidOperationException("The app ended", crash);
    }

    /// <summary>
    /// Sets one of the current user's settings as if stored before, and reloads them.
    /// </summary>
    public void Set(string name, string value)
    {
        AppData.database.setSpecicUserSetting(name, value);
        AppData.resetModel();
    }

    /// <summary>
    /// The text after "head: " on the screen's first line that starts so.
    /// </summary>
    public string Value(string head)
    {
        return Screen.Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith(head + ": "))?.Substring(head.Length + 2);
    }

    /// <summary>
    /// Answers the question on screen, right or wrong, by choice or on the keypad.
    /// </summary>
    public void Answer(bool right)
    {
        int answer = int.Parse(Value("label labelFirst")) * int.Parse(Value("label labelSecond"));
        if (Value("button choice1") != null)
        {
            string choice = Enumerable.Range(1, 4).Select(i => "choice" + i).First(c => (int.Parse(Value("button " + c)) == answer) == right);
            Do("tap " + choice);
            return;
        }
        foreach (char digit in (right ? answer : answer + 1).ToString())
        {
            Do("tap " + digit);
        }
        Do("tap enter");
    }

    /// <summary>
    /// Answers a test of that many questions, the wrong ones by position, and goes on to the results.
    /// </summary>
    public void TakeTest(int questions, params int[] wrong)
    {
        for (int i = 0; i < questions; i++)
        {
            Answer(!wrong.Contains(i));
            Do("tap nextButton");
        }
        // The results come from a worker thread the device does not wait for.
        if (!Screen.Contains("--- ResultsController"))
        {
            Do("wait 1");
        }
    }

    public SQLiteConnection Database()
    {
        return new SQLiteConnection(Path.Combine(Home, "Documents", "MultiplicationTester.db3"));
    }

    public void Dispose()
    {
        commands.Add(null);
        device.Join();
        Console.SetOut(stdout);
        Console.SetIn(stdin);
        if (crash != null)
        {
            throw new InvalidOperationException("The app crashed", crash);
        }
    }

    sealed class Keys : TextReader
    {
        readonly Func<string> next;
        public Keys(Func<string> next) { this.next = next; }
        public override string ReadLine() => next();
    }
}
