// What Android supplies to MAUI's Essentials on a phone: the preferences store (kept in a file here), the device's facts,
// its display, the vibrator, the launcher and the main thread. MAUI takes them through its internal SetDefault/SetCurrent
// setters (the platform builds set them themselves), so the host hands them over by reflection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace Host {
    static class Essentials {
        public static void Supply(Looper looper, string preferencesFile, Action<string> note) {
            Set(typeof(Preferences), "SetDefault", new FilePreferences(preferencesFile));
            Set(typeof(DeviceInfo), "SetCurrent", new Device());
            Set(typeof(DeviceDisplay), "SetCurrent", new Display());
            Set(typeof(Vibration), "SetDefault", new Vibrator(note));
            Set(typeof(Launcher), "SetDefault", new UriLauncher(note));
            typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new Func<bool>(() => Looper.Current == looper), new Action<Action>(a => looper.Dispatch(a)) });
        }

        static void Set(Type type, string setter, object implementation)
            => type.GetMethod(setter, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { implementation });

        /// <summary>Preferences by shared name and key, written to a JSON file on every change.</summary>
        sealed class FilePreferences : IPreferences {
            readonly string file;
            readonly Dictionary<string, Dictionary<string, string>> stores;
            public FilePreferences(string file) {
                this.file = file;
                stores = File.Exists(file) && new FileInfo(file).Length > 0 ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(file)) : new();
            }
            Dictionary<string, string> Store(string sharedName) {
                lock(stores) {
                    if(!stores.TryGetValue(sharedName ?? "", out var store))
                        stores[sharedName ?? ""] = store = new();
                    return store;
                }
            }
            /// <summary>
            /// Every Set, Remove and Clear rewrites the whole JSON file, where Android keeps these
            /// values in its shared preferences.
            /// </summary>
            void Save() {
                lock(stores) {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
                    File.WriteAllText(file, JsonSerializer.Serialize(stores));
                }
            }
            public bool ContainsKey(string key, string sharedName = null) { lock(stores) return Store(sharedName).ContainsKey(key); }
            public void Remove(string key, string sharedName = null) { lock(stores) Store(sharedName).Remove(key); Save(); }
            public void Clear(string sharedName = null) { lock(stores) Store(sharedName).Clear(); Save(); }
            public void Set<T>(string key, T value, string sharedName = null) {
                lock(stores) {
                    if(value == null) Store(sharedName).Remove(key);
                    else Store(sharedName)[key] = value switch {
                        DateTime d => d.ToString("O", CultureInfo.InvariantCulture),
                        DateTimeOffset d => d.ToString("O", CultureInfo.InvariantCulture),
                        _ => Convert.ToString(value, CultureInfo.InvariantCulture),
                    };
                }
                Save();
            }
            public T Get<T>(string key, T defaultValue, string sharedName = null) {
                string text;
                lock(stores) if(!Store(sharedName).TryGetValue(key, out text)) return defaultValue;
                if(typeof(T) == typeof(DateTimeOffset))
                    return (T)(object)DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>An Android phone.</summary>
        sealed class Device : IDeviceInfo {
            public string Model => "Stand-in phone";
            public string Manufacturer => "ZenviRio host";
            public string Name => Environment.MachineName;
            public string VersionString => "14";
            public Version Version => new Version(14, 0);
            public DevicePlatform Platform => DevicePlatform.Android;
            public DeviceIdiom Idiom => DeviceIdiom.Phone;
            public DeviceType DeviceType => DeviceType.Virtual;
        }

        /// <summary>A portrait phone screen of 411x891 units, at the stand-in context's one pixel per unit.</summary>
        sealed class Display : IDeviceDisplay {
            public bool KeepScreenOn { get; set; }
            /// <summary>
            /// The screen is fixed: its size never changes and MainDisplayInfoChanged is never
            /// raised, unlike a real device when it rotates.
            /// </summary>
            public DisplayInfo MainDisplayInfo { get; } = new DisplayInfo(411, 891, 1, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);
            public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;
        }

        sealed class Vibrator : IVibration {
            readonly Action<string> note;
            public Vibrator(Action<string> note) { this.note = note; }
            public bool IsSupported => true;
            public void Vibrate() => Vibrate(TimeSpan.FromMilliseconds(500));
            /// <summary>
            /// Nothing vibrates: the duration only goes into the note callback, and Cancel does
            /// nothing.
            /// </summary>
            public void Vibrate(TimeSpan duration) => note($"(the phone vibrates {duration.TotalMilliseconds:0} ms)");
            public void Cancel() { }
        }

        sealed class UriLauncher : ILauncher {
            readonly Action<string> note;
            public UriLauncher(Action<string> note) { this.note = note; }
            /// <summary>
            /// Every URI counts as openable and every open succeeds after a note, where MAUI on
            /// Android asks the system for an app that can handle it.
            /// </summary>
            public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
            public Task<bool> OpenAsync(Uri uri) { note($"(the browser opens {uri})"); return Task.FromResult(true); }
            public Task<bool> OpenAsync(OpenFileRequest request) { note($"(a viewer opens {request.File?.FullPath})"); return Task.FromResult(true); }
            public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
        }
    }
}
