/*
 * A WebView whose HTML, PDF file name, orientation flag and content padding are bindable. Setting
 * BindableHtml replaces the page source at once with an HtmlWebViewSource of that text. The other
 * values and the export command are only held here for whatever performs the export.
 */
using MvvmCross.Commands;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    public class ExportableWebView : WebView
    {
        public float PaddingContent
        {
            get => (float)GetValue(PaddingContentProperty);
            set => SetValue(PaddingContentProperty, value);
        }

        public string BindableHtml
        {
            get => GetValue(BindableHtmlProperty).ToString();
            set => SetValue(BindableHtmlProperty, value);
        }

        public string PdfName
        {
            get => (string)GetValue(PdfNameProperty);
            set => SetValue(PdfNameProperty, value);
        }

        public bool ExportVertical
        {
            get => (bool)GetValue(BindableExportVerticalProperty);
            set => SetValue(BindableExportVerticalProperty, value);
        }

        /// <summary>
        /// Defaults to true, so a view that never sets ExportVertical reports vertical export.
        /// </summary>
        public static readonly BindableProperty BindableExportVerticalProperty =
            BindableProperty.Create("ExportVertical", typeof(bool), typeof(ExportableWebView), defaultValue: true);

        public static readonly BindableProperty BindableHtmlProperty =
            BindableProperty.Create("BindableHtml", typeof(string), typeof(ExportableWebView), propertyChanged: BindableHtmlPropertyChanged);

        public static readonly BindableProperty PdfNameProperty =
            BindableProperty.Create("PdfName", typeof(string), typeof(ExportableWebView));

        /// <summary>
        /// The default of 25 is a float literal so that it matches the property's declared float
        /// type.
        /// </summary>
        public static readonly BindableProperty PaddingContentProperty =
            BindableProperty.Create("PaddingContent", typeof(float), typeof(ExportableWebView), 25.0f);

        /// <summary>
        /// Runs on each change of BindableHtml, bindings included, and assigns a new Source rather
        /// than editing the old one, so the view loads the new markup.
        /// </summary>
        private static void BindableHtmlPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var thisView = (ExportableWebView)bindable;
            thisView.Source = new HtmlWebViewSource { Html = (string)newvalue };
        }

        /// <summary>
        /// A plain property, not a bindable one, so XAML bindings cannot target it; it has to be
        /// assigned in code.
        /// </summary>
        public IMvxAsyncCommand ExportToPdfCommand { get; set; }

        public ExportableWebView()
        {
        }
    }
}
