/*
 * Declares an async lookup of report fields by a section string and a synchronous list of line
 * check qualifications.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementReportField
    {
        public Task<IEnumerable<ReportField>> Get(string section);
        public IEnumerable<LineCheckQualification> GetLineCheckQualifications();
    }
}
