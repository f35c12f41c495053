/*
 * XAML-backed page on BaseNotifyPage whose constructor only builds the markup layout.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar.Activities
{
	public partial class SimulatorActivityPage : BaseNotifyPage
	{
		public SimulatorActivityPage ()
		{
			// Runs the XAML-generated setup; named elements exist only afterwards.
			InitializeComponent ();
		}
	}
}
