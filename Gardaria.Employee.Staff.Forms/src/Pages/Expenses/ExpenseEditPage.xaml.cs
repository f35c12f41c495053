/*
 * A Xamarin.Forms page whose code-behind builds its layout from compiled XAML and exposes fixed
 * SVG image file names as read-only properties.
 */
using Gardaria.Employee.MVVM.Helpers;
using Gardaria.Employee.Staff.Entities;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpenseEditPage : BaseStaffPage
    {
        /// <summary>
        /// Each getter returns the same constant file name on every read, with no setter and no
        /// change notification.
        /// </summary>
        public string ExpensesBackgroundImage => "piggy-bank.svg";
        public string FilterButton => "filtre.svg";
        public string BackButton => "menu-back.svg";
        public string BackButtonWhiteImage => "back-button-white.svg";
        public string EditCircleImage => "expenses-line-edit-circle.svg";
        public string DeleteCircleImage => "expenses-line-delete-circle.svg";

        public ExpenseEditPage():base()
        {
            // InitializeComponent builds the page content from its compiled XAML; without this
            // call the page would show nothing.
            InitializeComponent();            
        }
    }
}
