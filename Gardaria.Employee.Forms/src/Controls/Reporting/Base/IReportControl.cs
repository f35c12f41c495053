/*
 * Lets a report control receive its value as a ReportControlValue.
 */
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Forms.Controls.Reporting.Base
{
    public interface IReportControl
    {
        void SetValue(ReportControlValue value);
    }
}
