namespace Gardaria.Employee.Notify.Resources {
    public partial class AppResources_es {
        
        public static string FlightReport_Conflict_Background_Push_Title {
            get {
                return ResourceManager.GetString("FlightReport_Conflict_Background_Push_Title", resourceCulture);
            }
        }
        
        public static string FlightReport_CreateFlight {
            get {
                return ResourceManager.GetString("FlightReport_CreateFlight", resourceCulture);
            }
        }
        
        public static string FlightReport_CrewNotInFlight {
            get {
                return ResourceManager.GetString("FlightReport_CrewNotInFlight", resourceCulture);
            }
        }
        
        public static string FlightReport_Departure_Facilities {
            get {
                return ResourceManager.GetString("FlightReport_Departure_Facilities", resourceCulture);
            }
        }
        
        public static string FlightReport_FlightArrival {
            get {
                return ResourceManager.GetString("FlightReport_FlightArrival", resourceCulture);
            }
        }
        
        public static string FlightReport_FlightDate {
            get {
                return ResourceManager.GetString("FlightReport_FlightDate", resourceCulture);
            }
        }
        
        public static string FlightReport_FlightDeparture {
            get {
                return ResourceManager.GetString("FlightReport_FlightDeparture", resourceCulture);
            }
        }
        
        public static string FlightReport_FlightDetails {
            get {
                return ResourceManager.GetString("FlightReport_FlightDetails", resourceCulture);
            }
        }
        
        public static string FlightReport_FlightExist {
            get {
                return ResourceManager.GetString("FlightReport_FlightExist", resourceCulture);
            }
        }
        
        public static string FlightReport_FlightNotExist {
            get {
                return ResourceManager.GetString("FlightReport_FlightNotExist", resourceCulture);
            }
        }
        
        public static string FlightReport_FlightNumber {
            get {
                return ResourceManager.GetString("FlightReport_FlightNumber", resourceCulture);
            }
        }
        
        public static string FlightReport_LastUpdate {
            get {
                return ResourceManager.GetString("FlightReport_LastUpdate", resourceCulture);
            }
        }
        
        public static string FlightReport_Push_Sent_Background {
            get {
                return ResourceManager.GetString("FlightReport_Push_Sent_Background", resourceCulture);
            }
        }
        
        public static string FlightReport_Save_Local {
            get {
                return ResourceManager.GetString("FlightReport_Save_Local", resourceCulture);
            }
        }
        
        public static string FlightReport_Send {
            get {
                return ResourceManager.GetString("FlightReport_Send", resourceCulture);
            }
        }
        
        public static string FlightReport_Sent_Online {
            get {
                return ResourceManager.GetString("FlightReport_Sent_Online", resourceCulture);
            }
        }
        
        public static string FlightReport_Status_Error {
            get {
                return ResourceManager.GetString("FlightReport_Status_Error", resourceCulture);
            }
        }
        
        public static string FlightReport_Status_Modified {
            get {
                return ResourceManager.GetString("FlightReport_Status_Modified", resourceCulture);
            }
        }
        
        public static string FlightReport_Status_No_Justify {
            get {
                return ResourceManager.GetString("FlightReport_Status_No_Justify", resourceCulture);
            }
        }
        
        public static string FlightReport_Status_Pending {
            get {
                return ResourceManager.GetString("FlightReport_Status_Pending", resourceCulture);
            }
        }
        
        public static string FlightReport_Status_Pending_To_Send {
            get {
                return ResourceManager.GetString("FlightReport_Status_Pending_To_Send", resourceCulture);
            }
        }
        
        public static string FlightReport_Status_Sent {
            get {
                return ResourceManager.GetString("FlightReport_Status_Sent", resourceCulture);
            }
        }
        
        public static string FlightReport_Title {
            get {
                return ResourceManager.GetString("FlightReport_Title", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Arrival {
            get {
                return ResourceManager.GetString("FlightReportDetail_Arrival", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Arrival_Facilities {
            get {
                return ResourceManager.GetString("FlightReportDetail_Arrival_Facilities", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Arrival_Facility_Conflict {
            get {
                return ResourceManager.GetString("FlightReportDetail_Arrival_Facility_Conflict", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Cant_Edit {
            get {
                return ResourceManager.GetString("FlightReportDetail_Cant_Edit", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Check_Before_Send {
            get {
                return ResourceManager.GetString("FlightReportDetail_Check_Before_Send", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_ActualTime {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_ActualTime", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Button_Add {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Button_Add", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Button_Remove {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Button_Remove", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Category {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Category", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Check {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Check", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Comment {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Comment", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Error_Repeated {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Error_Repeated", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_NoInformation {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_NoInformation", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_ScheduledTime {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_ScheduledTime", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Select_Category {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Select_Category", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Select_Delay {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Select_Delay", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Select_SubDelay {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Select_SubDelay", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_SubType {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_SubType", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Time {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Time", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Time_Exceed {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Time_Exceed", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Time_Exceed_Limit {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Time_Exceed_Limit", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_TimeNotInformed {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_TimeNotInformed", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_TotalDelayTime {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_TotalDelayTime", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Delay_Type {
            get {
                return ResourceManager.GetString("FlightReportDetail_Delay_Type", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Departure_Delay {
            get {
                return ResourceManager.GetString("FlightReportDetail_Departure_Delay", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Departure_Delay_Conflict {
            get {
                return ResourceManager.GetString("FlightReportDetail_Departure_Delay_Conflict", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Departure_Facilities {
            get {
                return ResourceManager.GetString("FlightReportDetail_Departure_Facilities", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Departure_Facility_Conflict {
            get {
                return ResourceManager.GetString("FlightReportDetail_Departure_Facility_Conflict", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Detail_Save {
            get {
                return ResourceManager.GetString("FlightReportDetail_Detail_Save", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Detail_Sent {
            get {
                return ResourceManager.GetString("FlightReportDetail_Detail_Sent", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Error_Max_Time {
            get {
                return ResourceManager.GetString("FlightReportDetail_Error_Max_Time", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Exist_Delay {
            get {
                return ResourceManager.GetString("FlightReportDetail_Exist_Delay", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Exist_Delay_No {
            get {
                return ResourceManager.GetString("FlightReportDetail_Exist_Delay_No", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Exist_Delay_Yes {
            get {
                return ResourceManager.GetString("FlightReportDetail_Exist_Delay_Yes", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_OnlyPilotInCommandCanUpdate {
            get {
                return ResourceManager.GetString("FlightReportDetail_OnlyPilotInCommandCanUpdate", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Send_Facilities {
            get {
                return ResourceManager.GetString("FlightReportDetail_Send_Facilities", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Send_Limit_Exceed {
            get {
                return ResourceManager.GetString("FlightReportDetail_Send_Limit_Exceed", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Send_Limit_Exceed_Sections {
            get {
                return ResourceManager.GetString("FlightReportDetail_Send_Limit_Exceed_Sections", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Send_Limit_Exceed_Title {
            get {
                return ResourceManager.GetString("FlightReportDetail_Send_Limit_Exceed_Title", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_Sent_By {
            get {
                return ResourceManager.GetString("FlightReportDetail_Sent_By", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_SubDelay_Error_Repeated {
            get {
                return ResourceManager.GetString("FlightReportDetail_SubDelay_Error_Repeated", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_User_Not_Pilot_In_Command_Conflict_Title {
            get {
                return ResourceManager.GetString("FlightReportDetail_User_Not_Pilot_In_Command_Conflict_Title", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_User_Pilot_In_Command_Conflict_Desc_End {
            get {
                return ResourceManager.GetString("FlightReportDetail_User_Pilot_In_Command_Conflict_Desc_End", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_User_Pilot_In_Command_Conflict_List {
            get {
                return ResourceManager.GetString("FlightReportDetail_User_Pilot_In_Command_Conflict_List", resourceCulture);
            }
        }
        
        public static string FlightReportDetail_User_Pilot_In_Command_Conflict_Title {
            get {
                return ResourceManager.GetString("FlightReportDetail_User_Pilot_In_Command_Conflict_Title", resourceCulture);
            }
        }
        
        public static string FlightReportDetails_Modified_Frame {
            get {
                return ResourceManager.GetString("FlightReportDetails_Modified_Frame", resourceCulture);
            }
        }
        
        public static string FlightReportList_Arrival {
            get {
                return ResourceManager.GetString("FlightReportList_Arrival", resourceCulture);
            }
        }
        
        public static string FlightReportList_Departure {
            get {
                return ResourceManager.GetString("FlightReportList_Departure", resourceCulture);
            }
        }
        
        public static string FlightReportList_DetailsButton {
            get {
                return ResourceManager.GetString("FlightReportList_DetailsButton", resourceCulture);
            }
        }
        
        public static string FlightReportList_EmptyList {
            get {
                return ResourceManager.GetString("FlightReportList_EmptyList", resourceCulture);
            }
        }
        
        public static string FlightReportList_Flight {
            get {
                return ResourceManager.GetString("FlightReportList_Flight", resourceCulture);
            }
        }
        
        public static string FlightReportList_NewFlight {
            get {
                return ResourceManager.GetString("FlightReportList_NewFlight", resourceCulture);
            }
        }
        
        public static string FlightReportList_UnderReview {
            get {
                return ResourceManager.GetString("FlightReportList_UnderReview", resourceCulture);
            }
        }
        
        public static string FlightReportViewCell_Modified_Frame {
            get {
                return ResourceManager.GetString("FlightReportViewCell_Modified_Frame", resourceCulture);
            }
        }
        
        public static string Flights {
            get {
                return ResourceManager.GetString("Flights", resourceCulture);
            }
        }
        
        public static string Flights_Header_Button_Load {
            get {
                return ResourceManager.GetString("Flights_Header_Button_Load", resourceCulture);
            }
        }
        
        public static string Flights_NavigationMenu_Subtitle {
            get {
                return ResourceManager.GetString("Flights_NavigationMenu_Subtitle", resourceCulture);
            }
        }
        
        public static string Flights_Working_Label {
            get {
                return ResourceManager.GetString("Flights_Working_Label", resourceCulture);
            }
        }
        
        public static string FlightsPage_Label_NoConn {
            get {
                return ResourceManager.GetString("FlightsPage_Label_NoConn", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_ARR_STD {
            get {
                return ResourceManager.GetString("FlightTripDetail_ARR_STD", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_ARR_TIME {
            get {
                return ResourceManager.GetString("FlightTripDetail_ARR_TIME", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_ARRIVAL {
            get {
                return ResourceManager.GetString("FlightTripDetail_ARRIVAL", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_BLOCKHOURS {
            get {
                return ResourceManager.GetString("FlightTripDetail_BLOCKHOURS", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_DEP_DATE {
            get {
                return ResourceManager.GetString("FlightTripDetail_DEP_DATE", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_DEP_STD {
            get {
                return ResourceManager.GetString("FlightTripDetail_DEP_STD", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_DEP_TIME {
            get {
                return ResourceManager.GetString("FlightTripDetail_DEP_TIME", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_DEPARTURE {
            get {
                return ResourceManager.GetString("FlightTripDetail_DEPARTURE", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_DHC {
            get {
                return ResourceManager.GetString("FlightTripDetail_DHC", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_FlightDetail {
            get {
                return ResourceManager.GetString("FlightTripDetail_FlightDetail", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_TAIL {
            get {
                return ResourceManager.GetString("FlightTripDetail_TAIL", resourceCulture);
            }
        }
        
        public static string FlightTripDetail_TRP_DAY {
            get {
                return ResourceManager.GetString("FlightTripDetail_TRP_DAY", resourceCulture);
            }
        }
        
        public static string GeneralMessage_GoToStore {
            get {
                return ResourceManager.GetString("GeneralMessage_GoToStore", resourceCulture);
            }
        }
        
        public static string GetEstimatedWaitingTimeError {
            get {
                return ResourceManager.GetString("GetEstimatedWaitingTimeError", resourceCulture);
            }
        }
        
        public static string GoToManageDown {
            get {
                return ResourceManager.GetString("GoToManageDown", resourceCulture);
            }
        }
        
        public static string HeadReport_FieldsMandatory {
            get {
                return ResourceManager.GetString("HeadReport_FieldsMandatory", resourceCulture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        public static string HomePageHighLights {
            get {
                return ResourceManager.GetString("HomePageHighLights", resourceCulture);
            }
        }
        
        public static string HomePageOtherApps {
            get {
                return ResourceManager.GetString("HomePageOtherApps", resourceCulture);
            }
        }
        
        public static string HomePageSeeAllNews {
            get {
                return ResourceManager.GetString("HomePageSeeAllNews", resourceCulture);
            }
        }
        
        public static string HopOn_Active_Request {
            get {
                return ResourceManager.GetString("HopOn_Active_Request", resourceCulture);
            }
        }
        
        public static string HopOn_Available_Routes {
            get {
                return ResourceManager.GetString("HopOn_Available_Routes", resourceCulture);
            }
        }
        
        public static string HopOn_Confirm_Request {
            get {
                return ResourceManager.GetString("HopOn_Confirm_Request", resourceCulture);
            }
        }
        
        public static string HopOn_End {
            get {
                return ResourceManager.GetString("HopOn_End", resourceCulture);
            }
        }
        
        public static string HopOn_End_Route {
            get {
                return ResourceManager.GetString("HopOn_End_Route", resourceCulture);
            }
        }
        
        public static string HopOn_Form_Title {
            get {
                return ResourceManager.GetString("HopOn_Form_Title", resourceCulture);
            }
        }
        
        public static string HopOn_Inactive_Request {
            get {
                return ResourceManager.GetString("HopOn_Inactive_Request", resourceCulture);
            }
        }
        
        public static string HopOn_Last_Update {
            get {
                return ResourceManager.GetString("HopOn_Last_Update", resourceCulture);
            }
        }
        
        public static string HopOn_My_Requests {
            get {
                return ResourceManager.GetString("HopOn_My_Requests", resourceCulture);
            }
        }
        
        public static string HopOn_No_Available {
            get {
                return ResourceManager.GetString("HopOn_No_Available", resourceCulture);
            }
        }
        
        public static string HopOn_No_Requests {
            get {
                return ResourceManager.GetString("HopOn_No_Requests", resourceCulture);
            }
        }
        
        public static string HopOn_Publish_Date {
            get {
                return ResourceManager.GetString("HopOn_Publish_Date", resourceCulture);
            }
        }
        
        public static string HopOn_Request_Duty {
            get {
                return ResourceManager.GetString("HopOn_Request_Duty", resourceCulture);
            }
        }
        
        public static string HopOn_Request_Send {
            get {
                return ResourceManager.GetString("HopOn_Request_Send", resourceCulture);
            }
        }
        
        public static string HopOn_Signature {
            get {
                return ResourceManager.GetString("HopOn_Signature", resourceCulture);
            }
        }
        
        public static string HopOn_Title {
            get {
                return ResourceManager.GetString("HopOn_Title", resourceCulture);
            }
        }
        
        public static string Hours_Abbreviated {
            get {
                return ResourceManager.GetString("Hours_Abbreviated", resourceCulture);
            }
        }
        
        public static string HowIsItCalculatedSph {
            get {
                return ResourceManager.GetString("HowIsItCalculatedSph", resourceCulture);
            }
        }
        
        public static string HowIsItCalculatedSphDescription {
            get {
                return ResourceManager.GetString("HowIsItCalculatedSphDescription", resourceCulture);
            }
        }
        
        public static string IdNum {
            get {
                return ResourceManager.GetString("IdNum", resourceCulture);
            }
        }
        
        public static string Image_Arrow_Down {
            get {
                return ResourceManager.GetString("Image_Arrow_Down", resourceCulture);
            }
        }
        
        public static string Image_Arrow_Right {
            get {
                return ResourceManager.GetString("Image_Arrow_Right", resourceCulture);
            }
        }
        
        public static string Image_email {
            get {
                return ResourceManager.GetString("Image_email", resourceCulture);
            }
        }
        
        public static string Image_phone {
            get {
                return ResourceManager.GetString("Image_phone", resourceCulture);
            }
        }
        
        public static string Image_Week_Selector_Left {
            get {
                return ResourceManager.GetString("Image_Week_Selector_Left", resourceCulture);
            }
        }
        
        public static string Image_Week_Selector_Right {
            get {
                return ResourceManager.GetString("Image_Week_Selector_Right", resourceCulture);
            }
        }
        
        public static string Incenteev_Title {
            get {
                return ResourceManager.GetString("Incenteev_Title", resourceCulture);
            }
        }
        
        public static string InfoCommonIll {
            get {
                return ResourceManager.GetString("InfoCommonIll", resourceCulture);
            }
        }
        
        public static string InfoJobAccident {
            get {
                return ResourceManager.GetString("InfoJobAccident", resourceCulture);
            }
        }
        
        public static string Is24HDown {
            get {
                return ResourceManager.GetString("Is24HDown", resourceCulture);
            }
        }
        
        public static string ISO_AIRPORT_DOESNT_EXIST {
            get {
                return ResourceManager.GetString("ISO_AIRPORT_DOESNT_EXIST", resourceCulture);
            }
        }
        
        public static string ISO_BASE_VALUE_NOT_VALID {
            get {
                return ResourceManager.GetString("ISO_BASE_VALUE_NOT_VALID", resourceCulture);
            }
        }
        
        public static string ISO_FLIGHT_NUMBER_VALUE_NOT_VALID {
            get {
                return ResourceManager.GetString("ISO_FLIGHT_NUMBER_VALUE_NOT_VALID", resourceCulture);
            }
        }
        
        public static string ISO_HAS_NO_INCIDENTS {
            get {
                return ResourceManager.GetString("ISO_HAS_NO_INCIDENTS", resourceCulture);
            }
        }
        
        public static string JobAccident {
            get {
                return ResourceManager.GetString("JobAccident", resourceCulture);
            }
        }
        
        public static string JobAccidentInWorkTime {
            get {
                return ResourceManager.GetString("JobAccidentInWorkTime", resourceCulture);
            }
        }
        
        public static string JobAccidentOutOfWorkTime {
            get {
                return ResourceManager.GetString("JobAccidentOutOfWorkTime", resourceCulture);
            }
        }
        
        public static string Jump_CrewSchedule_Group_FirstJump {
            get {
                return ResourceManager.GetString("Jump_CrewSchedule_Group_FirstJump", resourceCulture);
            }
        }
        
        public static string Jump_CrewSchedule_Group_Others {
            get {
                return ResourceManager.GetString("Jump_CrewSchedule_Group_Others", resourceCulture);
            }
        }
        
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        public static string Language_Catalan {
            get {
                return ResourceManager.GetString("Language_Catalan", resourceCulture);
            }
        }
        
        public static string Language_English {
            get {
                return ResourceManager.GetString("Language_English", resourceCulture);
            }
        }
        
        public static string Language_Français {
            get {
                return ResourceManager.GetString("Language_Français", resourceCulture);
            }
        }
        
        public static string Language_Italian {
            get {
                return ResourceManager.GetString("Language_Italian", resourceCulture);
            }
        }
        
        public static string Language_Spanish {
            get {
                return ResourceManager.GetString("Language_Spanish", resourceCulture);
            }
        }
        
        public static string LblTitleForms {
            get {
                return ResourceManager.GetString("LblTitleForms", resourceCulture);
            }
        }
        
        public static string LessThreeHours {
            get {
                return ResourceManager.GetString("LessThreeHours", resourceCulture);
            }
        }
        
        public static string LessThreeHoursDescription {
            get {
                return ResourceManager.GetString("LessThreeHoursDescription", resourceCulture);
            }
        }
        
        public static string LineCheck_Accept_Label {
            get {
                return ResourceManager.GetString("LineCheck_Accept_Label", resourceCulture);
            }
        }
        
        public static string LineCheck_Field_Observations {
            get {
                return ResourceManager.GetString("LineCheck_Field_Observations", resourceCulture);
            }
        }
        
        public static string LineCheck_Page_Title {
            get {
                return ResourceManager.GetString("LineCheck_Page_Title", resourceCulture);
            }
        }
        
        public static string LineCheckDescription {
            get {
                return ResourceManager.GetString("LineCheckDescription", resourceCulture);
            }
        }
        
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        public static string Loading_CheckIn {
            get {
                return ResourceManager.GetString("Loading_CheckIn", resourceCulture);
            }
        }
        
        public static string Loading_Deferreds {
            get {
                return ResourceManager.GetString("Loading_Deferreds", resourceCulture);
            }
        }
        
        public static string Loading_Wait_Moment {
            get {
                return ResourceManager.GetString("Loading_Wait_Moment", resourceCulture);
            }
        }
        
        public static string MailSentSuccesfully {
            get {
                return ResourceManager.GetString("MailSentSuccesfully", resourceCulture);
            }
        }
        
        public static string ManageDown {
            get {
                return ResourceManager.GetString("ManageDown", resourceCulture);
            }
        }
        
        public static string ManageDownDescription {
            get {
                return ResourceManager.GetString("ManageDownDescription", resourceCulture);
            }
        }
        
        public static string ManagementDown {
            get {
                return ResourceManager.GetString("ManagementDown", resourceCulture);
            }
        }
        
        public static string ManagementLogin_Error_NoInternetConnection {
            get {
                return ResourceManager.GetString("ManagementLogin_Error_NoInternetConnection", resourceCulture);
            }
        }
        
        public static string MandatoryField {
            get {
                return ResourceManager.GetString("MandatoryField", resourceCulture);
            }
        }
        
        public static string MaxLength {
            get {
                return ResourceManager.GetString("MaxLength", resourceCulture);
            }
        }
        
        public static string MEDICAL_LEAVE_MORE24H_CHECK_DAYS {
            get {
                return ResourceManager.GetString("MEDICAL_LEAVE_MORE24H_CHECK_DAYS", resourceCulture);
            }
        }
        
        public static string MedicalLeave_AttachedFiles_Cancel {
            get {
                return ResourceManager.GetString("MedicalLeave_AttachedFiles_Cancel", resourceCulture);
            }
        }
        
        public static string MedicalLeave_AttachedFiles_Confirm {
            get {
                return ResourceManager.GetString("MedicalLeave_AttachedFiles_Confirm", resourceCulture);
            }
        }
        
        public static string MedicalLeave_AttachedFiles_Mandatory {
            get {
                return ResourceManager.GetString("MedicalLeave_AttachedFiles_Mandatory", resourceCulture);
            }
        }
        
        public static string MedicalLeave_AttachedFiles_Warning {
            get {
                return ResourceManager.GetString("MedicalLeave_AttachedFiles_Warning", resourceCulture);
            }
        }
        
        public static string MedicalLeave_BeginDate {
            get {
                return ResourceManager.GetString("MedicalLeave_BeginDate", resourceCulture);
            }
        }
        
        public static string MedicalLeave_Discharge_Registered_Successfully {
            get {
                return ResourceManager.GetString("MedicalLeave_Discharge_Registered_Successfully", resourceCulture);
            }
        }
        
        public static string MedicalLeave_EndDate {
            get {
                return ResourceManager.GetString("MedicalLeave_EndDate", resourceCulture);
            }
        }
        
        public static string MedicalLeave_EndDate_Final {
            get {
                return ResourceManager.GetString("MedicalLeave_EndDate_Final", resourceCulture);
            }
        }
        
        public static string MedicalLeave_EndDate_Provisional {
            get {
                return ResourceManager.GetString("MedicalLeave_EndDate_Provisional", resourceCulture);
            }
        }
        
        public static string MedicalLeave_Files {
            get {
                return ResourceManager.GetString("MedicalLeave_Files", resourceCulture);
            }
        }
        
        public static string MedicalLeave_FirstLabel_Plural {
            get {
                return ResourceManager.GetString("MedicalLeave_FirstLabel_Plural", resourceCulture);
            }
        }
        
        public static string MedicalLeave_FirstLabel_Singular {
            get {
                return ResourceManager.GetString("MedicalLeave_FirstLabel_Singular", resourceCulture);
            }
        }
        
        public static string MedicalLeave_Notify {
            get {
                return ResourceManager.GetString("MedicalLeave_Notify", resourceCulture);
            }
        }
        
        public static string MedicalLeave_SecondLabel {
            get {
                return ResourceManager.GetString("MedicalLeave_SecondLabel", resourceCulture);
            }
        }
        
        public static string MedicalLeave_Sick_Leave_Create_Failed {
            get {
                return ResourceManager.GetString("MedicalLeave_Sick_Leave_Create_Failed", resourceCulture);
            }
        }
        
        public static string MedicalLeave_Sick_Leave_Extension_Registered_Successfully {
            get {
                return ResourceManager.GetString("MedicalLeave_Sick_Leave_Extension_Registered_Successfully", resourceCulture);
            }
        }
        
        public static string MedicalLeave_Sick_Leave_Registered_Successfully {
            get {
                return ResourceManager.GetString("MedicalLeave_Sick_Leave_Registered_Successfully", resourceCulture);
            }
        }
        
        public static string MedicalLeave_SickLeave_Within_3_Hours_Cancel {
            get {
                return ResourceManager.GetString("MedicalLeave_SickLeave_Within_3_Hours_Cancel", resourceCulture);
            }
        }
        
        public static string MedicalLeave_SickLeave_Within_3_Hours_Confirm {
            get {
                return ResourceManager.GetString("MedicalLeave_SickLeave_Within_3_Hours_Confirm", resourceCulture);
            }
        }
        
        public static string MedicalLeave_SickLeave_Within_3_Hours_Message {
            get {
                return ResourceManager.GetString("MedicalLeave_SickLeave_Within_3_Hours_Message", resourceCulture);
            }
        }
        
        public static string MedicalLeave_SickLeave_Within_3_Hours_Success {
            get {
                return ResourceManager.GetString("MedicalLeave_SickLeave_Within_3_Hours_Success", resourceCulture);
            }
        }
        
        public static string MedicalLeave_SickLeave_Within_3_Hours_Title {
            get {
                return ResourceManager.GetString("MedicalLeave_SickLeave_Within_3_Hours_Title", resourceCulture);
            }
        }
        
        public static string MedicalLeave_Title {
            get {
                return ResourceManager.GetString("MedicalLeave_Title", resourceCulture);
            }
        }
        
        public static string MedicalManagement_CallCrewControl {
            get {
                return ResourceManager.GetString("MedicalManagement_CallCrewControl", resourceCulture);
            }
        }
        
        public static string MedicalManagement_CallFromFrance {
            get {
                return ResourceManager.GetString("MedicalManagement_CallFromFrance", resourceCulture);
            }
        }
        
        public static string MedicalManagement_CallFromItaly {
            get {
                return ResourceManager.GetString("MedicalManagement_CallFromItaly", resourceCulture);
            }
        }
        
        public static string MedicalManagement_CallFromSpain {
            get {
                return ResourceManager.GetString("MedicalManagement_CallFromSpain", resourceCulture);
            }
        }
        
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
    }
}
