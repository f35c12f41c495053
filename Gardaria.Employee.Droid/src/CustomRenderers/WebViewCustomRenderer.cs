/*
 * Hosts a WebViewCustom in an Android WebView and sets its JavaScript and zoom options. It
 * installs a client that decides where links open, tracks visited URLs, sizes the view to its
 * content and runs a script from the app's assets after each page load. A JavaScript object named
 * jsBridge lets the page send strings back to the element's InvokeAction, reaching the renderer
 * through a weak reference. The script is read once in the constructor, while the control and
 * client are configured for each new element.
 */
using System.ComponentModel;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Java.Interop;
using Gardaria.Employee.Droid.Extensions;
using Gardaria.Employee.Forms.Controls;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class WebViewCustomRenderer : WebViewRenderer
    {
       
        Extensions.AdjustAndroidKeyboardExtensions _extension;
        /// <summary>
        /// Static, so shared by every renderer instance.
        /// </summary>
        public static int _webViewHeight;
        /// <summary>
        /// Static and shared by every instance; each element change overwrites it with the latest
        /// element, or with null.
        /// </summary>
        static WebViewCustom _xwebView;
        private readonly string javascriptFunction;
        private WebView _webView;
        public WebViewCustomRenderer(Context context) : base(context)
        {
            // The asset is read once per renderer. It is later prefixed with the javascript:
            // scheme and run after each page load.
            using (var streamReader = new StreamReader(context.Assets.Open("js_handler.js")))
            {
                javascriptFunction = streamReader.ReadToEnd();
            }
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            _xwebView = e.NewElement as WebViewCustom;
            _webView = Control;

            // With no new element the method stops here, before the old element's bridge removal
            // and cleanup further down.
            if (e.NewElement == null)
            {
                return;
            }
            UpdateWebView();

            // The old element's bridge is removed and its Cleanup called before the new bridge is
            // added under the same name.
            if (e.OldElement != null)
            {
                Control.RemoveJavascriptInterface("jsBridge");
                var customWebView = e.OldElement as WebViewCustom;
                customWebView.Cleanup();
            }

            if (e.NewElement != null)
            {
                // Page scripts reach the bridge as jsBridge.invokeAction(data).
                Control.AddJavascriptInterface(new JSBridge(this), "jsBridge");
            }
        }

       


        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }

        private void UpdateWebView()
        {
            var webView = (WebViewCustom)Element;
            Control.Settings.JavaScriptEnabled = true;
            Control.Settings.BuiltInZoomControls = webView.AllowZoom;
            Control.Settings.SetSupportZoom(webView.AllowZoom);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                // Remote debugging of web contents is turned on only when the app is built
                // debuggable, and only on KitKat or later.
                WebView.SetWebContentsDebuggingEnabled((Context.ApplicationInfo.Flags & Android.Content.PM.ApplicationInfoFlags.Debuggable) != 0);
            }
            // A new client is made for each element, carrying the element and the script to run.
            Control.SetWebViewClient(new CustomWebViewClient(Context, webView, "javascript: " + javascriptFunction));
        }

        protected override void Dispose(bool disposing)
        {

            base.Dispose(disposing);
        }
    }

   

    public class CustomWebViewClient : WebViewClient
    {
        private Context _context;
        private WebView _webView;
        private WebViewCustom _webViewCustom;
        private string _javascript;
        public CustomWebViewClient(Context context, WebViewCustom element, string javascript)
        {
            _context = context;
            _webViewCustom = element;
            _javascript = javascript;
        }

        /// <summary>
        /// Only http and https links can leave the WebView. When the element's IsExternalLink is
        /// set, they are handed to the system by an ACTION_VIEW intent, and returning true cancels
        /// loading them here. Every other case returns false, so the WebView loads the URL itself.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {

            var uri = new System.Uri(url);

            if (uri.Scheme.Equals(System.Uri.UriSchemeHttp, System.StringComparison.OrdinalIgnoreCase) || uri.Scheme.Equals(System.Uri.UriSchemeHttps, System.StringComparison.OrdinalIgnoreCase))
            {
                if (_webViewCustom.IsExternalLink)
                {
                    var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                    _context.StartActivity(intent);
                    return true;
                }
            }
            return false;
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);

            // A missing navigation stack counts as already containing the URL, so nothing is
            // pushed. Contains checks the whole stack, so a URL visited before isn't pushed again:
            // after a, then b, then a again, the stack stays b over a.
            var isContained = _webViewCustom.WebViewNavigationStack?.Contains(url) ?? true;
            
            if (!isContained)
            {
                _webViewCustom.WebViewNavigationStack?.Push(url);
            }
        }
        /// <summary>
        /// This is async void, so an exception that escaped would reach no caller; the catch below
        /// writes it to the console instead.
        /// </summary>
        public override async void OnPageFinished(WebView view, string url)
        {
            try
            {
               
                _webView = view;

                if (_webViewCustom != null)
                {
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                    {
                        _webView.SetLayerType(LayerType.Hardware, null);
                    }
                    else
                    {
                        _webView.SetLayerType(LayerType.Software, null);
                    }
                    // Caching is turned off and rendering priority raised each time a page
                    // finishes.
                    _webView.Settings.CacheMode = CacheModes.NoCache;
                    _webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
                    view.Settings.JavaScriptEnabled = true;

                    // Only a height that was set (not -1) is replaced by the page height. After a
                    // 100 ms pause, document.body.scrollHeight is read: a result of 1240 makes
                    // HeightRequest 1240. A null result converts to 0, and non-numeric text throws
                    // into the catch.
                    if (_webViewCustom.HeightRequest != -1)
                    {
                        await System.Threading.Tasks.Task.Delay(100);
                        var val = await _webViewCustom.EvaluateJavaScriptAsync("(function(){return document.body.scrollHeight;})()");
                        var scrollHeight = System.Convert.ToDouble(val);
                        _webViewCustom.HeightRequest = scrollHeight;
                    }
                    // The asset script runs after the height update, on every finished page.
                    view.EvaluateJavascript(_javascript, null);
                }

                base.OnPageFinished(view, url);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message ?? "");
            }
           
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            base.OnReceivedError(view, request, error);
        }
    }

    public class JSBridge : Java.Lang.Object
    {
        /// <summary>
        /// A weak reference, so the bridge held by the WebView doesn't keep the renderer alive.
        /// Once the renderer is collected, calls from the page are ignored.
        /// </summary>
        readonly System.WeakReference<WebViewCustomRenderer> customWebViewRenderer;
        public JSBridge(WebViewCustomRenderer customRenderer)
        {
            customWebViewRenderer = new System.WeakReference<WebViewCustomRenderer>(customRenderer);
        }
        /// <summary>
        /// JavascriptInterface and the exported name make this method callable from page script as
        /// invokeAction. Android calls such methods on a WebView background thread, not the UI
        /// thread.
        /// </summary>
        [JavascriptInterface]
        [Export("invokeAction")]
        public void InvokeAction(string data)
        {
            WebViewCustomRenderer hybridRenderer;
            if (customWebViewRenderer != null && customWebViewRenderer.TryGetTarget(out hybridRenderer))
            {
                (hybridRenderer.Element as WebViewCustom).InvokeAction(data);
            }
        }
    }
}
