/*
 * Xamarin.Forms page whose constructor only builds its XAML-declared content, inheriting its
 * behavior from DropDownPage.
 */
using Xamarin.Forms;
using Gardaria.Employee.MVVM.Models.Enums;
using Gardaria.Employee.Notify.Forms.Controls.Calendar;
using Gardaria.Employee.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler
{
    public partial class SchedulerPage : DropDownPage
    {
        public SchedulerPage()
        {
            // Loads the page's XAML markup; elements named in it stay null until this call runs.
            InitializeComponent();
        }
    }
}
