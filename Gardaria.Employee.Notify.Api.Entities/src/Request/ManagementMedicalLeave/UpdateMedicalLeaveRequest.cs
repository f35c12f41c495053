/*
 * Names an existing medical leave by id and carries a new end date and attached files. Files stays
 * null unless it is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.ManagementMedicalLeave
{
    [ExcludeFromCodeCoverage]
    public class UpdateMedicalLeaveRequest
    {
        public int MedicalLeaveId { get; set; }
        public DateTime NewEndDate { get; set; }
        public IEnumerable<MedicalLeaveFileRequest> Files { get; set; }
    }
}
