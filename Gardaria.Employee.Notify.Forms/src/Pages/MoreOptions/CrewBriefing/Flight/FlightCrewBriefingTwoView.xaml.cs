/*
 * Code-behind for a Xamarin.Forms view whose layout is defined in XAML.
 */
namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions.CrewBriefing.Flight
{
    public partial class FlightCrewBriefingTwoView : Xamarin.Forms.ContentView
    {
        public FlightCrewBriefingTwoView()
        {
            // Builds the XAML content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
