/*
 * Builds a report field control from its data, also taking a callback of two strings.
 */
using System;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Controls.Reporting.Base;

namespace Gardaria.Employee.Forms.Contracts
{
    public interface IReportBuilder
    {
        FieldControlBase BuildControl(ReportField data, Action<string, string> result);
    }
}
