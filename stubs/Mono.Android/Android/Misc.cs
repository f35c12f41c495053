// Stand-in for the Android host (Mono.Android): Android.Net.Uri, Android.Media's default sounds,
// Google Play services' availability (this host has them) and Android.Webkit's web view, which keeps
// its settings, loaded address and JavaScript bridges and loads nothing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        private readonly string _value;

        private Uri(string value)
        {
            _value = value;
        }

        public string Scheme
        {
            get
            {
                var colon = _value.IndexOf(':');
                return colon > 0 ? _value.Substring(0, colon) : null;
            }
        }

        public string Path => System.Uri.TryCreate(_value, UriKind.Absolute, out var uri) ? uri.AbsolutePath : _value;

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new ArgumentNullException(nameof(uriString)));

        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);

        public override string ToString() => _value;
    }
}

namespace Android.Media
{
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4,
    }

    public static class RingtoneManager
    {
        /// <summary>
        /// The settings address of the default sound of the type.
        /// </summary>
        public static Net.Uri GetDefaultUri(RingtoneType type)
        {
            switch (type)
            {
                case RingtoneType.Notification:
                    return Net.Uri.Parse("content://settings/system/notification_sound");
                case RingtoneType.Alarm:
                    return Net.Uri.Parse("content://settings/system/alarm_alert");
                default:
                    return Net.Uri.Parse("content://settings/system/ringtone");
            }
        }
    }
}

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    /// <summary>
    /// Google Play services on this host: present and up to date.
    /// </summary>
    public sealed class GoogleApiAvailability : Java.Lang.Object
    {
        private GoogleApiAvailability()
        {
        }

        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        public bool IsUserResolvableError(int errorCode) => errorCode == ConnectionResult.ServiceMissing;

        public string GetErrorString(int errorCode) => errorCode == ConnectionResult.Success ? "SUCCESS" : errorCode == ConnectionResult.ServiceMissing ? "SERVICE_MISSING" : "UNKNOWN_ERROR_CODE(" + errorCode + ")";
    }
}

namespace Android.Webkit
{
    public enum CacheModes
    {
        Default = -1,
        NoCache = 2,
    }

    public sealed class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public enum RenderPriority
        {
            Normal = 0,
            High = 1,
            Low = 2,
        }

        public bool JavaScriptEnabled { get; set; }

        public bool BuiltInZoomControls { get; set; }

        public bool SupportZoom { get; private set; } = true;

        public CacheModes CacheMode { get; set; } = CacheModes.Default;

        public RenderPriority Priority { get; private set; }

        public void SetSupportZoom(bool support) => SupportZoom = support;

        public void SetRenderPriority(RenderPriority priority) => Priority = priority;
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class JavascriptInterfaceAttribute : Attribute
    {
    }

    public interface IWebResourceRequest
    {
        Net.Uri Url { get; }
    }

    public class WebResourceError : Java.Lang.Object
    {
        internal WebResourceError(int errorCode, string description)
        {
            ErrorCode = errorCode;
            Description = description;
        }

        public int ErrorCode { get; }

        public string Description { get; }
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    /// <summary>
    /// A web view with its settings, address, client and JavaScript bridges. The host has no web
    /// engine: a page load tells the client it started and finished, and shows nothing.
    /// </summary>
    public class WebView : ViewGroup
    {
        private readonly Dictionary<string, Java.Lang.Object> _javascriptInterfaces = new Dictionary<string, Java.Lang.Object>();
        private WebViewClient _client = new WebViewClient();

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public int Progress { get; internal set; }

        /// <summary>
        /// Whether web contents may be debugged, as the app last set it.
        /// </summary>
        public static bool ContentsDebuggingEnabled { get; private set; }

        public static void SetWebContentsDebuggingEnabled(bool enabled) => ContentsDebuggingEnabled = enabled;

        public void SetWebViewClient(WebViewClient client) => _client = client ?? new WebViewClient();

        /// <summary>
        /// The object JavaScript reaches under the name, with its [JavascriptInterface] methods.
        /// </summary>
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => _javascriptInterfaces[interfaceName] = obj;

        public void RemoveJavascriptInterface(string interfaceName) => _javascriptInterfaces.Remove(interfaceName);

        public Java.Lang.Object GetJavascriptInterface(string interfaceName)
        {
            return _javascriptInterfaces.TryGetValue(interfaceName, out var obj) ? obj : null;
        }

        public void LoadUrl(string url)
        {
            Url = url;
            _client.OnPageStarted(this, url, null);
            _client.OnPageFinished(this, url);
        }

        /// <summary>
        /// Shows the content as a page from the base address.
        /// </summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Data = data;
            LoadUrl(baseUrl ?? "about:blank");
        }

        /// <summary>
        /// The content last given with LoadDataWithBaseURL, or null.
        /// </summary>
        public string Data { get; private set; }

        /// <summary>
        /// The host runs no JavaScript: the callback gets null, as for a script without a value.
        /// </summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            resultCallback?.OnReceiveValue(null);
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        /// <summary>
        /// True when the app takes the address itself; the base lets the web view load it.
        /// </summary>
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            view.Progress = 0;
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
            view.Progress = 100;
        }

        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            view.Progress = 100;
        }
    }
}
