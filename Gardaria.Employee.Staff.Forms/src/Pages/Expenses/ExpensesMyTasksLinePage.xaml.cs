/*
 * A Xamarin.Forms page whose constructor sets navigation properties, then loads its XAML, and
 * which exposes fixed image file names as read-only properties.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    public partial class ExpensesMyTasksLinePage : BaseStaffPage
    {
        public string PaxImage => "pasajero.svg";
        public string CalendarImage => "calendar-carrousel.svg";
        public string ReasonImage => "reason-carrousel.svg";
        public string GasStationImage => "gas-station-carrousel.svg";
        public string CostImage => "cost-carrousel.svg";

        public ExpensesMyTasksLinePage()
        {
            // This runs before InitializeComponent, so it takes effect before the XAML content is
            // built.
            this.InitializeNavigationPageProperties();

            InitializeComponent();
        }
    }
}
