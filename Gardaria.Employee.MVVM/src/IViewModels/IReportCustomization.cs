/*
 * Per-report strategy that extends the base answer hook. It sets up sections for a user and a
 * report, filters reports and finds sub-reports, and moves to the current or previous report. It
 * also loads and saves report instances with field results, validates, and resets. It supplies UI
 * switches as well: the reset button, the button text, reload on save, and the close dialog info.
 * Its ProcessResult overload adds the report and the accumulated results.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.MVVM.IViewModels
{
    public interface IReportCustomization : IBaseReportCustomization
    {
        Task<InitializeSectionsResults> InitializeSections(EmployeeUser user, Report report);

        bool ShowResetButton { get; }

        bool ShowButton { get; }

        string ButtonText { get; }

        bool ContainsReport(string id);

        string GetTitleResource(Report report);

        Task<Report> NavigateToCurrent();

        Task<Report> NavigateToPrevious(Report report);

        Task<ReportInstance> GetReportInstance(Report report);

        void OnNavigate(Report report, IReportNavigator navigator, string config);

        Task<SaveResultsResult> SaveResults(Report report, ReportInstance reportResults, IEnumerable<FieldResult> results);

        Task<ProcessResultsResult> ProcessResult(Report report, string result, string questionId, IEnumerable<FieldResult> results);

        Task<IEnumerable<Report>> GetFilteredReports(IEnumerable<Report> reports);

        Task<ValidationInfo> GetValidationFields(Report report, IEnumerable<FieldResult> results);

        Task<IEnumerable<Report>> GetSubReports(Report report);

        /// <summary>
        /// Results and errors are passed by ref, so an implementation can replace either instance
        /// the caller sees. pendingIds is an out parameter, so it must be assigned before any
        /// normal return.
        /// </summary>
        int DoValidation(IEnumerable<ReportField> fields, ref IEnumerable<FieldResult> results, ref StringBuilder errors, out List<ValidationResult> pendingIds, int maxNumErrors);

        void ResetResults();
        Task ResetCurrent();
        bool IsReloadReportListOnSave { get; }

        CloseReportDialogInfo GetCloseReportDialogInfo();
    }
}
