namespace Gardaria.Employee.Notify.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppResources {
        
        public static string MedicalManagement_CallMutua {
            get {
                return ResourceManager.GetString("MedicalManagement_CallMutua", resourceCulture);
            }
        }
        
        public static string MedicalManagement_CallPRL {
            get {
                return ResourceManager.GetString("MedicalManagement_CallPRL", resourceCulture);
            }
        }
        
        public static string MedicalManagement_InfoText {
            get {
                return ResourceManager.GetString("MedicalManagement_InfoText", resourceCulture);
            }
        }
        
        public static string MedicalManagement_MedicalLeave_Title {
            get {
                return ResourceManager.GetString("MedicalManagement_MedicalLeave_Title", resourceCulture);
            }
        }
        
        public static string MedicalManagement_ModifyMedicalLeave {
            get {
                return ResourceManager.GetString("MedicalManagement_ModifyMedicalLeave", resourceCulture);
            }
        }
        
        public static string MedicalManagement_NotifyDischarge {
            get {
                return ResourceManager.GetString("MedicalManagement_NotifyDischarge", resourceCulture);
            }
        }
        
        public static string MedicalManagement_NotifyMedicalLeave {
            get {
                return ResourceManager.GetString("MedicalManagement_NotifyMedicalLeave", resourceCulture);
            }
        }
        
        public static string MedicalManagement_NotifyUpdate {
            get {
                return ResourceManager.GetString("MedicalManagement_NotifyUpdate", resourceCulture);
            }
        }
        
        public static string MedicalManagement_Title {
            get {
                return ResourceManager.GetString("MedicalManagement_Title", resourceCulture);
            }
        }
        
        public static string MedicalManagement_WorckAccident_CrewControlAssistence {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_CrewControlAssistence", resourceCulture);
            }
        }
        
        public static string MedicalManagement_WorckAccident_LaboralTime {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_LaboralTime", resourceCulture);
            }
        }
        
        public static string MedicalManagement_WorckAccident_LaboralTime_Bold {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_LaboralTime_Bold", resourceCulture);
            }
        }
        
        public static string MedicalManagement_WorckAccident_NoLaboralTime {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_NoLaboralTime", resourceCulture);
            }
        }
        
        public static string MedicalManagement_WorckAccident_NoLaboralTime_Bold {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_NoLaboralTime_Bold", resourceCulture);
            }
        }
        
        public static string MedicalManagement_WorckAccident_Title {
            get {
                return ResourceManager.GetString("MedicalManagement_WorckAccident_Title", resourceCulture);
            }
        }
        
        public static string MedicalReport {
            get {
                return ResourceManager.GetString("MedicalReport", resourceCulture);
            }
        }
        
        public static string MedicReportDescription {
            get {
                return ResourceManager.GetString("MedicReportDescription", resourceCulture);
            }
        }
        
        public static string Message_CorusonAlertBody {
            get {
                return ResourceManager.GetString("Message_CorusonAlertBody", resourceCulture);
            }
        }
        
        public static string Message_CorusonAlertTitle {
            get {
                return ResourceManager.GetString("Message_CorusonAlertTitle", resourceCulture);
            }
        }
        
        public static string Message_Flights_CrewDetail {
            get {
                return ResourceManager.GetString("Message_Flights_CrewDetail", resourceCulture);
            }
        }
        
        public static string Message_Flights_TripDetail {
            get {
                return ResourceManager.GetString("Message_Flights_TripDetail", resourceCulture);
            }
        }
        
        public static string MinHigherThanMax {
            get {
                return ResourceManager.GetString("MinHigherThanMax", resourceCulture);
            }
        }
        
        public static string Minutes_Abbreviated {
            get {
                return ResourceManager.GetString("Minutes_Abbreviated", resourceCulture);
            }
        }
        
        public static string moc_detai_page_incident {
            get {
                return ResourceManager.GetString("moc_detai_page_incident", resourceCulture);
            }
        }
        
        public static string moc_detail_page_aircraft {
            get {
                return ResourceManager.GetString("moc_detail_page_aircraft", resourceCulture);
            }
        }
        
        public static string moc_detail_page_cancel {
            get {
                return ResourceManager.GetString("moc_detail_page_cancel", resourceCulture);
            }
        }
        
        public static string moc_detail_page_confirm_technician {
            get {
                return ResourceManager.GetString("moc_detail_page_confirm_technician", resourceCulture);
            }
        }
        
        public static string moc_detail_page_creation_date {
            get {
                return ResourceManager.GetString("moc_detail_page_creation_date", resourceCulture);
            }
        }
        
        public static string moc_detail_page_description {
            get {
                return ResourceManager.GetString("moc_detail_page_description", resourceCulture);
            }
        }
        
        public static string moc_detail_page_loading {
            get {
                return ResourceManager.GetString("moc_detail_page_loading", resourceCulture);
            }
        }
        
        public static string moc_detail_page_save {
            get {
                return ResourceManager.GetString("moc_detail_page_save", resourceCulture);
            }
        }
        
        public static string moc_detail_page_stand {
            get {
                return ResourceManager.GetString("moc_detail_page_stand", resourceCulture);
            }
        }
        
        public static string moc_detail_page_station {
            get {
                return ResourceManager.GetString("moc_detail_page_station", resourceCulture);
            }
        }
        
        public static string moc_detail_page_status {
            get {
                return ResourceManager.GetString("moc_detail_page_status", resourceCulture);
            }
        }
        
        public static string moc_detail_page_technician {
            get {
                return ResourceManager.GetString("moc_detail_page_technician", resourceCulture);
            }
        }
        
        public static string moc_detail_page_technician_arrived {
            get {
                return ResourceManager.GetString("moc_detail_page_technician_arrived", resourceCulture);
            }
        }
        
        public static string moc_detail_page_technician_updating {
            get {
                return ResourceManager.GetString("moc_detail_page_technician_updating", resourceCulture);
            }
        }
        
        public static string moc_detail_page_title {
            get {
                return ResourceManager.GetString("moc_detail_page_title", resourceCulture);
            }
        }
        
        public static string moc_list_incident_aircraft {
            get {
                return ResourceManager.GetString("moc_list_incident_aircraft", resourceCulture);
            }
        }
        
        public static string moc_list_incident_detail {
            get {
                return ResourceManager.GetString("moc_list_incident_detail", resourceCulture);
            }
        }
        
        public static string moc_list_incident_num {
            get {
                return ResourceManager.GetString("moc_list_incident_num", resourceCulture);
            }
        }
        
        public static string moc_list_loading {
            get {
                return ResourceManager.GetString("moc_list_loading", resourceCulture);
            }
        }
        
        public static string moc_list_no_data_subtitle {
            get {
                return ResourceManager.GetString("moc_list_no_data_subtitle", resourceCulture);
            }
        }
        
        public static string moc_list_no_data_title {
            get {
                return ResourceManager.GetString("moc_list_no_data_title", resourceCulture);
            }
        }
        
        public static string MocAircraft {
            get {
                return ResourceManager.GetString("MocAircraft", resourceCulture);
            }
        }
        
        public static string MocDateCreated {
            get {
                return ResourceManager.GetString("MocDateCreated", resourceCulture);
            }
        }
        
        public static string MocDescription {
            get {
                return ResourceManager.GetString("MocDescription", resourceCulture);
            }
        }
        
        public static string MocDStand {
            get {
                return ResourceManager.GetString("MocDStand", resourceCulture);
            }
        }
        
        public static string MocIncidentNo {
            get {
                return ResourceManager.GetString("MocIncidentNo", resourceCulture);
            }
        }
        
        public static string MOCK_ADITIONALINFO_DESC_SECTION {
            get {
                return ResourceManager.GetString("MOCK_ADITIONALINFO_DESC_SECTION", resourceCulture);
            }
        }
        
        public static string MOCK_ADITIONALINFO_SECTION {
            get {
                return ResourceManager.GetString("MOCK_ADITIONALINFO_SECTION", resourceCulture);
            }
        }
        
        public static string MOCK_ASR_CSR {
            get {
                return ResourceManager.GetString("MOCK_ASR_CSR", resourceCulture);
            }
        }
        
        public static string MOCK_ATTACHPICTURES_DESC_SECTION {
            get {
                return ResourceManager.GetString("MOCK_ATTACHPICTURES_DESC_SECTION", resourceCulture);
            }
        }
        
        public static string MOCK_ATTACHPICTURES_SECTION {
            get {
                return ResourceManager.GetString("MOCK_ATTACHPICTURES_SECTION", resourceCulture);
            }
        }
        
        public static string MOCK_BIRDSTRIKE_DESC_SECTION {
            get {
                return ResourceManager.GetString("MOCK_BIRDSTRIKE_DESC_SECTION", resourceCulture);
            }
        }
        
        public static string MOCK_BIRDSTRIKE_SECTION {
            get {
                return ResourceManager.GetString("MOCK_BIRDSTRIKE_SECTION", resourceCulture);
            }
        }
        
        public static string MOCK_CSR {
            get {
                return ResourceManager.GetString("MOCK_CSR", resourceCulture);
            }
        }
        
        public static string MOCK_FatigueReport {
            get {
                return ResourceManager.GetString("MOCK_FatigueReport", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_ABNORMAL_EMERGENCY_PROCEDURES {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ABNORMAL_EMERGENCY_PROCEDURES", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_ADHERENCE_DEP_ARR_ATC {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ADHERENCE_DEP_ARR_ATC", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_AIRCRAFT_PATH {
            get {
                return ResourceManager.GetString("MOCK_FIELD_AIRCRAFT_PATH", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_ALTITUDE_IN_RA_EVENT {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ALTITUDE_IN_RA_EVENT", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_APK {
            get {
                return ResourceManager.GetString("MOCK_FIELD_APK", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_APROX_LOCALIZATION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_APROX_LOCALIZATION", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_ATC_UNIT_INVOLVED {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ATC_UNIT_INVOLVED", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_AUTHORIZED_ALTITUDE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_AUTHORIZED_ALTITUDE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_BASE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_BASE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_BEFORE_TAKEOFF_CHECKS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_BEFORE_TAKEOFF_CHECKS", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_BIRD_SIZE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_BIRD_SIZE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_BIRD_SPECIES {
            get {
                return ResourceManager.GetString("MOCK_FIELD_BIRD_SPECIES", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_BOTH_SEATS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_BOTH_SEATS", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_CAUSE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_CAUSE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_COM {
            get {
                return ResourceManager.GetString("MOCK_FIELD_COM", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_CONFLICT_ATC_DIRECTIVES {
            get {
                return ResourceManager.GetString("MOCK_FIELD_CONFLICT_ATC_DIRECTIVES", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_CONSECUTIVE_RA {
            get {
                return ResourceManager.GetString("MOCK_FIELD_CONSECUTIVE_RA", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_COURSE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_COURSE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_CPFO {
            get {
                return ResourceManager.GetString("MOCK_FIELD_CPFO", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_DAMAGE_DESCRIPTION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DAMAGE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_DATE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DATE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_DELETE_PICTURE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DELETE_PICTURE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_DESCRIPTION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_DESTINATION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DESTINATION", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_DRAW_PATH {
            get {
                return ResourceManager.GetString("MOCK_FIELD_DRAW_PATH", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_ELEMENTS_CHECK_USAGE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ELEMENTS_CHECK_USAGE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_EMAIL {
            get {
                return ResourceManager.GetString("MOCK_FIELD_EMAIL", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_EVASIVE_ACTION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_EVASIVE_ACTION", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_FLIGHT_PHASE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_FLIGHT_PHASE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_FLIGHT_PLANNING {
            get {
                return ResourceManager.GetString("MOCK_FIELD_FLIGHT_PLANNING", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_FPA {
            get {
                return ResourceManager.GetString("MOCK_FIELD_FPA", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_FPM {
            get {
                return ResourceManager.GetString("MOCK_FIELD_FPM", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_GOAROUND_REACHING_DH {
            get {
                return ResourceManager.GetString("MOCK_FIELD_GOAROUND_REACHING_DH", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_ILS_APPROACHES {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ILS_APPROACHES", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_IMPACT_ALTITUDE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_IMPACT_ALTITUDE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_IMPACT_TIME {
            get {
                return ResourceManager.GetString("MOCK_FIELD_IMPACT_TIME", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_INITIAL_RA {
            get {
                return ResourceManager.GetString("MOCK_FIELD_INITIAL_RA", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_INTRUCTIONS_RECIVED_FROM_ATC {
            get {
                return ResourceManager.GetString("MOCK_FIELD_INTRUCTIONS_RECIVED_FROM_ATC", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_INTRUDER_ID {
            get {
                return ResourceManager.GetString("MOCK_FIELD_INTRUDER_ID", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_INTRUDER_RELATIVE_ALTITUDE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_INTRUDER_RELATIVE_ALTITUDE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_INTRUDER_TREND {
            get {
                return ResourceManager.GetString("MOCK_FIELD_INTRUDER_TREND", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_KNO {
            get {
                return ResourceManager.GetString("MOCK_FIELD_KNO", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_LANDING_CRITICAL_ENGINE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_LANDING_CRITICAL_ENGINE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_LANDINGS_WITH_VISUAL_REFERENCE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_LANDINGS_WITH_VISUAL_REFERENCE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_LTW {
            get {
                return ResourceManager.GetString("MOCK_FIELD_LTW", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_MAKE_PHOTO {
            get {
                return ResourceManager.GetString("MOCK_FIELD_MAKE_PHOTO", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_MANUAL_GOAROUND {
            get {
                return ResourceManager.GetString("MOCK_FIELD_MANUAL_GOAROUND", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_MEMORY_ITEMS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_MEMORY_ITEMS", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_MIN_HORIZONTAL_SEPARATION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_MIN_HORIZONTAL_SEPARATION", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_MIN_VERTICAL_SEPARATION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_MIN_VERTICAL_SEPARATION", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_NAME_CHECK {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NAME_CHECK", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_NONPRECISION_MDA {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NONPRECISION_MDA", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_NORMAL_ABNORMAL_PROCEDURES {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NORMAL_ABNORMAL_PROCEDURES", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_NOTIFIED_ATC {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NOTIFIED_ATC", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_NUM_FLIGHT {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NUM_FLIGHT", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_NUM_SIGHTED {
            get {
                return ResourceManager.GetString("MOCK_FIELD_NUM_SIGHTED", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_ORAL_EVALUATION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ORAL_EVALUATION", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_ORIGIN {
            get {
                return ResourceManager.GetString("MOCK_FIELD_ORIGIN", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_OUR_FLIGHT_LEVEL {
            get {
                return ResourceManager.GetString("MOCK_FIELD_OUR_FLIGHT_LEVEL", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_OUR_VS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_OUR_VS", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_PILOTUNDER {
            get {
                return ResourceManager.GetString("MOCK_FIELD_PILOTUNDER", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_PLATE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_PLATE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_POSITION {
            get {
                return ResourceManager.GetString("MOCK_FIELD_POSITION", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_PRECISION_APPROACH_MANUAL_ONEENGINE_INOPERATIVE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_PRECISION_APPROACH_MANUAL_ONEENGINE_INOPERATIVE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_PSD {
            get {
                return ResourceManager.GetString("MOCK_FIELD_PSD", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_RA_FOLLOWED {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RA_FOLLOWED", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_REJECTED_TAKEOFF_BEFORE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REJECTED_TAKEOFF_BEFORE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_REMARKS_RECOMMENDATIONS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REMARKS_RECOMMENDATIONS", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_REPEATED_MANEUVER1 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REPEATED_MANEUVER1", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_REPEATED_MANEUVER2 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REPEATED_MANEUVER2", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_REPEATED_MANEUVER3 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REPEATED_MANEUVER3", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_REPEATED_MANEUVER4 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REPEATED_MANEUVER4", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_REPEATED_MANEUVER5 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_REPEATED_MANEUVER5", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_RM1 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RM1", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_RM2 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RM2", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_RM3 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RM3", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_RM4 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RM4", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_RM5 {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RM5", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_RTO_MIN_AUTHORISED_RVR {
            get {
                return ResourceManager.GetString("MOCK_FIELD_RTO_MIN_AUTHORISED_RVR", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_SAW {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SAW", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_SELECT_FILE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SELECT_FILE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_SESSION_RESULT {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SESSION_RESULT", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_SESSION_TYPE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SESSION_TYPE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_SIM_CREWID {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SIM_CREWID", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_SIM_LICENCIA {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SIM_LICENCIA", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_SIMULATORPLACE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SIMULATORPLACE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_SUBJECT {
            get {
                return ResourceManager.GetString("MOCK_FIELD_SUBJECT", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_TAKEOFF_ENGINE_FAILURE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TAKEOFF_ENGINE_FAILURE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_TCAS_WARNING {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TCAS_WARNING", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_TCAS_WARNING_WAS {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TCAS_WARNING_WAS", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_TIME {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TIME", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_TRI_TRE {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TRI_TRE", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_TYPE_WARNING {
            get {
                return ResourceManager.GetString("MOCK_FIELD_TYPE_WARNING", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_USE_FREQUENCY {
            get {
                return ResourceManager.GetString("MOCK_FIELD_USE_FREQUENCY", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_VISUAL_CONTACT {
            get {
                return ResourceManager.GetString("MOCK_FIELD_VISUAL_CONTACT", resourceCulture);
            }
        }
        
        public static string MOCK_FIELD_WLM {
            get {
                return ResourceManager.GetString("MOCK_FIELD_WLM", resourceCulture);
            }
        }
        
        public static string MOCK_flightReport {
            get {
                return ResourceManager.GetString("MOCK_flightReport", resourceCulture);
            }
        }
        
        public static string MOCK_GENERAL_INFO_DESC_SECTION {
            get {
                return ResourceManager.GetString("MOCK_GENERAL_INFO_DESC_SECTION", resourceCulture);
            }
        }
        
        public static string MOCK_GENERAL_INFO_SECTION {
            get {
                return ResourceManager.GetString("MOCK_GENERAL_INFO_SECTION", resourceCulture);
            }
        }
        
        public static string MOCK_ID_ASR {
            get {
                return ResourceManager.GetString("MOCK_ID_ASR", resourceCulture);
            }
        }
        
        public static string MOCK_ID_CrewQualificationCard {
            get {
                return ResourceManager.GetString("MOCK_ID_CrewQualificationCard", resourceCulture);
            }
        }
        
        public static string MOCK_ID_CSR {
            get {
                return ResourceManager.GetString("MOCK_ID_CSR", resourceCulture);
            }
        }
        
        public static string MOCK_ID_FatigueReport {
            get {
                return ResourceManager.GetString("MOCK_ID_FatigueReport", resourceCulture);
            }
        }
        
        public static string MOCK_ID_FlightReport {
            get {
                return ResourceManager.GetString("MOCK_ID_FlightReport", resourceCulture);
            }
        }
        
        public static string MOCK_ID_ISO {
            get {
                return ResourceManager.GetString("MOCK_ID_ISO", resourceCulture);
            }
        }
        
        public static string MOCK_ID_MedicReport {
            get {
                return ResourceManager.GetString("MOCK_ID_MedicReport", resourceCulture);
            }
        }
        
        public static string MOCK_ID_SIM {
            get {
                return ResourceManager.GetString("MOCK_ID_SIM", resourceCulture);
            }
        }
        
        public static string MOCK_ISO {
            get {
                return ResourceManager.GetString("MOCK_ISO", resourceCulture);
            }
        }
        
        public static string MOCK_LABEL_INFO_FLIGHT {
            get {
                return ResourceManager.GetString("MOCK_LABEL_INFO_FLIGHT", resourceCulture);
            }
        }
        
        public static string MOCK_LifusReport {
            get {
                return ResourceManager.GetString("MOCK_LifusReport", resourceCulture);
            }
        }
        
        public static string MOCK_MedicReport {
            get {
                return ResourceManager.GetString("MOCK_MedicReport", resourceCulture);
            }
        }
        
        public static string MOCK_QUALIFICATION_15 {
            get {
                return ResourceManager.GetString("MOCK_QUALIFICATION_15", resourceCulture);
            }
        }
        
        public static string MOCK_QUALIFICATION_3 {
            get {
                return ResourceManager.GetString("MOCK_QUALIFICATION_3", resourceCulture);
            }
        }
        
        public static string MOCK_ROLE_ALL {
            get {
                return ResourceManager.GetString("MOCK_ROLE_ALL", resourceCulture);
            }
        }
        
        public static string MOCK_ROLE_CP {
            get {
                return ResourceManager.GetString("MOCK_ROLE_CP", resourceCulture);
            }
        }
        
        public static string MOCK_ROLE_FO {
            get {
                return ResourceManager.GetString("MOCK_ROLE_FO", resourceCulture);
            }
        }
        
        public static string MOCK_ROLE_JC {
            get {
                return ResourceManager.GetString("MOCK_ROLE_JC", resourceCulture);
            }
        }
        
        public static string MOCK_ROLE_TC {
            get {
                return ResourceManager.GetString("MOCK_ROLE_TC", resourceCulture);
            }
        }
        
        public static string MOCK_SECTIONID_OPCFORM {
            get {
                return ResourceManager.GetString("MOCK_SECTIONID_OPCFORM", resourceCulture);
            }
        }
        
        public static string MOCK_SECTIONID_SIMAPPENDIX {
            get {
                return ResourceManager.GetString("MOCK_SECTIONID_SIMAPPENDIX", resourceCulture);
            }
        }
        
        public static string MOCK_SECTIONID_SIMCOMPETENCES {
            get {
                return ResourceManager.GetString("MOCK_SECTIONID_SIMCOMPETENCES", resourceCulture);
            }
        }
        
        public static string MOCK_SECTIONID_SIMGENERAL {
            get {
                return ResourceManager.GetString("MOCK_SECTIONID_SIMGENERAL", resourceCulture);
            }
        }
    }
}
