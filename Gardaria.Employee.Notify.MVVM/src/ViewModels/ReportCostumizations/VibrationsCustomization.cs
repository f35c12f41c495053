/*
 * Adds report logic for the report whose id is "Vibration", which pairs a true/false
 * flight-control question with a dependent options field. Validation adds one error when the
 * question is answered true but no option is chosen. ProcessResult shows or hides the options
 * field whenever the main question is answered and stores all other answers unchanged. SaveResults
 * blanks the option value before the base save when the value is still the placeholder or the main
 * answer is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.ReportCostumizations
{
    public class VibrationsCustomization : NotifyBaseReportCustomization
    {
        /// <summary>
        /// Ids of the main true/false question and of the options field that depends on it.
        /// </summary>
        private const string Id_Vibrations_Observations_FlightControl = "Vibrations_Observations_FlightControl";
        private const string Id_Vibrations_Observations_FlightControlOptions = "Vibrations_Observations_FlightControlOptions";

        public VibrationsCustomization()
        {
        }

        /// <summary>
        /// Uses an ordinal, case-sensitive match, so only the exact id "Vibration" selects this
        /// customization.
        /// </summary>
        public override bool ContainsReport(string id)
        {
            return id.Equals("Vibration");
        }

        public override int DoValidation(IEnumerable<ReportField> fields, ref IEnumerable<FieldResult> results, ref StringBuilder errors, out List<ValidationResult> pendingIds, int maxNumErrors)
        {
            // Starts from the base error count, so the check below adds at most one more error.
            var errorsValidation = base.DoValidation(fields, ref results, ref errors, out pendingIds, maxNumErrors);

            var flightObservationQuestion = fields.FirstOrDefault(c => c.Id.Equals(Id_Vibrations_Observations_FlightControl));
            // Runs only when the main field exists and its DefaultValue is "True" in any letter
            // case. Any other value skips the check.
            if (flightObservationQuestion != null && flightObservationQuestion.DefaultValue.Equals(bool.TrueString, StringComparison.CurrentCultureIgnoreCase))
            {
                var flightObservationQuestionOption = fields.FirstOrDefault(c => c.Id.Equals(Id_Vibrations_Observations_FlightControlOptions));
                // A missing options field also counts as unselected. In that case FieldId is null,
                // and the appended line ends with the bare dash, as in "Question-".
                if (flightObservationQuestionOption == null || flightObservationQuestionOption.DefaultValue.Equals(AppResources.Choose_Eng))
                {
                    // The error always counts and always goes into pendingIds, but its text is
                    // appended only while the total is within maxNumErrors. For example, 3 base
                    // errors with a maximum of 3 give 4, and no line is appended.
                    errorsValidation++;

                    var message = AppResources.Vibration_Observations_FlightControlOptions_Error_Not_Selected;
                    pendingIds.Add(new ValidationResult { FieldId = flightObservationQuestionOption?.Id, Error = message });

                    if (errorsValidation <= maxNumErrors)
                    {
                        errors.AppendLine(flightObservationQuestion.Question + "-" + flightObservationQuestionOption?.Question);
                    }
                }
            }

            return errorsValidation;
        }

        /// <summary>
        /// ReloadReport is false on both paths. Only an answer to the main question asks for the
        /// options field's value to be reloaded.
        /// </summary>
        public override Task<ProcessResultsResult> ProcessResult(Report report, string result, string questionId, IEnumerable<FieldResult> results)
        {
            var processResult = new ProcessResultsResult
            {
                ReloadReport = false,
                Sections = report.Sections
            };

            if (questionId == Id_Vibrations_Observations_FlightControl)
            {
                ShowFlightControlOptions(report, results, result);

                processResult.ReloadFieldValues = true;
                processResult.Fields = GetField(report.Sections, Id_Vibrations_Observations_FlightControlOptions).Yield();
            }
            else
            {
                UpdateReportField(result, questionId, true, report.Sections, results);
            }

            return Task.FromResult(processResult);
        }

        public override Task<SaveResultsResult> SaveResults(Report report, ReportInstance reportResults, IEnumerable<FieldResult> results)
        {
            var finalResults = results.ToList();

            var mainQuestion = finalResults.FirstOrDefault(c => c.IdField.Equals(Id_Vibrations_Observations_FlightControl));
            var childQuestion = finalResults.FirstOrDefault(c => c.IdField.Equals(Id_Vibrations_Observations_FlightControlOptions));

            // Unlike validation, this compares against AppResources.Choose and requires an exact
            // "False" for the main answer.
            if (childQuestion != null && (childQuestion.Value.Equals(AppResources.Choose) || mainQuestion.Value.Equals(bool.FalseString)))
            {
                //Clear child question when not active
                finalResults.FirstOrDefault(c => c.IdField.Equals(Id_Vibrations_Observations_FlightControlOptions)).Value = string.Empty;
            }

            // The list with the cleared option value is the one handed to the base save.
            return base.SaveResults(report, reportResults, finalResults);
        }

        /// <summary>
        /// A null or empty option hides the options field. Otherwise bool.Parse decides, so "True"
        /// shows the field, "false" hides it, and text that is not a boolean throws
        /// FormatException.
        /// </summary>
        private void ShowFlightControlOptions(Report report, IEnumerable<FieldResult> results, string option)
        {
            GetField(report.Sections, Id_Vibrations_Observations_FlightControlOptions).IsVisible = !string.IsNullOrEmpty(option) ? bool.Parse(option) : false;

            // The main answer itself is then stored in the same way as any other answer.
            UpdateReportField(option, Id_Vibrations_Observations_FlightControl, true, report.Sections, results);
        }
    }
}
