/*
 * Code-behind for a Xamarin.Forms view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.FlightActivity.General
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummaryView : ContentView
    {
        public SummaryView()
        {
            // Builds the view's content from its XAML markup.
            InitializeComponent();
        }
    }
}
