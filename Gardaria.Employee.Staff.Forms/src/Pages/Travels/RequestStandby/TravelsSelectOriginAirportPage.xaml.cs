/*
 * Page that moves keyboard focus to its embedded view's search bar each time it appears, and
 * clears that view's airport list selection each time it leaves the screen.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelsSelectOriginAirportPage : BaseStaffPage
    {
        public TravelsSelectOriginAirportPage()
        {
            InitializeNavigationPageProperties();
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs after the base handler, so the search bar is ready for typing whenever the page
            // is shown.
            this.TravelsSelectAirportOrigin.SearchBarControl.Focus();
        }
        
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // With no selected item, choosing the same airport again after returning still counts
            // as a new selection.
            this.TravelsSelectAirportOrigin.AirportsListViewControl.SelectedItem = null;
        }
    }
}
