namespace Gardaria.Employee.Notify.Resources {
    public partial class AppResources_es {
        
        public static string CheckIn_Delay_DelaySection_Title {
            get {
                return ResourceManager.GetString("CheckIn_Delay_DelaySection_Title", resourceCulture);
            }
        }
        
        public static string CheckIn_Delay_Summary_Info {
            get {
                return ResourceManager.GetString("CheckIn_Delay_Summary_Info", resourceCulture);
            }
        }
        
        public static string CheckIn_Delay_Type_Selected {
            get {
                return ResourceManager.GetString("CheckIn_Delay_Type_Selected", resourceCulture);
            }
        }
        
        public static string Choose {
            get {
                return ResourceManager.GetString("Choose", resourceCulture);
            }
        }
        
        public static string Choose_Eng {
            get {
                return ResourceManager.GetString("Choose_Eng", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CloseApp_Popup_Title {
            get {
                return ResourceManager.GetString("CloseApp_Popup_Title", resourceCulture);
            }
        }
        
        public static string CloseDown {
            get {
                return ResourceManager.GetString("CloseDown", resourceCulture);
            }
        }
        
        public static string CloseMedicalLeaveDescription {
            get {
                return ResourceManager.GetString("CloseMedicalLeaveDescription", resourceCulture);
            }
        }
        
        public static string CloseMedicalLeaveQuestion {
            get {
                return ResourceManager.GetString("CloseMedicalLeaveQuestion", resourceCulture);
            }
        }
        
        public static string CommonIll {
            get {
                return ResourceManager.GetString("CommonIll", resourceCulture);
            }
        }
        
        public static string CommonIllDescription {
            get {
                return ResourceManager.GetString("CommonIllDescription", resourceCulture);
            }
        }
        
        public static string CompanyPhoneNumber {
            get {
                return ResourceManager.GetString("CompanyPhoneNumber", resourceCulture);
            }
        }
        
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        public static string CQCLastUPD {
            get {
                return ResourceManager.GetString("CQCLastUPD", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_attestation {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_attestation", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_CourseCheck {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_CourseCheck", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_crewId {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_crewId", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Error_Hint {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Error_Hint", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Error_Title {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Error_Title", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Expiry {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Expiry", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Info0 {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Info0", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Info1 {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Info1", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Info2 {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Info2", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Info3 {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Info3", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Issue_CQC {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Issue_CQC", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Issue_Date {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Issue_Date", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_LastDone {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_LastDone", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Loading {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Loading", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Reference_Number {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Reference_Number", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Reference_Organization_Address {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Reference_Organization_Address", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Reference_Organization_Country {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Reference_Organization_Country", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Reference_Organization_Location {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Reference_Organization_Location", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Reference_Organization_Name {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Reference_Organization_Name", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Reference_Organization_Number {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Reference_Organization_Number", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Reference_Organization_Title {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Reference_Organization_Title", resourceCulture);
            }
        }
        
        public static string Crew_Qualification_Card_Reference_Passport {
            get {
                return ResourceManager.GetString("Crew_Qualification_Card_Reference_Passport", resourceCulture);
            }
        }
        
        public static string CrewBriefing_HeaderTitle_PageOne {
            get {
                return ResourceManager.GetString("CrewBriefing_HeaderTitle_PageOne", resourceCulture);
            }
        }
        
        public static string CrewBriefing_HeaderTitle_PageTwo {
            get {
                return ResourceManager.GetString("CrewBriefing_HeaderTitle_PageTwo", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_1_1 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_1_1", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_1_2 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_1_2", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_1_3 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_1_3", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_2_1 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_2_1", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_2_2 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_2_2", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_2_3 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_2_3", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_3_1 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_3_1", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_3_2 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_3_2", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_4_1 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_4_1", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_4_2 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_4_2", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_4_3 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_4_3", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_5_1 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_5_1", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_5_2 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_5_2", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_5_3 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_5_3", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_5_3_1 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_5_3_1", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_5_3_2 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_5_3_2", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_5_3_3 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_5_3_3", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_6_1 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_6_1", resourceCulture);
            }
        }
        
        public static string CrewBriefing_SubTitle_6_2 {
            get {
                return ResourceManager.GetString("CrewBriefing_SubTitle_6_2", resourceCulture);
            }
        }
        
        public static string CrewBriefing_Title {
            get {
                return ResourceManager.GetString("CrewBriefing_Title", resourceCulture);
            }
        }
        
        public static string CrewBriefing_Title_1 {
            get {
                return ResourceManager.GetString("CrewBriefing_Title_1", resourceCulture);
            }
        }
        
        public static string CrewBriefing_Title_2 {
            get {
                return ResourceManager.GetString("CrewBriefing_Title_2", resourceCulture);
            }
        }
        
        public static string CrewBriefing_Title_3 {
            get {
                return ResourceManager.GetString("CrewBriefing_Title_3", resourceCulture);
            }
        }
        
        public static string CrewBriefing_Title_4 {
            get {
                return ResourceManager.GetString("CrewBriefing_Title_4", resourceCulture);
            }
        }
        
        public static string CrewBriefing_Title_5 {
            get {
                return ResourceManager.GetString("CrewBriefing_Title_5", resourceCulture);
            }
        }
        
        public static string CrewBriefing_Title_6 {
            get {
                return ResourceManager.GetString("CrewBriefing_Title_6", resourceCulture);
            }
        }
        
        public static string CrewBriefing_Title_7 {
            get {
                return ResourceManager.GetString("CrewBriefing_Title_7", resourceCulture);
            }
        }
        
        public static string CrewBriefing_Title_8 {
            get {
                return ResourceManager.GetString("CrewBriefing_Title_8", resourceCulture);
            }
        }
        
        public static string CrewBriefing_WalkThroug_Description {
            get {
                return ResourceManager.GetString("CrewBriefing_WalkThroug_Description", resourceCulture);
            }
        }
        
        public static string CrewBriefing_WalkThroug_StartButton {
            get {
                return ResourceManager.GetString("CrewBriefing_WalkThroug_StartButton", resourceCulture);
            }
        }
        
        public static string CrewBriefing_WalkThroug_Title {
            get {
                return ResourceManager.GetString("CrewBriefing_WalkThroug_Title", resourceCulture);
            }
        }
        
        public static string CrewCheckin_LastUpdate {
            get {
                return ResourceManager.GetString("CrewCheckin_LastUpdate", resourceCulture);
            }
        }
        
        public static string CrewId {
            get {
                return ResourceManager.GetString("CrewId", resourceCulture);
            }
        }
        
        public static string CrewNameAndLastName {
            get {
                return ResourceManager.GetString("CrewNameAndLastName", resourceCulture);
            }
        }
        
        public static string CrewQualificationCard_Toast_UpdatedInfo {
            get {
                return ResourceManager.GetString("CrewQualificationCard_Toast_UpdatedInfo", resourceCulture);
            }
        }
        
        public static string Culture_Catalan {
            get {
                return ResourceManager.GetString("Culture_Catalan", resourceCulture);
            }
        }
        
        public static string Culture_English {
            get {
                return ResourceManager.GetString("Culture_English", resourceCulture);
            }
        }
        
        public static string Culture_Français {
            get {
                return ResourceManager.GetString("Culture_Français", resourceCulture);
            }
        }
        
        public static string Culture_Italian {
            get {
                return ResourceManager.GetString("Culture_Italian", resourceCulture);
            }
        }
        
        public static string Culture_Spanish {
            get {
                return ResourceManager.GetString("Culture_Spanish", resourceCulture);
            }
        }
        
        public static string DateEuropeanFormat {
            get {
                return ResourceManager.GetString("DateEuropeanFormat", resourceCulture);
            }
        }
        
        public static string DateStartDown {
            get {
                return ResourceManager.GetString("DateStartDown", resourceCulture);
            }
        }
        
        public static string DateTimeAndDayFormat {
            get {
                return ResourceManager.GetString("DateTimeAndDayFormat", resourceCulture);
            }
        }
        
        public static string DateTimeCustomLabelFormat {
            get {
                return ResourceManager.GetString("DateTimeCustomLabelFormat", resourceCulture);
            }
        }
        
        public static string DateTimeDefaultFormat {
            get {
                return ResourceManager.GetString("DateTimeDefaultFormat", resourceCulture);
            }
        }
        
        public static string DAY {
            get {
                return ResourceManager.GetString("DAY", resourceCulture);
            }
        }
        
        public static string Days_Abbreviated {
            get {
                return ResourceManager.GetString("Days_Abbreviated", resourceCulture);
            }
        }
        
        public static string DaysOfDownExpected {
            get {
                return ResourceManager.GetString("DaysOfDownExpected", resourceCulture);
            }
        }
        
        public static string DecimalSeparatorAlreadyIn {
            get {
                return ResourceManager.GetString("DecimalSeparatorAlreadyIn", resourceCulture);
            }
        }
        
        public static string Defaul_FavouriteBase_SettingsOption {
            get {
                return ResourceManager.GetString("Defaul_FavouriteBase_SettingsOption", resourceCulture);
            }
        }
        
        public static string Default_ShoeSize_SettingsOption {
            get {
                return ResourceManager.GetString("Default_ShoeSize_SettingsOption", resourceCulture);
            }
        }
        
        public static string Defereds_walkthrough_colors_desc {
            get {
                return ResourceManager.GetString("Defereds_walkthrough_colors_desc", resourceCulture);
            }
        }
        
        public static string Defereds_walkthrough_colors_title {
            get {
                return ResourceManager.GetString("Defereds_walkthrough_colors_title", resourceCulture);
            }
        }
        
        public static string Defereds_walkthrough_info_desc {
            get {
                return ResourceManager.GetString("Defereds_walkthrough_info_desc", resourceCulture);
            }
        }
        
        public static string Defereds_walkthrough_info_title {
            get {
                return ResourceManager.GetString("Defereds_walkthrough_info_title", resourceCulture);
            }
        }
        
        public static string Defereds_walkthrough_next {
            get {
                return ResourceManager.GetString("Defereds_walkthrough_next", resourceCulture);
            }
        }
        
        public static string Defereds_walkthrough_understood {
            get {
                return ResourceManager.GetString("Defereds_walkthrough_understood", resourceCulture);
            }
        }
        
        public static string DefinitiveDateRecuperation {
            get {
                return ResourceManager.GetString("DefinitiveDateRecuperation", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DialogSphTitle {
            get {
                return ResourceManager.GetString("DialogSphTitle", resourceCulture);
            }
        }
        
        public static string DisplayAlert_Default_Button_Cancel {
            get {
                return ResourceManager.GetString("DisplayAlert_Default_Button_Cancel", resourceCulture);
            }
        }
        
        public static string DisplayAlert_Default_Button_Change {
            get {
                return ResourceManager.GetString("DisplayAlert_Default_Button_Change", resourceCulture);
            }
        }
        
        public static string DisplayAlert_Default_Button_Confirm {
            get {
                return ResourceManager.GetString("DisplayAlert_Default_Button_Confirm", resourceCulture);
            }
        }
        
        public static string DisplayAlert_Default_Button_OK {
            get {
                return ResourceManager.GetString("DisplayAlert_Default_Button_OK", resourceCulture);
            }
        }
        
        public static string DisplayAlert_Default_Title {
            get {
                return ResourceManager.GetString("DisplayAlert_Default_Title", resourceCulture);
            }
        }
        
        public static string DisplayAlert_Default_ViewMore {
            get {
                return ResourceManager.GetString("DisplayAlert_Default_ViewMore", resourceCulture);
            }
        }
        
        public static string DisplayAlert_Exception_MsgPattern {
            get {
                return ResourceManager.GetString("DisplayAlert_Exception_MsgPattern", resourceCulture);
            }
        }
        
        public static string DisplayAlert_Exception_Title {
            get {
                return ResourceManager.GetString("DisplayAlert_Exception_Title", resourceCulture);
            }
        }
        
        public static string Document {
            get {
                return ResourceManager.GetString("Document", resourceCulture);
            }
        }
        
        public static string DraftReport_Saved {
            get {
                return ResourceManager.GetString("DraftReport_Saved", resourceCulture);
            }
        }
        
        public static string Draw {
            get {
                return ResourceManager.GetString("Draw", resourceCulture);
            }
        }
        
        public static string DrawPath {
            get {
                return ResourceManager.GetString("DrawPath", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string EmailForAll {
            get {
                return ResourceManager.GetString("EmailForAll", resourceCulture);
            }
        }
        
        public static string EmailToCommander {
            get {
                return ResourceManager.GetString("EmailToCommander", resourceCulture);
            }
        }
        
        public static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }
        
        public static string Error_DatesBetweenRange {
            get {
                return ResourceManager.GetString("Error_DatesBetweenRange", resourceCulture);
            }
        }
        
        public static string Error_DatesInvertedRange {
            get {
                return ResourceManager.GetString("Error_DatesInvertedRange", resourceCulture);
            }
        }
        
        public static string Error_EmptyAirport {
            get {
                return ResourceManager.GetString("Error_EmptyAirport", resourceCulture);
            }
        }
        
        public static string Error_EmptyDestination {
            get {
                return ResourceManager.GetString("Error_EmptyDestination", resourceCulture);
            }
        }
        
        public static string Error_EmptyOffice {
            get {
                return ResourceManager.GetString("Error_EmptyOffice", resourceCulture);
            }
        }
        
        public static string Error_Max_Limit_Numeric_Characters {
            get {
                return ResourceManager.GetString("Error_Max_Limit_Numeric_Characters", resourceCulture);
            }
        }
        
        public static string Error_Reload_Calendar_Connection {
            get {
                return ResourceManager.GetString("Error_Reload_Calendar_Connection", resourceCulture);
            }
        }
        
        public static string Error_Title_AMoment {
            get {
                return ResourceManager.GetString("Error_Title_AMoment", resourceCulture);
            }
        }
        
        public static string ErrorConnectingServerBadConectionOrNoVPN {
            get {
                return ResourceManager.GetString("ErrorConnectingServerBadConectionOrNoVPN", resourceCulture);
            }
        }
        
        public static string ErrorReport_Field_CheckBox {
            get {
                return ResourceManager.GetString("ErrorReport_Field_CheckBox", resourceCulture);
            }
        }
        
        public static string ErrorReport_Field_Label_Screen {
            get {
                return ResourceManager.GetString("ErrorReport_Field_Label_Screen", resourceCulture);
            }
        }
        
        public static string ErrorReport_Field_Label_SelectPage {
            get {
                return ResourceManager.GetString("ErrorReport_Field_Label_SelectPage", resourceCulture);
            }
        }
        
        public static string ErrorReport_Field_UserDescripcion_Placeholder {
            get {
                return ResourceManager.GetString("ErrorReport_Field_UserDescripcion_Placeholder", resourceCulture);
            }
        }
        
        public static string ErrorReport_Msg_AllFieldsAreMandatory {
            get {
                return ResourceManager.GetString("ErrorReport_Msg_AllFieldsAreMandatory", resourceCulture);
            }
        }
        
        public static string ErrorReport_Msg_Error_NoConnection {
            get {
                return ResourceManager.GetString("ErrorReport_Msg_Error_NoConnection", resourceCulture);
            }
        }
        
        public static string ErrorReport_Msg_Sending {
            get {
                return ResourceManager.GetString("ErrorReport_Msg_Sending", resourceCulture);
            }
        }
        
        public static string ErrorReport_Msg_SentSuccesfully {
            get {
                return ResourceManager.GetString("ErrorReport_Msg_SentSuccesfully", resourceCulture);
            }
        }
        
        public static string ErrorReport_Page_Title {
            get {
                return ResourceManager.GetString("ErrorReport_Page_Title", resourceCulture);
            }
        }
        
        public static string ErrorService_Login_Login {
            get {
                return ResourceManager.GetString("ErrorService_Login_Login", resourceCulture);
            }
        }
        
        public static string ErrorService_Login_UserData {
            get {
                return ResourceManager.GetString("ErrorService_Login_UserData", resourceCulture);
            }
        }
        
        public static string ExampleSph {
            get {
                return ResourceManager.GetString("ExampleSph", resourceCulture);
            }
        }
        
        public static string ExampleSphDescription {
            get {
                return ResourceManager.GetString("ExampleSphDescription", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_ErrorMessage_Line1 {
            get {
                return ResourceManager.GetString("ExcessActivityReport_ErrorMessage_Line1", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_ErrorMessage_Line2 {
            get {
                return ResourceManager.GetString("ExcessActivityReport_ErrorMessage_Line2", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_Aircraft {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_Aircraft", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_AircraftEmpty {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_AircraftEmpty", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_AircraftMaxLenght {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_AircraftMaxLenght", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_ArrivalTime {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_ArrivalTime", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_CommentsEmpty {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_CommentsEmpty", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_CommentsMaxLenght {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_CommentsMaxLenght", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_CPEmpty {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_CPEmpty", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_CPMaxLenght {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_CPMaxLenght", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_DepartureTime {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_DepartureTime", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_FlightNumberEmpty {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_FlightNumberEmpty", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_FlightNumberMaxLenght {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_FlightNumberMaxLenght", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_FlightNumberNumeric {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_FlightNumberNumeric", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_FOEmpty {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_FOEmpty", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_FOMaxLenght {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_FOMaxLenght", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_JCEmpty {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_JCEmpty", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_JCMaxLenght {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_JCMaxLenght", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_OverDutyTime {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_OverDutyTime", resourceCulture);
            }
        }
        
        public static string ExcessActivityReport_Validations_SignatureEmpty {
            get {
                return ResourceManager.GetString("ExcessActivityReport_Validations_SignatureEmpty", resourceCulture);
            }
        }
        
        public static string ExpandDown {
            get {
                return ResourceManager.GetString("ExpandDown", resourceCulture);
            }
        }
        
        public static string ExpandDownDescription {
            get {
                return ResourceManager.GetString("ExpandDownDescription", resourceCulture);
            }
        }
        
        public static string ExpansionDown {
            get {
                return ResourceManager.GetString("ExpansionDown", resourceCulture);
            }
        }
        
        public static string ExpectedRecuperationDate {
            get {
                return ResourceManager.GetString("ExpectedRecuperationDate", resourceCulture);
            }
        }
        
        public static string FillMe {
            get {
                return ResourceManager.GetString("FillMe", resourceCulture);
            }
        }
        
        public static string Filter_ListFlights_Options {
            get {
                return ResourceManager.GetString("Filter_ListFlights_Options", resourceCulture);
            }
        }
        
        public static string Filter_Listflights_PlaceHolder {
            get {
                return ResourceManager.GetString("Filter_Listflights_PlaceHolder", resourceCulture);
            }
        }
        
        public static string Filtered {
            get {
                return ResourceManager.GetString("Filtered", resourceCulture);
            }
        }
        
        public static string FirstOfficer {
            get {
                return ResourceManager.GetString("FirstOfficer", resourceCulture);
            }
        }
        
        public static string FlightFolderClosure_Title {
            get {
                return ResourceManager.GetString("FlightFolderClosure_Title", resourceCulture);
            }
        }
        
        public static string FlightList_NOCREWS {
            get {
                return ResourceManager.GetString("FlightList_NOCREWS", resourceCulture);
            }
        }
        
        public static string FlightList_NOFLIGHT_RESULTS {
            get {
                return ResourceManager.GetString("FlightList_NOFLIGHT_RESULTS", resourceCulture);
            }
        }
        
        public static string FlightList_NOTRIP {
            get {
                return ResourceManager.GetString("FlightList_NOTRIP", resourceCulture);
            }
        }
        
        public static string FlightListCrew__AC {
            get {
                return ResourceManager.GetString("FlightListCrew__AC", resourceCulture);
            }
        }
        
        public static string FlightListCrew_BASE {
            get {
                return ResourceManager.GetString("FlightListCrew_BASE", resourceCulture);
            }
        }
        
        public static string FlightListCrew_DHC {
            get {
                return ResourceManager.GetString("FlightListCrew_DHC", resourceCulture);
            }
        }
        
        public static string FlightListCrew_FlightCrew {
            get {
                return ResourceManager.GetString("FlightListCrew_FlightCrew", resourceCulture);
            }
        }
        
        public static string FlightListCrew_ID {
            get {
                return ResourceManager.GetString("FlightListCrew_ID", resourceCulture);
            }
        }
        
        public static string FlightListCrew_NAME {
            get {
                return ResourceManager.GetString("FlightListCrew_NAME", resourceCulture);
            }
        }
        
        public static string FlightListCrew_POS {
            get {
                return ResourceManager.GetString("FlightListCrew_POS", resourceCulture);
            }
        }
        
        public static string FlightNumberAndLegcode_Invalid {
            get {
                return ResourceManager.GetString("FlightNumberAndLegcode_Invalid", resourceCulture);
            }
        }
        
        public static string FlightPage_DATA {
            get {
                return ResourceManager.GetString("FlightPage_DATA", resourceCulture);
            }
        }
        
        public static string FlightPage_FILTERBY {
            get {
                return ResourceManager.GetString("FlightPage_FILTERBY", resourceCulture);
            }
        }
        
        public static string FlightPage_FLIGHT {
            get {
                return ResourceManager.GetString("FlightPage_FLIGHT", resourceCulture);
            }
        }
        
        public static string FlightPage_FROM {
            get {
                return ResourceManager.GetString("FlightPage_FROM", resourceCulture);
            }
        }
        
        public static string FlightPage_PAXWAITING {
            get {
                return ResourceManager.GetString("FlightPage_PAXWAITING", resourceCulture);
            }
        }
        
        public static string FlightPage_TO {
            get {
                return ResourceManager.GetString("FlightPage_TO", resourceCulture);
            }
        }
        
        public static string FlightReport_Aircraft {
            get {
                return ResourceManager.GetString("FlightReport_Aircraft", resourceCulture);
            }
        }
        
        public static string FlightReport_Arrival_Facilities {
            get {
                return ResourceManager.GetString("FlightReport_Arrival_Facilities", resourceCulture);
            }
        }
        
        public static string FlightReport_Confirm_Send_LeftButton {
            get {
                return ResourceManager.GetString("FlightReport_Confirm_Send_LeftButton", resourceCulture);
            }
        }
        
        public static string FlightReport_Confirm_Send_Message {
            get {
                return ResourceManager.GetString("FlightReport_Confirm_Send_Message", resourceCulture);
            }
        }
        
        public static string FlightReport_Confirm_Send_RightButton {
            get {
                return ResourceManager.GetString("FlightReport_Confirm_Send_RightButton", resourceCulture);
            }
        }
        
        public static string FlightReport_Confirm_Send_Title {
            get {
                return ResourceManager.GetString("FlightReport_Confirm_Send_Title", resourceCulture);
            }
        }
        
        public static string FlightReport_Conflict_Background_DelayTimeError_Exceed_Message {
            get {
                return ResourceManager.GetString("FlightReport_Conflict_Background_DelayTimeError_Exceed_Message", resourceCulture);
            }
        }
        
        public static string FlightReport_Conflict_Background_DelayTimeError_Lower_Message {
            get {
                return ResourceManager.GetString("FlightReport_Conflict_Background_DelayTimeError_Lower_Message", resourceCulture);
            }
        }
        
        public static string FlightReport_Conflict_Background_DelayTimeError_Message {
            get {
                return ResourceManager.GetString("FlightReport_Conflict_Background_DelayTimeError_Message", resourceCulture);
            }
        }
        
        public static string FlightReport_Conflict_Background_DelayTimeError_NoDelay {
            get {
                return ResourceManager.GetString("FlightReport_Conflict_Background_DelayTimeError_NoDelay", resourceCulture);
            }
        }
        
        public static string FlightReport_Conflict_Background_Push_Message {
            get {
                return ResourceManager.GetString("FlightReport_Conflict_Background_Push_Message", resourceCulture);
            }
        }
    }
}
