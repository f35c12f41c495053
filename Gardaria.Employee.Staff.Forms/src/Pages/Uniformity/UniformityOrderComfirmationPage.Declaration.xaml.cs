using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity
{
	public partial class UniformityOrderComfirmationPage : BaseStaffPage
	{
	}
}
