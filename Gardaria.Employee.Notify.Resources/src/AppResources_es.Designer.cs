#pragma warning disable 1591

namespace Gardaria.Employee.Notify.Resources {
    
    
    public partial class AppResources_es {

        public static string CabinCrewImprovementCheck_Page_Title {
            get {
                return ResourceManager.GetString("CabinCrewImprovementCheck_Page_Title", resourceCulture);
            }
        }
        
        public static string CabinFlightList_AdLanguage {
            get {
                return ResourceManager.GetString("CabinFlightList_AdLanguage", resourceCulture);
            }
        }
        
        public static string CabinFlightList_AircraftRegistration {
            get {
                return ResourceManager.GetString("CabinFlightList_AircraftRegistration", resourceCulture);
            }
        }
        
        public static string CabinFlightList_Arrival {
            get {
                return ResourceManager.GetString("CabinFlightList_Arrival", resourceCulture);
            }
        }
        
        public static string CabinFlightList_ArrivalSchengen {
            get {
                return ResourceManager.GetString("CabinFlightList_ArrivalSchengen", resourceCulture);
            }
        }
        
        public static string CabinFlightList_Ata {
            get {
                return ResourceManager.GetString("CabinFlightList_Ata", resourceCulture);
            }
        }
        
        public static string CabinFlightList_Atd {
            get {
                return ResourceManager.GetString("CabinFlightList_Atd", resourceCulture);
            }
        }
        
        public static string CabinFlightList_BistroTargets {
            get {
                return ResourceManager.GetString("CabinFlightList_BistroTargets", resourceCulture);
            }
        }
        
        public static string CabinFlightList_BistroTargets_NotAvailable {
            get {
                return ResourceManager.GetString("CabinFlightList_BistroTargets_NotAvailable", resourceCulture);
            }
        }
        
        public static string CabinFlightList_Capacity {
            get {
                return ResourceManager.GetString("CabinFlightList_Capacity", resourceCulture);
            }
        }
        
        public static string CabinFlightList_Connections {
            get {
                return ResourceManager.GetString("CabinFlightList_Connections", resourceCulture);
            }
        }
        
        public static string CabinFlightList_Departure {
            get {
                return ResourceManager.GetString("CabinFlightList_Departure", resourceCulture);
            }
        }
        
        public static string CabinFlightList_DepartureSchengen {
            get {
                return ResourceManager.GetString("CabinFlightList_DepartureSchengen", resourceCulture);
            }
        }
        
        public static string CabinFlightList_Eta {
            get {
                return ResourceManager.GetString("CabinFlightList_Eta", resourceCulture);
            }
        }
        
        public static string CabinFlightList_Etd {
            get {
                return ResourceManager.GetString("CabinFlightList_Etd", resourceCulture);
            }
        }
        
        public static string CabinFlightList_ExpectedPax {
            get {
                return ResourceManager.GetString("CabinFlightList_ExpectedPax", resourceCulture);
            }
        }
        
        public static string CabinFlightList_Fleet {
            get {
                return ResourceManager.GetString("CabinFlightList_Fleet", resourceCulture);
            }
        }
        
        public static string CabinFlightList_FlightNumber {
            get {
                return ResourceManager.GetString("CabinFlightList_FlightNumber", resourceCulture);
            }
        }
        
        public static string CabinFlightList_FlightType {
            get {
                return ResourceManager.GetString("CabinFlightList_FlightType", resourceCulture);
            }
        }
        
        public static string CabinFlightList_InfoAvion {
            get {
                return ResourceManager.GetString("CabinFlightList_InfoAvion", resourceCulture);
            }
        }
        
        public static string CabinFlightList_InfoObservaciones {
            get {
                return ResourceManager.GetString("CabinFlightList_InfoObservaciones", resourceCulture);
            }
        }
        
        public static string CabinFlightList_InfoServicio {
            get {
                return ResourceManager.GetString("CabinFlightList_InfoServicio", resourceCulture);
            }
        }
        
        public static string CabinFlightList_InfoVuelo {
            get {
                return ResourceManager.GetString("CabinFlightList_InfoVuelo", resourceCulture);
            }
        }
        
        public static string CabinFlightList_LandingCards {
            get {
                return ResourceManager.GetString("CabinFlightList_LandingCards", resourceCulture);
            }
        }
        
        public static string CabinFlightList_NoValue {
            get {
                return ResourceManager.GetString("CabinFlightList_NoValue", resourceCulture);
            }
        }
        
        public static string CabinFlightList_Sta {
            get {
                return ResourceManager.GetString("CabinFlightList_Sta", resourceCulture);
            }
        }
        
        public static string CabinFlightList_Std {
            get {
                return ResourceManager.GetString("CabinFlightList_Std", resourceCulture);
            }
        }
        
        public static string CabinFlightList_TurnAroundTime {
            get {
                return ResourceManager.GetString("CabinFlightList_TurnAroundTime", resourceCulture);
            }
        }
        
        public static string CabinFlightList_YesValue {
            get {
                return ResourceManager.GetString("CabinFlightList_YesValue", resourceCulture);
            }
        }

        public static string Calendar {
            get {
                return ResourceManager.GetString("Calendar", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_All_Day {
            get {
                return ResourceManager.GetString("Calendar_Activity_All_Day", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Common_Page_BeginLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Common_Page_BeginLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Common_Page_EndLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Common_Page_EndLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Common_Page_ServiceTypeLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Common_Page_ServiceTypeLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Crew_Page_Title {
            get {
                return ResourceManager.GetString("Calendar_Activity_Crew_Page_Title", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Deferred_Page_Hil1_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Deferred_Page_Hil1_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Deferred_Page_Hil1_Title {
            get {
                return ResourceManager.GetString("Calendar_Activity_Deferred_Page_Hil1_Title", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Deferred_Page_Hil2_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Deferred_Page_Hil2_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Deferred_Page_Hil2_Title {
            get {
                return ResourceManager.GetString("Calendar_Activity_Deferred_Page_Hil2_Title", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Deferred_Page_Title {
            get {
                return ResourceManager.GetString("Calendar_Activity_Deferred_Page_Title", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Deferreds_Information_Panel_Text {
            get {
                return ResourceManager.GetString("Calendar_Activity_Deferreds_Information_Panel_Text", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Deferreds_Page_Title {
            get {
                return ResourceManager.GetString("Calendar_Activity_Deferreds_Page_Title", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Elearning_Page_ActivitiesLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Elearning_Page_ActivitiesLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Elearning_Page_Button {
            get {
                return ResourceManager.GetString("Calendar_Activity_Elearning_Page_Button", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Elearning_Page_LegendLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Elearning_Page_LegendLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Elearning_Page_ServiceTypeValue {
            get {
                return ResourceManager.GetString("Calendar_Activity_Elearning_Page_ServiceTypeValue", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Crew_Absent_Message_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Crew_Absent_Message_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Crew_InformAbsent {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Crew_InformAbsent", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Crews_Inform_Absence_Error {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Crews_Inform_Absence_Error", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Crews_Inform_Absence_Success {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Crews_Inform_Absence_Success", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Crews_Page_Category_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Crews_Page_Category_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Crews_Page_Check_In_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Crews_Page_Check_In_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Crews_Page_Not_Check_In_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Crews_Page_Not_Check_In_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Crews_Page_TrnIndicator_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Crews_Page_TrnIndicator_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Deferred_Cell_Category_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Deferred_Cell_Category_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Deferred_Cell_CDL_Item_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Deferred_Cell_CDL_Item_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Deferred_Cell_Defect_Description_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Deferred_Cell_Defect_Description_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Deferred_Cell_Expiry_Date_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Deferred_Cell_Expiry_Date_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Deferred_Cell_Mel_Item_Literal {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Deferred_Cell_Mel_Item_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Aircraft_FleetLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Aircraft_FleetLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Aircraft_RegistrationLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Aircraft_RegistrationLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Aircraft_SectionLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Aircraft_SectionLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Button_ServiceType {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Button_ServiceType", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Button_SPH {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Button_SPH", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_CallMePlease {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_CallMePlease", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_CallMePlease_Duplicate {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_CallMePlease_Duplicate", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_CallMePlease_Fail {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_CallMePlease_Fail", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_CallMePlease_NotAvailable {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_CallMePlease_NotAvailable", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_CallMePlease_Success {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_CallMePlease_Success", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Cancel_Positional_Flight {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Cancel_Positional_Flight", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Cancel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Cancel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Confirm {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Confirm", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Duplicate {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Duplicate", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Error {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Error", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Message {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Message", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Success {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Success", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Crew_Button_Text {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Crew_Button_Text", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Details_ArrLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Details_ArrLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Details_DepLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Details_DepLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Details_Schengen_False {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Details_Schengen_False", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Details_Schengen_True {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Details_Schengen_True", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Details_ServiceType {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Details_ServiceType", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_No {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_No", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Passengers_CapacityLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Passengers_CapacityLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Passengers_ExpectedLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Passengers_ExpectedLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Passengers_InfantsLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Passengers_InfantsLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Passengers_SectionLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Passengers_SectionLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Passengers_StandByLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Passengers_StandByLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Remember_ServiceFlow {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Remember_ServiceFlow", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_RouteLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_RouteLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Service_LandingCardsLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Service_LandingCardsLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Service_LanguageLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Service_LanguageLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Service_SectionLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Service_SectionLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Times_ArrLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Times_ArrLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Times_CtotLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Times_CtotLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Times_DepLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Times_DepLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Times_DepLimitSheduled {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Times_DepLimitSheduled", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Times_SectionLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Times_SectionLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Times_TobtLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Times_TobtLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Times_TsatLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Times_TsatLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flight_Page_Yes {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flight_Page_Yes", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Flights_Page_Title {
            get {
                return ResourceManager.GetString("Calendar_Activity_Flights_Page_Title", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_General_Page_Title {
            get {
                return ResourceManager.GetString("Calendar_Activity_General_Page_Title", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Ground_BaseLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Ground_BaseLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Ground_ComponentLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Ground_ComponentLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Ground_CourseLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Ground_CourseLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Ground_DeviceLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Ground_DeviceLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Page_PlanificationsLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Page_PlanificationsLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Simulator_Page_AdressLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Simulator_Page_AdressLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Simulator_Page_DeviceLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Simulator_Page_DeviceLabel", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Simulator_Page_InfoButton {
            get {
                return ResourceManager.GetString("Calendar_Activity_Simulator_Page_InfoButton", resourceCulture);
            }
        }
        
        public static string Calendar_Activity_Simulator_Page_LocationLabel {
            get {
                return ResourceManager.GetString("Calendar_Activity_Simulator_Page_LocationLabel", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Absence_Reported_Ok {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Absence_Reported_Ok", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Delay {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Delay", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Delay_Cancel {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Delay_Cancel", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Delay_Confirm {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Delay_Confirm", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Delay_Date {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Delay_Date", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Delay_Legend {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Delay_Legend", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Delay_No_Internet {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Delay_No_Internet", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Delay_Page_Title {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Delay_Page_Title", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Delay_Reason {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Delay_Reason", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Delay_Reported_KO {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Delay_Reported_KO", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Delay_Reported_Ok {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Delay_Reported_Ok", resourceCulture);
            }
        }
        
        public static string Calendar_CheckIn_Delay_Time {
            get {
                return ResourceManager.GetString("Calendar_CheckIn_Delay_Time", resourceCulture);
            }
        }
        
        public static string Calendar_Configuration {
            get {
                return ResourceManager.GetString("Calendar_Configuration", resourceCulture);
            }
        }
        
        public static string Calendar_Crew_Cell_Component {
            get {
                return ResourceManager.GetString("Calendar_Crew_Cell_Component", resourceCulture);
            }
        }
        
        public static string Calendar_Crew_Cell_Licences {
            get {
                return ResourceManager.GetString("Calendar_Crew_Cell_Licences", resourceCulture);
            }
        }
        
        public static string Calendar_Crew_Photo_DownloadingError {
            get {
                return ResourceManager.GetString("Calendar_Crew_Photo_DownloadingError", resourceCulture);
            }
        }
        
        public static string Calendar_Deferred_General_Flight_Numbers_Literal {
            get {
                return ResourceManager.GetString("Calendar_Deferred_General_Flight_Numbers_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Deferred_General_Header_Flights_Literal {
            get {
                return ResourceManager.GetString("Calendar_Deferred_General_Header_Flights_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Deferred_General_Registration_Literal {
            get {
                return ResourceManager.GetString("Calendar_Deferred_General_Registration_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_Deferred_General_See_Deferreds_Button {
            get {
                return ResourceManager.GetString("Calendar_Deferred_General_See_Deferreds_Button", resourceCulture);
            }
        }
        
        public static string Calendar_Empty_Field {
            get {
                return ResourceManager.GetString("Calendar_Empty_Field", resourceCulture);
            }
        }
        
        public static string Calendar_Export {
            get {
                return ResourceManager.GetString("Calendar_Export", resourceCulture);
            }
        }
        
        public static string Calendar_Finish_CheckIn_Absence_Or_Delay_No_Internet {
            get {
                return ResourceManager.GetString("Calendar_Finish_CheckIn_Absence_Or_Delay_No_Internet", resourceCulture);
            }
        }
        
        public static string Calendar_GroundTraining_Activity_NotValid {
            get {
                return ResourceManager.GetString("Calendar_GroundTraining_Activity_NotValid", resourceCulture);
            }
        }
        
        public static string Calendar_LastUpdate {
            get {
                return ResourceManager.GetString("Calendar_LastUpdate", resourceCulture);
            }
        }
        
        public static string Calendar_MedicalLeave {
            get {
                return ResourceManager.GetString("Calendar_MedicalLeave", resourceCulture);
            }
        }
        
        public static string Calendar_Memo_Literal {
            get {
                return ResourceManager.GetString("Calendar_Memo_Literal", resourceCulture);
            }
        }
        
        public static string Calendar_PDF_Export {
            get {
                return ResourceManager.GetString("Calendar_PDF_Export", resourceCulture);
            }
        }
        
        public static string Calendar_Required_Field {
            get {
                return ResourceManager.GetString("Calendar_Required_Field", resourceCulture);
            }
        }
        
        public static string Calendar_Review_Fields {
            get {
                return ResourceManager.GetString("Calendar_Review_Fields", resourceCulture);
            }
        }
        
        public static string Calendar_Simulator_Activity_NotValid {
            get {
                return ResourceManager.GetString("Calendar_Simulator_Activity_NotValid", resourceCulture);
            }
        }
        
        public static string CalendarSettings_Airport {
            get {
                return ResourceManager.GetString("CalendarSettings_Airport", resourceCulture);
            }
        }
        
        public static string CalendarSettings_Base {
            get {
                return ResourceManager.GetString("CalendarSettings_Base", resourceCulture);
            }
        }
        
        public static string CalendarSettings_Info {
            get {
                return ResourceManager.GetString("CalendarSettings_Info", resourceCulture);
            }
        }
        
        public static string CalendarSettings_Title {
            get {
                return ResourceManager.GetString("CalendarSettings_Title", resourceCulture);
            }
        }
        
        public static string CalendarSettings_Utc {
            get {
                return ResourceManager.GetString("CalendarSettings_Utc", resourceCulture);
            }
        }
        
        public static string CallFromFrance {
            get {
                return ResourceManager.GetString("CallFromFrance", resourceCulture);
            }
        }
        
        public static string CallFromFranceDown {
            get {
                return ResourceManager.GetString("CallFromFranceDown", resourceCulture);
            }
        }
        
        public static string CallFromItaly {
            get {
                return ResourceManager.GetString("CallFromItaly", resourceCulture);
            }
        }
        
        public static string CallFromItalyDown {
            get {
                return ResourceManager.GetString("CallFromItalyDown", resourceCulture);
            }
        }
        
        public static string CallFromSpain {
            get {
                return ResourceManager.GetString("CallFromSpain", resourceCulture);
            }
        }
        
        public static string CallFromSpainDown {
            get {
                return ResourceManager.GetString("CallFromSpainDown", resourceCulture);
            }
        }
        
        public static string CallPrivateClinic {
            get {
                return ResourceManager.GetString("CallPrivateClinic", resourceCulture);
            }
        }
        
        public static string CallPRL {
            get {
                return ResourceManager.GetString("CallPRL", resourceCulture);
            }
        }
        
        public static string CallTo {
            get {
                return ResourceManager.GetString("CallTo", resourceCulture);
            }
        }
        
        public static string CallToCommander {
            get {
                return ResourceManager.GetString("CallToCommander", resourceCulture);
            }
        }
        
        public static string Camera {
            get {
                return ResourceManager.GetString("Camera", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string Captain {
            get {
                return ResourceManager.GetString("Captain", resourceCulture);
            }
        }
        
        public static string CaptainAndFirstOfficer {
            get {
                return ResourceManager.GetString("CaptainAndFirstOfficer", resourceCulture);
            }
        }
        
        public static string CaptainAndFirstOfficerRole {
            get {
                return ResourceManager.GetString("CaptainAndFirstOfficerRole", resourceCulture);
            }
        }
        
        public static string CategoryHasNoDescription {
            get {
                return ResourceManager.GetString("CategoryHasNoDescription", resourceCulture);
            }
        }
        
        public static string CategoryHasNoIncidents {
            get {
                return ResourceManager.GetString("CategoryHasNoIncidents", resourceCulture);
            }
        }
        
        public static string Check_In_Bottom_Sheet_Delay {
            get {
                return ResourceManager.GetString("Check_In_Bottom_Sheet_Delay", resourceCulture);
            }
        }
        
        public static string Check_In_Bottom_Sheet_Sign {
            get {
                return ResourceManager.GetString("Check_In_Bottom_Sheet_Sign", resourceCulture);
            }
        }
        
        public static string CheckIn_Delay_AbsenceSection_ReasonAbsence_Placeholder {
            get {
                return ResourceManager.GetString("CheckIn_Delay_AbsenceSection_ReasonAbsence_Placeholder", resourceCulture);
            }
        }
        
        public static string CheckIn_Delay_AbsenceSection_Title {
            get {
                return ResourceManager.GetString("CheckIn_Delay_AbsenceSection_Title", resourceCulture);
            }
        }
        
        public static string CheckIn_Delay_DelaySection_DelayTime_Placeholder {
            get {
                return ResourceManager.GetString("CheckIn_Delay_DelaySection_DelayTime_Placeholder", resourceCulture);
            }
        }
        
        public static string CheckIn_Delay_DelaySection_ReasonDelay_Placeholder {
            get {
                return ResourceManager.GetString("CheckIn_Delay_DelaySection_ReasonDelay_Placeholder", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
