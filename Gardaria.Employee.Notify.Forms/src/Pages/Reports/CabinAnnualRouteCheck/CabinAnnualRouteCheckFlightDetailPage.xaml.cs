/*
 * Code-behind for a XAML page whose markup is compiled into the build rather than parsed at run
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinAnnualRouteCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinAnnualRouteCheckFlightDetailPage
    {
        public CabinAnnualRouteCheckFlightDetailPage()
        {
            // Builds the controls declared in the markup; named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
