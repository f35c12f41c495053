/*
 * Names an existing medical leave by id and carries an end date and any attached files as name and
 * content pairs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.ManagementMedicalLeave
{
    [ExcludeFromCodeCoverage]
    public class DischargeMedicalLeaveRequest
    {
        public int MedicalLeaveId { get; set; }
        public DateTime EndDate { get; set; }
        public IEnumerable<MedicalLeaveFileRequest> Files { get; set; }
    }
}
