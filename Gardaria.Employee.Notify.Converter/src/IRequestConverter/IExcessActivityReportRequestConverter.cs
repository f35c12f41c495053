/*
 * Declares one mapping from a duty time exceedance data model to the API request type of the same
 * name.
 */
using System;
using Gardaria.Employee.Notify.Api.Entities.Request.ExcessActivityReport_Request;

namespace Gardaria.Employee.Notify.Converter.IRequestConverter
{
    public interface IExcessActivityReportRequestConverter
    {
        /// <summary>
        /// The parameter names its type through Entities.DataModel, which keeps it apart from the
        /// returned type.
        /// </summary>
        DutyTimeExceedance GetDutyReportRequest(Entities.DataModel.DutyTimeExceedance filter);
    }
}
