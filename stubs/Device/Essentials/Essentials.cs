// Stands in for Xamarin.Essentials' platform part on the phone stand-in (stubs/Device): the members the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        // The device names the folder (AppContext data "Phone.DataDirectory"); a temp folder otherwise.
        public static string AppDataDirectory => Folder(AppContext.GetData("Phone.DataDirectory") as string ?? Path.Combine(Path.GetTempPath(), "phone"));

        public static string CacheDirectory => Folder(Path.Combine(AppDataDirectory, "cache"));

        static string Folder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }

    /// <summary>Key/value settings kept in a file of the app's data folder, as a phone keeps them.</summary>
    public static class Preferences
    {
        static readonly object gate = new object();

        static string StorePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

        static Dictionary<string, string> Load() =>
            File.Exists(StorePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(StorePath)) : new Dictionary<string, string>();

        static void Change(Action<Dictionary<string, string>> change)
        {
            lock (gate)
            {
                var store = Load();
                change(store);
                File.WriteAllText(StorePath, JsonConvert.SerializeObject(store));
            }
        }

        static T Read<T>(string key, T defaultValue)
        {
            // Each value is kept as its own JSON text under its key in one JSON object in the
            // file, unlike Essentials, which keeps preferences in the platform's settings store.
            // For example, Set("count", 3) stores "3" and Set("name", "Ann") stores "\"Ann\"".
            // Every read loads the whole file again.
            lock (gate)
                return Load().TryGetValue(key, out var text) ? JsonConvert.DeserializeObject<T>(text) : defaultValue;
        }

        static void Write<T>(string key, T value) => Change(store => store[key] = JsonConvert.SerializeObject(value));

        public static bool ContainsKey(string key) { lock (gate) return Load().ContainsKey(key); }
        public static void Remove(string key) => Change(store => store.Remove(key));
        public static void Clear() => Change(store => store.Clear());

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue);
        public static double Get(string key, double defaultValue) => Read(key, defaultValue);
        public static float Get(string key, float defaultValue) => Read(key, defaultValue);
        public static long Get(string key, long defaultValue) => Read(key, defaultValue);
        public static DateTime Get(string key, DateTime defaultValue) => Read(key, defaultValue);

        public static void Set(string key, string value) => Write(key, value);
        public static void Set(string key, bool value) => Write(key, value);
        public static void Set(string key, int value) => Write(key, value);
        public static void Set(string key, double value) => Write(key, value);
        public static void Set(string key, float value) => Write(key, value);
        public static void Set(string key, long value) => Write(key, value);
        public static void Set(string key, DateTime value) => Write(key, value);
    }

    public enum NetworkAccess { Unknown = 0, None = 1, Local = 2, ConstrainedInternet = 3, Internet = 4 }

    public enum ConnectionProfile { Unknown = 0, Bluetooth = 1, Cellular = 2, Ethernet = 3, WiFi = 4 }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> connectionProfiles)
        {
            NetworkAccess = access;
            ConnectionProfiles = connectionProfiles;
        }

        public NetworkAccess NetworkAccess { get; }
        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    /// <summary>The phone stand-in is always on the local network with internet access over Wi-Fi.</summary>
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
        public static IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };
        /// <summary>
        /// Nothing raises this event here, unlike Essentials, which raises it when the network
        /// changes, so handlers added to it never run.
        /// </summary>
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }

    /// <summary>The phone's UI thread is the one Xamarin.Forms dispatches to.</summary>
    public static class MainThread
    {
        public static bool IsMainThread => !Forms.Device.IsInvokeRequired;
        public static void BeginInvokeOnMainThread(Action action) => Forms.Device.BeginInvokeOnMainThread(action);
        public static Task InvokeOnMainThreadAsync(Action action) => Forms.Device.InvokeOnMainThreadAsync(action);
        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => Forms.Device.InvokeOnMainThreadAsync(funcTask);
        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func) => Forms.Device.InvokeOnMainThreadAsync(func);
        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask) => Forms.Device.InvokeOnMainThreadAsync(funcTask);
    }

    /// <summary>The installed app's version is that of the app's assembly.</summary>
    public static class AppInfo
    {
        static Version AppVersion => Forms.Application.Current?.GetType().Assembly.GetName().Version ?? new Version(1, 0, 0, 0);
        public static string Name => Forms.Application.Current?.GetType().Assembly.GetName().Name;
        public static string VersionString => AppVersion.ToString(3);
        public static string BuildString => AppVersion.Revision.ToString();
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;
        DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static DevicePlatform Unknown { get; } = new DevicePlatform("Unknown");

        public static DevicePlatform Create(string devicePlatform) => new DevicePlatform(devicePlatform);
        public bool Equals(DevicePlatform other) => name == other.name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name ?? string.Empty;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Create(Forms.Device.RuntimePlatform ?? "Unknown");
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        // In pixels, as the platform answers; Forms' Device.Info holds the same screen.
        public static DisplayInfo MainDisplayInfo =>
            new DisplayInfo(Forms.Device.Info.PixelScreenSize.Width, Forms.Device.Info.PixelScreenSize.Height, Forms.Device.Info.ScalingFactor);
    }

    /// <summary>The browser, mail app and dialer are the phone's: each opens its address, which the phone prints.</summary>
    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Forms.Device.OpenUri(new Uri(uri));
            return Task.CompletedTask;
        }
    }

    public static class Email
    {
        /// <summary>
        /// Essentials opens the platform's mail composer, but this stub builds a mailto address and
        /// passes it to Browser.OpenAsync. For example, sending to a@x and b@y with the subject "Hi
        /// there" gives mailto:a@x,b@y?subject=Hi%20there&amp;body=…
        /// </summary>
        public static Task ComposeAsync(string subject, string body, params string[] to) =>
            Browser.OpenAsync("mailto:" + string.Join(",", to) + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => Browser.OpenAsync("tel:" + number);
    }

    public enum HapticFeedbackType { Click, LongPress }

    public static class HapticFeedback
    {
        // The stand-in has no motor: a click is felt by nobody.
        public static void Perform(HapticFeedbackType type = HapticFeedbackType.Click) { }
    }
}
