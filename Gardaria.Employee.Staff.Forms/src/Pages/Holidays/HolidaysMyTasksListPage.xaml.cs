/*
 * A Xamarin.Forms page that sets up its navigation page properties, then loads its compiled XAML,
 * and exposes fixed image file names as read-only properties.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Holidays
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysMyTasksListPage : BaseStaffPage
    {
        public HolidaysMyTasksListPage()
        {
            InitializeNavigationPageProperties();

            InitializeComponent();          
        }

        /// <summary>
        /// Each of these properties returns the same constant file name on every read.
        /// </summary>
        public string ExpensesBackgroundImage => "expenses-tasks-home.svg";

        public string FilterButton => "filtre.svg";

        public string BackButton => "menu-back.svg";

        public string HaveFilters => "oval_amarillo.svg";
    }
}
