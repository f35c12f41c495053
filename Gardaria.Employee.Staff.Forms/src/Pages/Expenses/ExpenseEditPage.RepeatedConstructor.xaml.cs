/*
 * Builds the expense edit page from its compiled XAML through a parameterless constructor.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpenseEditPage : BaseStaffPage
    {
        #region [Constructor]
        public ExpenseEditPage()
        {
            // Named XAML elements stay null until this call creates them, so it must run first.
            InitializeComponent();
        }
        #endregion
    }
}
