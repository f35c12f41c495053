using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Products
{
    public partial class UniformityProductsDetailPage : BaseStaffPage
    {
    }
}
