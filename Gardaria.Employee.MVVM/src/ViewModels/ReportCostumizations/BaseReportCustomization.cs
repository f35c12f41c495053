using MvvmCross;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.Resources;
using NotifyResources = Gardaria.Employee.Notify.Resources.AppResources;

namespace Gardaria.Employee.MVVM.ViewModels.ReportCostumizations
{
    public class BaseReportCustomization : IReportCustomization, IBaseReportCustomization
    {
        protected readonly IManagementUser _managementUser;
        private EmployeeUser _user;

        public BaseReportCustomization()
        {
            // Resolved once at construction, so the IoC container must already have
            // IManagementUser registered.
            _managementUser = Mvx.IoCProvider.Resolve<IManagementUser>();
        }

        #region IViewModels.IReportCustomization

        // By default, "Enviar Informe" button will appear on a report settings page.
        // To use a custom button text, return here the text to display.
        // For not showing button, return empty string or Null.
        public virtual string ButtonText { get => NotifyResources.Send_Report; }
        public virtual bool ShowButton => true;

        // Useful for Sick Leave customization, when we are on Report Notification list itThemp allows reload when only report was answered
        // By default is false for Irregularities reports
        public virtual bool IsReloadReportListOnSave => false;

        // By default the fields and sections declared in BBDD are used. When they are customized, they are configured here
        public virtual async Task<InitializeSectionsResults> InitializeSections(EmployeeUser user, Report report)
        {
            // Copies the section list so callers can reorder or filter it without changing
            // report.Sections.
            return new InitializeSectionsResults() { Sections = report.Sections.ToList() };
        }

        // Each report customization will navigate to a different ViewModel to set a report
        // The list of sections and fields are saved in DB, but other custom properties for the report
        // are never saved. In this case, this function navigates to the new page to configure more
        // options.
        // The ViewModel will receive the report that can be written or updated, the navigator and
        // optional config parameters.
        public virtual void OnNavigate(Report report, IReportNavigator navigator, string config)
        {
            // A null target is passed, so the default customization opens no extra configuration
            // page.
            navigator.NavigateAsync(null);
        }


        // This function is used when a result has been gathered inside of a report.
        // Both, the report, and all the results are sent to allow modify results
        // or its configurations (like mandatory or not, default values, etc).
        // The result masus be saved by caller function.
        public virtual async Task<ProcessResultsResult> ProcessResult(Report report, string result, string? questionId, IEnumerable<FieldResult> results)
        {
            // Writes the answer into both the field default and the matching result, then returns
            // null to mean no extra processing result.
            UpdateReportField(result, questionId, true, report.Sections, results);
            return null;
        }

        // This function is used when a result has been gathered outside of the report.
        // Only the result, and all the results are sent to allow modify results
        // or its configurations (like mandatory or not, default values, etc).
        // The result masus be saved by caller function.
        public virtual Task<ProcessResultsResult> ProcessResult(string result, string? questionId)
        {
            // Returns a completed Task with a null result to mean no extra processing result.
            return Task.FromResult((ProcessResultsResult)null);
        }

        // When a form is being saved, we give the possibility to modify any changes inside
        // the report instance before a save is done.
        // The report instance can be the same for multiple reports, so it is not recommended to
        // modify the report, but save the required information inside of the results list.
        // Doing this, ensures that each report will get its own results.
        public virtual Task<SaveResultsResult> SaveResults(Report report, ReportInstance reportResults, IEnumerable<FieldResult> results)
        {
            // The default save changes nothing and asks the caller to return to the main page.
            return Task.FromResult(new SaveResultsResult() { GoToMain = true });
        }

        // The user or whathever can filter results for outer reports. For example, when using CSV,
        // we can ensure that only reports that contains specific ids will be shown in outer reports view.
        // This function filters a specific reports. Default, we do not filter any report.
        public virtual Task<IEnumerable<Report>> GetFilteredReports(IEnumerable<Report> reports)
        {
            return Task.FromResult(reports);
        }

        // When swtiching the reports shown by MultiReport, can use this function to check if a report
        // is being contained by the customization, or it is counted as an Irregularity type
        public virtual bool ContainsReport(string id)
        {
            return true;
        }

        // A report contains a set of sections that contains a set of fields.
        // Some fields may be filtered by the user, for example, selecting an airplane,
        // so, all the dirty fields need to be shown.
        // This function returns the validation criteria, having the informatino by
        // sections and fields (for showing), and a list of fields that are unacesssible.
        // The second can be completely null or empty to indicate that all the fields
        // must be mandatory (if they are configured as a mandatory field).
        public virtual Task<ValidationInfo> GetValidationFields(Report report, IEnumerable<FieldResult> results)
        {
            // By default, there is no validation on fields
            return Task.FromResult(new ValidationInfo() { Sections = report.Sections, Results = null });
        }

        // The title associated with current report is obtained from resources, so, by default, only
        // report Resource is used to get the name of the report.
        // However, especial case, like CSV, this name needs to be customized. 
        public virtual string GetTitleResource(Report report)
        {
            return report.TitleResource;
        }

        // When a report that have sub-reports is being shown in a multi-reports, this function
        // replaces the base report with inner reports. For example, for CSV without selecting a
        // specific one, all irregularities must be displayed.
        // Return Null or Empty when no change is being done.
        public virtual async Task<IEnumerable<Report>> GetSubReports(Report report)
        {
            return null;
        }

        // This function is only called when the user goes to a multi-report, but a full irregularity one
        // is given. This one function, can return the only Report that needs to be shown.
        // Returning Null will disable showing the multi-report.
        public virtual Task<Report> NavigateToCurrent()
        {
            // Nothing to do by default
            return Task.FromResult((Report)null);
        }

        // This function is only called when the user goes to a multi-report, but a subreport is shown
        // on first instance. This function allows to show a full irregularity report instead of the sub-report.
        // Returning Null, will mean that no changes needed for this report.
        public virtual Task<Report> NavigateToPrevious(Report report)
        {
            return Task.FromResult((Report)null);
        }

        public virtual Task<ReportInstance> GetReportInstance(Report report)
        {
            return Task.FromResult((ReportInstance)null);
        }

        public virtual void ResetResults()
        {
            // Nothing to do by default
        }

        public virtual async Task ResetCurrent()
        {
            // A 1 ms delay just gives the method a real await; there is nothing to reset by
            // default.
            await Task.Delay(1);
        }

        /// <summary>
        /// Validate if a report has all the required fields before send
        /// </summary>
        /// <param name="fields">Set of fields to validate</param>
        /// <param name="results">Report results so far</param>
        /// <param name="errors">Errors output encountered during validation</param>
        /// <param name="pendingIds">Fields that failed the validation</param>
        /// <param name="maxNumErrors">Maximum number of errors written to the output</param>
        /// <returns>Number of errors found during the check</returns>
        public virtual int DoValidation(IEnumerable<ReportField> fields, ref IEnumerable<FieldResult> results, ref StringBuilder errors, out List<ValidationResult> pendingIds, int maxNumErrors)
        {
            // pendingIds is always a new list, so an empty list means no mandatory field failed.
            pendingIds = new List<ValidationResult>();

            int numErrors = 0;
            // Only fields flagged IsMandatory are checked, in their Order, so the first
            // maxNumErrors questions in the error text follow the form's order.
            List<ReportField> mandatoryFields = fields.Where(o => o.IsMandatory).OrderBy(o => o.Order).ToList();
            for (int i = 0; i < mandatoryFields.Count; i++)
            {
                // A mandatory field with no matching result in results is treated as
                // unanswered.
                FieldResult fieldResult = results.FirstOrDefault(c => c.IdField.Equals(mandatoryFields[i].Id));

                // A mandatory field with no Question text is never counted as an error, even when
                // its value is empty.
                if (!string.IsNullOrEmpty(mandatoryFields[i].Question)
                    && string.IsNullOrWhiteSpace(fieldResult?.Value))
                {
                    numErrors++;

                    pendingIds.Add(new ValidationResult() { FieldId = mandatoryFields[i].Id, Error = NotifyResources.MandatoryField });

                    // numErrors and pendingIds cover every empty field, but errors only receives
                    // the first maxNumErrors questions; with maxNumErrors 3 and five empty fields
                    // this returns 5 and lists 3.
                    if (numErrors <= maxNumErrors)
                    {
                        errors.AppendLine(mandatoryFields[i].Question);
                    }
                }
            }

            return numErrors;
        }

        // This function is called when the user presses the Close button.
        // In this way, the way to close a functionality can be customize
        // by each report.
        // Returning Null, will really cancel the form.
        public virtual CloseReportDialogInfo GetCloseReportDialogInfo()
        {
            return new CloseReportDialogInfo() { Title = AppResources.GenericReport_Popup_Exit_Title, Message = AppResources.GenericReport_Popup_Exit_Description };
        }

        // Determines if reset button is visible on menu
        public virtual bool ShowResetButton => true;

        #endregion IViewModels.IReportCustomization

        #region IViewModels.IBaseReportCustomization

        public void UpdateAllReportFields(IEnumerable<FieldResult> results, IEnumerable<ReportSection> sections)
        {
            // Fields are flattened across all sections, so an id repeated in two sections resolves
            // to the first match in UpdateReportField.
            var fields = sections.SelectMany(c => c.Fields).ToList();

            for (int i = 0; i < fields.Count; i++)
            {
                FieldResult myResults = results.Where(o => o.IdField == fields[i].Id).FirstOrDefault();
                // A null Value is skipped, so a field with no answer keeps its current
                // DefaultValue.
                if (myResults != null && myResults.Value != null)
                    UpdateReportField(myResults.Value, fields[i].Id, true, sections, results);
            }
        }

        public ReportField GetField(IEnumerable<ReportSection> sections, string questionId)
        {
            return sections.SelectMany(c => c.Fields).FirstOrDefault(c => c.Id.Equals(questionId));
        }

        public ReportField UpdateReportField(string value, string questionId, bool updateDefault, IEnumerable<ReportSection> sections, IEnumerable<FieldResult> results)
        {
            ReportField field = null;
            // When updateDefault is false the field definition is left alone and the method
            // returns null, even if the field exists.
            if (updateDefault)
            {
                ReportField questionField = sections.SelectMany(c => c.Fields).FirstOrDefault(c => c.Id.Equals(questionId));
                if (questionField != null)
                {
                    field = questionField;
                    // The new value becomes the field's DefaultValue too, so it is shown again
                    // when the field is rebuilt from its definition.
                    questionField.DefaultValue = value;
                }
            }

            // Only the first result whose IdField matches is updated; an id with no result changes
            // no answer.
            FieldResult fieldResult = results.FirstOrDefault(f => f.IdField.Equals(questionId));
            if (fieldResult != null)
            {
                fieldResult.Value = value;
            }

            return field;
        }

        public void BlockAllFields(ReportInstance reportInstance, ref Report myReport)
        {
            // Nothing is locked unless an existing instance is given; a new report keeps all
            // fields editable.
            if (reportInstance != null && myReport != null)
            {
                foreach (ReportSection section in myReport.Sections)
                {
                    foreach (ReportField field in section.Fields)
                    {
                        field.Blocked = true;
                    }
                }
            }
        }

        #endregion IViewModels.IBaseReportCustomization

        #region Prepare

        protected async Task<EmployeeUser> GetUser()
        {
            var user = await _managementUser.GetAsync();

            // Caches the user in _user as well as returning it.
            return _user = user;
        }

        #endregion Prepare
    }
}
