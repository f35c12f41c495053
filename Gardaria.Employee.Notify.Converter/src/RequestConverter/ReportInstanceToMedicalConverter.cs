/*
 * Builds add, extend and discharge medical leave requests from a report. Each method reads a start
 * date and an end date from two fields identified by fixed ids and parses both with a date format
 * that the translation service supplies once at construction. The crew id always comes from the
 * caller.
 */
using System;
using System.Linq;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.Converter.IRequestConverter;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Notify.Converter.RequestConverter
{
    public class ReportInstanceToMedicalConverter : IReportInstanceToMedicalConverter
    {
        private readonly ITranslationService translationService;
        /// <summary>
        /// Read once in the constructor, so every later parse by this instance uses that same
        /// pattern.
        /// </summary>
        private readonly string dateFormat;

        public ReportInstanceToMedicalConverter(ITranslationService translationService)
        {
            this.translationService = translationService;
            // ParseExact depends on this pattern matching the report's date strings, together with
            // the current culture for month and day names.
            this.dateFormat = translationService.Translate("DateTimeCustomLabelFormat", null);
        }

        public AddCrewMedicalLeaveRequest GetMedicalLeaveRequest(ReportInstance report, int crewId)
        {
            // Each request kind uses its own pair of field ids, passed as start id then end id.
            this.GetDates(report.FieldResults, "f6ba956e-1a2f-4dda-becf-7f0db16bc96b", "49661a35-ce46-4f49-9123-48097601a67c", out var startDate, out var endDate);
            return new AddCrewMedicalLeaveRequest(startDate, endDate){ CrewId = crewId};
        }

        public ExtendCrewMedicalLeaveRequest GetExtendMedicalleaveRequest(ReportInstance report, int crewId)
        {
            this.GetDates(report.FieldResults, "38a98943-d52c-4a1b-8aa3-efb0594b64fa", "f4a221f4-439d-47dc-aff4-362da276506c", out var startDate, out var endDate);
            return new ExtendCrewMedicalLeaveRequest(startDate, endDate){ CrewId = crewId};
        }

        public DischargedCrewMedicalLeaveRequest GetDischargeMedicalLeaveRequest(ReportInstance report, int crewId)
        {
            this.GetDates(report.FieldResults, "7421cb7e-fcf6-40fd-9177-a361f43b75c1", "c11225b4-201a-44c8-a74e-9bb1246a1178", out var startDate, out var endDate);
            return new DischargedCrewMedicalLeaveRequest(startDate, endDate){ CrewId = crewId};
         }

        /// <summary>
        /// Both ids must exist among the fields, or reading Value throws. A value that does not
        /// match the format throws a FormatException.
        /// </summary>
        private void GetDates(System.Collections.Generic.List<FieldResult> fieldResults, string idFieldStartDate, string idFieldEndDate, out DateTime startDate, out DateTime endDate)
        {
            string s_startDate = fieldResults.FirstOrDefault(f => f.IdField.Equals(idFieldStartDate)).Value;
            // The end date is parsed before the start date, so when both values are malformed the
            // exception comes from the end date. A field with a null IdField throws while the list
            // is searched.
            endDate = DateTime.ParseExact(fieldResults.FirstOrDefault(f => f.IdField.Equals(idFieldEndDate)).Value, this.dateFormat, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None);
            startDate = DateTime.ParseExact(s_startDate, this.dateFormat, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None);
        }
    }
}
