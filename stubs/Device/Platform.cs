// Stands in for the phone's platform: the services Xamarin.Forms asks of it, and its one UI thread.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Handset
{
    /// <summary>The phone's UI thread: a loop that runs queued work one item at a time.</summary>
    public sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        long lastWork = Environment.TickCount64;
        volatile bool working;

        /// <summary>Called on the UI thread after each work item, and with the fault of one that threw.</summary>
        public Action AfterEach;
        public Action<Exception> Fault;

        public UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var work in queue.GetConsumingEnumerable())
            {
                working = true;
                try { work(); }
                catch (Exception e) { Fault?.Invoke(e); }
                try { AfterEach?.Invoke(); }
                catch (Exception e) { Fault?.Invoke(e); }
                Interlocked.Exchange(ref lastWork, Environment.TickCount64);
                working = false;
            }
        }

        public void Run(Action work)
        {
            Interlocked.Exchange(ref lastWork, Environment.TickCount64);
            queue.Add(work);
        }

        /// <summary>
        /// Unlike the base SynchronizationContext, which runs Post on the thread pool and Send on
        /// the calling thread, both go to this one UI thread here, and Send waits for the work and
        /// throws its fault on the caller.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => Run(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

        /// <summary>
        /// The base class returns a new context from CreateCopy; this one returns itself, so every
        /// copy posts to the same queue.
        /// </summary>
        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs the work on the UI thread and waits for it; its fault is thrown here.</summary>
        public T Invoke<T>(Func<T> work)
        {
            if (IsCurrent)
                return work();
            var done = new TaskCompletionSource<T>();
            Run(() =>
            {
                try { done.SetResult(work()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public void Invoke(Action work) => Invoke(() => { work(); return true; });

        /// <summary>Waits until the queue has stood empty for a short while (the app's work has settled), at most the limit.</summary>
        public void Settle(int quietMs = 150, int limitMs = 3000)
        {
            var end = Environment.TickCount64 + limitMs;
            while (Environment.TickCount64 < end)
            {
                if (queue.Count == 0 && !working && Environment.TickCount64 - Interlocked.Read(ref lastWork) >= quietMs)
                    return;
                Thread.Sleep(20);
            }
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Run(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }
    }

    /// <summary>What Xamarin.Forms asks of the phone's platform.</summary>
    sealed class PlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        readonly UiThread ui;
        readonly Action quit;

        public PlatformServices(UiThread ui, Action quit)
        {
            this.ui = ui;
            this.quit = quit;
        }

        public bool IsInvokeRequired => !ui.IsCurrent;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always light here; a real Android device reports dark when the system is set to night
        /// mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => ui.Run(action);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => ui.StartTimer(interval, callback);
        public Ticker CreateTicker() => new PhoneTicker(ui);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small or NamedSize.Caption => 12,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Header => 24,
            NamedSize.Title => 20,
            NamedSize.Subtitle => 18,
            _ => 14,
        };

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            await (await http.GetAsync(uri, cancellationToken)).Content.ReadAsStreamAsync(cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStore(Xamarin.Essentials.FileSystem.AppDataDirectory);

        /// <summary>
        /// Only prints the address, where the Android platform starts an activity that opens it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("(opens " + uri + ")");
        public void QuitApplication() => quit();

        /// <summary>A rough size from the text a view shows: 8 points a character, 20 a line.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // No native view is measured here, unlike Android's renderers: a 10-character label
            // gets width max(40, 80) = 80 and, with no width limit, ceil(80 / 80) = 1 line, so 80
            // x 20.
            var text = Screen.TextOf(view) ?? string.Empty;
            var width = Math.Min(Math.Max(40, text.Length * 8), double.IsInfinity(widthConstraint) ? double.MaxValue : widthConstraint);
            return new SizeRequest(new Size(width, 20 * Math.Max(1, Math.Ceiling(text.Length * 8 / Math.Max(width, 1)))));
        }
    }

    /// <summary>Animation frames, every 16 ms on the UI thread while Forms asks for them.</summary>
    sealed class PhoneTicker : Ticker
    {
        readonly UiThread ui;
        Timer timer;

        public PhoneTicker(UiThread ui) => this.ui = ui;

        /// <summary>
        /// A thread-pool timer every 16 ms rather than Android's animator tied to display frames,
        /// so ticks keep queueing on the UI thread even while it is busy.
        /// </summary>
        protected override void EnableTimer() => timer = new Timer(_ => ui.Run(() => SendSignals()), null, 0, 16);

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    /// <summary>A 360 x 740 point phone screen at twice the pixel density.</summary>
    sealed class Screen360 : DeviceInfo
    {
        /// <summary>
        /// Fixed numbers; a real device reports its own display's size and density.
        /// </summary>
        public override Size PixelScreenSize => new Size(720, 1480);
        public override Size ScaledScreenSize => new Size(360, 740);
        public override double ScalingFactor => 2;
    }

    /// <summary>The system's styles the app may refer to with Device.Styles keys.</summary>
    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var dictionary = new ResourceDictionary();
            foreach (var (key, size) in new[] { (Device.Styles.TitleStyleKey, 20.0), (Device.Styles.SubtitleStyleKey, 18.0), (Device.Styles.BodyStyleKey, 16.0),
                (Device.Styles.CaptionStyleKey, 12.0), (Device.Styles.ListItemTextStyleKey, 16.0), (Device.Styles.ListItemDetailTextStyleKey, 12.0) })
                dictionary[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            return dictionary;
        }
    }

    /// <summary>The app's own storage, a folder of the device's.</summary>
    sealed class AppStore : IIsolatedStorageFile
    {
        readonly string root;
        public AppStore(string root) => this.root = root;
        string At(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(At(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(At(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(At(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(At(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(At(path), mode, access, share));
    }
}
