/*
 * Registers as IStaffReportBuilder so staff section views can resolve it, and builds each field
 * control the same way the shared base builder does.
 */
using System;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Contracts;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Forms.Contracts;

namespace Gardaria.Employee.Staff.Forms.Controls.Reporting
{
    public class StaffReportBuilder : BaseReportBuilder, IStaffReportBuilder
    {
        public override FieldControlBase BuildControl(ReportField data, Action<string, string> result)
        {
            var fieldType = data.DataType;
            // The field data and result callback go to the base builder unchanged.
            return base.BuildControl(data, result);
        }
    }
}
