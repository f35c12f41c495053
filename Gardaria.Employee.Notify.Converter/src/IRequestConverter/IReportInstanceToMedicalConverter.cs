/*
 * Declares three mappings from a ReportInstance plus a crew id into medical leave requests: one to
 * add leave, one to extend it and one to discharge it.
 */
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Notify.Converter.IRequestConverter
{
    public interface IReportInstanceToMedicalConverter
    {
        AddCrewMedicalLeaveRequest GetMedicalLeaveRequest(ReportInstance report, int crewId);

        ExtendCrewMedicalLeaveRequest GetExtendMedicalleaveRequest(ReportInstance report, int crewId);
        DischargedCrewMedicalLeaveRequest GetDischargeMedicalLeaveRequest(ReportInstance report, int crewId);
    }
}
