using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.ViewModels.Reports.FlightReports;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightReportListPage : BaseNotifyPage
    {
    }
}
