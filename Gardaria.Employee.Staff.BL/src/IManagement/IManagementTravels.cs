/*
 * Declares the asynchronous standby-travel operations: bookings, travel details, cancellation,
 * standby info, airports, flights, blank days, saving and updating requests, moving segments, and
 * reading, saving and removing a StandbyRequestBuilderDto. No member takes a cancellation token.
 */
using System;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.DataModel.Travels;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.BL.IManagement
{
    public interface IManagementTravels
    {
        /// <summary>
        /// MyBookings is overloaded: this form returns a plain array, while the
        /// MisPeticionesRequest form returns a ResponsePaginated page of TravelBookingDto.
        /// </summary>
        Task<ResponseTravelModel[]> MyBookings();
        Task<ResponseTravelModel> GetTravelDetail(string travelId);
        Task CancelBooking(Travel travel);
        Task<ResponseStandbyInfo> GetStandbyInfo();
        /// <summary>
        /// Takes a ResponseAirportsDto as its input and returns an array of that same type.
        /// </summary>
        Task<ResponseAirportsDto[]> GetAirports(ResponseAirportsDto airports);
        Task<ResponseFlightsDto> GetFlights(FlightsStringDateRequest flights);
        Task SaveUpdateRequest(SaveUpdateRequest request);
        Task UpdateRequest(SaveUpdateRequest request);
        Task<DateTime[]> GetBlankDays(GetBlankDaysRequest request);
        Task DeleteBookingDraft(string travelId);
        Task<ResponseMoveSegment> MoveTravelSegment(TravelSegment travelSegment);
        Task<ResponsePaginated<TravelBookingDto>> MyBookings(MisPeticionesRequest request);
        Task<StandbyRequestBuilderDto> GetTravelDetailFromDb(string requestId, string id);
        Task SaveTravelRequestToDb(StandbyRequestBuilderDto builderDto);
        Task RemoveBuilderContainer();
    }
}
