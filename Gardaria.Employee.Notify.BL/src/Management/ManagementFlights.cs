/*
 * Fetches flight information from the notify API and turns the response DTOs into the app's flight
 * models through the injected flight converter. Each public method has the same shape: check that
 * the API is reachable through ConnectionService, call the endpoint through _apiCaller (which
 * supplies the token to the lambda), convert the result, and on any exception pass it to
 * ProcessException and rethrow it. The API handler and caller come from the base class. The
 * converter defaults to null, yet every method uses it after its API call, so callers must supply
 * one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;
using Gardaria.Employee.Notify.Entities.DataModel.Old;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Notify.DL.Filters;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementFlights : ManagementNotifyBase, IManagementFlights
    {
        /// <summary>
        /// Converter shared by every method in this class; it is the only place response DTOs
        /// become FlightExtended, FlightCrew or RotationFlight models.
        /// </summary>
        private readonly IFlightConverter _flightListConverter;

        public ManagementFlights(IFlightConverter flightConverter = null)
        {
            _flightListConverter = flightConverter;
        }

        /// <summary>
        /// Obtiene los vuelos de desde API
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<FlightExtended>> GetAsync(FlightFilter filter)
        {
            // The connectivity exception below is also caught here, so it goes through
            // ProcessException like an API failure before reaching the caller.
            try
            {
                if (!await ConnectionService.IsApiNotifyVisible())
                {
                    throw new Exception(AppResources.ManagementLogin_Error_NoInternetConnection);
                }

                // The filter is flattened into the request: FilterType is sent as its ToString()
                // text, and FilterName comes from the filter's own getter.
                var responseFlights = await _apiCaller.ExecuteAsync<ResponseOldFlight[]>(
                    token => _apiNotify.GetFlightInformationByFilterAsync(
                        new FlightInformationByFilterRequest
                        {
                            FlightDate = filter.FlightDate,
                            FilterType = filter.FilterType.ToString(),
                            Filter = filter.Filter,
                            FilterName = filter.Get_filterName()
                        }, token));

                return _flightListConverter.GetFlightsFromFilterDto(responseFlights);
            }
            catch (Exception e)
            {
                // A bare throw after processing rethrows the same exception with its stack trace,
                // so callers still see the original failure.
                await ProcessException(e);
                throw;
            }
        }

        public async Task<IEnumerable<FlightExtended>> GetFlightByDateAsync(DateTime date)
        {
            try
            {
                if (!await ConnectionService.IsApiNotifyVisible())
                {
                    throw new Exception(AppResources.ManagementLogin_Error_NoInternetConnection);
                }
                // Looks up flights by date only; unlike GetAsync, the result goes through
                // GetFlightsFromDto rather than the filter-specific conversion.
                var responseFlights = await _apiCaller.ExecuteAsync<ResponseOldFlight[]>(
                    token => _apiNotify.GetFightInformationAsync(date, token));

                return _flightListConverter.GetFlightsFromDto(responseFlights);
            }
            catch (Exception e)
            {
                await ProcessException(e);
                throw;
            }
        }

        public async Task<IEnumerable<FlightExtended>> GetFlightsAsync(IEnumerable<FlightInfoRequest> flights)
        {
            try
            {
                if (!await ConnectionService.IsApiNotifyVisible())
                {
                    throw new Exception(AppResources.ManagementLogin_Error_NoInternetConnection);
                }

                // Declared as the base response type so that either the technical or the cabin
                // array can be stored here.
                ResponseFlightExtended[] responseFlights;
                var user = await GetUserAsync();
                // The current user's crew type picks the endpoint: technical crew get technical
                // flight data, everyone else gets cabin flight data, from the same list of flight
                // requests.
                if (user.CrewData.IsTechnical)
                {
                    responseFlights = await _apiCaller.ExecuteAsync<ResponseFlightExtendedTechnical[]>(
                    token => _apiNotify.GetTechnicalFlightsAsync(flights, token));
                }
                else
                {
                    responseFlights = await _apiCaller.ExecuteAsync<ResponseFlightExtendedCabin[]>(
                    token => _apiNotify.GetCabinFlightsAsync(flights, token));

                }
                // One conversion call handles both branches, because both arrays are passed as
                // ResponseFlightExtended[].
                return _flightListConverter.GetExtendedFlightsFromDto(responseFlights);
            }
            catch (Exception e)
            {
                await ProcessException(e);
                throw;
            }
        }

        public async Task<FlightCrew> GetFlightCrewsAsync(FlightExtended flight)
        {
            try
            {
                if (!await ConnectionService.IsApiNotifyVisible())
                {
                    throw new Exception(AppResources.ManagementLogin_Error_NoInternetConnection);
                }

                // The flight is identified by number (as text), departure, scheduled departure
                // time and carrier; CarrierIndex is cast to its integer value for the request.
                var flightDetail = await _apiCaller.ExecuteAsync<ResponseFlightDetailInformationDto>(token =>
                    _apiNotify.GetFlightDetailInformationAsync(new FlightDetailInformationRequest
                    {
                        FlightNumber = flight.FlightNumber.ToString(),
                        Departure = flight.Departure,
                        FlightDate = flight.ScheduledTimeOfDeparture,
                        Carrier = (int)flight.CarrierIndex
                    }, token));

                // A null detail response yields null instead of a crew object, so callers must
                // handle a flight without crew data.
                return flightDetail == null ? null : _flightListConverter.GetCrewsFromFlightDto(flightDetail);
            }
            catch (Exception e)
            {
                await ProcessException(e);
                throw;
            }
        }

        public async Task<List<RotationFlight>> GetTripDetailAsync(FlightExtended flight)
        {
            try
            {
                if (!await ConnectionService.IsApiNotifyVisible())
                {
                    throw new Exception(AppResources.ManagementLogin_Error_NoInternetConnection);
                }

                // Same identifying fields as the crew lookup plus LegCode, which selects the leg
                // whose trip (rotation) is returned.
                var trips = await _apiCaller.ExecuteAsync<ResponseTripDetailDto[]>(token =>
                    _apiNotify.GetFlightTripDetailAsync(new FlightTripDetailRequest
                    {
                        FlightDate = flight.ScheduledTimeOfDeparture,
                        FlightNumber = flight.FlightNumber.ToString(),
                        Departure = flight.Departure,
                        Carrier = (int)flight.CarrierIndex,
                        LegCode = flight.LegCode
                    }, token));

                // The trip array goes to the converter without a null check, unlike the crew
                // lookup above.
                return _flightListConverter.GetFlightTripDetail(trips);
            }
            catch (Exception e)
            {
                await ProcessException(e);
                throw;
            }
        }
    }
}
