// Stand-in for the Android host (Xamarin.Forms.Platform.Android): Forms.Init. On a device it ties Xamarin.Forms to the
// Android platform; on this headless host it gives Xamarin.Forms platform services whose main thread
// is the host's (main-thread calls, timer callbacks and animation ticks are posted to the main
// looper, as on Android), the device info of the host's display, system resources, and registers
// the [ExportRenderer] and [Dependency] types.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// The context Init was called with.
        /// </summary>
        public static Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
            {
                return;
            }

            var metrics = activity.Resources.DisplayMetrics;
            Device.PlatformServices = new HeadlessPlatformServices(activity);
            Device.Info = new HeadlessDeviceInfo(metrics.WidthPixels, metrics.HeightPixels, metrics.Density);
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            // The XAML part's services (the resource loader style sheets read through) are found
            // only in assemblies already loaded when the registrations are scanned.
            Assembly.Load("Xamarin.Forms.Xaml");
            DependencyService.Register<ISystemResourcesProvider, HeadlessResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }
    }

    /// <summary>
    /// Names the renderer that shows a Forms element type on Android.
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
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Platform services of the headless host.
    /// </summary>
    internal sealed class HeadlessPlatformServices : IPlatformServices
    {
        private static readonly HttpClient HttpClient = new HttpClient();
        private readonly Context _context;

        public HeadlessPlatformServices(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// True off the main looper's thread.
        /// </summary>
        public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

        private static readonly Handler MainHandler = new Handler(Looper.MainLooper);

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Posts the action to the main looper, from the main thread as well, as Android does.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => MainHandler.Post(action);

        public Ticker CreateTicker() => new HeadlessTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// Android's text sizes in sp: a Label's default is 14 and a Button's 14, other views 18.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Default:
                    return typeof(Label).IsAssignableFrom(targetElementType) || typeof(Button).IsAssignableFrom(targetElementType) ? 14 : 18;
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Body:
                    return 16;
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Header:
                    return 96;
                case NamedSize.Title:
                    return 24;
                case NamedSize.Subtitle:
                    return 16;
                default:
                    throw new ArgumentOutOfRangeException(nameof(size));
            }
        }

        /// <summary>
        /// The app's color resource of the name, else Color.Default.
        /// </summary>
        public Color GetNamedColor(string name)
        {
            var id = _context.Resources.GetIdentifier(name, "color", _context.PackageName);
            if (id == 0)
            {
                return Color.Default;
            }

            var color = _context.Resources.GetColor(id, null);
            return Color.FromRgba(color.R, color.G, color.B, color.A);
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await HttpClient.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new HeadlessIsolatedStorage(_context);

        /// <summary>
        /// Opens the address with the activity that views it, as Device.OpenUri does on Android.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri.ToString()));
            intent.AddFlags(ActivityFlags.NewTask);
            _context.StartActivity(intent);
        }

        /// <summary>
        /// Calls the callback on the main thread every interval until it returns false.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            MainHandler.PostDelayed(() =>
            {
                if (callback())
                {
                    StartTimer(interval, callback);
                }
            }, (long)interval.TotalMilliseconds);
        }

        public void QuitApplication() => (Forms.Context as Activity)?.Finish();

        /// <summary>
        /// A view with no native renderer has no size of its own: it asks for its requested size
        /// within the constraints.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var width = view.WidthRequest >= 0 ? Math.Min(view.WidthRequest, widthConstraint) : 0;
            var height = view.HeightRequest >= 0 ? Math.Min(view.HeightRequest, heightConstraint) : 0;
            return new SizeRequest(new Size(width, height));
        }
    }

    /// <summary>
    /// The animation clock: it ticks every 16 ms on the main thread while enabled.
    /// </summary>
    internal sealed class HeadlessTicker : Ticker
    {
        private readonly Handler _handler = new Handler(Looper.MainLooper);
        private Action _tick;

        protected override void EnableTimer()
        {
            DisableTimer();
            Action tick = null;
            tick = () =>
            {
                SendSignals();
                if (_tick == tick)
                {
                    _handler.PostDelayed(tick, 16);
                }
            };
            _tick = tick;
            _handler.PostDelayed(tick, 16);
        }

        protected override void DisableTimer()
        {
            if (_tick != null)
            {
                _handler.RemoveCallbacks(_tick);
                _tick = null;
            }
        }
    }

    /// <summary>
    /// The host's display for Xamarin.Forms: portrait, its pixel size and density.
    /// </summary>
    internal sealed class HeadlessDeviceInfo : DeviceInfo
    {
        private readonly Size _pixelScreenSize;
        private readonly double _scalingFactor;

        public HeadlessDeviceInfo(int widthPixels, int heightPixels, double density)
        {
            _pixelScreenSize = new Size(widthPixels, heightPixels);
            _scalingFactor = density;
            CurrentOrientation = heightPixels >= widthPixels ? DeviceOrientation.Portrait : DeviceOrientation.Landscape;
        }

        public override Size PixelScreenSize => _pixelScreenSize;

        public override Size ScaledScreenSize => new Size(_pixelScreenSize.Width / _scalingFactor, _pixelScreenSize.Height / _scalingFactor);

        public override double ScalingFactor => _scalingFactor;
    }

    /// <summary>
    /// The styles Device.Styles names, with Android's text sizes.
    /// </summary>
    internal sealed class HeadlessResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var dictionary = new ResourceDictionary();
            dictionary[Device.Styles.TitleStyleKey] = LabelStyle(24);
            dictionary[Device.Styles.SubtitleStyleKey] = LabelStyle(16);
            dictionary[Device.Styles.BodyStyleKey] = LabelStyle(14);
            dictionary[Device.Styles.CaptionStyleKey] = LabelStyle(12);
            dictionary[Device.Styles.ListItemTextStyleKey] = LabelStyle(16);
            dictionary[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14);
            return dictionary;
        }

        private static Style LabelStyle(double fontSize)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            return style;
        }
    }

    /// <summary>
    /// Xamarin.Forms' file store: the "isolated" folder of the app's files.
    /// </summary>
    internal sealed class HeadlessIsolatedStorage : IIsolatedStorageFile
    {
        private readonly string _root;

        public HeadlessIsolatedStorage(Context context)
        {
            _root = Path.Combine(Path.GetDirectoryName(context.GetExternalFilesDir(null).Path.TrimEnd(Path.DirectorySeparatorChar)), "isolated");
            Directory.CreateDirectory(_root);
        }

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));

        private string Full(string path) => Path.Combine(_root, path);
    }
}
