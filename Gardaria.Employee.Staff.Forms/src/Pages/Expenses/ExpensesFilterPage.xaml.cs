/*
 * Sets up an expenses filter page, setting navigation-page properties before loading its XAML, and
 * exposes two fixed icon file names.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    public partial class ExpensesFilterPage : BaseStaffPage
    {
        public ExpensesFilterPage()
        {
            InitializeNavigationPageProperties();
            InitializeComponent();
        }

        /// <summary>
        /// Both icon names are constant strings.
        /// </summary>
        public string BackButton => "menu-back.svg";

        public string ResetFilterIcon => "alert-see-more-plus.svg";
    }
}
