/*
 * Code-behind that builds a resource dictionary from its paired XAML.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Styles
{
	public partial class SchedulerStyle : ResourceDictionary
	{
		public SchedulerStyle()
		{
			// Loads the XAML-defined resources; without it the dictionary stays empty.
			InitializeComponent();
		}
	}
}
