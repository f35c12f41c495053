/*
 * Code-behind for a notification page whose constructor only builds its XAML-declared layout.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport
{
    public partial class FlightReportDetailPage : BaseNotifyPage
    {
        public FlightReportDetailPage()
        {
            // Without this call, controls declared in the XAML markup are never created.
            InitializeComponent();
        }
    }
}
