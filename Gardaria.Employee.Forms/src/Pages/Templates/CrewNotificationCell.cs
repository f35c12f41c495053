/*
 * A Xamarin.Forms view whose layout comes entirely from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Pages.Templates
{
	public partial class CrewNotificationCell : ContentView
	{
		/// <summary>
		/// Without InitializeComponent the XAML-declared children never load.
		/// </summary>
		public CrewNotificationCell () =>
			InitializeComponent ();
	}
}
