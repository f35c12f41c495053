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
