/*
 * Report page whose constructor only initializes its components, adding no behavior to the base
 * page.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    public partial class SimReportPage : BaseNotifyPage
    {
        public SimReportPage()
        {
            InitializeComponent();
        }
    }
}
