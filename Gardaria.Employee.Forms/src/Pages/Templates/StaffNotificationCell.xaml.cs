/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its XAML.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Pages.Templates
{
    public partial class StaffNotificationCell : ContentView
    {
		public StaffNotificationCell()
        {
            // Loads the markup; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
