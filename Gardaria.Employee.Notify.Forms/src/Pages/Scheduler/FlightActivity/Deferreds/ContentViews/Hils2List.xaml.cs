/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.FlightActivity.Deferreds.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Hils2List : ContentView
    {
        public Hils2List()
        {
            // Builds the XAML-declared content; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
