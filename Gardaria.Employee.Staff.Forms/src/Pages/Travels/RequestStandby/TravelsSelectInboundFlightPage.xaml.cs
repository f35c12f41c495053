/*
 * Xamarin.Forms page that centers the selected item of its flight-search horizontal scroll view
 * each time it appears and disposes that scroll view each time it disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Staff.Forms.Pages.Base;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelsSelectInboundFlightPage : BaseStaffPage
    {
        public TravelsSelectInboundFlightPage()
        {
            // Builds the compiled XAML controls, including travelsSearchFlight, which both
            // lifecycle overrides below use.
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            travelsSearchFlight.HorizontalScrollView.CenterItemSelection();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            travelsSearchFlight.HorizontalScrollView.Dispose();
        }
    }
}
