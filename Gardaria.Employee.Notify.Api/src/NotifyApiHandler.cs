/*
 * Wraps a set of remote crew web APIs behind INotifyApiHandler, turning each typed call into one
 * HTTP request and turning the response back into objects. Most public methods follow the same
 * path. They build an Authorization header from the caller's token, fill a base URI template from
 * Conf with version "1" or "2", fill an endpoint template with request values, send the request
 * through HttpClientHelper, then read the body as a string and deserialize it with Json.NET.
 * Methods that return OperationResult catch every exception and return an error result; the rest
 * let exceptions reach the caller. SendImageAsync and SendDbAsync skip the helper and post
 * multipart form data with their own HttpClient. Apart from the read-only Conf and logger, no
 * state is kept between calls, so calls need no set order.
 */
using MvvmCross;
using MvvmCross.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Helpers;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.Api.Entities.Request.SIMRequest;
using Gardaria.Employee.Notify.Api.Entities.Request.Vibration_Request;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight;
using Gardaria.Employee.Notify.Api.Entities.Response.Simulator;
using Gardaria.Employee.Notify.Entities.Exceptions;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.CrossCutting.ComponentModel.OperationResult.Mapping;
using Gardaria.Employee.Entities.Exceptions;
using Gardaria.Employee.Notify.Api.Entities.Request.Simulator;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew;
using Gardaria.Employee.Notify.Api.Entities.Response.Moc;
using Gardaria.Employee.Notify.Api.Entities.Response.Hop;
using Gardaria.Employee.Notify.Api.Entities.Request.ManagementMedicalLeave;
using Gardaria.Employee.Notify.Api.Entities.Request.Hop;
namespace Gardaria.Employee.Notify.Api
{
    /// <summary>
    /// Every request here is built from scratch: the header dictionary, JSON body and formatted
    /// URIs are all locals. The only shared members are Conf, whose templates are read again on
    /// each call, and _log.
    /// </summary>
    public class NotifyApiHandler : INotifyApiHandler
    {
        #region Attributes
        /// <summary>
        /// Resolved once in the constructor and used only when DownloadImageFromWebsiteAsync logs a
        /// failed download.
        /// </summary>
        private readonly IMvxLog _log;

        /// <summary>
        /// Holds the base URI templates, which take the API version in their {0} slot, and the
        /// endpoint templates, which take request values. The field is readonly, so the reference
        /// cannot change after construction, but its values are read afresh on every call.
        /// </summary>
        public readonly INotifyApiConfiguration Conf;
        /// <summary>
        /// These are substituted into a base URI template's {0} slot; a template such as
        /// "api/v{0}/" becomes "api/v1/" with Version1 and "api/v2/" with Version2. Each method
        /// picks its version, so moving an endpoint to another API version means changing which
        /// constant that method passes.
        /// </summary>
        private const string Version1 = "1";
        private const string Version2 = "2";
        /// <summary>
        /// Formatted into Conf.SimQuestionsEndPoint by GetSimQuestionsAsync, so that request asks
        /// only for this question type.
        /// </summary>
        private const string SimQuestionType = "MultiSelect";
        /// <summary>
        /// Used as the content type of every JSON POST body and of some GET requests. The upload
        /// methods set their own part content types instead.
        /// </summary>
        private const string MediaContentType = "application/json";
        #endregion

        #region Builders

        /// <summary>
        /// MvvmCross IoC must be initialised, with an IMvxLog registered, before this constructor
        /// runs, because Resolve is called here and not lazily. The configuration is stored as
        /// given.
        /// </summary>
        public NotifyApiHandler(INotifyApiConfiguration configuration)
        {
            Conf = configuration;
            _log = Mvx.IoCProvider.Resolve<IMvxLog>();
        }
        #endregion

        #region Methods

        #region GET

        /// <summary>
        /// Gets the reports migrated async.
        /// </summary>
        /// <param name="token">The token.</param>
        public async Task<List<ResponseReportMigrated>> GetReportsMigratedAsync(string token)
        {
            // Each call builds a new header dictionary whose single entry is "Authorization" with
            // the value "Bearer " plus the token; token "abc" gives "Bearer abc". This method has
            // no try/catch, so HTTP and JSON errors reach the caller.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };

            // string.Format with no arguments still parses the configured endpoint, so that value
            // must contain no {n} placeholder or FormatException is thrown. Literal braces would
            // have to be doubled.
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.ReportMigratedEndPoint), null, null, MediaContentType).ConfigureAwait(false);
            var responseString = await response.Content
                                               .ReadAsStringAsync();
            // The body is read as a JSON array of migrated reports. No status code is checked in
            // this method, so whatever body the helper returns is what gets parsed.
            return JsonConvert.DeserializeObject<List<ResponseReportMigrated>>(responseString);
        }

        /// <summary>
        /// Posts the whole CalendarRequest as JSON to the calendar API (version 1) and expects the
        /// body to be the OperationResult envelope itself. Any exception, whether from the network
        /// or from parsing, is returned as OperationResult.Error rather than thrown.
        /// </summary>
        [ObsoleteAttribute("This method is obsolete. Call the new version instead")]
        public async Task<OperationResult<ResponseCalendar>> GetCalendarCabinAsync(CalendarRequest request, string token)
        {
            try
            {
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                // Every public property of the request goes into the body, so renaming a property
                // on CalendarRequest changes the JSON sent.
                var requestJson = JsonConvert.SerializeObject(request);
                var response = await HttpClientHelper
                    .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCalendarRequestUri, Version1), Conf.GetCalendarCabin, requestJson, MediaContentType).ConfigureAwait(false);
                var responseString = await response.Content
                                                .ReadAsStringAsync();
                // The server's envelope is deserialized directly, so its success flag, value and
                // errors pass through unchanged.
                return JsonConvert.DeserializeObject<OperationResult<ResponseCalendar>>(responseString);
            }
            catch (Exception ex)
            {
                // This turns a thrown exception into a failed result carrying it, so callers of
                // this method check the result instead of catching.
                return OperationResult<ResponseCalendar>.Error(ex);
            }
        }

        /// <summary>
        /// Retrieves the crew photos asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        [ObsoleteAttribute("This method is obsolete. Call the new version instead")]
        public async Task<OperationResult<IEnumerable<ResponseCrewPhotosDto>>> GetPhotosCrewAsync(CrewPhotosRequest request, string token)
        {
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            // Only CrewIds is sent, wrapped in an anonymous object. If CrewIds held 1 and 2, the
            // body would be {"CrewIds":[1,2]}. GetCrewPhotosAsync sends the bare array [1,2] to a
            // different API. Unlike the calendar methods around it, this one has no try/catch.
            var requestJson = JsonConvert.SerializeObject(new { request.CrewIds });
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCalendarRequestUri, Version1), Conf.GetCalendarPhotos, requestJson, MediaContentType).ConfigureAwait(false);
            var responseString = await response.Content
                                            .ReadAsStringAsync();
            return JsonConvert.DeserializeObject<OperationResult<IEnumerable<ResponseCrewPhotosDto>>>(responseString);
        }

        /// <summary>
        /// Gets the calendar technical asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        [ObsoleteAttribute("This method is obsolete. Call the new version instead")]
        public async Task<OperationResult<ResponseCalendar>> GetCalendarTechnicalAsync(CalendarRequest request, string token)
        {
            // Same flow as GetCalendarCabinAsync, but posts to Conf.GetCalendarTechnical. Failures
            // come back as OperationResult.Error.
            try
            {
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var requestJson = JsonConvert.SerializeObject(request);
                var response = await HttpClientHelper
                    .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCalendarRequestUri, Version1), Conf.GetCalendarTechnical, requestJson, MediaContentType).ConfigureAwait(false);
                var responseString = await response.Content
                                                .ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<ResponseCalendar>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<ResponseCalendar>.Error(ex);
            }
        }

        /// <summary>
        /// Gets the shared schedule asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        public async Task<ResponseSharedScheduleDto> GetSharedScheduleAsync(SharedScheduleInformationRequest request, string token)
        {
            // Builds a path of three segments from the request's own ToString values, so CrewId 42
            // gives a path starting "/42/". BeginDate and EndDate appear as their default string
            // forms, with no explicit format.
            var requestUri = $"/{request.CrewId}/{request.BeginDate}/{request.EndDate}";
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            // The built path is passed as the third argument, next to the unchanged
            // SharedScheduleEndPoint; the endpoint template itself gets no values.
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.SharedScheduleEndPoint), requestUri, null, contentType: "text/xml").ConfigureAwait(false);
            var responseString = await response.Content
                                                .ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseSharedScheduleDto>(responseString);
        }

        /// <summary>
        /// Gets the rank types asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        public async Task<OperationResult<IEnumerable<ResponseCrewRankTypesDto>>> GetRankTypesAsync(string token)
        {
            // Reads crew rank types from version 2 of the crew core API, expecting an
            // OperationResult envelope in the body. Exceptions are returned as an error result.
            try
            {
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version2), string.Format(Conf.CrewRankTypesEndPoint), " ", null, contentType: "text/xml").ConfigureAwait(false);
                var responseString = await response.Content
                                                .ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<IEnumerable<ResponseCrewRankTypesDto>>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<ResponseCrewRankTypesDto>>.Error(ex);
            }
        }

        /// <summary>
        /// Gets the fight information asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        [ObsoleteAttribute("This method is obsolete. Call the new version instead")]
        public async Task<Notify.Entities.DataModel.Old.ResponseOldFlight[]> GetFightInformationAsync(DateTime request, string token)
        {
            // Fetches the flight list for one day and parses it into the old flight model;
            // exceptions propagate.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            // The date fills the endpoint's {0} slot as four-digit year, two-digit month and
            // two-digit day joined by hyphens; the time part of the DateTime is dropped.
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.FlightsListEndPoint, request.ToString("yyyy-MM-dd")), " ", null, contentType: "text/xml").ConfigureAwait(false);
            var responseString = await response.Content
                                             .ReadAsStringAsync();
            return JsonConvert.DeserializeObject<Notify.Entities.DataModel.Old.ResponseOldFlight[]>(responseString);

        }

        /// <summary>
        /// Serializes the whole sequence as one JSON array, so an empty sequence sends "[]". The
        /// response is parsed as an array of cabin flight details.
        /// </summary>
        public async Task<ResponseFlightExtendedCabin[]> GetCabinFlightsAsync(IEnumerable<FlightInfoRequest> request, string token)
        {
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var requestJson = JsonConvert.SerializeObject(request);
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), Conf.CabinFlightsListEndPoint, requestJson, MediaContentType).ConfigureAwait(false);
            var responseString = await response.Content
                                             .ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseFlightExtendedCabin[]>(responseString);
        }

        /// <summary>
        /// Same as GetCabinFlightsAsync except for the endpoint and the technical response type.
        /// </summary>
        public async Task<ResponseFlightExtendedTechnical[]> GetTechnicalFlightsAsync(IEnumerable<FlightInfoRequest> request, string token)
        {
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var requestJson = JsonConvert.SerializeObject(request);
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), Conf.TechnicalFlightsListEndPoint, requestJson, MediaContentType).ConfigureAwait(false);
            var responseString = await response.Content
                                             .ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseFlightExtendedTechnical[]>(responseString);
        }

        /// <summary>
        /// Gets the crew photos asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        public async Task<ResponseCrewPhotosDto[]> GetCrewPhotosAsync(CrewPhotosRequest request, string token)
        {
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            // Only the CrewIds collection is serialized, so the body is a bare JSON array rather
            // than an object holding it.
            var JsonCrew = JsonConvert.SerializeObject(request.CrewIds);
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.CrewPhotoEndPoint), JsonCrew, MediaContentType).ConfigureAwait(false);
            var responseString = await response.Content
                                            .ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseCrewPhotosDto[]>(responseString);
        }

        /// <summary>
        /// Gets the flight detail information asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        public async Task<ResponseFlightDetailInformationDto> GetFlightDetailInformationAsync(FlightDetailInformationRequest request, string token)
        {
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            // Fills four slots in order: {0} the flight date as year-month-day, {1} the flight
            // number, {2} the departure, {3} the carrier. When FlightDate is null, the ?. operator
            // yields null and string.Format renders an empty {0} slot.
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.FlightsListCrewEndPoint, request.FlightDate?.ToString("yyyy-MM-dd"), request.FlightNumber, request.Departure, request.Carrier.ToString()), "", null, contentType: "text/xml").ConfigureAwait(false);
            var responseString = await response.Content
                                                .ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseFlightDetailInformationDto>(responseString);
        }

        /// <summary>
        /// Gets the flight trip detail asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        public async Task<ResponseTripDetailDto[]> GetFlightTripDetailAsync(FlightTripDetailRequest request, string token)
        {
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            // Uses the same four values as GetFlightDetailInformationAsync plus LegCode in slot
            // {4}, so FlightListDetailEndPoint must keep that order. The body is a JSON array of
            // trip details.
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.FlightListDetailEndPoint, request.FlightDate?.ToString("yyyy-MM-dd"), request.FlightNumber, request.Departure, request.Carrier.ToString(), request.LegCode), "", null, contentType: "text/xml").ConfigureAwait(false);
            var responseString = await response.Content
                                                .ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseTripDetailDto[]>(responseString);
        }

        /// <summary>
        /// Gets the flight information by filter asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        [ObsoleteAttribute("This method is obsolete. Call the new version instead")]
        public async Task<Notify.Entities.DataModel.Old.ResponseOldFlight[]> GetFlightInformationByFilterAsync(FlightInformationByFilterRequest request, string token)
        {
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            // FlightDate is used without ?. here and fills {0}; FilterName and Filter fill {1} and
            // {2}. Their order must match FlightsListFilterEndPoint.
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.FlightsListFilterEndPoint, request.FlightDate.ToString("yyyy-MM-dd"), request.FilterName, request.Filter), " ", null, contentType: "text/xml").ConfigureAwait(false);
            var responseString = await response.Content
                                             .ReadAsStringAsync();
            return JsonConvert.DeserializeObject<Notify.Entities.DataModel.Old.ResponseOldFlight[]>(responseString);
        }
        #endregion
        #region POST

        /// <summary>
        /// Sends the messages asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        public async Task SendMessagesAsync(SendMessageRequest request, string token)
        {
            // Posts the serialized message request. The response is not read, so this method
            // completing means only that the helper call returned; any exception propagates.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var requestJson = JsonConvert.SerializeObject(request);
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.SendEmailEndPoint), requestJson, MediaContentType).ConfigureAwait(false);
        }

        /// <summary>
        /// Posts a batch error report to the crew core API (version 1) and reads no response.
        /// </summary>
        public async Task SendLogErrorsAsync(LogErrorsRequest errorReport, string token)
        {
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var requestJson = JsonConvert.SerializeObject(errorReport);
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.LogErrorsEndPoint), requestJson, MediaContentType).ConfigureAwait(false);
        }

        /// <summary>
        /// Posts a single error entry to the crew reporting API, not to the crew core API that
        /// SendLogErrorsAsync uses.
        /// </summary>
        public async Task SendLogErrorAsync(LogErrorDto errorReport, string token)
        {
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var requestJson = JsonConvert.SerializeObject(errorReport);
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewReportingRequestUri, Version1), string.Format(Conf.LogErrorEndPoint), requestJson, MediaContentType).ConfigureAwait(false);
        }

        /// <summary>
        /// Posts an error report to the crew core API (version 1) and reads no response.
        /// </summary>
        public async Task SendErrorReportAsync(ErrorReportRequest errorReport, string token)
        {
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var requestJson = JsonConvert.SerializeObject(errorReport);
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.SendErrorReportEndPoint), requestJson, MediaContentType).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the Aiport codes asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        public async Task<OperationResult<Entities.Response.ResponseAirport.v1.ResponseAirport[]>> GetAirportsAsync(string token)
        {
            // The header is built before the try, so only the request and parsing can be caught.
            // Airports come from version 2 of the crew core API, wrapped in an OperationResult.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version2), string.Format(Conf.AirportsEndPoint), " ", null, contentType: "text/xml").ConfigureAwait(false);
                var responseString = await response.Content
                                              .ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<Entities.Response.ResponseAirport.v1.ResponseAirport[]>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<Entities.Response.ResponseAirport.v1.ResponseAirport[]>.Error(ex);
            }
        }
        /// <summary>
        /// Gets the Aircraft codes asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        public async Task<OperationResult<WelsaLin.Domain.Common.ValueObject.Aircraft[]>> GetAircraftsAsync(string token)
        {
            // Reads aircraft from version 1 of the crew core API into the shared aircraft value
            // objects. Errors are returned as OperationResult.Error.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.AircraftsEndPoint), " ", null, contentType: "text/xml").ConfigureAwait(false);
                var responseString = await response.Content
                                              .ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<WelsaLin.Domain.Common.ValueObject.Aircraft[]>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<WelsaLin.Domain.Common.ValueObject.Aircraft[]>.Error(ex);
            }
        }
        /// <summary>
        /// Gets the AircraftTypes codes asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        public async Task<OperationResult<WelsaLin.Domain.Common.ValueObject.AircraftType[]>> GetAircraftTypesAsync(string token)
        {
            // Same pattern as GetAircraftsAsync, for aircraft types.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.AircraftTypesEndPoint), " ", null, contentType: "text/xml").ConfigureAwait(false);
                var responseString = await response.Content
                                              .ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<WelsaLin.Domain.Common.ValueObject.AircraftType[]>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<WelsaLin.Domain.Common.ValueObject.AircraftType[]>.Error(ex);
            }
        }


        /// <summary>
        /// The request is already a JSON string and is posted unchanged to version 2 of the crew
        /// core API, so the caller controls the body's shape.
        /// </summary>
        public async Task SendLineCheckReportAsync(string request, string token) {
            await HttpClientHelper
                 .HttpPostRequestAsync(new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } },
                                       string.Format(Conf.ApiCrewCoreRequestUri, Version2),
                                       Conf.LineCheckReportEndPoint,
                                       request,
                                       MediaContentType);
        }

        /// <summary>
        /// Sends the report async.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        public async Task SendVibrationReportAsync(VibrationReportRequest request, string token)
        {
            // Serializes the vibration report and posts it to version 1 of the crew core API; the
            // response is not read.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var requestJson = JsonConvert.SerializeObject(request);
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.VibrationReportEndPoint), requestJson, MediaContentType).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the qualification card.
        /// </summary>
        /// <param name="crewId">Employee id</param>
        /// <param name="token">User token</param>
        /// <returns>Qualification card</returns>
        public async Task<OperationResult<WelsaLin.Domain.QualificationCard.ValueObject.QualificationCard>> GetQualificationCardAsync(string crewId, string token)
        {
            // Asks version 2 for the qualification card of the given crew id, which fills the
            // endpoint's {0} slot. Exceptions become an error result.
            try
            {
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version2), string.Format(Conf.QualificationCard, (crewId)), " ", null, "multipart/form-data").ConfigureAwait(false);
                var responseString = await response.Content
                                                .ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<WelsaLin.Domain.QualificationCard.ValueObject.QualificationCard>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<WelsaLin.Domain.QualificationCard.ValueObject.QualificationCard>.Error(ex);
            }
        }

        /// <summary>
        /// Gets the qualifications and role.
        /// </summary>
        /// <param name="crewId">Employee id</param>
        /// <param name="token">User token</param>
        public async Task<ResponseTrainingQualificationDto> GetQualificationsAndRoleAsync(int crewId, string token)
        {
            // The int crew id fills {0} of the training qualifications endpoint. Failures are not
            // caught here.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.TrainingQualificationsEndPoint, (crewId)), null, null, contentType: "text/xml").ConfigureAwait(false);
            var responseString = await response.Content
                                            .ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseTrainingQualificationDto>(responseString);
        }

        /// <summary>
        /// Reads the line check questions as an OperationResult; any exception is returned as an
        /// error result.
        /// </summary>
        public async Task<OperationResult<List<ResponseLineCheckQuestion>>> GetLineCheckQuestionsAsync(string token)
        {
            try
            {
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } }, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.LineCheckQuestionEndPoint), " ", null, contentType: "text/xml");
                var responseString = await response.Content
                                              .ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<List<ResponseLineCheckQuestion>>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<List<ResponseLineCheckQuestion>>.Error(ex);
            }
        }

        /// <summary>
        /// Send Image
        /// </summary>
        /// <param name="name">Image name</param>
        /// <param name="fileName">Filename</param>
        /// <param name="content">Image content</param>
        /// <param name="guid">Guid</param>
        /// <param name="token">Token</param>
        /// <returns>Guid</returns>
        public async Task<string> SendImageAsync(string name, string fileName, MemoryStream content, string guid, string token)
        {
            // Chooses the part's content type from the file extension, ignoring case because of
            // ToUpper: "a.png" gives "image/png", "a.GIF" gives "image/gif", and any other
            // extension, or none (as in "a" or "a.jpg"), gives "image/jpeg".
            var typeImage = "image/";
            // Path.GetExtension returns null for a null fileName, so ToUpper then throws
            // NullReferenceException; fileName must be non-null.
            switch (Path.GetExtension(fileName).ToUpper())
            {
                case ".GIF":
                    typeImage = typeImage + "gif";
                    break;
                case ".PNG":
                    typeImage = typeImage + "png";
                    break;
                default:
                    typeImage = typeImage + "jpeg";
                    break;
            }
            string route;
            // A null guid posts to the plain files endpoint; otherwise the guid fills {0} of
            // FilesWithParamEndPoint. An empty string is not null, so it takes the second route.
            if (guid == null)
                route = string.Format(Conf.FilesEndPoint);
            else
                route = string.Format(Conf.FilesWithParamEndPoint, guid);
            // The full URI is plain concatenation of the version-1 core base and the route, so the
            // base and the route must join without a missing or doubled separator.
            var uri = (string.Format(Conf.ApiCrewCoreRequestUri, Version1) + route);
            // This method sends with its own HttpClient rather than HttpClientHelper, so the
            // bearer header is set here on DefaultRequestHeaders for this client only.
            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Add("Authorization", $"Bearer {token}");
            // MemoryStream.ToArray copies the whole buffer whatever the stream's Position is. Both
            // contents are disposed when the block ends, after the response has been read.
            using (var bytesContent = new ByteArrayContent(content.ToArray()))
            using (var formData = new MultipartFormDataContent())
            {
                // Sets the content type on the file part only; MultipartFormDataContent supplies
                // its own multipart type and boundary.
                bytesContent.Headers.Add("Content-Type", typeImage);
                // The server receives the bytes in a form field named "file", with fileName as the
                // part's file name.
                formData.Add(bytesContent, "file", fileName);
                var response = await httpClient.PostAsync(uri, formData)
                    .ConfigureAwait(false);

                // A non-success status is turned into an HttpClientApiException here. Without this
                // check, the error body would be deserialized as if it were the returned id.
                if (!response.IsSuccessStatusCode)
                {
                    // The message holds the numeric status and reason phrase, so a 500 reads
                    // "Error 500 at: SendImageAsync. Reason: ..." followed by the phrase. The
                    // properties keep the response body, headers, request URI and status for the
                    // caller to inspect.
                    var exception = new HttpClientApiException(
                    $"Error {(int)response.StatusCode} at: {nameof(SendImageAsync)}. Reason: {response.ReasonPhrase}")
                    {
                        Json = JsonConvert.SerializeObject(formData),
                        ResponseBody = await response.Content.ReadAsStringAsync(),
                        RequestHeader = JsonConvert.SerializeObject(response.Headers),
                        Url = response.RequestMessage.RequestUri,
                        StatusCode = response.StatusCode
                    };
                    throw exception;
                }
                var responseString = await response.Content.ReadAsStringAsync();
                // The JSON string from the server replaces the guid that was passed in, so on
                // success the return value always comes from the response, even when the caller
                // supplied a guid.
                guid = JsonConvert.DeserializeObject<string>(responseString);
            }
            return guid;
        }

        /// <summary>
        /// Gets the crew info asynchronous.
        /// </summary>
        /// <param name="username">The person to ask for.</param>
        /// <param name="token">The contection token.</param>
        /// <returns>A response Crew Info with needed info</returns>
        public async Task<ResponseCrewInfo> GetCrewInfoAsync(string username, string token)
        {
            // Gets crew information for a user name, which fills {0} of CrewEndPoint.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.CrewEndPoint, username), " ", null, contentType: "text/xml")
                .ConfigureAwait(false);
            var responseString = await response.Content.ReadAsStringAsync();
            // Only a body exactly equal to "[]" raises InvalidCrewRank. A body with spaces, such
            // as "[ ]", does not match and goes to the deserializer instead.
            if (responseString.Equals("[]"))
                throw new InvalidCrewRank();
            return JsonConvert.DeserializeObject<ResponseCrewInfo>(responseString);
        }

        /// <summary>
        /// Gets the permissions asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="crewId">The employee id.</param>
        /// <returns>The permissions of the employee</returns>
        public async Task<Entities.Response.Permissions.ResponsePermissions> GetPermissionsAsync(string token, string crewId)
        {
            // Note the parameter order, token first and crew id second. The crew id fills {0} of
            // ReportVisibilityEndPoint, and the body is parsed as the permissions response;
            // exceptions propagate.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.ReportVisibilityEndPoint, crewId), null, null, MediaContentType).ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<Entities.Response.Permissions.ResponsePermissions>(responseString);
        }

        public async Task<List<QuestionSimRequest>> GetSimQuestionsAsync(string token)
        {
            // The fixed SimQuestionType value fills {0} of the endpoint, so only multi-select
            // questions are requested; the result is a plain list, not an OperationResult.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.SimQuestionsEndPoint, SimQuestionType), null, null, MediaContentType).ConfigureAwait(false);
            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<List<QuestionSimRequest>>(responseString);
        }

        public async Task<List<ResponseCrewMemberInTraining>> GetSimPilotsAsync(DateTime date, string token)
        {
            // The date fills {0} of SimPilotsEndPoint as year-month-day. The list of crew members
            // in training for that day is returned as parsed, and failures propagate.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var uri = string.Format(Conf.SimPilotsEndPoint, date.ToString("yyyy-MM-dd"));
            var response = await HttpClientHelper.HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), uri, null, null, "text/xml").ConfigureAwait(false);
            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<List<ResponseCrewMemberInTraining>>(responseString);
        }

        public async Task SendSimReportAsync(string request, string token)
        {
            // Posts the caller's ready-made JSON string unchanged to the simulator report endpoint
            // and reads no response.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.SimReportEndPoint), request, MediaContentType).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the excess activity report asynchronous.
        /// </summary>
        /// <param name="request">The request in json format.</param>
        /// <param name="token">The token.</param>
        public async Task SendExcessActivityReportAsync(string request, string token)
        {
            // The request must already be JSON text; it is posted as-is and the response is
            // ignored.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.ExcessActivityReportEndPoint), request, MediaContentType).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the phone numbers asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        public List<Entities.Response.ResponsePhoneNumbers> GetPhoneNumbersAsync(string token)
        {
            // Makes no HTTP request and ignores the token: each call builds a new list of eight
            // fixed description and number pairs and returns it synchronously.
            List<Entities.Response.ResponsePhoneNumbers> phoneNumbers =
            new List<Entities.Response.ResponsePhoneNumbers>
            {
                new Entities.Response.ResponsePhoneNumbers { Desc = "NumFromFrance", Number = "+33100000001" },
                new Entities.Response.ResponsePhoneNumbers { Desc = "NumFromItaly", Number = "+39100000002" },
                new Entities.Response.ResponsePhoneNumbers { Desc = "NumFromSpain", Number = "+34100000003" },
                new Entities.Response.ResponsePhoneNumbers { Desc = "NumPrivateClinic", Number = "+34100000004" },
                new Entities.Response.ResponsePhoneNumbers { Desc = "NumPRL", Number = "+34100000005" },
                new Entities.Response.ResponsePhoneNumbers { Desc = "NumPRL2", Number = "+34100000006" },
                new Entities.Response.ResponsePhoneNumbers { Desc = "NumPRL3", Number = "+34100000007" },
                new Entities.Response.ResponsePhoneNumbers { Desc = "NumQueriesPRL", Number = "+34100000008" },
            };

            return phoneNumbers;
        }

        /// <summary>
        /// Sends the database asynchronous.
        /// </summary>
        /// <param name="fileName">The name of the database.</param>
        /// <param name="content">The database in stream format.</param>
        /// <param name="token">the authentication token</param>
        /// <returns>The path in the server for the saved db file.</returns>
        public async Task<string> SendDbAsync(string fileName, MemoryStream content, string token)
        {
            // Uploads a file with its own HttpClient, as SendImageAsync does, but always to the
            // plain files endpoint and always as application/octet-stream.
            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Add("Authorization", $"Bearer {token}");
            var uri = (string.Format(Conf.ApiCrewCoreRequestUri, Version1) + string.Format(Conf.FilesEndPoint));

            using (var bytesContent = new ByteArrayContent(content.ToArray()))
            using (var formData = new MultipartFormDataContent())
            {
                // The part is typed as raw bytes whatever the file's extension, unlike
                // SendImageAsync, which picks an image type.
                bytesContent.Headers.Add("Content-Type", "application/octet-stream");
                formData.Add(bytesContent, "file", fileName);
                var response = await httpClient.PostAsync(uri, formData)
                    .ConfigureAwait(false);
                // Failure throws a plain Exception whose message is the status name followed by
                // the reason phrase; a 404 with reason "Not Found" gives "NotFound Not Found".
                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception(response.StatusCode + " " + response.ReasonPhrase);
                }

                var responseString = await response.Content.ReadAsStringAsync()
                    .ConfigureAwait(false);
                // Returns the server's reply parsed as a single JSON string.
                return JsonConvert.DeserializeObject<string>(responseString);
            }
        }

        public async Task<ResponseCheckIn> DoSignatureAsync(int crewId, string token)
        {
            // The crew id fills {0} of the CheckIn template, and the request goes to the separate
            // check-in API (version 1) rather than the crew core API.
            var requestMethod = string.Format(Conf.CheckIn, crewId.ToString());
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCheckInRequestUri, Version1), requestMethod, null, null, contentType: "text/xml").ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseCheckIn>(responseString);
        }

        public async Task<Notify.Entities.DataModel.MocEstimatedWaitingTime> GetMocEstimatedWaitingTimeAsync(string station, string token)
        {
            // The station code fills {0} of the waiting-time endpoint; the result is parsed
            // straight into the data model, without an OperationResult wrapper.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.GetMocEstimatedWaitingTime, station), null, null, contentType: "text/xml").ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<Notify.Entities.DataModel.MocEstimatedWaitingTime>(responseString);
        }

        public async Task SendMocReportAsync(Notify.Entities.DataModel.MocReport report, string token) {
            // Serializes the MOC report and posts it; the response is not read.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var requestJson = JsonConvert.SerializeObject(report);
            await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), Conf.SendMocReport, requestJson, MediaContentType).ConfigureAwait(false);
        }

        public async Task<ResponseMocData> GetMocDataAsync(int crewId, string token)
        {
            // The crew id fills {0}, and the body is parsed as the MOC data response.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.GetMocData, crewId), null, null, contentType: "text/xml").ConfigureAwait(false);
            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseMocData>(responseString);
        }

        public async Task<ResponseMocList> GetMocListAsync(string token, int crewId)
        {
            // Takes the token first and the crew id second, which is the reverse of
            // GetMocDataAsync; the crew id fills {0} of GetMocList.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.GetMocList, crewId), null, null, contentType: "text/xml").ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ResponseMocList>(responseString);
        }

        public async Task UpdateMocReportAsync(string token, string mocCaseId, MocUpdateRequest request)
        {
            // The case id goes into the URL and the update request into the JSON body; nothing is
            // read back.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.UpdateMocReport, mocCaseId), JsonConvert.SerializeObject(request), MediaContentType).ConfigureAwait(false);
        }

        public async Task<MocCaseResponse> GetMocReportDetailAsync(string token, string mocCaseId)
        {
            // Fetches one MOC case by id, which fills {0} of MocReportDetail.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.MocReportDetail, mocCaseId), null, null, contentType: "text/xml").ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<MocCaseResponse>(responseString);
        }

        public async Task MocMarkTechnicalArrivalAsync(string token, string mocCaseId)
        {
            // Posts with a null body and a null content type; the case id in the URL is the only
            // data sent.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.MocMarkTechnicalArrival, mocCaseId), null, null).ConfigureAwait(false);
        }

        public async Task<List<MocDetailFileResponse>> GetMocFilesAsync(string token, List<string> filesIds)
        {
            // The file ids are sent as a JSON array, so the list "a", "b" is sent as ["a","b"].
            // The reply is a list of file details.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), Conf.GetMocFiles, JsonConvert.SerializeObject(filesIds), MediaContentType).ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<List<MocDetailFileResponse>>(responseString);
        }

        public async Task<List<AdditionalCrewRequest>> SendAdditionalCrewReportAsync(string token, int crewId, AdditionalCrewRequest request)
        {
            // Posts the request with the crew id in the URL and parses the reply as the crew's
            // current list of additional crew requests.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.AdditionalCrewReport, crewId), JsonConvert.SerializeObject(request), MediaContentType).ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<List<AdditionalCrewRequest>>(responseString);
        }

        public async Task<List<AdditionalCrewRequest>> GetAdditionalCrewRequestAsync(string token, int crewId)
        {
            // Reads the crew's additional crew requests with a GET; the crew id fills {0}.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.GetAdditionalCrewRequest, crewId), null, null, contentType: "text/xml").ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<List<AdditionalCrewRequest>>(responseString);
        }

        public async Task<List<AdditionalCrewRequest>> UpdateAndGetCrewRequestAsync(string token, AdditionalCrewRequest request, int crewId)
        {
            // Posts the changed request and reads back the full updated list in the same call, so
            // no separate fetch is needed afterwards. Note the parameter order: request before
            // crewId.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.UpdateAndGetAdditionalCrewRequest, crewId), JsonConvert.SerializeObject(request), MediaContentType).ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<List<AdditionalCrewRequest>>(responseString);
        }

        public async Task<List<AdditionalCrewRequest>> GetAdditionalCrewManagementAsync(string token, int crewId)
        {
            // Reads the management view of additional crew requests for the crew id.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.GetAdditionalCrewManagementRequest, crewId), null, null, contentType: "text/xml").ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<List<AdditionalCrewRequest>>(responseString);
        }

        public async Task<List<AdditionalCrewRequest>> UpdateAndGetAdditionalCrewManagementAsync(string token, int crewId, AdditionalCrewRequest request)
        {
            // Management counterpart of UpdateAndGetCrewRequestAsync: posts the change, then
            // returns the list parsed from the reply.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), string.Format(Conf.UpdateAndGetAdditionalCrewManagementRequest, crewId), JsonConvert.SerializeObject(request), MediaContentType).ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<List<AdditionalCrewRequest>>(responseString);
        }

        public async Task<OperationResult<WelsaLin.Domain.AdditionalCrew.Seats.ValueObject.Seats>> GetSeatsRequestAsync(string token)
        {
            // Reads seats from version 2. Only contentType is named, so the helper's other
            // optional parameters keep their defaults. Errors come back as OperationResult.Error.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {

                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version2), Conf.SeatsRequest, contentType: "text/xml")
                    .ConfigureAwait(false);
                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<WelsaLin.Domain.AdditionalCrew.Seats.ValueObject.Seats>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<WelsaLin.Domain.AdditionalCrew.Seats.ValueObject.Seats>.Error(ex);
            }
        }
        

        public async Task<OperationResult<IEnumerable<Entities.Request.FlightReport.FlightReportAggregateDto>>> GetFlightReportsAsync(string token, int crewId)
        {
            // Uses the crew reporting API; the crew id fills {0} of GetFlightReports. Exceptions
            // are returned as an error result.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewReportingRequestUri, Version1), string.Format(Conf.GetFlightReports, crewId), contentType: "text/xml");
                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<IEnumerable<Entities.Request.FlightReport.FlightReportAggregateDto>>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<Entities.Request.FlightReport.FlightReportAggregateDto>>.Error(ex);
            }
            
        }

        public async Task<OperationResult<Entities.Request.FlightReport.FlightReportAggregateDto>> SendFlightReportAsync(string token, int crewId, Entities.Request.FlightReport.FlightReportAggregateDto request)
        {
            // Posts the report for the crew id and returns the server's envelope, which holds the
            // saved report.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                var requestJson = JsonConvert.SerializeObject(request);
                var response = await HttpClientHelper
                    .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewReportingRequestUri, Version1), string.Format(Conf.SendFlightReport, crewId), requestJson, MediaContentType)
                    .ConfigureAwait(false);
                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<Entities.Request.FlightReport.FlightReportAggregateDto>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<Entities.Request.FlightReport.FlightReportAggregateDto>.Error(ex);
            }
        }

        public async Task<OperationResult<Entities.Request.FlightReport.FlightReportAggregateDto>> GetFlightReportAsync(string token, Entities.Request.FlightReport.FlightIdDto request)
        {
            // Fetches a single report by posting its identifying FlightIdDto as JSON rather than
            // putting it in the URL.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                var requestJson = JsonConvert.SerializeObject(request);
                var response = await HttpClientHelper
                    .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewReportingRequestUri, Version1), string.Format(Conf.GetFlightReport), requestJson, MediaContentType)
                    .ConfigureAwait(false);
                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<Entities.Request.FlightReport.FlightReportAggregateDto>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<Entities.Request.FlightReport.FlightReportAggregateDto>.Error(ex);
            }
        }
       
        public async Task<OperationResult<Entities.Response.FlightReportConfigurationDto>> GetFlightReportConfigurationAsync(string token)
        {
            // Reads the flight report configuration envelope from the reporting API.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewReportingRequestUri, Version1), string.Format(Conf.GetFlightReportConfiguration), contentType: "text/xml")
                    .ConfigureAwait(false);
                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<Entities.Response.FlightReportConfigurationDto>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<Entities.Response.FlightReportConfigurationDto>.Error(ex);
            }
        }
         
        public async Task<OperationResult<Entities.Request.FlightReport.FlightReportQuestionsDto>> GetFlightReportQuestionsAsync(string token)
        {
            // The configured path is used directly, with no string.Format, so braces in it are
            // sent as they are.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewReportingRequestUri, Version1), Conf.FlightReportQuestions, contentType: "text/xml")
                    .ConfigureAwait(false);
                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<Entities.Request.FlightReport.FlightReportQuestionsDto>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<Entities.Request.FlightReport.FlightReportQuestionsDto>.Error(ex);
            }
        }

        /// <summary>
        /// Gets the additonal crew configuration asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        public async Task<OperationResult<WelsaLin.Domain.AdditionalCrew.ValueObject.AdditionalCrewConfiguration>> GetAdditonalCrewConfigurationAsync(string token)
        {
            // The header is built inside the try here. Configuration comes from version 2 of the
            // crew core API.
            try
            {
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version2), string.Format(Conf.GetAdditionalCrewConfiguration), contentType: "text/xml")
                    .ConfigureAwait(false);
                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<WelsaLin.Domain.AdditionalCrew.ValueObject.AdditionalCrewConfiguration>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<WelsaLin.Domain.AdditionalCrew.ValueObject.AdditionalCrewConfiguration>.Error(ex);
            }
        }

        public async Task<CheckInDelayDto> SendCheckInDelayDtoAsync(CheckInDelayDto request, string token)
        {
            // Posts the delay and returns the DTO the server sends back; failures propagate.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var requestJson = JsonConvert.SerializeObject(request);
            var response = await HttpClientHelper
            .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version1), Conf.SendCheckInDelay, requestJson, MediaContentType).ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<CheckInDelayDto>(responseString);
        }

        /// <summary>
        /// Send Simulator Report
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="token">The token.</param>
        public async Task<OperationResult<SimulatorReportDto>> SendSimulatorReportAsync(SimulatorReportDto report, string token)
        {
            // Posts the simulator report to the reporting API and returns the server's envelope;
            // any exception becomes an error result.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };

            try
            {
                var requestJson = JsonConvert.SerializeObject(report);
                var response = await HttpClientHelper
                    .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewReportingRequestUri, Version1), Conf.SendSimulatorReport, requestJson, MediaContentType);

                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<SimulatorReportDto>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<SimulatorReportDto>.Error(ex);
            }
        }

        /// <summary>
        /// Get Simulator Report Sections
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="trainee">The trainee.</param>
        public async Task<OperationResult<IEnumerable<SimulatorReportSectionDto>>> GetSimulatorReportSectionsAsync(string token, TraineeDto trainee)
        {
            // The trainee is posted as a JSON body, and the sections returned are those for that
            // trainee.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };

            try
            {
                var traineeAsString = JsonConvert.SerializeObject(trainee);
                var response = await HttpClientHelper
                    .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewReportingRequestUri, Version1), Conf.GetSimulatorReportSectionsByTrainee, traineeAsString, MediaContentType);

                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<IEnumerable<SimulatorReportSectionDto>>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<SimulatorReportSectionDto>>.Error(ex);
            }
        }

        /// <summary>
        /// Get Simulator Trainees
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="crewId">The crew identifier.</param>
        /// <param name="token">The token.</param>
        public async Task<OperationResult<IEnumerable<TraineeDto>>> GetSimulatorTraineesByDateTimeAsync(DateTime date, int crewId, string token)
        {
            // Slot {0} of GetSimulatorTrainees takes the crew id and {1} the date as
            // year-month-day, so the template must keep that order.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };

            try
            {
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewReportingRequestUri, Version1), string.Format(Conf.GetSimulatorTrainees, crewId, date.ToString("yyyy-MM-dd")), null, null, MediaContentType);

                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<IEnumerable<TraineeDto>>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<TraineeDto>>.Error(ex);
            }
        }

        /// <summary>
        /// Gets the hop on routes.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="crewId">The crew identifier.</param>
        public async Task<List<HopOnRouteDto>> GetHopOnRoutesAsync(string token, int crewId)
        {
            // Hop-on routes come from the crew control API, with the crew id filling {0}; the
            // result is a plain list and exceptions propagate.
            var headerDictionary = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDictionary, string.Format(Conf.ApiCrewControlUri, Version1), string.Format(Conf.GetHopRoutes, crewId), null, null, MediaContentType).ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<List<HopOnRouteDto>>(responseString);
        }

        /// <summary>
        /// Gets my hop request.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="crewId">The crew identifier.</param>
        public async Task<List<Entities.Response.Hop.HopOnAssignmentResponse>> GetMyHopRequestAsync(string token, int crewId)
        {
            // Reads the crew's own hop-on assignments from the crew control API.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewControlUri, Version1), string.Format(Conf.GetMyHopRequest, crewId), null, null, MediaContentType).ConfigureAwait(false);

            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<List<Entities.Response.Hop.HopOnAssignmentResponse>>(responseString);
        }

        /// <summary>
        /// Requests the hop route.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="request">The request.</param>
        public async Task RequestHopRouteAsync(string token, HopOnRequest request)
        {
            // Posts the serialized hop-on request and reads no response.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            var requestJson = JsonConvert.SerializeObject(request);
            var response = await HttpClientHelper.HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewControlUri, Version1), Conf.RequestAHopRoute, requestJson, MediaContentType).ConfigureAwait(false);
        }


        /// <summary>
        /// Send Handover Report
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="request">The handover.</param>
        public async Task<OperationResult<Entities.Response.Handover.HandoverResponse>> SendHandoverAsync(string token, WelsaLin.Domain.Handover.ValueObject.Handover request)
        {
            // Posts the handover to version 2 of the crew control API and parses the body as a
            // bare HandoverResponse, not an envelope.
            try
            {
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var requestJson = JsonConvert.SerializeObject(request);
                var response = await HttpClientHelper
                    .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewControlUri, Version2), Conf.SendHandover, requestJson, MediaContentType).ConfigureAwait(false);
                var responseString = await response.Content.ReadAsStringAsync();
                // Whatever this deserializes to, including null for a JSON null body, is wrapped
                // as Success. Only a thrown exception produces an error result.
                var savedHandover = JsonConvert.DeserializeObject<Entities.Response.Handover.HandoverResponse>(responseString);
                return OperationResult<Entities.Response.Handover.HandoverResponse>.Success(savedHandover);
            }
            catch (Exception ex)
            {
                return OperationResult<Entities.Response.Handover.HandoverResponse>.Error(ex);
            }
        }


        public async Task<OperationResult<IEnumerable<WelsaLin.Domain.Handover.ValueObject.Category>>> GetHandoverCategories(string token)
        {
            try
            {
                // The body is a bare array of categories, which is wrapped in a Success result
                // here.
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewControlUri, Version1), Conf.GetHandoverCategories, null, null, MediaContentType).ConfigureAwait(false);
                var responseString = await response.Content.ReadAsStringAsync();
                var categories = JsonConvert.DeserializeObject<IEnumerable<WelsaLin.Domain.Handover.ValueObject.Category>>(responseString);
                return OperationResult<IEnumerable<WelsaLin.Domain.Handover.ValueObject.Category>>.Success(categories);
            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<WelsaLin.Domain.Handover.ValueObject.Category>>.Error(ex);
            }
        }


         

        public async Task<OperationResult<IEnumerable<Entities.Response.Handover.HandoverResponse>>> GetHandoverTasksByCategoryId(string token, short categoryId)
        {
            try
            {
                // The short category id fills {0}; the bare list in the reply is wrapped as
                // Success.
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewControlUri, Version1), string.Format(Conf.GetHandoverTaskByCategory, categoryId), null, null, MediaContentType).ConfigureAwait(false);
                var responseString = await response.Content.ReadAsStringAsync();
                var handovers = JsonConvert.DeserializeObject<IEnumerable<Entities.Response.Handover.HandoverResponse>>(responseString);
                return OperationResult<IEnumerable<Entities.Response.Handover.HandoverResponse>>.Success(handovers);
            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<Entities.Response.Handover.HandoverResponse>>.Error(ex);
            }
        }

        public async Task<OperationResult<IEnumerable<Entities.Response.Handover.HandoverResponse>>> GetHandoverTasksByFilterId(string token, WelsaLin.Domain.Handover.ValueObject.Filter filter)
        {
            try
            {
                // The filter is posted as a JSON body, and the matching handovers are wrapped as
                // Success.
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var filterAsString = JsonConvert.SerializeObject(filter);
                var response = await HttpClientHelper
                    .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCrewControlUri, Version1), string.Format(Conf.GetHandoverTaskByFilter), filterAsString, MediaContentType)
                    .ConfigureAwait(false);
                var responseString = await response.Content
                    .ReadAsStringAsync();
                var handovers = JsonConvert.DeserializeObject<IEnumerable<Entities.Response.Handover.HandoverResponse>>(responseString);
                return OperationResult<IEnumerable<Entities.Response.Handover.HandoverResponse>>.Success(handovers);
            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<Entities.Response.Handover.HandoverResponse>>.Error(ex);
            }
        }

        public async Task<OperationResult<IEnumerable<WelsaLin.Domain.Permissions.ValueObject.Functionality>>> GetFunctionalitiesPermissionsAsync(string token, string crewId)
        {
            // Uses the separate permissions API; the crew id fills {0} of
            // FunctionalitiesPermissionsEndPoint.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };

            try
            {
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiPermissionsRequestUri, Version1), string.Format(Conf.FunctionalitiesPermissionsEndPoint, crewId), null, null, MediaContentType).ConfigureAwait(false);

                var responseString = await response.Content.ReadAsStringAsync();
                // The body is read into the client-side OperationResult type, not the framework
                // one the method returns.
                var permissions = JsonConvert.DeserializeObject<DRADAZO.Ops.Mobile.OperationResult.Client.OperationResult<IEnumerable<WelsaLin.Domain.Permissions.ValueObject.Functionality>>>(responseString);
                // ToFrameworkModel converts that client envelope into the framework
                // OperationResult this method declares.
                return permissions.ToFrameworkModel();
            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<WelsaLin.Domain.Permissions.ValueObject.Functionality>>.Error(ex);
            }
        }

        public async Task<OperationResult<IEnumerable<Entities.Response.ResponseBasesDto>>> GetBasesAsync(string token)
        {
            // Reads bases from version 2 of the crew core API inside an OperationResult envelope.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                var response = await HttpClientHelper
                .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCrewCoreRequestUri, Version2), string.Format(Conf.BasesEndPoint), " ", null, contentType: "text/xml").ConfigureAwait(false);
                var responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<IEnumerable<Entities.Response.ResponseBasesDto>>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<Entities.Response.ResponseBasesDto>>.Error(ex);
            }
        }

        /// <summary>
        /// Returns the image bytes, or null on any failure, and never throws. Each call creates and
        /// disposes its own HttpClient, and no auth header is sent.
        /// </summary>
        private async Task<byte[]> DownloadImageFromWebsiteAsync(string url)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    // A null, relative or malformed url throws here; the outer catch logs it and
                    // returns null.
                    var uri = new Uri(url);

                    var response = await httpClient.GetAsync(uri);

                    // Only a success status returns bytes. Any other status falls through to the
                    // warning and a null result.
                    if (response.IsSuccessStatusCode)
                    {
                        return await response.Content.ReadAsByteArrayAsync();
                    }

                    // The warning names the URL but not the status code.
                    _log.Warn($"Error downloading image {url} " );
                    return null;
                }
            }
            catch (Exception ex)
            {
                // The exception text is added to the warning so the cause can be seen in the log.
                _log.Warn($"Error downloading image {url} " + $". Trace:{ex}");
                return null;
            }
        }

        public async Task<OperationResult<WelsaLin.Domain.Calendar.ValueObject.CalendarHtml>> GetCalendarHtmlAsync(string token, int crewId, DateTime begin, DateTime end)
        {
            // Uses the calendar API: the crew id fills {0}, and the begin and end dates fill {1}
            // and {2} as year-month-day, times dropped.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };

            try
            {
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCalendarRequestUri, Version1), string.Format(Conf.PersonalCrewSchedule, crewId, begin.ToString("yyyy-MM-dd"), end.ToString("yyyy-MM-dd")), null, null, MediaContentType).ConfigureAwait(false);
                var responseString = await response.Content
                    .ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<WelsaLin.Domain.Calendar.ValueObject.CalendarHtml>>(responseString);
            }
            catch (Exception ex)
            {
                return OperationResult<WelsaLin.Domain.Calendar.ValueObject.CalendarHtml>.Error(ex);
            }
        }

        public async Task<OperationResult<WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject.CabinAnnualRouteCheckEvaluation>> SendCabinAnnualRouteCheckEvaluationAsync(string token, WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject.CabinAnnualRouteCheckEvaluation request)
        {
            try
            {
                // Posts the evaluation to the cabin annual route check API.
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var requestAsString = JsonConvert.SerializeObject(request);
                var response = await HttpClientHelper
                    .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCabinArckRequestUri, Version1), Conf.SendCabinArckReports, requestAsString, MediaContentType)
                    .ConfigureAwait(false);
                var responseAsString = await response.Content.ReadAsStringAsync();
                // The server answers with OperationResult<bool>; only its success flag, warnings
                // and errors are used, and its bool value is not.
                var operationResult = JsonConvert.DeserializeObject<OperationResult<bool>>(responseAsString);

                // On success the evaluation that was sent is returned, with the server's warnings.
                // On failure only the server's errors are kept. If the body parses to null,
                // reading IsSuccess throws, and the catch returns Error(ex).
                return operationResult.IsSuccess
                    ? OperationResult<WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject.CabinAnnualRouteCheckEvaluation>.Success(request, operationResult.Warnings)
                    : OperationResult<WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject.CabinAnnualRouteCheckEvaluation>.Error(operationResult.Errors);
            }
            catch (Exception ex)
            {
                return OperationResult<WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject.CabinAnnualRouteCheckEvaluation>.Error(ex);
            }
        }

        public async Task<OperationResult<IEnumerable<Entities.Response.CabinAnualRouteCheck.SectionResponse>>> GetCabinAnnualRouteCheckSectionsAsync(string token)
        {
            try
            {
                // Reads route check sections from the same cabin API that
                // SendCabinAnnualRouteCheckEvaluationAsync posts to.
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCabinArckRequestUri, Version1), Conf.GetCabinArckSections, null, null, MediaContentType)
                    .ConfigureAwait(false);
                var responseAsString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<IEnumerable<Entities.Response.CabinAnualRouteCheck.SectionResponse>>>(responseAsString);
            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<Entities.Response.CabinAnualRouteCheck.SectionResponse>>.Error(ex);
            }
        }

        public async Task<OperationResult<IEnumerable<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.SectionCcic>>> GetCabinCrewImprovementCheckSectionsAsync(string token)
        {
            try
            {
                // Uses the cabin CIC API. As in GetFunctionalitiesPermissionsAsync, the body is
                // read into the client envelope type.
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var response = await HttpClientHelper
                    .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiCabinCicRequestUri, Version1), Conf.GetCabinCicSections, null, null, MediaContentType)
                    .ConfigureAwait(false);
                var responseAsString = await response.Content.ReadAsStringAsync();
                // ToFrameworkModel converts the client envelope into the framework OperationResult
                // returned here.
                var operationResult = JsonConvert.DeserializeObject<DRADAZO.Ops.Mobile.OperationResult.Client.OperationResult<IEnumerable<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.SectionCcic>>>(responseAsString);
                return operationResult.ToFrameworkModel();

            }
            catch (Exception ex)
            {
                return OperationResult<IEnumerable<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.SectionCcic>> .Error(ex);
            }
        }

        public async Task<OperationResult<WelsaLin.Domain.MedicalManagement.ValueObject.MedicalConfiguration>> GetMedicalConfigurationAsync(string token, string country, int crewId)
        {
            // The country fills {0} and the crew id {1} of MedicalLeavesConfiguration.
            var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
            try
            {
                var response = await HttpClientHelper
                   .HttpGetRequestAsync(headerDic, string.Format(Conf.ApiMedicalLeaves, Version1), string.Format(Conf.MedicalLeavesConfiguration, country, crewId), null, null, MediaContentType)
                   .ConfigureAwait(false);
                var responseAsString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<WelsaLin.Domain.MedicalManagement.ValueObject.MedicalConfiguration>>(responseAsString);
            }
            catch (Exception ex)
            {
                return OperationResult<WelsaLin.Domain.MedicalManagement.ValueObject.MedicalConfiguration>.Error(ex);
            }
        }

        public async Task<OperationResult<bool>> SendMedicalLeaveAsync(string token, CreateMedicalLeaveRequest medicalLeave)
        {
            try
            {
                // Posts the new leave and returns the server's OperationResult<bool> unchanged;
                // exceptions become Error.
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var requestAsString = JsonConvert.SerializeObject(medicalLeave);
                var response = await HttpClientHelper
                   .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiMedicalLeaves, Version1), Conf.MedicalLeavesCreate, requestAsString, MediaContentType)
                   .ConfigureAwait(false);
                var responseAsString = await response.Content
                                                .ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<bool>>(responseAsString);
            }
            catch (Exception ex)
            {
                return OperationResult<bool>.Error(ex);
            }
        }

        public async Task<OperationResult<bool>> UpdateMedicalLeaveAsync(string token, UpdateMedicalLeaveRequest medicalLeave)
        {
            try
            {
                // Same as SendMedicalLeaveAsync but posts to the update endpoint.
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var requestAsString = JsonConvert.SerializeObject(medicalLeave);
                var response = await HttpClientHelper
                   .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiMedicalLeaves, Version1), Conf.MedicalLeavesUpdate, requestAsString, MediaContentType)
                   .ConfigureAwait(false);
                var responseAsString = await response.Content
                                                .ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<bool>>(responseAsString);
            }
            catch (Exception ex)
            {
                return OperationResult<bool>.Error(ex);
            }
        }

        public async Task<OperationResult<bool>> DischargeMedicalLeaveAsync(string token, DischargeMedicalLeaveRequest medicalLeave)
        {
            try
            {
                // Same flow, posting to the discharge endpoint.
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var requestAsString = JsonConvert.SerializeObject(medicalLeave);
                var response = await HttpClientHelper
                   .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiMedicalLeaves, Version1), Conf.MedicalLeavesDischarge, requestAsString, MediaContentType)
                   .ConfigureAwait(false);
                var responseAsString = await response.Content
                                                .ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OperationResult<bool>>(responseAsString);
            }
            catch (Exception ex)
            {
                return OperationResult<bool>.Error(ex);
            }
        }
        
        public async Task<OperationResult<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.CabinCrewImprovementCheckEvaluation>> SendCabinCrewImprovementCheckEvaluationAsync(string token, WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.CabinCrewImprovementCheckEvaluation request)
        {
            try
            {
                // Posts the evaluation to the cabin CIC API and, like the route check method,
                // returns the request that was sent rather than any server copy.
                var headerDic = new Dictionary<string, string> { { "Authorization", $"Bearer {token}" } };
                var requestAsString = JsonConvert.SerializeObject(request);
                var response = await HttpClientHelper
                    .HttpPostRequestAsync(headerDic, string.Format(Conf.ApiCabinCicRequestUri, Version1), Conf.SendCabinCicReports, requestAsString, MediaContentType)
                    .ConfigureAwait(false);
                var responseAsString = await response.Content.ReadAsStringAsync();
                // The body is read into the client envelope and converted straight away, so the
                // checks below use framework properties.
                var operationResult = JsonConvert.DeserializeObject<DRADAZO.Ops.Mobile.OperationResult.Client.OperationResult<bool>>(responseAsString).ToFrameworkModel();

                // Success returns the request with the server's warnings; failure returns only the
                // server's errors.
                return operationResult.IsSuccess
                    ? OperationResult<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.CabinCrewImprovementCheckEvaluation>.Success(request, operationResult.Warnings)
                    : OperationResult<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.CabinCrewImprovementCheckEvaluation>.Error(operationResult.Errors);
            }
            catch (HttpClientApiException ex)
            {
                // An HttpClientApiException carries the error response body, which is read here as
                // a Problem and converted into a failed result. C# requires this more specific
                // catch to come before the general Exception catch below.
                try
                {
                    return ProblemExtensions.ToOperaionResult<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.CabinCrewImprovementCheckEvaluation>(JsonConvert.DeserializeObject<Problem>(ex.ResponseBody));
                }
                catch (Exception) {
                    // If the body cannot be read as a Problem, for example because it is not JSON
                    // or is null, the original HttpClientApiException is returned instead of the
                    // parsing error.
                    return OperationResult<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.CabinCrewImprovementCheckEvaluation>.Error(ex);
                }
            }
            catch (Exception ex)
            {
                // Every other exception, including network and JSON errors outside an
                // HttpClientApiException, becomes a plain error result.
                return OperationResult<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.CabinCrewImprovementCheckEvaluation>.Error(ex);
            }
        }
        #endregion //POST
        #endregion
    }
}
