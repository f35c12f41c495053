/*
 * Code-behind for a XAML page whose markup is compiled at build time; the constructor just loads
 * it.
 */
using Gardaria.Employee.Forms.Controls.Layouts;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightReportPage
    {
        public FlightReportPage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
