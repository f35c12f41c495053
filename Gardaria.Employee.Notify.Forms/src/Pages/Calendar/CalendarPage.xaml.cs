/*
 * Code-behind for the calendar page, a DropDownPage whose layout is built from its XAML in the
 * constructor.
 */
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.MVVM.Models.Enums;

using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar
{
    public partial class CalendarPage : DropDownPage
    {
        public CalendarPage()
        {
            InitializeComponent();
        }
    }
}
