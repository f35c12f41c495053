/*
 * Declares the asynchronous contract for calling the notify API. It covers schedule, flight and
 * crew lookups, report submissions, MOC cases, additional crew, flight reports, simulator
 * sessions, hop-on routes, handover, calendar, cabin checks and medical leave. Every member takes
 * a string token, but some put it first and others last, so each call must follow its own
 * signature. Results come as bare DTOs, arrays or lists, as DTOs wrapped in OperationResult, or as
 * a plain Task when nothing is returned. The interface holds no state and sets no order of calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew;
using Gardaria.Employee.Notify.Api.Entities.Request.FlightReport;
using Gardaria.Employee.Notify.Api.Entities.Request.Hop;
using Gardaria.Employee.Notify.Api.Entities.Request.ManagementMedicalLeave;
using Gardaria.Employee.Notify.Api.Entities.Request.SIMRequest;
using Gardaria.Employee.Notify.Api.Entities.Request.Simulator;
using Gardaria.Employee.Notify.Api.Entities.Request.Vibration_Request;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Api.Entities.Response.CabinAnualRouteCheck;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight;
using Gardaria.Employee.Notify.Api.Entities.Response.Handover;
using Gardaria.Employee.Notify.Api.Entities.Response.Hop;
using Gardaria.Employee.Notify.Api.Entities.Response.Moc;
using Gardaria.Employee.Notify.Api.Entities.Response.Permissions;
using Gardaria.Employee.Notify.Api.Entities.Response.Simulator;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.DataModel.Old;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.AdditionalCrew.Seats.ValueObject;
using WelsaLin.Domain.AdditionalCrew.ValueObject;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using WelsaLin.Domain.Calendar.ValueObject;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Domain.Handover.ValueObject;
using WelsaLin.Domain.MedicalManagement.ValueObject;
using WelsaLin.Domain.Permissions.ValueObject;
using WelsaLin.Domain.QualificationCard.ValueObject;

namespace Gardaria.Employee.Notify.Api.Contracts
{
    /// <summary>
    /// Consumers depend on this abstraction rather than a concrete client, so any implementation
    /// must honour each signature exactly, including its parameter order and its choice between
    /// wrapped and bare results.
    /// </summary>
    public interface INotifyApiHandler
    {
        Task<ResponseSharedScheduleDto> GetSharedScheduleAsync(SharedScheduleInformationRequest request,
            string token);


        /// <summary>
        /// Takes a single DateTime, despite the parameter name request. It returns the same
        /// ResponseOldFlight array type as GetFlightInformationByFilterAsync, so both results can
        /// be handled by the same code.
        /// </summary>
        Task<ResponseOldFlight[]> GetFightInformationAsync(DateTime request,
            string token);

        /// <summary>
        /// Shares its input type with GetTechnicalFlightsAsync, so one collection of
        /// FlightInfoRequest can be sent to either. The results differ: this one returns the
        /// cabin-extended flight type.
        /// </summary>
        Task<ResponseFlightExtendedCabin[]> GetCabinFlightsAsync(IEnumerable<FlightInfoRequest> request,
            string token);

        /// <summary>
        /// Uses the same CrewPhotosRequest as GetCrewPhotosAsync below, but wraps the photos in
        /// OperationResult as an IEnumerable. The other member returns a bare array, so callers
        /// choose by whether they inspect an OperationResult.
        /// </summary>
        Task<OperationResult<IEnumerable<ResponseCrewPhotosDto>>> GetPhotosCrewAsync(CrewPhotosRequest request,
            string token);

        Task<ResponseFlightExtendedTechnical[]> GetTechnicalFlightsAsync(IEnumerable<FlightInfoRequest> request,
            string token);

        Task<ResponseCrewPhotosDto[]> GetCrewPhotosAsync(CrewPhotosRequest request,
            string token);
        Task<ResponseFlightDetailInformationDto> GetFlightDetailInformationAsync(FlightDetailInformationRequest request, string token);
        Task<ResponseTripDetailDto[]> GetFlightTripDetailAsync(FlightTripDetailRequest request,
            string token);

        Task<ResponseOldFlight[]> GetFlightInformationByFilterAsync(FlightInformationByFilterRequest request,
            string token);

        Task SendMessagesAsync(SendMessageRequest request,
            string token);

        /// <summary>
        /// The payload is a plain string, as in SendSimReportAsync and
        /// SendExcessActivityReportAsync. The compiler therefore checks none of its structure,
        /// unlike the typed VibrationReportRequest that SendVibrationReportAsync takes.
        /// </summary>
        Task SendLineCheckReportAsync(string request,
            string token);

        Task SendVibrationReportAsync(VibrationReportRequest request,
            string token);

        Task SendSimReportAsync(string request,
            string token);

        Task SendExcessActivityReportAsync(string request,
            string token);

        Task<OperationResult<List<ResponseLineCheckQuestion>>> GetLineCheckQuestionsAsync(string token);

        Task<OperationResult<QualificationCard>> GetQualificationCardAsync(string crewId, string token);

        List<ResponsePhoneNumbers> GetPhoneNumbersAsync(string token);

        /// <summary>
        /// The content arrives as an already-built MemoryStream together with a name, a file name
        /// and a guid passed as a string. The result is a string, as with SendDbAsync.
        /// </summary>
        Task<string> SendImageAsync(string name,
            string fileName,
            MemoryStream content,
            string guid,
            string token);

        Task SendErrorReportAsync(ErrorReportRequest errorReport,
            string token);

        Task SendLogErrorsAsync(
            LogErrorsRequest errorReport,
            string token);

        /// <summary>
        /// The fully qualified type name pins the DTO to the Entities.Request namespace among the
        /// many namespaces imported here.
        /// </summary>
        Task SendLogErrorAsync(
            Entities.Request.LogErrorDto errorReport,
            string token);

        Task<string> SendDbAsync(
            string fileName,
            MemoryStream content,
            string token);

        Task<ResponseCrewInfo> GetCrewInfoAsync(string username, string token);
        Task<List<ResponseCrewMemberInTraining>> GetSimPilotsAsync(DateTime date, string token);

        /// <summary>
        /// Takes the token first and the crew id second, and both are strings. Passing the
        /// arguments in the wrong order compiles without error.
        /// </summary>
        Task<ResponsePermissions> GetPermissionsAsync(string token, string crewId);
        Task<List<QuestionSimRequest>> GetSimQuestionsAsync(string token);

        Task<OperationResult<ResponseCalendar>> GetCalendarCabinAsync(CalendarRequest request, string token);

        Task<OperationResult<ResponseCalendar>> GetCalendarTechnicalAsync(CalendarRequest request, string token);

        /// <summary>
        /// Takes the crew id as an int, while GetQualificationCardAsync and
        /// GetFunctionalitiesPermissionsAsync take it as a string. Callers holding one form must
        /// convert it for the other.
        /// </summary>
        Task<ResponseCheckIn> DoSignatureAsync(int crewId, string token);

        Task<MocEstimatedWaitingTime> GetMocEstimatedWaitingTimeAsync(string station, string token);

        Task SendMocReportAsync(MocReport report, string token);

        Task<ResponseMocData> GetMocDataAsync(int crewId, string token);

        /// <summary>
        /// Takes the token before crewId, while the neighbouring GetMocDataAsync takes crewId
        /// first. Most MOC case members below take the token first and identify the case with a
        /// string mocCaseId.
        /// </summary>
        Task<ResponseMocList> GetMocListAsync(string token, int crewId);

        Task UpdateMocReportAsync(string token, string mocCaseId, MocUpdateRequest request);

        Task<MocCaseResponse> GetMocReportDetailAsync(string token, string mocCaseId);

        Task MocMarkTechnicalArrivalAsync(string token, string mocCaseId);

        Task<List<MocDetailFileResponse>> GetMocFilesAsync(string token, List<string> filesIds);

        Task<List<AdditionalCrewRequest>> SendAdditionalCrewReportAsync(string token, int crewId,
            AdditionalCrewRequest request);

        Task<List<AdditionalCrewRequest>> GetAdditionalCrewRequestAsync(string token, int crewId);

        /// <summary>
        /// The request comes before crewId here. UpdateAndGetAdditionalCrewManagementAsync puts
        /// crewId before the request, and the int and object types keep an accidental swap from
        /// compiling.
        /// </summary>
        Task<List<AdditionalCrewRequest>> UpdateAndGetCrewRequestAsync(string token,
            AdditionalCrewRequest request, int crewId);

        Task<List<AdditionalCrewRequest>> GetAdditionalCrewManagementAsync(string token, int crewId);

        Task<List<AdditionalCrewRequest>> UpdateAndGetAdditionalCrewManagementAsync(string token, int crewId,
            AdditionalCrewRequest request);

        Task<OperationResult<Seats>> GetSeatsRequestAsync(string token);

        Task<OperationResult<IEnumerable<FlightReportAggregateDto>>> GetFlightReportsAsync(string token,
            int crewId);

        Task<OperationResult<FlightReportAggregateDto>> SendFlightReportAsync(string token, int crewId,
            FlightReportAggregateDto request);

        Task<OperationResult<FlightReportAggregateDto>> GetFlightReportAsync(string token,
            FlightIdDto request);

        Task<OperationResult<FlightReportQuestionsDto>> GetFlightReportQuestionsAsync(string token);

        Task<OperationResult<Entities.Response.FlightReportConfigurationDto>> GetFlightReportConfigurationAsync(
            string token);

        Task<OperationResult<AdditionalCrewConfiguration>> GetAdditonalCrewConfigurationAsync(string token);

        /// <summary>
        /// Takes and returns the same request-namespace CheckInDelayDto, which is qualified to keep
        /// that type distinct.
        /// </summary>
        Task<Entities.Request.CheckInDelayDto> SendCheckInDelayDtoAsync(Entities.Request.CheckInDelayDto request,
            string token);

        Task<OperationResult<SimulatorReportDto>> SendSimulatorReportAsync(SimulatorReportDto report,
            string token);
        Task<OperationResult<IEnumerable<SimulatorReportSectionDto>>> GetSimulatorReportSectionsAsync(
            string token, TraineeDto trainee);
        /// <summary>
        /// The date and crewId come first and the token last, the reverse of most members that
        /// follow.
        /// </summary>
        Task<OperationResult<IEnumerable<TraineeDto>>> GetSimulatorTraineesByDateTimeAsync(DateTime date,
            int crewId,  string token);

        Task<List<HopOnRouteDto>> GetHopOnRoutesAsync(string token, int crewId);
        Task RequestHopRouteAsync(string token, HopOnRequest request);

        Task<List<HopOnAssignmentResponse>> GetMyHopRequestAsync(string token, int crewId);

        Task<OperationResult<IEnumerable<Functionality>>> GetFunctionalitiesPermissionsAsync(string token, string crewId);

        Task<OperationResult<IEnumerable<ResponseBasesDto>>> GetBasesAsync(string token); 

        /// <summary>
        /// The airport type is reached through its versioned v1 namespace, so the result is tied to
        /// that version of ResponseAirport.
        /// </summary>
        Task<OperationResult<Entities.Response.ResponseAirport.v1.ResponseAirport[]>> GetAirportsAsync(string token); 

        Task<OperationResult<Aircraft[]>> GetAircraftsAsync(string token);
        Task<OperationResult<AircraftType[]>> GetAircraftTypesAsync(string token);

        Task<OperationResult<IEnumerable<ResponseCrewRankTypesDto>>> GetRankTypesAsync(string token);
        Task<OperationResult<HandoverResponse>> SendHandoverAsync(string token, Handover request);

        Task<OperationResult<IEnumerable<Category>>> GetHandoverCategories(string token);
        /// <summary>
        /// Offers one of two ways to list handover tasks: by a short category id, or by a Filter
        /// through GetHandoverTasksByFilterId. Both wrap an IEnumerable of HandoverResponse.
        /// </summary>
        Task<OperationResult<IEnumerable<HandoverResponse>>> GetHandoverTasksByCategoryId(string token, short categoryId);
        Task<OperationResult<IEnumerable<HandoverResponse>>> GetHandoverTasksByFilterId(string token, Filter filter);
        /// <summary>
        /// Takes the period as separate begin and end DateTimes for one crew id and returns the
        /// calendar as a CalendarHtml wrapped in OperationResult.
        /// </summary>
        Task<OperationResult<CalendarHtml>> GetCalendarHtmlAsync(string token, int crewId, DateTime begin, DateTime end);

        Task<OperationResult<CabinAnnualRouteCheckEvaluation>> SendCabinAnnualRouteCheckEvaluationAsync(string token,
            CabinAnnualRouteCheckEvaluation request);

        Task<OperationResult<CabinCrewImprovementCheckEvaluation>> SendCabinCrewImprovementCheckEvaluationAsync(
            string token, CabinCrewImprovementCheckEvaluation request);

        Task<OperationResult<IEnumerable<SectionResponse>>> GetCabinAnnualRouteCheckSectionsAsync(
            string token);

        /// <summary>
        /// Takes the country as a string together with the crew id. The returned
        /// MedicalConfiguration is wrapped in OperationResult like the medical leave members that
        /// follow.
        /// </summary>
        Task<OperationResult<MedicalConfiguration>> GetMedicalConfigurationAsync(
            string token, string country, int crewId);

        /// <summary>
        /// Creating, updating and discharging a medical leave each take their own request type, and
        /// each reports its outcome as an OperationResult of bool.
        /// </summary>
        Task<OperationResult<bool>> SendMedicalLeaveAsync(string token,
            CreateMedicalLeaveRequest medicalLeave);

        Task<OperationResult<bool>> UpdateMedicalLeaveAsync(string token,
            UpdateMedicalLeaveRequest medicalLeave);

        Task<OperationResult<bool>> DischargeMedicalLeaveAsync(string token,
            DischargeMedicalLeaveRequest medicalLeave);

        Task<OperationResult<IEnumerable<SectionCcic>>> GetCabinCrewImprovementCheckSectionsAsync(
            string token);
    }
}
