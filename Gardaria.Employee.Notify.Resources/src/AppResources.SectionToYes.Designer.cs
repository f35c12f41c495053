namespace Gardaria.Employee.Notify.Resources {
    public partial class AppResources {
        
        public static string Section_ISO_ATC {
            get {
                return ResourceManager.GetString("Section_ISO_ATC", resourceCulture);
            }
        }
        
        public static string Section_ISO_Catering {
            get {
                return ResourceManager.GetString("Section_ISO_Catering", resourceCulture);
            }
        }
        
        public static string Section_ISO_CockpitMaintenance {
            get {
                return ResourceManager.GetString("Section_ISO_CockpitMaintenance", resourceCulture);
            }
        }
        
        public static string Section_ISO_CrewCatering {
            get {
                return ResourceManager.GetString("Section_ISO_CrewCatering", resourceCulture);
            }
        }
        
        public static string Section_ISO_CrewControl {
            get {
                return ResourceManager.GetString("Section_ISO_CrewControl", resourceCulture);
            }
        }
        
        public static string Section_ISO_CrewMemberAttention {
            get {
                return ResourceManager.GetString("Section_ISO_CrewMemberAttention", resourceCulture);
            }
        }
        
        public static string Section_ISO_FlightTracing {
            get {
                return ResourceManager.GetString("Section_ISO_FlightTracing", resourceCulture);
            }
        }
        
        public static string Section_ISO_GroundOpsService {
            get {
                return ResourceManager.GetString("Section_ISO_GroundOpsService", resourceCulture);
            }
        }
        
        public static string Section_ISO_Incidents {
            get {
                return ResourceManager.GetString("Section_ISO_Incidents", resourceCulture);
            }
        }
        
        public static string Section_ISO_Infrastructure {
            get {
                return ResourceManager.GetString("Section_ISO_Infrastructure", resourceCulture);
            }
        }
        
        public static string Section_ISO_Internline {
            get {
                return ResourceManager.GetString("Section_ISO_Internline", resourceCulture);
            }
        }
        
        public static string Section_ISO_Logistics {
            get {
                return ResourceManager.GetString("Section_ISO_Logistics", resourceCulture);
            }
        }
        
        public static string Section_ISO_NonPublishedProgram {
            get {
                return ResourceManager.GetString("Section_ISO_NonPublishedProgram", resourceCulture);
            }
        }
        
        public static string Section_ISO_OfficeDocumentation {
            get {
                return ResourceManager.GetString("Section_ISO_OfficeDocumentation", resourceCulture);
            }
        }
        
        public static string Section_ISO_OperativeDocumentation {
            get {
                return ResourceManager.GetString("Section_ISO_OperativeDocumentation", resourceCulture);
            }
        }
        
        public static string Section_ISO_PassengerCabinMaintenance {
            get {
                return ResourceManager.GetString("Section_ISO_PassengerCabinMaintenance", resourceCulture);
            }
        }
        
        public static string Section_ISO_Passengers {
            get {
                return ResourceManager.GetString("Section_ISO_Passengers", resourceCulture);
            }
        }
        
        public static string Section_ISO_PilotOffice {
            get {
                return ResourceManager.GetString("Section_ISO_PilotOffice", resourceCulture);
            }
        }
        
        public static string Section_ISO_PlaneMaintenance {
            get {
                return ResourceManager.GetString("Section_ISO_PlaneMaintenance", resourceCulture);
            }
        }
        
        public static string Section_ISO_Planification {
            get {
                return ResourceManager.GetString("Section_ISO_Planification", resourceCulture);
            }
        }
        
        public static string Section_ISO_PublishedProgram {
            get {
                return ResourceManager.GetString("Section_ISO_PublishedProgram", resourceCulture);
            }
        }
        
        public static string Section_ISO_Standards {
            get {
                return ResourceManager.GetString("Section_ISO_Standards", resourceCulture);
            }
        }
        
        public static string Section_ISO_Stewardship {
            get {
                return ResourceManager.GetString("Section_ISO_Stewardship", resourceCulture);
            }
        }
        
        public static string Section_Vibration_VibrationAPOff {
            get {
                return ResourceManager.GetString("Section_Vibration_VibrationAPOff", resourceCulture);
            }
        }
        
        public static string Section_Vibration_VibrationAPOn {
            get {
                return ResourceManager.GetString("Section_Vibration_VibrationAPOn", resourceCulture);
            }
        }
        
        public static string Section_Vibration_VibrationFlightConditions {
            get {
                return ResourceManager.GetString("Section_Vibration_VibrationFlightConditions", resourceCulture);
            }
        }
        
        public static string Section_Vibration_VibrationGeneral {
            get {
                return ResourceManager.GetString("Section_Vibration_VibrationGeneral", resourceCulture);
            }
        }
        
        public static string Section_Vibration_VibrationObservations {
            get {
                return ResourceManager.GetString("Section_Vibration_VibrationObservations", resourceCulture);
            }
        }
        
        public static string SeeActualQualification {
            get {
                return ResourceManager.GetString("SeeActualQualification", resourceCulture);
            }
        }
        
        public static string SeeOldQualification {
            get {
                return ResourceManager.GetString("SeeOldQualification", resourceCulture);
            }
        }
        
        public static string SelectOne {
            get {
                return ResourceManager.GetString("SelectOne", resourceCulture);
            }
        }
        
        public static string Send_Action_Literal {
            get {
                return ResourceManager.GetString("Send_Action_Literal", resourceCulture);
            }
        }
        
        public static string Send_Report {
            get {
                return ResourceManager.GetString("Send_Report", resourceCulture);
            }
        }
        
        public static string Sending_Moc_Report {
            get {
                return ResourceManager.GetString("Sending_Moc_Report", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string Shared {
            get {
                return ResourceManager.GetString("Shared", resourceCulture);
            }
        }
        
        public static string Shared_Scheduler_Working_Label {
            get {
                return ResourceManager.GetString("Shared_Scheduler_Working_Label", resourceCulture);
            }
        }
        
        public static string SharedPrg {
            get {
                return ResourceManager.GetString("SharedPrg", resourceCulture);
            }
        }
        
        public static string SharedScheduler_Filter_Undo {
            get {
                return ResourceManager.GetString("SharedScheduler_Filter_Undo", resourceCulture);
            }
        }
        
        public static string SharedScheduler_Header_Filter {
            get {
                return ResourceManager.GetString("SharedScheduler_Header_Filter", resourceCulture);
            }
        }
        
        public static string SharedScheduler_Header_Search {
            get {
                return ResourceManager.GetString("SharedScheduler_Header_Search", resourceCulture);
            }
        }
        
        public static string SharedSchedulerPage_Label_NoConn {
            get {
                return ResourceManager.GetString("SharedSchedulerPage_Label_NoConn", resourceCulture);
            }
        }
        
        public static string Signature_Checkin_Complete {
            get {
                return ResourceManager.GetString("Signature_Checkin_Complete", resourceCulture);
            }
        }
        
        public static string Signature_Checkin_Failed {
            get {
                return ResourceManager.GetString("Signature_Checkin_Failed", resourceCulture);
            }
        }
        
        public static string Signature_Checkin_NoConnection {
            get {
                return ResourceManager.GetString("Signature_Checkin_NoConnection", resourceCulture);
            }
        }
        
        public static string Signature_PopUp_Cancel {
            get {
                return ResourceManager.GetString("Signature_PopUp_Cancel", resourceCulture);
            }
        }
        
        public static string Signature_PopUp_Description {
            get {
                return ResourceManager.GetString("Signature_PopUp_Description", resourceCulture);
            }
        }
        
        public static string Signature_PopUp_Title {
            get {
                return ResourceManager.GetString("Signature_PopUp_Title", resourceCulture);
            }
        }
        
        public static string Signing {
            get {
                return ResourceManager.GetString("Signing", resourceCulture);
            }
        }
        
        public static string Sim_General_Info_SubTitle {
            get {
                return ResourceManager.GetString("Sim_General_Info_SubTitle", resourceCulture);
            }
        }
        
        public static string Sim_General_Info_Title {
            get {
                return ResourceManager.GetString("Sim_General_Info_Title", resourceCulture);
            }
        }
        
        public static string SimActivity_CrewList_Component {
            get {
                return ResourceManager.GetString("SimActivity_CrewList_Component", resourceCulture);
            }
        }
        
        public static string SimActivity_CrewPersonalInfo_Body {
            get {
                return ResourceManager.GetString("SimActivity_CrewPersonalInfo_Body", resourceCulture);
            }
        }
        
        public static string SimActivity_CrewPersonalInfo_Email {
            get {
                return ResourceManager.GetString("SimActivity_CrewPersonalInfo_Email", resourceCulture);
            }
        }
        
        public static string SimActivity_CrewPersonalInfo_Licenses {
            get {
                return ResourceManager.GetString("SimActivity_CrewPersonalInfo_Licenses", resourceCulture);
            }
        }
        
        public static string SimActivity_CrewPersonalInfo_MailTitle {
            get {
                return ResourceManager.GetString("SimActivity_CrewPersonalInfo_MailTitle", resourceCulture);
            }
        }
        
        public static string SimActivity_CrewPersonalInfo_PhoneNumber {
            get {
                return ResourceManager.GetString("SimActivity_CrewPersonalInfo_PhoneNumber", resourceCulture);
            }
        }
        
        public static string SimActivity_CrewPersonalInfo_SendEmail {
            get {
                return ResourceManager.GetString("SimActivity_CrewPersonalInfo_SendEmail", resourceCulture);
            }
        }
        
        public static string SimActivity_CrewPersonalInfo_Subject {
            get {
                return ResourceManager.GetString("SimActivity_CrewPersonalInfo_Subject", resourceCulture);
            }
        }
        
        public static string SimActivity_GeneralContent_Briefing {
            get {
                return ResourceManager.GetString("SimActivity_GeneralContent_Briefing", resourceCulture);
            }
        }
        
        public static string SimActivity_GeneralContent_Debriefing {
            get {
                return ResourceManager.GetString("SimActivity_GeneralContent_Debriefing", resourceCulture);
            }
        }
        
        public static string SimActivity_GeneralContent_End {
            get {
                return ResourceManager.GetString("SimActivity_GeneralContent_End", resourceCulture);
            }
        }
        
        public static string SimActivity_GeneralContent_Session {
            get {
                return ResourceManager.GetString("SimActivity_GeneralContent_Session", resourceCulture);
            }
        }
        
        public static string SimulatorReport_Attach {
            get {
                return ResourceManager.GetString("SimulatorReport_Attach", resourceCulture);
            }
        }
        
        public static string SimulatorReport_ChooseTrainee {
            get {
                return ResourceManager.GetString("SimulatorReport_ChooseTrainee", resourceCulture);
            }
        }
        
        public static string SimulatorReport_Course {
            get {
                return ResourceManager.GetString("SimulatorReport_Course", resourceCulture);
            }
        }
        
        public static string SimulatorReport_NoticesMaxSelect {
            get {
                return ResourceManager.GetString("SimulatorReport_NoticesMaxSelect", resourceCulture);
            }
        }
        
        public static string SimulatorReport_SessionType {
            get {
                return ResourceManager.GetString("SimulatorReport_SessionType", resourceCulture);
            }
        }
        
        public static string SimulatorReport_Simulator {
            get {
                return ResourceManager.GetString("SimulatorReport_Simulator", resourceCulture);
            }
        }
        
        public static string SimulatorReport_SubQuestion_Check {
            get {
                return ResourceManager.GetString("SimulatorReport_SubQuestion_Check", resourceCulture);
            }
        }
        
        public static string SimulatorReport_SubQuestion_Cross {
            get {
                return ResourceManager.GetString("SimulatorReport_SubQuestion_Cross", resourceCulture);
            }
        }
        
        public static string SimulatorReport_Title {
            get {
                return ResourceManager.GetString("SimulatorReport_Title", resourceCulture);
            }
        }
        
        public static string SimulatorReport_Trainee {
            get {
                return ResourceManager.GetString("SimulatorReport_Trainee", resourceCulture);
            }
        }
        
        public static string SimulatorReport_TraineeSignature {
            get {
                return ResourceManager.GetString("SimulatorReport_TraineeSignature", resourceCulture);
            }
        }
        
        public static string SimulatorReport_TrainerSignature {
            get {
                return ResourceManager.GetString("SimulatorReport_TrainerSignature", resourceCulture);
            }
        }
        
        public static string SimulatorReport_TrainingDate {
            get {
                return ResourceManager.GetString("SimulatorReport_TrainingDate", resourceCulture);
            }
        }
        
        public static string Snack_Delay_Informed {
            get {
                return ResourceManager.GetString("Snack_Delay_Informed", resourceCulture);
            }
        }
        
        public static string SnackBar_Generic_Error {
            get {
                return ResourceManager.GetString("SnackBar_Generic_Error", resourceCulture);
            }
        }
        
        public static string SnackBar_Generic_Error_OnlyEnglish {
            get {
                return ResourceManager.GetString("SnackBar_Generic_Error_OnlyEnglish", resourceCulture);
            }
        }
        
        public static string StartDay_Friday {
            get {
                return ResourceManager.GetString("StartDay_Friday", resourceCulture);
            }
        }
        
        public static string StartDay_Monday {
            get {
                return ResourceManager.GetString("StartDay_Monday", resourceCulture);
            }
        }
        
        public static string StartDay_Saturday {
            get {
                return ResourceManager.GetString("StartDay_Saturday", resourceCulture);
            }
        }
        
        public static string StartDay_Sunday {
            get {
                return ResourceManager.GetString("StartDay_Sunday", resourceCulture);
            }
        }
        
        public static string StartDay_Thursday {
            get {
                return ResourceManager.GetString("StartDay_Thursday", resourceCulture);
            }
        }
        
        public static string StartDay_Tuesday {
            get {
                return ResourceManager.GetString("StartDay_Tuesday", resourceCulture);
            }
        }
        
        public static string StartDay_Wednesday {
            get {
                return ResourceManager.GetString("StartDay_Wednesday", resourceCulture);
            }
        }
        
        public static string State_Complete {
            get {
                return ResourceManager.GetString("State_Complete", resourceCulture);
            }
        }
        
        public static string State_Error {
            get {
                return ResourceManager.GetString("State_Error", resourceCulture);
            }
        }
        
        public static string State_Pending {
            get {
                return ResourceManager.GetString("State_Pending", resourceCulture);
            }
        }
        
        public static string Suggestions_New_Functionality_Placeholder_Literal {
            get {
                return ResourceManager.GetString("Suggestions_New_Functionality_Placeholder_Literal", resourceCulture);
            }
        }
        
        public static string Suggestions_Page_Title {
            get {
                return ResourceManager.GetString("Suggestions_Page_Title", resourceCulture);
            }
        }
        
        public static string Suggestions_Send_Success_Message {
            get {
                return ResourceManager.GetString("Suggestions_Send_Success_Message", resourceCulture);
            }
        }
        
        public static string Suggestions_Summary_Literal {
            get {
                return ResourceManager.GetString("Suggestions_Summary_Literal", resourceCulture);
            }
        }
        
        public static string SwitchOff_select {
            get {
                return ResourceManager.GetString("SwitchOff_select", resourceCulture);
            }
        }
        
        public static string SwitchOn_select {
            get {
                return ResourceManager.GetString("SwitchOn_select", resourceCulture);
            }
        }
        
        public static string TakePhoto {
            get {
                return ResourceManager.GetString("TakePhoto", resourceCulture);
            }
        }
        
        public static string TermsAndConditions_LinkPart {
            get {
                return ResourceManager.GetString("TermsAndConditions_LinkPart", resourceCulture);
            }
        }
        
        public static string TermsAndConditions_LinkPart_OnlyEnglish {
            get {
                return ResourceManager.GetString("TermsAndConditions_LinkPart_OnlyEnglish", resourceCulture);
            }
        }
        
        public static string TermsAndConditions_TextPart {
            get {
                return ResourceManager.GetString("TermsAndConditions_TextPart", resourceCulture);
            }
        }
        
        public static string TermsAndConditions_TextPart_OnlyEnglish {
            get {
                return ResourceManager.GetString("TermsAndConditions_TextPart_OnlyEnglish", resourceCulture);
            }
        }
        
        public static string TimeDefaultFormat {
            get {
                return ResourceManager.GetString("TimeDefaultFormat", resourceCulture);
            }
        }
        
        public static string Toast_NoInternetConnection {
            get {
                return ResourceManager.GetString("Toast_NoInternetConnection", resourceCulture);
            }
        }
        
        public static string Toast_NoServerVisibility {
            get {
                return ResourceManager.GetString("Toast_NoServerVisibility", resourceCulture);
            }
        }
        
        public static string Trajectory {
            get {
                return ResourceManager.GetString("Trajectory", resourceCulture);
            }
        }
        
        public static string Type_Approach {
            get {
                return ResourceManager.GetString("Type_Approach", resourceCulture);
            }
        }
        
        public static string TypeA_Announcement {
            get {
                return ResourceManager.GetString("TypeA_Announcement", resourceCulture);
            }
        }
        
        public static string TypeA_CollectWaste {
            get {
                return ResourceManager.GetString("TypeA_CollectWaste", resourceCulture);
            }
        }
        
        public static string TypeA_ServiceOnDemand1 {
            get {
                return ResourceManager.GetString("TypeA_ServiceOnDemand1", resourceCulture);
            }
        }
        
        public static string TypeA_ServiceOnDemand2 {
            get {
                return ResourceManager.GetString("TypeA_ServiceOnDemand2", resourceCulture);
            }
        }
        
        public static string TypeA_Title {
            get {
                return ResourceManager.GetString("TypeA_Title", resourceCulture);
            }
        }
        
        public static string TypeB_Announcement {
            get {
                return ResourceManager.GetString("TypeB_Announcement", resourceCulture);
            }
        }
        
        public static string TypeB_AnnouncementShopping {
            get {
                return ResourceManager.GetString("TypeB_AnnouncementShopping", resourceCulture);
            }
        }
        
        public static string TypeB_Collect {
            get {
                return ResourceManager.GetString("TypeB_Collect", resourceCulture);
            }
        }
        
        public static string TypeB_Services1 {
            get {
                return ResourceManager.GetString("TypeB_Services1", resourceCulture);
            }
        }
        
        public static string TypeB_Services2 {
            get {
                return ResourceManager.GetString("TypeB_Services2", resourceCulture);
            }
        }
        
        public static string TypeB_Shopping1 {
            get {
                return ResourceManager.GetString("TypeB_Shopping1", resourceCulture);
            }
        }
        
        public static string TypeB_Shopping2 {
            get {
                return ResourceManager.GetString("TypeB_Shopping2", resourceCulture);
            }
        }
        
        public static string TypeB_Title {
            get {
                return ResourceManager.GetString("TypeB_Title", resourceCulture);
            }
        }
        
        public static string TypeC_AnnouncementCatering2 {
            get {
                return ResourceManager.GetString("TypeC_AnnouncementCatering2", resourceCulture);
            }
        }
        
        public static string TypeC_Catering {
            get {
                return ResourceManager.GetString("TypeC_Catering", resourceCulture);
            }
        }
        
        public static string TypeC_Collect {
            get {
                return ResourceManager.GetString("TypeC_Collect", resourceCulture);
            }
        }
        
        public static string TypeC_CollectDrawers {
            get {
                return ResourceManager.GetString("TypeC_CollectDrawers", resourceCulture);
            }
        }
        
        public static string TypeC_CollectDrawers2 {
            get {
                return ResourceManager.GetString("TypeC_CollectDrawers2", resourceCulture);
            }
        }
        
        public static string TypeC_LastChanceAnnouncement {
            get {
                return ResourceManager.GetString("TypeC_LastChanceAnnouncement", resourceCulture);
            }
        }
        
        public static string TypeC_SecondBarService {
            get {
                return ResourceManager.GetString("TypeC_SecondBarService", resourceCulture);
            }
        }
        
        public static string TypeC_Service1 {
            get {
                return ResourceManager.GetString("TypeC_Service1", resourceCulture);
            }
        }
        
        public static string TypeC_Service2 {
            get {
                return ResourceManager.GetString("TypeC_Service2", resourceCulture);
            }
        }
        
        public static string TypeC_Shopping {
            get {
                return ResourceManager.GetString("TypeC_Shopping", resourceCulture);
            }
        }
        
        public static string TypeC_Title {
            get {
                return ResourceManager.GetString("TypeC_Title", resourceCulture);
            }
        }
        
        public static string TypeD_AnnouncementBARService3 {
            get {
                return ResourceManager.GetString("TypeD_AnnouncementBARService3", resourceCulture);
            }
        }
        
        public static string TypeD_AnnouncementCatering {
            get {
                return ResourceManager.GetString("TypeD_AnnouncementCatering", resourceCulture);
            }
        }
        
        public static string TypeD_AnnouncementCatering2 {
            get {
                return ResourceManager.GetString("TypeD_AnnouncementCatering2", resourceCulture);
            }
        }
        
        public static string TypeD_AnnouncementSOB {
            get {
                return ResourceManager.GetString("TypeD_AnnouncementSOB", resourceCulture);
            }
        }
        
        public static string TypeD_CollectDrawers {
            get {
                return ResourceManager.GetString("TypeD_CollectDrawers", resourceCulture);
            }
        }
        
        public static string TypeD_CollectDrawers2 {
            get {
                return ResourceManager.GetString("TypeD_CollectDrawers2", resourceCulture);
            }
        }
        
        public static string TypeD_CollectTrolleys {
            get {
                return ResourceManager.GetString("TypeD_CollectTrolleys", resourceCulture);
            }
        }
        
        public static string TypeD_LastChanceAnnouncement {
            get {
                return ResourceManager.GetString("TypeD_LastChanceAnnouncement", resourceCulture);
            }
        }
        
        public static string TypeD_SecondSOB {
            get {
                return ResourceManager.GetString("TypeD_SecondSOB", resourceCulture);
            }
        }
        
        public static string TypeD_Service1 {
            get {
                return ResourceManager.GetString("TypeD_Service1", resourceCulture);
            }
        }
        
        public static string TypeD_Service2 {
            get {
                return ResourceManager.GetString("TypeD_Service2", resourceCulture);
            }
        }
        
        public static string TypeD_Title {
            get {
                return ResourceManager.GetString("TypeD_Title", resourceCulture);
            }
        }
        
        public static string TypeE_AnnouncementBARService4 {
            get {
                return ResourceManager.GetString("TypeE_AnnouncementBARService4", resourceCulture);
            }
        }
        
        public static string TypeE_AnnouncementCatering {
            get {
                return ResourceManager.GetString("TypeE_AnnouncementCatering", resourceCulture);
            }
        }
        
        public static string TypeE_AnnouncementCatering2 {
            get {
                return ResourceManager.GetString("TypeE_AnnouncementCatering2", resourceCulture);
            }
        }
        
        public static string TypeE_AnnouncementCateringService3 {
            get {
                return ResourceManager.GetString("TypeE_AnnouncementCateringService3", resourceCulture);
            }
        }
        
        public static string TypeE_AnnouncementSOB {
            get {
                return ResourceManager.GetString("TypeE_AnnouncementSOB", resourceCulture);
            }
        }
        
        public static string TypeE_CollectDrawers {
            get {
                return ResourceManager.GetString("TypeE_CollectDrawers", resourceCulture);
            }
        }
        
        public static string TypeE_CollectDrawers2 {
            get {
                return ResourceManager.GetString("TypeE_CollectDrawers2", resourceCulture);
            }
        }
        
        public static string TypeE_CollectTrolleys {
            get {
                return ResourceManager.GetString("TypeE_CollectTrolleys", resourceCulture);
            }
        }
        
        public static string TypeE_LastChanceAnnouncement {
            get {
                return ResourceManager.GetString("TypeE_LastChanceAnnouncement", resourceCulture);
            }
        }
        
        public static string TypeE_SecondSOB {
            get {
                return ResourceManager.GetString("TypeE_SecondSOB", resourceCulture);
            }
        }
        
        public static string TypeE_Service1 {
            get {
                return ResourceManager.GetString("TypeE_Service1", resourceCulture);
            }
        }
        
        public static string TypeE_Service2 {
            get {
                return ResourceManager.GetString("TypeE_Service2", resourceCulture);
            }
        }
        
        public static string TypeE_Title {
            get {
                return ResourceManager.GetString("TypeE_Title", resourceCulture);
            }
        }
        
        public static string UpdatedVersionDate {
            get {
                return ResourceManager.GetString("UpdatedVersionDate", resourceCulture);
            }
        }
        
        public static string UpdateService {
            get {
                return ResourceManager.GetString("UpdateService", resourceCulture);
            }
        }
        
        public static string Validation_Empty_Field {
            get {
                return ResourceManager.GetString("Validation_Empty_Field", resourceCulture);
            }
        }
        
        public static string Validation_Error_Incorrect_Time {
            get {
                return ResourceManager.GetString("Validation_Error_Incorrect_Time", resourceCulture);
            }
        }
        
        public static string Validation_Error_Max_Length {
            get {
                return ResourceManager.GetString("Validation_Error_Max_Length", resourceCulture);
            }
        }
        
        public static string Validation_Error_MaxLength {
            get {
                return ResourceManager.GetString("Validation_Error_MaxLength", resourceCulture);
            }
        }
        
        public static string VersionAppName {
            get {
                return ResourceManager.GetString("VersionAppName", resourceCulture);
            }
        }
        
        public static string VersionAppUpdateDate_Settings {
            get {
                return ResourceManager.GetString("VersionAppUpdateDate_Settings", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptions_Error_Not_Selected {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptions_Error_Not_Selected", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsAileronLH {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsAileronLH", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsAileronRH {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsAileronRH", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsElevatorLH {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsElevatorLH", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsElevatorRH {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsElevatorRH", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsQuestion {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsQuestion", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlOptionsRudder {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlOptionsRudder", resourceCulture);
            }
        }
        
        public static string Vibration_Observations_FlightControlQuestion {
            get {
                return ResourceManager.GetString("Vibration_Observations_FlightControlQuestion", resourceCulture);
            }
        }
        
        public static string WebApiDateFormat {
            get {
                return ResourceManager.GetString("WebApiDateFormat", resourceCulture);
            }
        }
        
        public static string WhatIsSph {
            get {
                return ResourceManager.GetString("WhatIsSph", resourceCulture);
            }
        }
        
        public static string WhatIsSphDescription {
            get {
                return ResourceManager.GetString("WhatIsSphDescription", resourceCulture);
            }
        }
        
        public static string WifiOffImage {
            get {
                return ResourceManager.GetString("WifiOffImage", resourceCulture);
            }
        }
        
        public static string WifiOffImage_black {
            get {
                return ResourceManager.GetString("WifiOffImage_black", resourceCulture);
            }
        }
        
        public static string WifiOnImage {
            get {
                return ResourceManager.GetString("WifiOnImage", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
