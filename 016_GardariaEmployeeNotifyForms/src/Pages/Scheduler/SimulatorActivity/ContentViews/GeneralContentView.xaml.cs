using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity.ContentViews
{
    public partial class GeneralContentView : ContentView
    {
        public GeneralContentView()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
