/*
 * Declares the async contract for reading reports, their sections, sub-reports, field definitions
 * and field results, for saving report data and for listing airports. Only GetReportOptions is
 * synchronous, returning a ReportFilter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.DL.Filters;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementReport
    {
        public Task<Report> GetById(string id);
        /// <summary>
        /// Both parameters are optional: userName defaults to null and withFilter defaults to true.
        /// </summary>
        public Task<IEnumerable<Report>> Get(string userName = null, bool withFilter = true);
        public Task<IEnumerable<ReportSection>> GetSections(string reportId);
        public Task<IEnumerable<ReportSection>> GetSectionsByMatch(string reportId);
        /// <summary>
        /// includeSections defaults to true when a caller omits it.
        /// </summary>
        public Task<IEnumerable<Report>> GetSubReports(string reportId, bool isMedicalReport, bool includeSections = true);
        public Task<IEnumerable<ReportField>> GetReportDefinition(string reportId);
        public ReportFilter GetReportOptions();
        public Task Save(ReportData report);
        public Task<IEnumerable<FieldResult>> GetReportFieldResults(Report report, string parentId, bool setDefaults = true);
        public Task<IEnumerable<Airport>> GetAirports();
    }
}
