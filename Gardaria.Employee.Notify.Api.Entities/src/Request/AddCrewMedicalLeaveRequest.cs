/*
 * Adds nothing to the base medical leave request. Both constructors forward to the base ones, so
 * CrewId still has to be set afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class AddCrewMedicalLeaveRequest : DischargedCrewMedicalLeaveRequest
    {
        
        public AddCrewMedicalLeaveRequest()
        {
        }

        public AddCrewMedicalLeaveRequest(DateTime beginDate, DateTime endDate) 
            : base(beginDate, endDate)
        {
        }
    }
}
