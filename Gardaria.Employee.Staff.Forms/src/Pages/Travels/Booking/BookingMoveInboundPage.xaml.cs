/*
 * Code-behind for a staff page that centres the selected item of a flight-selection view's
 * horizontal scroll view whenever the page appears, and disposes that scroll view whenever it
 * disappears.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.Booking
{
    public partial class BookingMoveInboundPage : BaseStaffPage
    {
        public BookingMoveInboundPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs after the base call on every appearance, not just the first.
            this.TravelsSelectFlightCV.HorizontalScrollView.CenterItemSelection();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            this.TravelsSelectFlightCV.HorizontalScrollView.Dispose();
        }
    }
}
