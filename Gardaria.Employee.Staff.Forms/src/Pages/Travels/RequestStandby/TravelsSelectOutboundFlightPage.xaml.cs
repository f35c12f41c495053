/*
 * Hooks the page's appear and disappear events to run CenterItemSelection on the flight search's
 * horizontal scroll view and later dispose it.
 */
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    public partial class TravelsSelectOutboundFlightPage : BaseStaffPage
    {
        public TravelsSelectOutboundFlightPage() : base()
        {
            // Builds the XAML-declared controls, including travelsSearchFlight, which both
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

            // Runs after the base handler, each time the page leaves view.
            travelsSearchFlight.HorizontalScrollView.Dispose();
        }
    }
}
