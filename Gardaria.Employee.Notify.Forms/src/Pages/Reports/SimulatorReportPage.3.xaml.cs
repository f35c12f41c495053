using Gardaria.Employee.Notify.Forms.Pages.Base;

using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    public partial class SimulatorReportPage : BaseNotifyPage
    {
    }
}
