/*
 * Represents a flight-report error where someone other than the pilot in command tried to update
 * the report. GetCustomApiException creates it for the OnlyPilotInCommandCanUpdate code in the
 * employee personal flight detail context.
 */
using System.Runtime.Serialization;
using Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Base;
using Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Enum;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Entities.Exceptions.FlightReport
{
    public class OnlyPilotInCommandCanUpdateException : FlightReportException
    {
        public OnlyPilotInCommandCanUpdateException() : base()
        {
        }

        protected OnlyPilotInCommandCanUpdateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #region Propeties

        public override FlightReportError ReportError => FlightReportError.OnlyPilotInCommandCanUpdate;

        /// <summary>
        /// The title comes from a FlightReportDetail resource key, unlike the FlightReport keys
        /// used by the other subclasses.
        /// </summary>
        public override string CustomTitle => AppResources.FlightReportDetail_OnlyPilotInCommandCanUpdate;

        /// <summary>
        /// No separate message is given, so callers get only the localized title.
        /// </summary>
        public override string CustomMessage => null;

        #endregion
    }
}
