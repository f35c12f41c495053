/*
 * Represents a flight-report error where the requested flight does not exist.
 * GetCustomApiException creates it for the FlightNotFound code in the employee personal flight
 * detail context.
 */
using System.Runtime.Serialization;
using Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Base;
using Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Enum;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Entities.Exceptions.FlightReport
{
    public class FlightNotFoundException : FlightReportException
    {
        public FlightNotFoundException() : base()
        {
        }

        protected FlightNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #region Propeties

        public override FlightReportError ReportError => FlightReportError.FlightNotFound;

        public override string CustomTitle => AppResources.FlightReport_FlightNotExist;

        /// <summary>
        /// No separate message is given, so callers get only the localized title from AppResources.
        /// </summary>
        public override string CustomMessage => null;

        #endregion
    }
}
