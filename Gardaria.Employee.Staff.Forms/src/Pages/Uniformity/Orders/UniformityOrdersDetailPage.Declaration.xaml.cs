namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Orders
{
    using Gardaria.Employee.Staff.Forms.Pages.Base;
    using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Orders;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniformityOrdersDetailPage : BaseStaffPage
    {

    }
}
