/*
 * Small parameter and result holders passed between travel screens: airport selection results, and
 * a flight-selection bundle with the search request, chosen outbound and return flights and their
 * payment amounts.
 */
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
using Gardaria.Employee.Staff.MVVM.Models.Travels;

namespace Gardaria.Employee.Staff.MVVM.Models
{
    public class TravelsSearchFlightParameter
    {
        #region "Properties"

        /// <summary>
        /// The setter is internal, so only code in this assembly can set the flag.
        /// </summary>
        public bool PrioritaryStandbyRequest { get; internal set; }

        #endregion
    }

    public class TravelsSelectAirportResponse
    {
        #region "Properties"

        /// <summary>
        /// Both airports have internal setters, so code outside this assembly can read them but not
        /// assign them.
        /// </summary>
        public ResponseAirportsDto OriginAirport { get; internal set; }
        public ResponseAirportsDto DestinationAirport { get; internal set; }

        #endregion
    }

    public class TravelsSelectFlightViewModelParameter : TravelsSearchFlightParameter
    {
        #region "Properties"

        /// <summary>
        /// This is a separate flag from the inherited PrioritaryStandbyRequest. The two are set
        /// independently.
        /// </summary>
        public bool IsPrioritaryRequest { get; set; }
        public FlightsRequest Request { get; set; }
        public SelectFlightItem DepartureFlight { get; set; }
        public double DeparturePayment { get; set; }
        public SelectFlightItem ReturnFlight { get; set; }
        public double ReturnPayment { get; set; }

        #endregion
    }
}
