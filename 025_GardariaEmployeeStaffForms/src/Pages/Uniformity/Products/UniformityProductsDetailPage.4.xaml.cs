using Gardaria.Employee.Forms.Helpers.PancakeControls;
using Gardaria.Employee.Staff.Forms.Resources;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Pages.Uniformity.Products.Preview;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Prices;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Products;
using Gardaria.Employee.Staff.ViewModels;
using Gardaria.Employee.Staff.ViewModels.Holidays;
using Gardaria.Employee.Staff.ViewModels.Uniformity.Products;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniformityProductsDetailPage : BaseStaffPage
    {
    }
}
