/*
 * Page built from XAML whose lifecycle hooks drive the horizontal scroll view inside
 * TravelsSelectFlightCV: CenterItemSelection is called whenever the page appears, and Dispose
 * whenever it disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Pages.Base;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.Booking
{
    public partial class BookingMoveOutboundPage : BaseStaffPage
    {
        public BookingMoveOutboundPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The scroll view exists here because InitializeComponent already ran in the
            // constructor.
            TravelsSelectFlightCV.HorizontalScrollView.CenterItemSelection();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Runs after the base handler, on every disappearance.
            TravelsSelectFlightCV.HorizontalScrollView.Dispose();
        }
    }
}
