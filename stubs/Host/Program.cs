// The start of the app on this machine: what Android does, and a terminal for the phone's screen (type `help`).
// The app is the [Application] class of an assembly beside the host that is built against the Android stand-in.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Host;

Console.InputEncoding = Console.OutputEncoding = new UTF8Encoding(false);
var applicationType = Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
    .Select(file => { try { return Assembly.LoadFrom(file); } catch(BadImageFormatException) { return null; } })
    .Where(assembly => assembly != null && assembly.GetReferencedAssemblies().Any(r => r.Name == "Android.Stubs"))
    .SelectMany(assembly => assembly.GetTypes())
    .FirstOrDefault(type => type.IsSubclassOf(typeof(Microsoft.Maui.MauiApplication)) && type.IsDefined(typeof(Android.App.ApplicationAttribute)));
if(applicationType == null) {
    Console.Error.WriteLine("No [Application] class beside the host: give Host.csproj a ProjectReference to the app.");
    return 2;
}
string preferences = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), applicationType.Assembly.GetName().Name + ".preferences.json");
using var phone = Phone.Start(applicationType, Console.Out, preferences);
// What the app changes on its own (an answer from the server, an alert) shows while the person is reading.
new Thread(() => { while(true) { Thread.Sleep(500); phone.Refresh(); } }) { IsBackground = true }.Start();
string line;
while(phone.ExitCode == 0 && (line = Console.ReadLine()) != null && phone.Do(line)) { }
return phone.ExitCode;
