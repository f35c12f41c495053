/*
 * Code-behind for a Xamarin.Forms view whose content is defined in XAML.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions.CrewBriefing.Flight
{
    public partial class FlightCrewBriefingOneView : ContentView
    {
        public FlightCrewBriefingOneView()
        {
            // Builds the XAML-declared elements; named fields are unset until this runs.
            InitializeComponent();
        }
    }
}
