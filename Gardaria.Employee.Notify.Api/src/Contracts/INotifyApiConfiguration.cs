/*
 * Declares the address surface that consumers see: versioned base URIs with a {0} version
 * placeholder, relative path templates for string.Format, and static-content paths.
 * ApiSolbenexNotifyEndPoint is the only writable member. Changing it through this interface
 * changes every base URI the implementation builds from it.
 */
namespace Gardaria.Employee.Notify.Api.Contracts
{
    public interface INotifyApiConfiguration
    {
        /// <summary>
        /// Writable, unlike every other member here; in NotifyApiConfiguration each Api*Uri getter
        /// reads this value on each call.
        /// </summary>
        string ApiSolbenexNotifyEndPoint { get;  set;}
        /// <summary>
        /// The Api*-prefixed members return base URIs that still hold a {0} version placeholder and
        /// end with a slash.
        /// </summary>
        string ApiCrewCoreRequestUri { get; }
        string ApiCalendarRequestUri { get; }
        string ApiCabinArckRequestUri { get; }
        string ApiPermissionsRequestUri { get; }
        string ApiCrewReportingRequestUri { get; }
        string ApiCrewControlUri { get; }
        string ApiMedicalLeaves { get; }
        /// <summary>
        /// Static-content paths start with "/", unlike the API templates, which have none.
        /// </summary>
        string AccidentHelpImage { get; }
        string AirportsEndPoint { get; }
        string AircraftsEndPoint { get; }
        string AircraftTypesEndPoint { get; }
        string BasesEndPoint { get; }
        string ApiDeferredRequestUri { get; }
        string CommonDiseaseHelpImage { get; }
        string CrewEndPoint { get; }
        string CrewPhotoEndPoint { get; }
        string CrewRankTypesEndPoint { get; }
        string CabinFlightsListEndPoint { get; }
        /// <summary>
        /// Three placeholders and no fixed segment, so it yields just the three arguments joined by
        /// slashes.
        /// </summary>
        string DeferredsEndPoint { get; }
        string ExcessActivityReportEndPoint { get; }
        string FilesEndPoint { get; }
        string FilesWithParamEndPoint { get; }
        /// <summary>
        /// Templates such as this hold several placeholders; the argument count must reach the
        /// highest index or string.Format throws FormatException.
        /// </summary>
        string FlightsListCrewEndPoint { get; }
        string FlightListDetailEndPoint { get; }
        string FlightsListEndPoint { get; }
        string FlightsListFilterEndPoint { get; }
        string LineCheckReportEndPoint { get; }
        string LineCheckQualificationsEndPoint { get; }
        string LineCheckQuestionEndPoint { get; }
        string LogErrorsEndPoint { get; }
        string LogErrorEndPoint { get; }
        string OutOfWorkAccidentHelpImage { get; }
        string PrivacyPolicySimulator { get; }
        string QualificationCard { get; }
        string ReportVisibilityEndPoint { get; }
        string ReportMigratedEndPoint { get; }
        string SimQuestionsEndPoint { get; }
        string SimPilotsEndPoint { get; }
        string SendEmailEndPoint { get; }
        string SendErrorReportEndPoint { get; }
        string SharedScheduleEndPoint { get; }
        string SimReportEndPoint { get; }
        /// <summary>
        /// Get-only here and in the implementation, so it stays as read at construction.
        /// </summary>
        string StaticContentSolbenexNotifyEndPoint { get; }
        string TechnicalFlightsListEndPoint { get; }
        string TrainingQualificationsEndPoint { get; }
        string VibrationReportEndPoint { get; }
        string ApiCheckInRequestUri { get; }
        string CheckIn { get; }
        string GetMocEstimatedWaitingTime { get; }
        string SendMocReport { get; }
        string GetMocData { get; }
        string GetMocList { get; }
        string UpdateMocReport { get; }
        string MocReportDetail { get; }
        string MocMarkTechnicalArrival { get; }
        string GetMocFiles { get; }
        string AdditionalCrewReport { get; }
        string GetAdditionalCrewRequest { get; }
        string UpdateAndGetAdditionalCrewRequest { get; }
        string GetAdditionalCrewManagementRequest { get;  }
        string UpdateAndGetAdditionalCrewManagementRequest { get;  }
        string SeatsRequest { get; }
        string GetFlightReports { get; }
        string SendFlightReport { get; }
        string GetFlightReport { get; }
        string FlightReportQuestions { get; }
        string GetFlightReportConfiguration { get; }
        string GetAdditionalCrewConfiguration { get; }
        string SendCheckInDelay { get; }
        string SendSimulatorReport { get; }
        string GetSimulatorReportSections { get; }
        string GetSimulatorReportSectionsByTrainee { get; }
        string GetSimulatorTrainees { get; }
        string GetHopRoutes { get; }
        string SendHandover { get; }
        string GetHandoverCategories { get; }
        string GetHandoverTaskByCategory { get; }
        string GetHandoverTaskByFilter { get; }
        string GetMyHopRequest { get; }
        string RequestAHopRoute { get; }
        string FunctionalitiesPermissionsEndPoint { get; }
        string PersonalCrewSchedule { get; }
        string GetCalendarTechnical { get; }
        string GetCalendarCabin { get; }
        string GetCalendarPhotos { get; }
        /// <summary>
        /// SendCabinArckReports and SendCabinCicReports share the same text, as do the two section
        /// getters.
        /// </summary>
        string SendCabinArckReports { get; }
        string GetCabinArckSections { get; }
        string MedicalLeavesConfiguration { get; }
        string MedicalLeavesCreate { get; }
        string MedicalLeavesUpdate { get; }
        string MedicalLeavesDischarge { get; }
        string ApiCabinCicRequestUri { get; }
        string SendCabinCicReports { get; }
        string GetCabinCicSections { get; }
    }
}
