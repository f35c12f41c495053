/*
 * Turns off the reset button for reports that use this customization and keeps everything else
 * from NotifyBaseReportCustomization.
 */
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.ViewModels.ReportCostumizations;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.ReportCostumizations
{
    public class CommonReportCustomization : NotifyBaseReportCustomization
    {
        public CommonReportCustomization()
        {
        }
        
        public override bool ShowResetButton => false;
    }
}
