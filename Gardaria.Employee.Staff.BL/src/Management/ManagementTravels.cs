/*
 * Provides travel and standby booking operations. Most methods forward to the travels API handler
 * through _apiCaller.ExecuteAsync; its lambda receives a token and passes it on with the
 * arguments, and the handler's result is returned unchanged. A request builder is kept locally
 * through the travels repository, where it can be saved, read back by request id and id, or
 * cleared. The converter is used only to turn a Travel into the request DTO before a cancellation.
 */
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.DL.IRepository;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Staff.Entities.DataModel;
using System.Linq;
using System;
using Xamarin.Forms;
using Gardaria.Employee.Staff.Entities.DataModel.Travels;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.Staff.BL.Management
{
    public class ManagementTravels : ManagementStaffBase, IManagementTravels
    {
        private readonly ITravelsRepository _travelsRepository;
        private readonly ITravelsConverter _travelsConverter;


        /// <summary>
        /// The repository and converter come in through the constructor. The API handlers and
        /// caller are resolved by the base class constructor, which runs first.
        /// </summary>
        public ManagementTravels(ITravelsRepository travelsRepository, ITravelsConverter travelsConverter)
        {
            _travelsRepository = travelsRepository;
            _travelsConverter = travelsConverter;


        }

        /// <summary>
        /// Parameterless overload that returns a plain array; the MisPeticionesRequest overload
        /// further down returns a paginated result instead.
        /// </summary>
        public async Task<ResponseTravelModel[]> MyBookings()
        {
            return await _apiCaller.ExecuteAsync(async (token) =>

               await _apiTravels.MyBookings(token));
        }

        public async Task<ResponseTravelModel> GetTravelDetail(string travelId)
        {

            return await _apiCaller.ExecuteAsync(async (token) =>
             await _apiTravels.GetTravelDetail(token, travelId));
        }

        /// <summary>
        /// The conversion runs before ExecuteAsync, so a conversion failure throws before any API
        /// call is made.
        /// </summary>
        public async Task CancelBooking(Entities.DataModel.Travel travel)
        {

            TravelModelRequest request = _travelsConverter.TravelToDto(travel);
            await _apiCaller.ExecuteAsync(async (token) => await _apiTravels.CancelBooking(request, token));
        }

        public async Task<ResponseStandbyInfo> GetStandbyInfo()
        {
            var user = (await UserRepository.GetAll().ConfigureAwait(false)).FirstOrDefault();

            return await _apiCaller.ExecuteAsync(async (token) =>
                await _apiTravels.GetStandbyInfo(token));
        }

        public async Task<ResponseAirportsDto[]> GetAirports(ResponseAirportsDto airports)
        {
            return await _apiCaller.ExecuteAsync(async (token) =>

                await _apiTravels.GetAirports(airports, token));
        }

        public async Task<ResponseFlightsDto> GetFlights(FlightsStringDateRequest flights)
        {
            return await _apiCaller.ExecuteAsync(async (token) =>
               await _apiTravels.GetFlights(flights, token));
        }
        /// <summary>
        /// SaveUpdateRequest and UpdateRequest take the same request type but call different
        /// handler methods, so the choice depends on the operation wanted, not on the argument.
        /// </summary>
        public async Task SaveUpdateRequest(SaveUpdateRequest request)
        {
            await _apiCaller.ExecuteAsync(async (token) =>
             await _apiTravels.SaveUpdateRequest(request, token));


        }
        public async Task UpdateRequest(SaveUpdateRequest request)
        {
            await _apiCaller.ExecuteAsync(async (token) =>
             await _apiTravels.UpdateRequest(request, token));


        }

        public async Task<DateTime[]> GetBlankDays(GetBlankDaysRequest request)
        {

            return await _apiCaller.ExecuteAsync(async (token) =>
                await _apiTravels.GetBlankDays(request, token));
        }

        /// <summary>
        /// Passes the token before travelId, the same order as GetTravelDetail; the calls that take
        /// a request object pass the request first.
        /// </summary>
        public async Task DeleteBookingDraft(string travelId)
        {

            await _apiCaller.ExecuteAsync(async (token) =>
               await _apiTravels.DeleteBookingDraft(token, travelId));
        }

        public async Task<ResponseMoveSegment> MoveTravelSegment(TravelSegment travelSegment)
        {
            return await _apiCaller.ExecuteAsync(async (token) =>
              await _apiTravels.MoveTravelSegment(token, travelSegment));
        }

        public async Task<ResponsePaginated<TravelBookingDto>> MyBookings(MisPeticionesRequest request)
        {
            return await _apiCaller.ExecuteAsync(async (token) =>
                await _apiTravels.MyBookings(token, request));
        }

        /// <summary>
        /// Reads the locally stored builder keyed by both requestId and id; no API call is made.
        /// </summary>
        public async Task<StandbyRequestBuilderDto> GetTravelDetailFromDb(string requestId, string id)
        {
            return await _travelsRepository.Get(requestId, id);
        }
        /// <summary>
        /// Saves the builder through the repository's InsertOrUpdateWithChildren; no API call is
        /// made.
        /// </summary>
        public async Task SaveTravelRequestToDb(StandbyRequestBuilderDto builderDto)
        {
            await _travelsRepository.InsertOrUpdateWithChildren(builderDto);
        }

        /// <summary>
        /// Clears every stored builder through RemoveAll, not only the builder for one request.
        /// </summary>
        public async Task RemoveBuilderContainer()
        {
            await _travelsRepository.RemoveAll();
        }
    }
}
