/*
 * Declares the asynchronous operations of the travels API client. Each takes the caller's bearer
 * token and returns a deserialized response, except cancel, save, update and draft deletion, which
 * return a bare Task.
 */
using System;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Travels.Api.Contracts
{
	public interface ITravelsApiHandler
    {
        Task<ResponseTravelModel[]> MyBookings(string userToken);
        /// <summary>
        /// Overload of the parameterless MyBookings: this one sends a request body and gets a
        /// paginated result instead of a plain array.
        /// </summary>
        Task<ResponsePaginated<TravelBookingDto>> MyBookings(string userToken, MisPeticionesRequest request);
        Task<ResponseTravelModel> GetTravelDetail(string userToken, string travelId);
        Task CancelBooking(TravelModelRequest request, string userToken);
        Task<ResponseUserDto> GetUser(string OnBehalfOf, string userToken);
        Task<ResponseStandbyInfo> GetStandbyInfo(string userToken);
        Task<ResponseAirportsDto[]> GetAirports(ResponseAirportsDto request, string userToken);
        Task<ResponseFlightsDto> GetFlights(FlightsStringDateRequest request, string userToken);
        Task SaveUpdateRequest(SaveUpdateRequest request, string userToken);
        Task UpdateRequest(SaveUpdateRequest request, string userToken);
        Task<DateTime[]> GetBlankDays(GetBlankDaysRequest request, string userToken);
        /// <summary>
        /// travelId is substituted into the DeleteBookingDraft path rather than sent as a body.
        /// </summary>
        Task DeleteBookingDraft(string userToken, string travelId);
        Task<ResponseMoveSegment> MoveTravelSegment(string userToken, TravelSegment moveSegmentModel);
    }
}
