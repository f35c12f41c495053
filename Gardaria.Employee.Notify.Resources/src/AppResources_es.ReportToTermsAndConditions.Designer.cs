namespace Gardaria.Employee.Notify.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppResources_es {
        
        public static string Report_Sim_InstructorSignature_Title {
            get {
                return ResourceManager.GetString("Report_Sim_InstructorSignature_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_License_Max_Photos {
            get {
                return ResourceManager.GetString("Report_Sim_License_Max_Photos", resourceCulture);
            }
        }
        
        public static string Report_Sim_License_Photo_Title {
            get {
                return ResourceManager.GetString("Report_Sim_License_Photo_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_License_Photos {
            get {
                return ResourceManager.GetString("Report_Sim_License_Photos", resourceCulture);
            }
        }
        
        public static string Report_Sim_License_Title {
            get {
                return ResourceManager.GetString("Report_Sim_License_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_Loading {
            get {
                return ResourceManager.GetString("Report_Sim_Loading", resourceCulture);
            }
        }
        
        public static string Report_Sim_MaxSession_Text {
            get {
                return ResourceManager.GetString("Report_Sim_MaxSession_Text", resourceCulture);
            }
        }
        
        public static string Report_Sim_MinRequired_Title {
            get {
                return ResourceManager.GetString("Report_Sim_MinRequired_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_OPCForm_Title {
            get {
                return ResourceManager.GetString("Report_Sim_OPCForm_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_Others_Placeholder {
            get {
                return ResourceManager.GetString("Report_Sim_Others_Placeholder", resourceCulture);
            }
        }
        
        public static string Report_Sim_Others_Title {
            get {
                return ResourceManager.GetString("Report_Sim_Others_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_Rank_Title {
            get {
                return ResourceManager.GetString("Report_Sim_Rank_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_ReasonsTelematic_Title {
            get {
                return ResourceManager.GetString("Report_Sim_ReasonsTelematic_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_Remarks_Placeholder {
            get {
                return ResourceManager.GetString("Report_Sim_Remarks_Placeholder", resourceCulture);
            }
        }
        
        public static string Report_Sim_Remarks_Title {
            get {
                return ResourceManager.GetString("Report_Sim_Remarks_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_RepeatedManeuvers_Title {
            get {
                return ResourceManager.GetString("Report_Sim_RepeatedManeuvers_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_RepeatedRequired_Title {
            get {
                return ResourceManager.GetString("Report_Sim_RepeatedRequired_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_Send {
            get {
                return ResourceManager.GetString("Report_Sim_Send", resourceCulture);
            }
        }
        
        public static string Report_Sim_Sending {
            get {
                return ResourceManager.GetString("Report_Sim_Sending", resourceCulture);
            }
        }
        
        public static string Report_Sim_Title {
            get {
                return ResourceManager.GetString("Report_Sim_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_Trainee_Title {
            get {
                return ResourceManager.GetString("Report_Sim_Trainee_Title", resourceCulture);
            }
        }
        
        public static string Report_Sim_TraineeSignature_Title {
            get {
                return ResourceManager.GetString("Report_Sim_TraineeSignature_Title", resourceCulture);
            }
        }
        
        public static string Report_Validation_Incorrect_Format {
            get {
                return ResourceManager.GetString("Report_Validation_Incorrect_Format", resourceCulture);
            }
        }
        
        public static string Report_Validation_Only_Alphabet {
            get {
                return ResourceManager.GetString("Report_Validation_Only_Alphabet", resourceCulture);
            }
        }
        
        public static string ReportPage_Email_Use_Warning {
            get {
                return ResourceManager.GetString("ReportPage_Email_Use_Warning", resourceCulture);
            }
        }
        
        public static string ReportPage_Label_Select_Form {
            get {
                return ResourceManager.GetString("ReportPage_Label_Select_Form", resourceCulture);
            }
        }
        
        public static string Reports_AircraftRegistration {
            get {
                return ResourceManager.GetString("Reports_AircraftRegistration", resourceCulture);
            }
        }
        
        public static string Reports_AircraftRegistration_BaseText {
            get {
                return ResourceManager.GetString("Reports_AircraftRegistration_BaseText", resourceCulture);
            }
        }
        
        public static string Reports_ArrivalTime {
            get {
                return ResourceManager.GetString("Reports_ArrivalTime", resourceCulture);
            }
        }
        
        public static string Reports_Comments {
            get {
                return ResourceManager.GetString("Reports_Comments", resourceCulture);
            }
        }
        
        public static string Reports_Date {
            get {
                return ResourceManager.GetString("Reports_Date", resourceCulture);
            }
        }
        
        public static string Reports_DepartureTime {
            get {
                return ResourceManager.GetString("Reports_DepartureTime", resourceCulture);
            }
        }
        
        public static string Reports_Error_Message_EmptyFields {
            get {
                return ResourceManager.GetString("Reports_Error_Message_EmptyFields", resourceCulture);
            }
        }
        
        public static string Reports_Error_Message_Generic {
            get {
                return ResourceManager.GetString("Reports_Error_Message_Generic", resourceCulture);
            }
        }
        
        public static string Reports_Exit_Message {
            get {
                return ResourceManager.GetString("Reports_Exit_Message", resourceCulture);
            }
        }
        
        public static string Reports_Exit_Title {
            get {
                return ResourceManager.GetString("Reports_Exit_Title", resourceCulture);
            }
        }
        
        public static string Reports_FlightNumber {
            get {
                return ResourceManager.GetString("Reports_FlightNumber", resourceCulture);
            }
        }
        
        public static string Reports_Loading {
            get {
                return ResourceManager.GetString("Reports_Loading", resourceCulture);
            }
        }
        
        public static string Reports_MandatoryHeaderText {
            get {
                return ResourceManager.GetString("Reports_MandatoryHeaderText", resourceCulture);
            }
        }
        
        public static string Reports_MandatoryHeaderText_OnlyEnglish {
            get {
                return ResourceManager.GetString("Reports_MandatoryHeaderText_OnlyEnglish", resourceCulture);
            }
        }
        
        public static string Reports_Send {
            get {
                return ResourceManager.GetString("Reports_Send", resourceCulture);
            }
        }
        
        public static string Reports_Validation_Error_Message_Generic {
            get {
                return ResourceManager.GetString("Reports_Validation_Error_Message_Generic", resourceCulture);
            }
        }
        
        public static string ReportsHistory_Page_Title {
            get {
                return ResourceManager.GetString("ReportsHistory_Page_Title", resourceCulture);
            }
        }
        
        public static string RequestReportAssistanceToCrewControl {
            get {
                return ResourceManager.GetString("RequestReportAssistanceToCrewControl", resourceCulture);
            }
        }
        
        public static string Resum {
            get {
                return ResourceManager.GetString("Resum", resourceCulture);
            }
        }
        
        public static string ResumActualDown {
            get {
                return ResourceManager.GetString("ResumActualDown", resourceCulture);
            }
        }
        
        public static string ResumModifiedDown {
            get {
                return ResourceManager.GetString("ResumModifiedDown", resourceCulture);
            }
        }
        
        public static string RightArrow_select {
            get {
                return ResourceManager.GetString("RightArrow_select", resourceCulture);
            }
        }
        
        public static string Safety_AdditionalInformation_LegNumber {
            get {
                return ResourceManager.GetString("Safety_AdditionalInformation_LegNumber", resourceCulture);
            }
        }
        
        public static string Safety_AdditionalInformation_RotationDay {
            get {
                return ResourceManager.GetString("Safety_AdditionalInformation_RotationDay", resourceCulture);
            }
        }
        
        public static string Safety_AdditionalInformation_RotationType {
            get {
                return ResourceManager.GetString("Safety_AdditionalInformation_RotationType", resourceCulture);
            }
        }
        
        public static string Safety_AdditionalInformation_RotationTypeOptionAfternoon {
            get {
                return ResourceManager.GetString("Safety_AdditionalInformation_RotationTypeOptionAfternoon", resourceCulture);
            }
        }
        
        public static string Safety_AdditionalInformation_RotationTypeOptionMorning {
            get {
                return ResourceManager.GetString("Safety_AdditionalInformation_RotationTypeOptionMorning", resourceCulture);
            }
        }
        
        public static string Safety_AdditionalInformation_RotationTypeOptionNight {
            get {
                return ResourceManager.GetString("Safety_AdditionalInformation_RotationTypeOptionNight", resourceCulture);
            }
        }
        
        public static string Save_Report {
            get {
                return ResourceManager.GetString("Save_Report", resourceCulture);
            }
        }
        
        public static string SchedulePdf_DateRangePicker_Text {
            get {
                return ResourceManager.GetString("SchedulePdf_DateRangePicker_Text", resourceCulture);
            }
        }
        
        public static string Scheduler_ELearningEvent_Page_Activity_Title {
            get {
                return ResourceManager.GetString("Scheduler_ELearningEvent_Page_Activity_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_ELearningEvent_Page_Caption_Title {
            get {
                return ResourceManager.GetString("Scheduler_ELearningEvent_Page_Caption_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_ELearningEvent_Page_Date_TitleEnd {
            get {
                return ResourceManager.GetString("Scheduler_ELearningEvent_Page_Date_TitleEnd", resourceCulture);
            }
        }
        
        public static string Scheduler_ELearningEvent_Page_Date_TitleStart {
            get {
                return ResourceManager.GetString("Scheduler_ELearningEvent_Page_Date_TitleStart", resourceCulture);
            }
        }
        
        public static string Scheduler_ELearningEvent_Page_Link_Title {
            get {
                return ResourceManager.GetString("Scheduler_ELearningEvent_Page_Link_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_ELearningEvent_Page_Title {
            get {
                return ResourceManager.GetString("Scheduler_ELearningEvent_Page_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_ELearningEvent_Page_Type_Description {
            get {
                return ResourceManager.GetString("Scheduler_ELearningEvent_Page_Type_Description", resourceCulture);
            }
        }
        
        public static string Scheduler_ELearningEvent_Page_Type_Title {
            get {
                return ResourceManager.GetString("Scheduler_ELearningEvent_Page_Type_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_Event_Activity_Address {
            get {
                return ResourceManager.GetString("Scheduler_Event_Activity_Address", resourceCulture);
            }
        }
        
        public static string Scheduler_Event_Activity_End {
            get {
                return ResourceManager.GetString("Scheduler_Event_Activity_End", resourceCulture);
            }
        }
        
        public static string Scheduler_Event_Activity_Location {
            get {
                return ResourceManager.GetString("Scheduler_Event_Activity_Location", resourceCulture);
            }
        }
        
        public static string Scheduler_Event_Activity_Planning {
            get {
                return ResourceManager.GetString("Scheduler_Event_Activity_Planning", resourceCulture);
            }
        }
        
        public static string Scheduler_Event_Activity_Plate {
            get {
                return ResourceManager.GetString("Scheduler_Event_Activity_Plate", resourceCulture);
            }
        }
        
        public static string Scheduler_Event_Activity_Start {
            get {
                return ResourceManager.GetString("Scheduler_Event_Activity_Start", resourceCulture);
            }
        }
        
        public static string Scheduler_Event_Activity_Title {
            get {
                return ResourceManager.GetString("Scheduler_Event_Activity_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_Event_Date_End {
            get {
                return ResourceManager.GetString("Scheduler_Event_Date_End", resourceCulture);
            }
        }
        
        public static string Scheduler_Event_Date_Start {
            get {
                return ResourceManager.GetString("Scheduler_Event_Date_Start", resourceCulture);
            }
        }
        
        public static string Scheduler_Event_Title {
            get {
                return ResourceManager.GetString("Scheduler_Event_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_Export_Native_CalendarName {
            get {
                return ResourceManager.GetString("Scheduler_Export_Native_CalendarName", resourceCulture);
            }
        }
        
        public static string Scheduler_Export_Native_NoPermissions {
            get {
                return ResourceManager.GetString("Scheduler_Export_Native_NoPermissions", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_AircraftRegistrationId {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_AircraftRegistrationId", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Arrival {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Arrival", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_ArrivalStationMETAR {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_ArrivalStationMETAR", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_ArrivalStationTAF {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_ArrivalStationTAF", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_ArrivalTime {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_ArrivalTime", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_ChildPax {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_ChildPax", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Crew_EmailSubject {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Crew_EmailSubject", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Crew_Message {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Crew_Message", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Crew_SendEmail {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Crew_SendEmail", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Crew_Title {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Crew_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_CrewList_SendEmail {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_CrewList_SendEmail", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_CTOT_Time {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_CTOT_Time", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Deferred_Title {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Deferred_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Departure {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Departure", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_DepartureStationMETAR {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_DepartureStationMETAR", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_DepartureStationTAF {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_DepartureStationTAF", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_DepartureTime {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_DepartureTime", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_ETA {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_ETA", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_ETD {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_ETD", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_FlightNumber {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_FlightNumber", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Flights_Title {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Flights_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Flota {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Flota", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_InfantPax {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_InfantPax", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_MenPax {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_MenPax", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Page_Title {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Page_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Page_TitleTemplate {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Page_TitleTemplate", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_PhotoApi_Error_Msg {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_PhotoApi_Error_Msg", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_PhotoApi_NoConnection_Msg {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_PhotoApi_NoConnection_Msg", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_PhotoApiError_Msg {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_PhotoApiError_Msg", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_RankApiError_Msg {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_RankApiError_Msg", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Subflota {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Subflota", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Summary_ArrivalJump {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Summary_ArrivalJump", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Summary_CompletePath {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Summary_CompletePath", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Summary_DepartureJump {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Summary_DepartureJump", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Summary_Details {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Summary_Details", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Summary_EndDate {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Summary_EndDate", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Summary_Jump {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Summary_Jump", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Summary_SignatureJump {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Summary_SignatureJump", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Summary_StartDate {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Summary_StartDate", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Summary_Title {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Summary_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_Summary_Type {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_Summary_Type", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_TotalPax {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_TotalPax", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_TSAT_Time {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_TSAT_Time", resourceCulture);
            }
        }
        
        public static string Scheduler_FlightEvent_WomanPax {
            get {
                return ResourceManager.GetString("Scheduler_FlightEvent_WomanPax", resourceCulture);
            }
        }
        
        public static string Scheduler_GroundEvent_Page_Title {
            get {
                return ResourceManager.GetString("Scheduler_GroundEvent_Page_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_LastUpdate_Calendar {
            get {
                return ResourceManager.GetString("Scheduler_LastUpdate_Calendar", resourceCulture);
            }
        }
        
        public static string Scheduler_LastUpdate_Pattern {
            get {
                return ResourceManager.GetString("Scheduler_LastUpdate_Pattern", resourceCulture);
            }
        }
        
        public static string Scheduler_Share_Popup_AcceptButton {
            get {
                return ResourceManager.GetString("Scheduler_Share_Popup_AcceptButton", resourceCulture);
            }
        }
        
        public static string Scheduler_Share_Popup_CancelButton {
            get {
                return ResourceManager.GetString("Scheduler_Share_Popup_CancelButton", resourceCulture);
            }
        }
        
        public static string Scheduler_Share_Popup_Description {
            get {
                return ResourceManager.GetString("Scheduler_Share_Popup_Description", resourceCulture);
            }
        }
        
        public static string Scheduler_Share_Popup_Title {
            get {
                return ResourceManager.GetString("Scheduler_Share_Popup_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_Sim_Activity_NotValid {
            get {
                return ResourceManager.GetString("Scheduler_Sim_Activity_NotValid", resourceCulture);
            }
        }
        
        public static string Scheduler_SimEvent_Page_Title {
            get {
                return ResourceManager.GetString("Scheduler_SimEvent_Page_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_SimEvent_Title {
            get {
                return ResourceManager.GetString("Scheduler_SimEvent_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_Simulator_Activity_Tab_Crew_Title {
            get {
                return ResourceManager.GetString("Scheduler_Simulator_Activity_Tab_Crew_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_Simulator_Event_Activity_Link_Title {
            get {
                return ResourceManager.GetString("Scheduler_Simulator_Event_Activity_Link_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_SimulatorEvent_Page_Title {
            get {
                return ResourceManager.GetString("Scheduler_SimulatorEvent_Page_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_SimulatorEvent_Tab_General_Title {
            get {
                return ResourceManager.GetString("Scheduler_SimulatorEvent_Tab_General_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_Title {
            get {
                return ResourceManager.GetString("Scheduler_Title", resourceCulture);
            }
        }
        
        public static string Scheduler_TotalHours_Text {
            get {
                return ResourceManager.GetString("Scheduler_TotalHours_Text", resourceCulture);
            }
        }
        
        public static string Scheduler_Working_ExportNative_Label {
            get {
                return ResourceManager.GetString("Scheduler_Working_ExportNative_Label", resourceCulture);
            }
        }
        
        public static string Scheduler_Working_Label {
            get {
                return ResourceManager.GetString("Scheduler_Working_Label", resourceCulture);
            }
        }
        
        public static string Searched {
            get {
                return ResourceManager.GetString("Searched", resourceCulture);
            }
        }
        
        public static string SecondLevelMoreOptions_Logofff_Button {
            get {
                return ResourceManager.GetString("SecondLevelMoreOptions_Logofff_Button", resourceCulture);
            }
        }
        
        public static string Seconds_Abbreviated {
            get {
                return ResourceManager.GetString("Seconds_Abbreviated", resourceCulture);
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
        
        public static string TermsAndConditions_TextPart {
            get {
                return ResourceManager.GetString("TermsAndConditions_TextPart", resourceCulture);
            }
        }
    }
}
