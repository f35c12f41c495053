/*
 * Code-behind for an expenses task page: it applies the base page's navigation settings, loads the
 * compiled XAML, and exposes fixed SVG file names as read-only properties.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpensesMyTasksPage : BaseStaffPage
    {
        public ExpensesMyTasksPage()
        {
            // Runs before InitializeComponent, so these settings are applied before the XAML
            // content loads.
            InitializeNavigationPageProperties();
            InitializeComponent();
        }

        public string ExpensesBackgroundImage => "expenses-tasks-home.svg";

        public string FilterButton => "filtre.svg";

        public string BackButton => "menu-back.svg";
        
        /// <summary>
        /// Returns an image file name, not a true/false value.
        /// </summary>
        public string HaveFilters => "oval_amarillo.svg";
    }
}
