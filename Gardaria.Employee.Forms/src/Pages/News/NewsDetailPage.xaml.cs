/*
 * Builds the page from its XAML and fades its web view in after construction.
 */
using Gardaria.Employee.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Pages.News
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsDetailPage : MvxBasePage
    {
        public string UpIcon { get; set; } = "scroll_up.svg";

        public NewsDetailPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent so CustomWebView exists, animating its opacity to 1
            // over 1200 milliseconds.
            Device.BeginInvokeOnMainThread(() => CustomWebView.FadeTo(1,1200,Easing.CubicInOut));
        }
    }
}
