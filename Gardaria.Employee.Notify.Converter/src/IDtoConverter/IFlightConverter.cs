/*
 * Declares the conversions between flight response DTOs from the API entities and the flight, crew
 * and rotation data models. Most methods take arrays or single DTOs and return lists or single
 * models, while GetDtoFromFlights maps models back to ResponseFlightExtended DTOs.
 */
namespace Gardaria.Employee.Notify.Converter.IDtoConverter
{
    using System.Collections.Generic;

    using Gardaria.Employee.Notify.Api.Entities.Response;
    using Gardaria.Employee.Notify.Api.Entities.Response.Flight;
    using Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base;
    using Gardaria.Employee.Notify.Entities.DataModel;
    using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;
    using Gardaria.Employee.Notify.Entities.DataModel.Old;
    using Gardaria.Employee.Notify.Entities.DataModel.Scheduler;

    public interface IFlightConverter
    {
        List<FlightExtended> GetFlightsFromDto(ResponseOldFlight[] flights);

        /// <summary>
        /// Takes and returns the same types as GetFlightsFromDto, so the compiler will not flag a
        /// call to the wrong one.
        /// </summary>
        List<FlightExtended> GetFlightsFromFilterDto(ResponseOldFlight[] flights);

        List<FlightExtended> GetExtendedFlightsFromDto(ResponseFlightExtended[] responseFlight);

        /// <summary>
        /// Accepts any IEnumerable of models but returns a List of DTOs.
        /// </summary>
        List<ResponseFlightExtended> GetDtoFromFlights(IEnumerable<FlightExtended> flightDetails);

        FlightExtended GetExtendedFlightFromDto(ResponseFlightExtended responseFlight);

        FlightCrew GetCrewsFromFlightDto(ResponseFlightDetailInformationDto flightDetail);

        List<Crew> GetCrewDetailsDto(ResponseCrewDetailDto responseCrewDetailDtoCrewsInformation);

        List<RotationFlight> GetFlightTripDetail(ResponseTripDetailDto[] responseTripDetail);
    }
}
