/*
 * Code-behind for an expenses confirmation page whose constructor builds the XAML-defined layout
 * and which exposes one fixed SVG file name as a read-only property.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Svg.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    public partial class ExpensesConfirmationPage : BaseStaffPage
    {
        public ExpensesConfirmationPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the same constant file name on every read and never raises a change
        /// notification.
        /// </summary>
        public string CircleButtonConfirmationImage { get { return "expenses_check_confirmation_with_circle.svg"; } }
    }
}
