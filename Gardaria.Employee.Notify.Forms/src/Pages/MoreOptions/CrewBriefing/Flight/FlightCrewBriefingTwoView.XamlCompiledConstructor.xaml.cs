/*
 * Defines a Xamarin.Forms content view whose layout is declared in XAML and compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions.CrewBriefing.Flight
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightCrewBriefingTwoView : ContentView
    {
        public FlightCrewBriefingTwoView()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
