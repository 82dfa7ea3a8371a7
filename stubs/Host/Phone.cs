// The phone: starts the app as Android does (the [Application] class through its (IntPtr, JniHandleOwnership)
// constructor and OnCreate, then the manifest's launcher activity), supplies the main thread, the dispatcher and
// Essentials, shows the screen and takes the person's typed actions. Everything else happens in the app's code.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Runtime;
using Microsoft.Maui;
using Microsoft.Maui.Dispatching;

namespace Host {
    /// <summary>
    /// Start builds the app on the main loop through Run: the Application by its (IntPtr,
    /// JniHandleOwnership) constructor with a zero handle and OnCreate, then the first type whose
    /// ActivityAttribute sets MainLauncher, created with a null saved state. Command finds its
    /// targets through Wait, which after every 150 ms quiet spell asks on the main thread, retrying
    /// every 50 ms for up to 5 seconds. Refresh runs under a lock, as Program also calls it from a
    /// background thread; it renders on the main thread and prints the notes queued through the
    /// callback given to Essentials, then the screen if it changed or is forced. Guard turns any
    /// exception, a Crash the loop kept included, into exit code 1 and a printed crash, after which
    /// Do returns false.
    /// </summary>
    public sealed class Phone : IDisposable {
        public const string Help = """
            commands (NAME is an x:Name on the screen):
              tap NAME [ROW]          tap a button, toolbar item (an unnamed one by its text), check box, list row or tappable view
              tap TEXT, pick TEXT     tap or pick what has no name by the text it reads (a list's row, a button, a calendar's date)
              type NAME TEXT          type TEXT into a field (it replaces the field's text)
              done NAME               press the keyboard's done key in a field
              pick NAME ITEM          pick ITEM in a picker
              swipe NAME ROW ITEM     swipe a grid's or list's row and tap its swipe item
              answer TEXT             click a button or item of the open alert
              scan TEXT               the camera on the screen reads the barcode TEXT
              back                    the back button
              help, quit
            """;
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(150);
        static readonly TimeSpan Patience = TimeSpan.FromSeconds(5);
        static bool dispatcherSet;

        readonly Looper looper = new("main");
        readonly TextWriter output;
        readonly System.Collections.Concurrent.ConcurrentQueue<string> notes = new();
        readonly object printing = new();
        string lastScreen;
        Activity activity;

        Phone(TextWriter output) { this.output = output; }

        /// <summary>Non-zero when the app crashed.</summary>
        public int ExitCode { get; private set; }

        public static Phone Start(Type applicationType, TextWriter output, string preferencesFile) {
            var phone = new Phone(output);
            Android.Stubs.ScreenWindows.CloseAll();
            if(!dispatcherSet)
                dispatcherSet = DispatcherProvider.SetCurrent(new Looper.Provider());
            Essentials.Supply(phone.looper, preferencesFile, phone.notes.Enqueue);
            phone.Guard(() => phone.looper.Run(() => {
                var application = (Application)Activator.CreateInstance(applicationType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
                application.OnCreate();
                var launcher = applicationType.Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                phone.activity = (Activity)Activator.CreateInstance(launcher);
                phone.activity.PerformCreate(null);
            }));
            phone.Refresh(force: true);
            return phone;
        }

        Microsoft.Maui.Controls.Window Window => (Microsoft.Maui.Controls.Window)((MauiAppCompatActivity)activity)?.Window;

        /// <summary>Prints the screen when it changed since the last print (or always when forced), with the notes since then.</summary>
        public void Refresh(bool force = false) {
            if(Window == null || looper.Crash != null)
                return;
            lock(printing) {
                looper.WaitIdle(Quiet);
                string screen = null;
                looper.Run(() => screen = string.Join(Environment.NewLine, Screen.Render(Window)));
                while(notes.TryDequeue(out var note))
                    output.WriteLine(note);
                if(force || screen != lastScreen)
                    output.WriteLine(screen);
                lastScreen = screen;
                output.Flush();
            }
        }

        /// <summary>Carries out one typed command; false when the phone is done (quit, the app closed or crashed).</summary>
        public bool Do(string command) {
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if(words.Length == 0 || activity == null)
                return activity != null;
            if(words[0] == "quit")
                return false;
            if(words[0] == "help") {
                output.WriteLine(Help);
                return true;
            }
            string error = null;
            Guard(() => error = Command(words));
            if(error != null)
                output.WriteLine("! " + error);
            Refresh();
            if(looper.Crash != null)
                Guard(() => throw looper.Crash);
            if(ExitCode == 0 && activity.IsFinishing)
                output.WriteLine("(the app is closed)");
            return ExitCode == 0 && !activity.IsFinishing;
        }

        /// <summary>Carries out a command of the screen; returns what went wrong, or null.</summary>
        string Command(string[] words) {
            string error = null;
            switch(words[0]) {
                case "back":
                    // The back key goes to the dialog on top of the page, if one shows.
                    looper.Run(() => {
                        if(Android.Stubs.ScreenWindows.Open.LastOrDefault(w => w.ShowsContent) is Dialog top)
                            top.OnBackPressed();
                        else
                            activity.OnBackPressed();
                    });
                    return null;
                case "answer" when words.Length > 1:
                    string text = string.Join(" ", words.Skip(1));
                    var dialog = Wait(() => AlertDialog.Showing.LastOrDefault());
                    if(dialog == null)
                        return "no alert is open";
                    looper.Run(() => error = dialog.Click(text) ? null : $"the alert has no '{text}'");
                    return error;
                case "scan" when words.Length > 1:
                    var camera = Wait(() => Screen.Camera(Window));
                    if(camera == null)
                        return "no camera on the screen";
                    looper.Run(() => error = Screen.Act(camera, words[0], words.Skip(1).ToArray()));
                    return error;
                case "tap" or "type" or "done" or "pick" or "swipe" when words.Length > 1:
                    string shown = string.Join(" ", words.Skip(1));
                    var target = Wait(() => (object)Screen.Find(Window, words[1], words.Length > 2 && int.TryParse(words[2], out int row) ? row : 0)
                        ?? Screen.TextAction(Window, words[0], shown));
                    if(target is Func<bool> onText)
                        looper.Run(() => error = onText() ? null : $"'{shown}' takes no '{words[0]}'");
                    else if(target is Microsoft.Maui.Controls.Element element)
                        looper.Run(() => error = Screen.Act(element, words[0], words.Skip(2).ToArray()));
                    else
                        return $"no {words[1]} on the screen";
                    return error;
                default:
                    return "unknown command; type help";
            }
        }

        /// <summary>Asks on the main thread until there is an answer or the patience runs out (the app may still be working).</summary>
        T Wait<T>(Func<T> find) where T : class {
            var until = DateTime.UtcNow + Patience;
            while(true) {
                looper.WaitIdle(Quiet);
                T found = null;
                looper.Run(() => found = find());
                if(found != null || DateTime.UtcNow > until)
                    return found;
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>An exception from the app's code ends the app, as on Android.</summary>
        void Guard(Action action) {
            try {
                action();
            } catch(Exception e) {
                ExitCode = 1;
                output.WriteLine("! the app crashed: " + e);
                output.Flush();
            }
        }

        public void Dispose() => looper.Quit();
    }
}
