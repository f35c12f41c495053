/*
 * Modal page, shown without a navigation wrapper, that exposes a command forwarding PDF export to
 * its embedded exportable web view control.
 */
using MvvmCross.Commands;
using MvvmCross.Forms.Presenters.Attributes;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Pages.Base
{
    [MvxModalPresentationAttribute(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExportableWebViewPage : MvxBasePage
    {
        /// <summary>
        /// Each read builds a new command whose can-execute check always returns true.
        /// </summary>
        public IMvxAsyncCommand ExportWebViewToPdfCommand => new MvxAsyncCommand(ExportWebViewToPdf, () => true);

        protected Controls.ExportableWebView WebViewControl => WebView;

        public ExportableWebViewPage()
        {
            InitializeComponent();
        }

        private async Task ExportWebViewToPdf()
        {
            this.WebView.ExportToPdfCommand.Execute();

            // Completes immediately, since the export command above is not awaited.
            await Task.CompletedTask;
        }
    }
}
