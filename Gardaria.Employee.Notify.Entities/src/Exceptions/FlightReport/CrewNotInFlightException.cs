/*
 * Represents a flight-report error where the crew member is not part of the flight.
 * GetCustomApiException creates it for the CrewNotInFlight code in the employee personal flight
 * detail context.
 */
using System.Runtime.Serialization;
using Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Base;
using Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Enum;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Entities.Exceptions.FlightReport
{
    public class CrewNotInFlightException : FlightReportException
    {
        public CrewNotInFlightException() : base()
        {
        }

        protected CrewNotInFlightException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #region Propeties

        public override FlightReportError ReportError => FlightReportError.CrewNotInFlight;

        public override string CustomTitle => AppResources.FlightReport_CrewNotInFlight;

        /// <summary>
        /// No separate message is given, so callers get only the localized title from AppResources.
        /// </summary>
        public override string CustomMessage => null;

        #endregion
    }
}
