// The start of the app on this machine: what Android does, and a terminal for the phone's screen (type `help`).
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Host;

Console.InputEncoding = Console.OutputEncoding = new UTF8Encoding(false);
// The [Application] class Android's manifest names: ZenviRio's, or that of the app assembly named on the command line
// (`-- Example`); the preferences file stands beside the app's database.
var applicationType = args.Length > 0
    ? System.Reflection.Assembly.Load(args[0]).GetTypes().Single(t => t.IsDefined(typeof(Android.App.ApplicationAttribute), false))
    : typeof(ZenviRio.MainApplication);
string preferences = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), applicationType.Assembly.GetName().Name + ".preferences.json");
using var phone = Phone.Start(applicationType, Console.Out, preferences);
// What the app changes on its own (an answer from the server, an alert) shows while the person is reading.
new Thread(() => { while(true) { Thread.Sleep(500); phone.Refresh(); } }) { IsBackground = true }.Start();
string line;
while(phone.ExitCode == 0 && (line = Console.ReadLine()) != null && phone.Do(line)) { }
return phone.ExitCode;
