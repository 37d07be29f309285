// Stand-in for Xamarin.Forms.Platform.Android's Forms.Init and the platform services it installs (the main-thread
// queue, timers, the animation ticker, named sizes, system styles, device info, the registration of the export
// attributes). Written for this phone stand-in; the screen is the console (see Phone).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Context = Android.Content.Context;

namespace Xamarin.Forms
{
    /// <summary>
    /// The export attributes here are ExportRenderer's own class only; Init passes it alone to
    /// Registrar.RegisterAll.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }

        public ExportRendererAttribute(Type handler, Type target, Type[] supportedVisuals) : base(handler, target, supportedVisuals)
        {
        }
    }

    public static class Forms
    {
        public static Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, global::Android.OS.Bundle bundle)
        {
            // Each start of the app is a new process on a phone: the last start's queue, screen and app are dropped.
            Phone.Reset();
            Context = activity;
            MainLoop.BindToCurrentThread();

            // The assemblies of the package: the activity's and everything it references.
            var assemblies = LoadPackageAssemblies(activity.GetType().Assembly);

            Device.PlatformServices = new AndroidPlatformServices(assemblies);
            Device.Info = new AndroidDeviceInfo(activity);
            // The idiom is always Phone and the flow direction always left to right in this stub.
            // The Android platform picks Tablet on a wide enough screen and follows the device's
            // layout direction.
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            Ticker.SetDefault(new AndroidTicker());

            DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();

            // The export attributes of the package's assemblies: ExportRenderer, Dependency, ExportFont
            // (Registrar.RegisterAll scans Device.GetAssemblies()).
            if (!IsInitialized)
                Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }

        static Assembly[] LoadPackageAssemblies(Assembly root)
        {
            var seen = new Dictionary<string, Assembly>();
            var pending = new Stack<Assembly>();
            pending.Push(root);
            pending.Push(typeof(Forms).Assembly);
            while (pending.Count > 0)
            {
                var assembly = pending.Pop();
                var name = assembly.GetName().Name;
                if (seen.ContainsKey(name))
                    continue;
                seen[name] = assembly;
                foreach (var reference in assembly.GetReferencedAssemblies())
                {
                    if (seen.ContainsKey(reference.Name) || IsFrameworkAssembly(reference.Name))
                        continue;
                    try
                    {
                        pending.Push(Assembly.Load(reference));
                    }
                    catch (FileNotFoundException)
                    {
                    }
                }
            }
            return seen.Values.ToArray();
        }

        static bool IsFrameworkAssembly(string name) =>
            name == "mscorlib" || name == "netstandard" || name.StartsWith("System", StringComparison.Ordinal)
            || name.StartsWith("Microsoft", StringComparison.Ordinal);
    }
}

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient s_http = new HttpClient();
        readonly Assembly[] _assemblies;

        public AndroidPlatformServices(Assembly[] assemblies)
        {
            _assemblies = assemblies;
        }

        public bool IsInvokeRequired => !MainLoop.IsMainThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light in this stub. On Android the requested theme follows the system's night
        /// mode, so a dark device gives Dark there.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => MainLoop.Post(action);

        public Ticker CreateTicker() => new AndroidTicker();

        public Assembly[] GetAssemblies() => _assemblies;

        public string GetHash(string input) => Crc64(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        static string Crc64(string input)
        {
            // A stable 64-bit hash (FNV-1a) of the text.
            ulong hash = 14695981039346656037UL;
            foreach (var b in Encoding.UTF8.GetBytes(input))
            {
                hash ^= b;
                hash *= 1099511628211UL;
            }
            return hash.ToString("x16");
        }

        // Android's text sizes in device-independent units.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        /// <summary>
        /// Every name gives Color.Default in this stub. The Android platform maps the named
        /// platform colors to the device's own colors.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await s_http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new StorageFile();

        // The phone hands the address to the app that opens it; here that is a line on the screen.
        public void OpenUriAction(Uri uri) => Console.WriteLine("[opens " + uri + "]");

        // The running timers, kept from the garbage collector.
        static readonly HashSet<Timer> s_timers = new HashSet<Timer>();

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            int generation = MainLoop.Generation;
            Timer timer = null;
            void Stop()
            {
                lock (s_timers)
                    s_timers.Remove(timer);
                timer.Dispose();
            }
            timer = new Timer(_ =>
            {
                // A timer of an earlier start of the app stops with it.
                if (generation != MainLoop.Generation)
                {
                    Stop();
                    return;
                }
                MainLoop.PostForGeneration(generation, () =>
                {
                    if (callback())
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else
                        Stop();
                });
            }, null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
            lock (s_timers)
                s_timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => MainLoop.Quit();

        // Text is measured as the phone would lay it out roughly: about half the font size a character, wrapped
        // to the width available.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string text = null;
            double fontSize = 14;
            switch (view)
            {
                case Label label:
                    text = label.FormattedText?.ToString() ?? label.Text;
                    fontSize = label.FontSize;
                    break;
                case Button button:
                    text = button.Text;
                    fontSize = button.FontSize;
                    break;
                case Entry entry:
                    text = string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text;
                    fontSize = entry.FontSize;
                    break;
                case Editor editor:
                    text = editor.Text;
                    fontSize = editor.FontSize;
                    break;
            }
            if (view is InputView || view is Button || view is Picker)
                return new SizeRequest(new Size(Math.Min(WidthOf(text, fontSize) + 16, Bound(widthConstraint)), 48));
            if (text == null)
                return new SizeRequest(Size.Zero);
            double width = WidthOf(text, fontSize);
            double max = Bound(widthConstraint);
            int lines = Math.Max(1, (int)Math.Ceiling(width / max));
            return new SizeRequest(new Size(Math.Min(width, max), lines * fontSize * 1.3));
        }

        static double WidthOf(string text, double fontSize) => (text?.Length ?? 0) * (fontSize > 0 ? fontSize : 14) * 0.5;

        static double Bound(double constraint) => double.IsInfinity(constraint) || constraint <= 0 ? 360 : constraint;

        sealed class StorageFile : IIsolatedStorageFile
        {
            static string Root
            {
                get
                {
                    var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "isolated");
                    Directory.CreateDirectory(root);
                    return root;
                }
            }

            public Task CreateDirectoryAsync(string path)
            {
                Directory.CreateDirectory(Path.Combine(Root, path));
                return Task.CompletedTask;
            }

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Path.Combine(Root, path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Path.Combine(Root, path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) =>
                Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Path.Combine(Root, path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
                Task.FromResult<Stream>(File.Open(Path.Combine(Root, path), mode, access));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(File.Open(Path.Combine(Root, path), mode, access, share));
        }
    }

    // The animation ticker: a 60-per-second signal delivered on the main thread while animations run.
    internal sealed class AndroidTicker : Ticker
    {
        Timer _timer;
        int _pending;

        protected override void EnableTimer()
        {
            int generation = MainLoop.Generation;
            _timer?.Dispose();
            // The ticker is a fixed 16 ms thread-pool timer in this stub, where the Android
            // platform ticks with the display's frames. A tick that comes while the last one is
            // still queued (_pending is 1) is dropped, so signals never pile up on a busy main
            // loop.
            _timer = new Timer(_ =>
            {
                if (Interlocked.Exchange(ref _pending, 1) == 1)
                    return;
                MainLoop.PostForGeneration(generation, () =>
                {
                    Interlocked.Exchange(ref _pending, 0);
                    SendSignals();
                });
            }, null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        readonly global::Android.Util.DisplayMetrics _metrics;

        public AndroidDeviceInfo(Context context)
        {
            _metrics = context.Resources.DisplayMetrics;
            // Always portrait in this stub. On Android the orientation comes from the
            // configuration and changes when the device turns, which this device info never does.
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => new Size(_metrics.WidthPixels, _metrics.HeightPixels);

        public override Size ScaledScreenSize => new Size(_metrics.WidthPixels / _metrics.Density, _metrics.HeightPixels / _metrics.Density);

        public override double ScalingFactor => _metrics.Density;
    }

    // Device.Styles as the Android platform provides them.
    internal sealed class ResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            resources[Device.Styles.TitleStyleKey] = LabelStyle(24);
            resources[Device.Styles.SubtitleStyleKey] = LabelStyle(16);
            resources[Device.Styles.BodyStyleKey] = LabelStyle(14);
            resources[Device.Styles.CaptionStyleKey] = LabelStyle(12);
            resources[Device.Styles.ListItemTextStyleKey] = LabelStyle(16);
            resources[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14);
            return resources;
        }

        static Style LabelStyle(double fontSize)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            return style;
        }
    }
}
