/*
 * Xamarin.Forms page built from compiled XAML, with a public string property preset to an SVG file
 * name.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.FlightActivity.Crew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CrewInfoPersonalMailPage : BaseNotifyPage
	{
        public string CrewDefault { get; set; } = "user-no-photo-crewdetail.svg";

        public CrewInfoPersonalMailPage ()
		{
			// Builds the page's elements from its XAML, which are unavailable until this call
			// runs.
			InitializeComponent ();
		}
	}
}
