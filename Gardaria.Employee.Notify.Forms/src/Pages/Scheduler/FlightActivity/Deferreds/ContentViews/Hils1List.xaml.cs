/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from XAML markup compiled at
 * build time.
 */
using Gardaria.Employee.Forms.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Notify.Forms.Converters.Deferreds;
using Gardaria.Employee.Notify.Forms.Converters;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.FlightActivity.Deferreds.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Hils1List : ContentView
	{
		public Hils1List()
		{
			// Builds the view from its XAML, so any code using named elements must run after this
			// call.
			InitializeComponent();
		}
	}
}
