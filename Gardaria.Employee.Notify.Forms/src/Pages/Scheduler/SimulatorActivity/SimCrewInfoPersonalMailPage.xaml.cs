/*
 * Code-behind for a BaseNotifyPage subclass whose only work is loading its compiled XAML markup.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SimCrewInfoPersonalMailPage : BaseNotifyPage
	{
		public SimCrewInfoPersonalMailPage()
		{
			// Builds the controls declared in the XAML; named element fields stay null until this
			// runs.
			InitializeComponent();
		}
	}
}
