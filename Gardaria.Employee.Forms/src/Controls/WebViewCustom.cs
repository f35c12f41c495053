/*
 * Extends the Xamarin.Forms WebView so bindings can choose what it shows: a changed Url loads a
 * web address, and a changed WebViewSourceHtml loads an HTML string, each by replacing Source in
 * its property-changed handler, so whichever changed last is displayed. The control also holds one
 * string callback that can be registered, invoked with data and released, and it adopts a bound
 * navigation stack in place of its own. Several boolean flags are exposed as bindable properties
 * for other code to read.
 */
namespace Gardaria.Employee.Forms.Controls
{
    #region Usings
    using System;
    using System.Collections.Generic;
    using Xamarin.Forms;
    #endregion

    public class WebViewCustom : WebView
    {
        public static BindableProperty AllowZoomProperty = BindableProperty.Create("AllowZoom", typeof(bool), typeof(WebViewCustom), false, BindingMode.OneWay);
        public static BindableProperty IsExternalLinkProperty = BindableProperty.Create("IsExternalLink", typeof(bool), typeof(WebViewCustom), true, BindingMode.OneWay);

        /// <summary>
        /// Xamarin.Forms raises propertyChanged only when the new value differs from the old one,
        /// so rebinding the same address does nothing, while the same address with "/reload" added
        /// is a new value that runs AddUrl.
        /// </summary>
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(
                propertyName: nameof(Url),
                returnType: typeof(string),
                declaringType: typeof(string),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                      ((WebViewCustom)bindable).AddUrl(newValue as string));

        /// <summary>
        /// When a stack is bound, its change handler swaps _navigationStack for that instance, so
        /// the control and the binding source share one stack object.
        /// </summary>
        public static readonly BindableProperty WebViewNavigationStackProperty = BindableProperty.Create(
                propertyName: nameof(WebViewNavigationStack),
                returnType: typeof(Stack<string>),
                declaringType: typeof(Stack<string>),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                      ((WebViewCustom)bindable).WebViewNavigationStackPorpertyChange(newValue as Stack<string>));

        public static readonly BindableProperty UriProperty = BindableProperty.Create(propertyName: "Uri", returnType: typeof(string), declaringType: typeof(WebViewCustom), defaultValue: null, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty BlockInsideNavigationProperty = BindableProperty.Create(nameof(BlockInsideNavigation), typeof(bool), typeof(WebViewCustom), false, BindingMode.OneWay);

        /// <summary>
        /// The default is an empty string, which AddHtml ignores, so no HTML source is set until a
        /// non-empty value arrives.
        /// </summary>
        public static readonly BindableProperty WebViewSourceHtmlProperty = BindableProperty.Create(
            propertyName: nameof(WebViewSourceHtml),
            returnType: typeof(string),
            declaringType: typeof(WebViewCustom),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnWebViewSourceHtmlPropertyChanged);

        /// <summary>
        /// Starts as an empty stack from the constructor and is replaced by whatever
        /// WebViewNavigationStack is set to, including null.
        /// </summary>
        private Stack<string> _navigationStack;
        /// <summary>
        /// Only one callback is held at a time; registering again replaces the earlier one.
        /// </summary>
        private Action<string> action;

        public WebViewCustom()
        {
            _navigationStack = new Stack<string>();
        }

        public bool IsExternalLink
        {
            get => (bool)GetValue(IsExternalLinkProperty);
            set => SetValue(IsExternalLinkProperty, value);
        }

        public bool AllowZoom
        {
            get => (bool)GetValue(AllowZoomProperty);
            set => SetValue(AllowZoomProperty, value);
        }

        public bool BlockInsideNavigation
        {
            get => (bool)GetValue(BlockInsideNavigationProperty);
            set => SetValue(BlockInsideNavigationProperty, value);
        }

        public string Url
        {
            get => (string)GetValue(UrlProperty);
            set => SetValue(UrlProperty, value);
        }

        public Stack<string> WebViewNavigationStack
        {
            get => (Stack<string>)GetValue(WebViewNavigationStackProperty);
            set => SetValue(WebViewNavigationStackProperty, value);
        }

        public string WebViewSourceHtml
        {
            get => (string)GetValue(WebViewSourceHtmlProperty);
            set => SetValue(WebViewSourceHtmlProperty, value);
        }

        public void RegisterAction(Action<string> callback) => action = callback; // Set action to the callback

        public void Cleanup()
        {
            action = null; // Release the action
        }

        /// <summary>
        /// Does nothing if no callback is registered or if data is null, so callers need no checks
        /// of their own.
        /// </summary>
        public void InvokeAction(string data)
        {
            if (action == null || data == null)
            {
                return;
            }

            action(data);
        }

        private void WebViewNavigationStackPorpertyChange(Stack<string> navigationStack)
        {
            _navigationStack = navigationStack;
        }

        /// <summary>
        /// A null Url leaves the current Source unchanged.
        /// </summary>
        private void AddUrl(string url)
        {
            if (url == null)
            {
                return;
            }

            if (url.Contains("/reload", StringComparison.Ordinal))
            {
                url = url.Replace("/reload", string.Empty);
            }

            // new Uri(url) accepts only absolute addresses and throws UriFormatException for
            // relative or malformed text.
            this.Source = new UrlWebViewSource()
            {
                Url = new Uri(url).AbsoluteUri
            };
        }

        private static void OnWebViewSourceHtmlPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var webView = (WebViewCustom)bindable;

            // Setting the property to the value it already holds raises no further change event,
            // so this line does not call the handler again.
            webView.WebViewSourceHtml = (string)newValue;

            webView.AddHtml((string)newValue);
        }

        private void AddHtml(string html)
        {
            // Null or empty HTML keeps the previous Source, whether that came from Url or from
            // earlier HTML.
            if (!string.IsNullOrEmpty(html))
            {
                Source = new HtmlWebViewSource
                {
                    Html = html
                };
            }
        }
    }
}
