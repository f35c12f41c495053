using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Notify.Forms.Controls.Flights;
using Gardaria.Employee.Notify.Forms.Pages.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Flights
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightListTripDetailPage : BaseNotifyPage
    {
        public FlightListTripDetailPage()
        {
            // The navigation page settings below are attached to this page, so they apply whenever
            // it is shown.
            InitializeComponent();

            MvxBaseNavigationPage.SetHasShadow(this, false);
            MvxBaseNavigationPage.SetNavigationBarColor(this, Color.FromHex("#f3f3f3"));
            // Android gets a darker status bar than the light gray navigation bar; iOS keeps them
            // the same color.
            MvxBaseNavigationPage.SetStatusBarColor(this, Color.FromHex(Device.RuntimePlatform == Device.Android ? "#999999" : "#f3f3f3"));
            MvxBaseNavigationPage.SetHasBorderLine(this, false);
        }
    }
}
