/*
 * Code-behind for the calendar settings page, whose layout is declared in XAML.
 */
using Xamarin.Forms;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar.CalendarSettings
{
    public partial class CalendarSettingsPage : BaseNotifyPage
    {
        public CalendarSettingsPage()
        {
            // Builds the XAML-declared controls; until this runs they are not created.
            InitializeComponent();
        }
    }
}
