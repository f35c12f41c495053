/*
 * Builds a compiled XAML page on top of BaseStaffPage, applying the base navigation settings
 * before loading its markup, and exposes read-only properties that return fixed SVG file names.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Staff.Forms.Pages.Base;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpenseDetailPage : BaseStaffPage
    {
        public ExpenseDetailPage()
        {
            // Runs before InitializeComponent, so the base navigation settings are applied before
            // the XAML content is built.
            base.InitializeNavigationPageProperties();
            InitializeComponent();
        }

        /// <summary>
        /// These getters return constant names and never change, so they raise no property change
        /// notification.
        /// </summary>
        public string CalendarImage { get { return "calendar-carrousel.svg"; } }
        public string ReasonImage { get { return "reason-carrousel.svg"; } }
        public string GasStationImage { get { return "gas-station-carrousel.svg"; } }
        public string CostImage { get { return "cost-carrousel.svg"; } }
        public string BackButton { get { return "menu-back.svg"; } }
    }
}
