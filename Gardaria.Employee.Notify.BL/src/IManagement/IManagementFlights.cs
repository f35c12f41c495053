/*
 * Declares flight queries that return FlightExtended collections from a DL filter, from a list of
 * API FlightInfoRequest values or from a single date. For one flight it also returns the trip
 * detail as RotationFlight items and the crew as an Old.FlightCrew.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementFlights
    {
        Task<IEnumerable<Entities.DataModel.Flight.Base.FlightExtended>> GetAsync(DL.Filters.FlightFilter filter);

        Task<IEnumerable<Entities.DataModel.Flight.Base.FlightExtended>> GetFlightsAsync(
            IEnumerable<Api.Entities.Request.FlightInfoRequest> flights);

        Task<IEnumerable<Entities.DataModel.Flight.Base.FlightExtended>> GetFlightByDateAsync(System.DateTime date);

        Task<List<Entities.DataModel.Scheduler.RotationFlight>> GetTripDetailAsync(
            Entities.DataModel.Flight.Base.FlightExtended flight);

        Task<Entities.DataModel.Old.FlightCrew> GetFlightCrewsAsync(
            Entities.DataModel.Flight.Base.FlightExtended flight);
    }
}
