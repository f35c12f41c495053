/*
 * Calls the travels web API over HTTP on behalf of a user. Each method builds a fresh header
 * dictionary carrying the user token as a bearer credential. It serializes any request object to
 * JSON with Newtonsoft and passes the base path from the injected ITravelsApiConfiguration, plus
 * one operation suffix, to HttpClientHelper. Four methods use GET with any parameters in the query
 * string, and the other nine use POST. Where a result is expected, the response body is read as a
 * string and deserialized into the declared return type; the other methods await the call and drop
 * the response.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Api.Helpers;
using Gardaria.Employee.Staff.Travels.Api.Contracts;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Travels.Api
{
    public class TravelsApiHandler : ITravelsApiHandler
    {
        /// <summary>
        /// Source of every address; the handler keeps no per-user state, because the token is
        /// passed into each call.
        /// </summary>
        private readonly ITravelsApiConfiguration _config;
        public TravelsApiHandler(ITravelsApiConfiguration config)
        {
            _config = config;
        }

        public async Task<ResponseTravelModel> GetTravelDetail(string userToken, string travelId)
        {
            // Built per call, so each request carries only its own caller's token; a token abc
            // becomes the header value Bearer abc.
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {"Authorization", $"Bearer {userToken}"}
            };
            // The id goes into the query string as given, so 42 yields ?travelId=42; the
            // GetMyTravelsDetail suffix it is sent with is empty.
            var urlParameters = $"?travelId={travelId}";
            // ConfigureAwait(false) lets the continuation resume without the captured
            // synchronization context.
            var response = await HttpClientHelper.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetMyTravelsDetail, urlParameters).ConfigureAwait(false);

            return JsonConvert.DeserializeObject<ResponseTravelModel>
                (
                    await response.Content.ReadAsStringAsync()
                );
        }

        public async Task<ResponseTravelModel[]> MyBookings(string userToken)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {"Authorization", $"Bearer {userToken}"}
            };

            // Parameterless form: a GET to the MisPeticiones suffix, whose JSON body is read as an
            // array of travels.
            var response = await HttpClientHelper.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.MisPeticiones).ConfigureAwait(false);
            return JsonConvert.DeserializeObject<ResponseTravelModel[]>(await response.Content.ReadAsStringAsync());
        }

        public async Task<ResponsePaginated<TravelBookingDto>> MyBookings(string userToken, MisPeticionesRequest request)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {"Authorization", $"Bearer {userToken}"}
            };

            var requestData = JsonConvert.SerializeObject(request);

            // Same suffix as the other overload, but sent as a POST with the serialized request,
            // and the reply is read as a paginated page of bookings.
            var response = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.MisPeticiones, requestData);
            return JsonConvert.DeserializeObject<ResponsePaginated<TravelBookingDto>>(await response.Content.ReadAsStringAsync());
        }

        public async Task CancelBooking(TravelModelRequest request, string userToken)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {"Authorization", $"Bearer {userToken}"}
            };
            var requestData = JsonConvert.SerializeObject(request);
            // The response is awaited but not read, so the caller gets no result back from the
            // cancellation.
            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.CancelBooking, requestData);
        }

        public async Task<ResponseUserDto> GetUser(string OnBehalfOf, string userToken)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {"Authorization", $"Bearer {userToken}"}
            };
            // OnBehalfOf goes into the query string as given; this call also passes one more
            // empty-string argument to the helper.
            var urlParameters = $"?onBehalfOf={OnBehalfOf}";
            var response = await HttpClientHelper.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetUser, urlParameters, string.Empty).ConfigureAwait(false);
            return JsonConvert.DeserializeObject<ResponseUserDto>(await response.Content.ReadAsStringAsync());
        }

        public async Task<ResponseStandbyInfo> GetStandbyInfo(string userToken)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {"Authorization", $"Bearer {userToken}"}
            };
            // No parameters beyond the token: a GET to the standby suffix.
            var response = await HttpClientHelper.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetStandbyInfo).ConfigureAwait(false);

            return JsonConvert.DeserializeObject<ResponseStandbyInfo>
                (
                    await response.Content.ReadAsStringAsync()
                );
        }

        /// <summary>
        /// The request and the result share the ResponseAirportsDto type; the reply is read as an
        /// array of them.
        /// </summary>
        public async Task<ResponseAirportsDto[]> GetAirports(ResponseAirportsDto request, string userToken)
        {
            var requestData = JsonConvert.SerializeObject(request);
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {"Authorization", $"Bearer {userToken}"}
            };
            var response = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.GetAirports, requestData).ConfigureAwait(false);
            return JsonConvert.DeserializeObject<ResponseAirportsDto[]>(await response.Content.ReadAsStringAsync());
        }

        public async Task<ResponseFlightsDto> GetFlights(FlightsStringDateRequest request, string userToken)
        {
            var requestData = JsonConvert.SerializeObject(request);
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {"Authorization", $"Bearer {userToken}"}
            };
            // Posts the serialized flight search and reads one ResponseFlightsDto back.
            var response = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.GetFlights, requestData).ConfigureAwait(false);
            return JsonConvert.DeserializeObject<ResponseFlightsDto>(await response.Content.ReadAsStringAsync());
        }

        public async Task SaveUpdateRequest(SaveUpdateRequest request, string userToken)
        {
            var requestData = JsonConvert.SerializeObject(request);
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {"Authorization", $"Bearer {userToken}"}
            };
            // This posts with an empty suffix, while UpdateRequest posts the same body type with
            // the /update suffix; neither reads the response.
            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.SaveUpdateRequest, requestData).ConfigureAwait(false);
        }

        public async Task UpdateRequest(SaveUpdateRequest request, string userToken)
        {
            var requestData = JsonConvert.SerializeObject(request);
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {"Authorization", $"Bearer {userToken}"}
            };

            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.UpdateRequest, requestData).ConfigureAwait(false);
        }

        public async Task<DateTime[]> GetBlankDays(GetBlankDaysRequest request, string userToken)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                { "Authorization", $"Bearer {userToken}" }
            };

            var requestData = JsonConvert.SerializeObject(request);

            var response = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.GetBlankDays, requestData).ConfigureAwait(false);

            // The reply is expected as a JSON array of dates, deserialized straight into DateTime
            // values.
            return JsonConvert.DeserializeObject<DateTime[]>(await response.Content.ReadAsStringAsync());
        }

        public async Task DeleteBookingDraft(string userToken, string travelId)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>
            { {"Authorization", $"Bearer {userToken}"} };

            // Fills the {0} slot of the configured pattern with travelId, so 42 gives
            // /booking/draft/42; a null id leaves the slot empty.
            var url = string.Format(_config.DeleteBookingDraft, travelId);

            // The id travels in the path, so the POST carries an empty body, plus one more
            // empty-string argument to the helper.
            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, url, string.Empty, string.Empty).ConfigureAwait(false);
        }

        public async Task<ResponseMoveSegment> MoveTravelSegment(string userToken, TravelSegment moveSegmentModel)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>
                {{"Authorization", $"Bearer {userToken}"}};

            var requestData = JsonConvert.SerializeObject(moveSegmentModel);

            // Posts the serialized segment to the MoveTravel suffix and reads a
            // ResponseMoveSegment from the reply.
            var response = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.MoveTravelSegment, requestData);

            return JsonConvert.DeserializeObject<ResponseMoveSegment>(await response.Content.ReadAsStringAsync());
        }
    }
}
