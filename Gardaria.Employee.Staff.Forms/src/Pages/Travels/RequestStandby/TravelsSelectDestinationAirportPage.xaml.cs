/*
 * Page that hosts the destination-airport selector view, moving keyboard focus to its search bar
 * each time it appears and clearing the list's selection when it disappears.
 */
using FFImageLoading.Forms;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    public partial class TravelsSelectDestinationAirportPage: BaseStaffPage
    {
        public TravelsSelectDestinationAirportPage()
        {
            InitializeNavigationPageProperties();
            InitializeComponent();
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.TravelsSelectAirportDestination.SearchBarControl.Focus();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing the selection lets the same airport be chosen again on a later visit, since
            // the list view raises no selection event for an item that is already selected.
            TravelsSelectAirportDestination.AirportsListViewControl.SelectedItem = null;
        }

    }
}
