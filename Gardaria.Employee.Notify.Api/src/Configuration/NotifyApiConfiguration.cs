/*
 * Supplies the request addresses for a remote web API: two base addresses come from the
 * configuration service once, at construction. The Api*Uri getters rebuild a versioned base from
 * ApiSolbenexNotifyEndPoint on every read, so setting that one property moves all of them at once.
 * The remaining properties are fixed path templates with positional placeholders for
 * string.Format. API templates have no leading slash, which fits the trailing slash on the bases.
 * Static-content paths start with a slash.
 */
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Notify.Api.Configuration
{
    /// <summary>
    /// Most members are virtual so a subclass can override single addresses. DeferredsEndPoint,
    /// CabinFlightsListEndPoint, TechnicalFlightsListEndPoint and every member from
    /// GetMocEstimatedWaitingTime onward are not virtual and cannot be overridden.
    /// </summary>
    public class NotifyApiConfiguration : INotifyApiConfiguration
    {
        /// <summary>
        /// Both base addresses are read once here, so a later change to the configuration service
        /// is not seen unless ApiSolbenexNotifyEndPoint is set again.
        /// </summary>
        public NotifyApiConfiguration(IConfigurationService config)
        {
            // A null config or config.Config throws NullReferenceException here, during
            // construction. A null NotifyEndPoint does not throw: string concatenation treats null
            // as empty, so every Api*Uri getter then returns only its path, starting at "/".
            ApiSolbenexNotifyEndPoint = config.Config.NotifyEndPoint;
            StaticContentSolbenexNotifyEndPoint = config.Config.StaticContentEndPoint;
        }

        /// <summary>
        /// Get-only, so it keeps the value read in the constructor for the object's lifetime.
        /// </summary>
        public string StaticContentSolbenexNotifyEndPoint { get; }
        /// <summary>
        /// The setter is also declared on the interface, so any holder of INotifyApiConfiguration
        /// can repoint every Api*Uri getter; the new value is used on the next read.
        /// </summary>
        public string ApiSolbenexNotifyEndPoint { get; set; }
        /// <summary>
        /// The {0} is the API version, e.g. Format(uri, "1") gives base +
        /// "/Gardaria.GardariaUp.WebAPI/api/v1/crew-calendar/". The trailing slash lets a relative
        /// path from below be appended directly.
        /// </summary>
        public virtual string ApiCalendarRequestUri { get => ApiSolbenexNotifyEndPoint + "/Gardaria.GardariaUp.WebAPI/api/v{0}/crew-calendar/"; }
        /// <summary>
        /// Same pattern as the calendar URI, with only the last segment differing, here "carck/";
        /// the string is concatenated anew on each get rather than cached.
        /// </summary>
        public virtual string ApiCabinArckRequestUri { get => ApiSolbenexNotifyEndPoint + "/Gardaria.GardariaUp.WebAPI/api/v{0}/carck/"; }
        public virtual string ApiCabinCicRequestUri { get => ApiSolbenexNotifyEndPoint + "/Gardaria.GardariaUp.WebAPI/api/v{0}/ccic/"; }
        /// <summary>
        /// Despite the CrewCore name, this base ends in the "notify/" segment.
        /// </summary>
        public virtual string ApiCrewCoreRequestUri { get => ApiSolbenexNotifyEndPoint + "/Gardaria.GardariaUp.WebAPI/api/v{0}/notify/"; }
        public virtual string ApiPermissionsRequestUri { get => ApiSolbenexNotifyEndPoint + "/Gardaria.GardariaUp.WebAPI/api/v{0}/permissions/"; }
        public virtual string ApiDeferredRequestUri { get => ApiSolbenexNotifyEndPoint + "/Gardaria.GardariaUp.WebAPI/api/v{0}/deferred/"; }
        public virtual string ApiCrewReportingRequestUri { get => ApiSolbenexNotifyEndPoint + "/Gardaria.GardariaUp.WebAPI/api/v{0}/crew-reporting/"; }
        public virtual string ApiCrewControlUri { get => ApiSolbenexNotifyEndPoint + "/Gardaria.GardariaUp.WebAPI/api/v{0}/crew-control/"; }
        public virtual string ApiMedicalLeaves { get => ApiSolbenexNotifyEndPoint + "/Gardaria.GardariaUp.WebAPI/api/v{0}/medical-leaves/"; }
        /// <summary>
        /// Path without host; it is joined with StaticContentSolbenexNotifyEndPoint, not with the
        /// API address.
        /// </summary>
        public virtual string AccidentHelpImage => "/mobile/vlgnotify/Images/AccidenteLaboral.jpg";
        public virtual string AirportsEndPoint => "airports";
        public virtual string AircraftsEndPoint => "aircrafts";
        public virtual string AircraftTypesEndPoint => "aircrafts/types";
        /// <summary>
        /// The $ prefix applies only to the first literal. The {0} in the verbatim string is not
        /// interpolated, so it stays a placeholder for a later string.Format, like the other bases.
        /// </summary>
        public virtual string ApiCheckInRequestUri { get => $"{ApiSolbenexNotifyEndPoint}" + @"/Gardaria.GardariaUp.WebAPI/api/v{0}/aims/"; }
        /// <summary>
        /// Relative template: string.Format(CrewEndPoint, "123") gives "crew/123".
        /// </summary>
        public virtual string CrewEndPoint => "crew/{0}";
        public virtual string SendEmailEndPoint => "email-message";
        public virtual string TrainingQualificationsEndPoint => "crew-qualifications/{0}";
        public virtual string CrewPhotoEndPoint => "crew-photo";
        public virtual string CrewRankTypesEndPoint => "crew-rank-type";
        public virtual string SendErrorReportEndPoint => "error-reports";
        public virtual string LogErrorsEndPoint => "log-errors";
        public virtual string LogErrorEndPoint => "report-utilities/log/errors/current/save";
        public virtual string LineCheckReportEndPoint => "linecheck-reports";
        public virtual string VibrationReportEndPoint => "vibration-reports";
        public virtual string IsoReportIncidentTypes => "iso-reports/incidentTypes";
        public virtual string LineCheckQualificationsEndPoint => "linecheck-reports/qualifications";
        public virtual string LineCheckQuestionEndPoint => "linecheck-question/questions";
        public virtual string BasesEndPoint => "bases";
        public virtual string SharedScheduleEndPoint => "shared-schedule";
        public virtual string FilesEndPoint => "files";
        public virtual string FilesWithParamEndPoint => "files/{0}";
        public virtual string FlightsListEndPoint => "flights/{0}";
        /// <summary>
        /// Needs three format arguments; string.Format with fewer throws FormatException, while
        /// extra arguments are ignored.
        /// </summary>
        public virtual string FlightsListFilterEndPoint => "flights/{0}/{1}/{2}";
        public virtual string QualificationCard => "qualificationCard/{0}";
        public virtual string FlightsListCrewEndPoint => "crewInFlight/{0}/{1}/{2}/{3}";
        /// <summary>
        /// Five placeholders, {0} to {4}, so five format arguments are required.
        /// </summary>
        public virtual string FlightListDetailEndPoint => "rotationDetails/{0}/{1}/{2}/{3}/{4}";
        /// <summary>
        /// Static-content path with a leading slash, like AccidentHelpImage.
        /// </summary>
        public virtual string CommonDiseaseHelpImage => "/mobile/vlgnotify/Images/CommonDisease.jpg";
        public virtual string OutOfWorkAccidentHelpImage => "/mobile/vlgnotify/Images/AccidenteFueraLaboral.jpg";
        public virtual string PrivacyPolicySimulator => "/mobile/vlgnotify/Files/PrivacyPolicySimulator.pdf";
        public virtual string SimReportEndPoint => "sim-reports";
        public virtual string ExcessActivityReportEndPoint => "excessActivity-reports";
        public virtual string SimPilotsEndPoint => "crew-in-training/sim/{0}";
        public virtual string ReportVisibilityEndPoint => "permissions/{0}";
        public virtual string SimQuestionsEndPoint => "sim-reports/questions/{0}";
        /// <summary>
        /// Made only of placeholders, with no fixed segment: string.Format(DeferredsEndPoint, "a",
        /// "b", "c") gives "a/b/c".
        /// </summary>
        public string DeferredsEndPoint => "{0}/{1}/{2}";
        public virtual string ReportMigratedEndPoint => "coruson-migrated";
        /// <summary>
        /// Plain path with no placeholder; string.Format is not needed before use.
        /// </summary>
        public string CabinFlightsListEndPoint => "flights-cabin";
        public string TechnicalFlightsListEndPoint => "flights-technical";
        public virtual string CheckIn => "check-in/{0}";

        public string GetMocEstimatedWaitingTime => "moc-waiting-time/{0}";
        public string SendMocReport => "moc-reports";
        public string GetMocData => "mocReportData/{0}";
        public string GetMocList => "crew-daily-incidences/{0}";
        public string UpdateMocReport => "moc-reports/update/{0}";
        public string MocReportDetail => "mocReportCaseNumberDetail/{0}";
        public string MocMarkTechnicalArrival => "moc-reports/technicianArrival/{0}";
        public string GetMocFiles => "moc-reports/report-files";
        /// <summary>
        /// Same template text as GetAdditionalCrewRequest, so both give the same path for the same
        /// argument.
        /// </summary>
        public string AdditionalCrewReport => "additionalcrew-reports/{0}";
        public string GetAdditionalCrewRequest => "additionalcrew-reports/{0}";
        /// <summary>
        /// The management variant below differs only by the extra "management/" segment.
        /// </summary>
        public string UpdateAndGetAdditionalCrewRequest => "additionalcrew-reports/update-get-crew-reports/{0}";
        public string GetAdditionalCrewManagementRequest => "additionalcrew-reports/management/{0}";
        public string UpdateAndGetAdditionalCrewManagementRequest => "additionalcrew-reports/management/update-get-crew-reports/{0}";
        public string SeatsRequest => "additionalcrew-reports/seats";
        public string GetFlightReports => "flight-report/crews/{0}/reports";
        public string SendFlightReport => "flight-report/crews/{0}/reports/current/save";
        public string GetFlightReport => "flight-report/flight-id/current/reports";
        public string FlightReportQuestions => "flight-report/questions";
        public string GetFlightReportConfiguration => "flight-report/configuration";
        public string GetAdditionalCrewConfiguration => "additionalcrew-configuration";
        public string SendCheckInDelay => "crew-checkin-delay";
        public string SendSimulatorReport => "simulator-report/reports/current/insert";
        public string GetSimulatorReportSections => "simulator-report/questions";
        public string GetSimulatorReportSectionsByTrainee => "simulator-report/trainees/current/questions";
        /// <summary>
        /// Two placeholders: {0} precedes the fixed "Date" segment and {1} follows it.
        /// </summary>
        public string GetSimulatorTrainees => "trainees/{0}/Date/{1}/trainees";
        public string GetHopRoutes => "hop-on/{0}";
        public string SendHandover => "handover/task";
        public string GetHandoverCategories => "handover/category";
        public string GetHandoverTaskByCategory => "handover/task/category/{0}";
        public string GetHandoverTaskByFilter => "handover/task/filter";
        public string GetMyHopRequest => "hop-on/crew-requests/{0}";
        public string RequestAHopRoute => "hop-on";
        public string FunctionalitiesPermissionsEndPoint => "functionalities/crew/{0}";
        /// <summary>
        /// Three placeholders, taken in the order crew, from, to as they appear in the path.
        /// </summary>
        public string PersonalCrewSchedule => "pdf/crew/{0}/from/{1}/to/{2}";

        /// <summary>
        /// Calendar templates carry no placeholders.
        /// </summary>
        public string GetCalendarTechnical => "get-technical-crew-schedule";
        public string GetCalendarCabin => "get-cabin-crew-schedule";
        public string GetCalendarPhotos => "get-crew-photo";

        /// <summary>
        /// Identical text to SendCabinCicReports; the template alone does not tell the two apart.
        /// </summary>
        public string SendCabinArckReports => "reports/current/save";
        public string GetCabinArckSections => "sections";

        /// <summary>
        /// Two placeholders: {0} after "countries", {1} after "crews".
        /// </summary>
        public string MedicalLeavesConfiguration => "configurations/countries/{0}/crews/{1}";
        public string MedicalLeavesCreate => "create";
        public string MedicalLeavesUpdate => "update";
        public string MedicalLeavesDischarge => "discharge";

        /// <summary>
        /// Same text as SendCabinArckReports, and GetCabinCicSections matches GetCabinArckSections.
        /// </summary>
        public string SendCabinCicReports => "reports/current/save";
        public string GetCabinCicSections => "sections";
    }
}
