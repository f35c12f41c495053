/*
 * Represents a flight-report error where the reported flight already exists. GetCustomApiException
 * creates it for the DuplicateFlight code in the employee personal flight detail context.
 */
using System.Runtime.Serialization;
using Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Base;
using Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Enum;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Entities.Exceptions.FlightReport
{
    public class DuplicateFlightReportException : FlightReportException
    {
        public DuplicateFlightReportException() : base()
        {
        }

        protected DuplicateFlightReportException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #region Propeties

        public override FlightReportError ReportError => FlightReportError.DuplicateFlight;

        public override string CustomTitle => AppResources.FlightReport_FlightExist;

        /// <summary>
        /// No separate message is given, so callers get only the localized title from AppResources.
        /// </summary>
        public override string CustomMessage => null;

        #endregion
    }
}
