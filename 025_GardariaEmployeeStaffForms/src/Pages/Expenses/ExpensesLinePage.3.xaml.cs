using Gardaria.Employee.Forms.Controls.Reporting.ExpensesControls;
using Gardaria.Employee.Staff.Forms.Page;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Expenses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    public partial class ExpensesLinePage : BaseStaffPage
    {
	}
}
