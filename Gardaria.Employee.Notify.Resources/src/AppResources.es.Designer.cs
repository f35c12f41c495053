namespace Gardaria.Employee.Notify.Resources {
    /// <summary>
    ///  Clase de recurso fuertemente tipado, para buscar cadenas traducidas, etc.
    /// </summary>
    // StronglyTypedResourceBuilder generó automáticamente esta clase
    // a través de una herramienta como ResGen o Visual Studio.
    // Para agregar o quitar un miembro, edite el archivo .ResX y, a continuación, vuelva a ejecutar ResGen
    // con la opción /str o recompile su proyecto de VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class AppResources_es {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources_es() {
        }
        
        /// <summary>
        ///  Devuelve la instancia de ResourceManager almacenada en caché utilizada por esta clase.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Gardaria.Employee.Notify.Resources.AppResources.es", typeof(AppResources_es).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Reemplaza la propiedad CurrentUICulture del subproceso actual para todas las
        ///  búsquedas de recursos mediante esta clase de recurso fuertemente tipado.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string _MOCK_ID_LineCheck {
            get {
                return ResourceManager.GetString("_MOCK_ID_LineCheck", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_CannotRequestError_Title {
            get {
                return ResourceManager.GetString("AdditionalCrew_CannotRequestError_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_CreateRequest {
            get {
                return ResourceManager.GetString("AdditionalCrew_CreateRequest", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_CrewOperatingFlight_Desc {
            get {
                return ResourceManager.GetString("AdditionalCrew_CrewOperatingFlight_Desc", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_CrewOperatingFlight_Title {
            get {
                return ResourceManager.GetString("AdditionalCrew_CrewOperatingFlight_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_DepartureAirport {
            get {
                return ResourceManager.GetString("AdditionalCrew_DepartureAirport", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_ErrorMessage_Line1 {
            get {
                return ResourceManager.GetString("AdditionalCrew_ErrorMessage_Line1", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_ErrorMessage_Line2 {
            get {
                return ResourceManager.GetString("AdditionalCrew_ErrorMessage_Line2", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_FlightDate {
            get {
                return ResourceManager.GetString("AdditionalCrew_FlightDate", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_FlightDateHelp {
            get {
                return ResourceManager.GetString("AdditionalCrew_FlightDateHelp", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_FlightNotFound_Desc {
            get {
                return ResourceManager.GetString("AdditionalCrew_FlightNotFound_Desc", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_FlightNotFound_Title {
            get {
                return ResourceManager.GetString("AdditionalCrew_FlightNotFound_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_FlightNotSchengen_Title {
            get {
                return ResourceManager.GetString("AdditionalCrew_FlightNotSchengen_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_FlightNotShengen_Desc {
            get {
                return ResourceManager.GetString("AdditionalCrew_FlightNotShengen_Desc", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_FlightNumber {
            get {
                return ResourceManager.GetString("AdditionalCrew_FlightNumber", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_FlightSchengenError_Description {
            get {
                return ResourceManager.GetString("AdditionalCrew_FlightSchengenError_Description", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_FrameInfo {
            get {
                return ResourceManager.GetString("AdditionalCrew_FrameInfo", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_FrameInfoList {
            get {
                return ResourceManager.GetString("AdditionalCrew_FrameInfoList", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_InternationalFlightError_Description {
            get {
                return ResourceManager.GetString("AdditionalCrew_InternationalFlightError_Description", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_LegCode {
            get {
                return ResourceManager.GetString("AdditionalCrew_LegCode", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_NationalFlightError_Description {
            get {
                return ResourceManager.GetString("AdditionalCrew_NationalFlightError_Description", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_NoConnection_Title {
            get {
                return ResourceManager.GetString("AdditionalCrew_NoConnection_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_OutOfTimeError_Description {
            get {
                return ResourceManager.GetString("AdditionalCrew_OutOfTimeError_Description", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_RequestAlreadyCreated_Desc {
            get {
                return ResourceManager.GetString("AdditionalCrew_RequestAlreadyCreated_Desc", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_RequestAlreadyCreated_Title {
            get {
                return ResourceManager.GetString("AdditionalCrew_RequestAlreadyCreated_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_RequestAlreadyRejected_Desc {
            get {
                return ResourceManager.GetString("AdditionalCrew_RequestAlreadyRejected_Desc", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_RequestAlreadyRejected_Title {
            get {
                return ResourceManager.GetString("AdditionalCrew_RequestAlreadyRejected_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_RequestSent {
            get {
                return ResourceManager.GetString("AdditionalCrew_RequestSent", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_SendingRequest {
            get {
                return ResourceManager.GetString("AdditionalCrew_SendingRequest", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_State_Approved {
            get {
                return ResourceManager.GetString("AdditionalCrew_State_Approved", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_State_Cancelled {
            get {
                return ResourceManager.GetString("AdditionalCrew_State_Cancelled", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_State_Confirmed {
            get {
                return ResourceManager.GetString("AdditionalCrew_State_Confirmed", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_State_Pending {
            get {
                return ResourceManager.GetString("AdditionalCrew_State_Pending", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_State_Rejected {
            get {
                return ResourceManager.GetString("AdditionalCrew_State_Rejected", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_Title {
            get {
                return ResourceManager.GetString("AdditionalCrew_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrew_Update_Forbidden_Title {
            get {
                return ResourceManager.GetString("AdditionalCrew_Update_Forbidden_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_ActiveRequest {
            get {
                return ResourceManager.GetString("AdditionalCrewList_ActiveRequest", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_Delete {
            get {
                return ResourceManager.GetString("AdditionalCrewList_Delete", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_DeleteRequest {
            get {
                return ResourceManager.GetString("AdditionalCrewList_DeleteRequest", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_DepartureAirport {
            get {
                return ResourceManager.GetString("AdditionalCrewList_DepartureAirport", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_EmptyList_Description {
            get {
                return ResourceManager.GetString("AdditionalCrewList_EmptyList_Description", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_EmptyList_TextBold {
            get {
                return ResourceManager.GetString("AdditionalCrewList_EmptyList_TextBold", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_FlightDate {
            get {
                return ResourceManager.GetString("AdditionalCrewList_FlightDate", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_FlightNumber {
            get {
                return ResourceManager.GetString("AdditionalCrewList_FlightNumber", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_FlightNumber_LegCode {
            get {
                return ResourceManager.GetString("AdditionalCrewList_FlightNumber_LegCode", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_LegCode {
            get {
                return ResourceManager.GetString("AdditionalCrewList_LegCode", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_OldRequest {
            get {
                return ResourceManager.GetString("AdditionalCrewList_OldRequest", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_Request_Already_Active_Desc {
            get {
                return ResourceManager.GetString("AdditionalCrewList_Request_Already_Active_Desc", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_Request_Already_Active_Title {
            get {
                return ResourceManager.GetString("AdditionalCrewList_Request_Already_Active_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_Request_Cancelled {
            get {
                return ResourceManager.GetString("AdditionalCrewList_Request_Cancelled", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_Seat {
            get {
                return ResourceManager.GetString("AdditionalCrewList_Seat", resourceCulture);
            }
        }
        
        public static string AdditionalCrewList_State {
            get {
                return ResourceManager.GetString("AdditionalCrewList_State", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_Active {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_Active", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_Active_EmptyList {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_Active_EmptyList", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_Approval_Conflict_Desc {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_Approval_Conflict_Desc", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_Approval_Conflict_Title {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_Approval_Conflict_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_ApprovalConfirmed {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_ApprovalConfirmed", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_ApproveButton {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_ApproveButton", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_Assign {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_Assign", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_AssingSeat {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_AssingSeat", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_CheckIn {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_CheckIn", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_ConfirmApproval {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_ConfirmApproval", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_ConfirmRejection {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_ConfirmRejection", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_DealocateSeat {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_DealocateSeat", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_DepartureAirport {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_DepartureAirport", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_FlightDate {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_FlightDate", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_FlightNumber {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_FlightNumber", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_FrameInfo {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_FrameInfo", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_JumpSeat {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_JumpSeat", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_LegCode {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_LegCode", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_Old {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_Old", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_Old_EmptyList {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_Old_EmptyList", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_RankCrewId {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_RankCrewId", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_RejectButton {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_RejectButton", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_RejectionConfirmed {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_RejectionConfirmed", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_Request {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_Request", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_Request_Submitted {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_Request_Submitted", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_RequestTime {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_RequestTime", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_SeatAllocated {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_SeatAllocated", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_SeatNotAllocated {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_SeatNotAllocated", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_Title {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_Title", resourceCulture);
            }
        }
        
        public static string AdditionalCrewManagement_TitleSeatDialog {
            get {
                return ResourceManager.GetString("AdditionalCrewManagement_TitleSeatDialog", resourceCulture);
            }
        }
        
        public static string Airplanes {
            get {
                return ResourceManager.GetString("Airplanes", resourceCulture);
            }
        }
        
        public static string Alert_Dialog_Delay_ArrivalTime {
            get {
                return ResourceManager.GetString("Alert_Dialog_Delay_ArrivalTime", resourceCulture);
            }
        }
        
        public static string Alert_Dialog_Delay_ArrivalTimeHelpText {
            get {
                return ResourceManager.GetString("Alert_Dialog_Delay_ArrivalTimeHelpText", resourceCulture);
            }
        }
        
        public static string Alert_Dialog_Delay_Date {
            get {
                return ResourceManager.GetString("Alert_Dialog_Delay_Date", resourceCulture);
            }
        }
        
        public static string Alert_Dialog_Delay_Reason {
            get {
                return ResourceManager.GetString("Alert_Dialog_Delay_Reason", resourceCulture);
            }
        }
        
        public static string Alert_Dialog_Delay_Title {
            get {
                return ResourceManager.GetString("Alert_Dialog_Delay_Title", resourceCulture);
            }
        }
        
        public static string AllFieldsAreMandatory {
            get {
                return ResourceManager.GetString("AllFieldsAreMandatory", resourceCulture);
            }
        }
        
        public static string AllFieldsAreMandatoryLineCheck {
            get {
                return ResourceManager.GetString("AllFieldsAreMandatoryLineCheck", resourceCulture);
            }
        }
        
        public static string AllFieldsMantatoryLineCheckNotification {
            get {
                return ResourceManager.GetString("AllFieldsMantatoryLineCheckNotification", resourceCulture);
            }
        }
        
        public static string AOC {
            get {
                return ResourceManager.GetString("AOC", resourceCulture);
            }
        }
        
        public static string APP_change_Language_MUST_CLOSE_APP {
            get {
                return ResourceManager.GetString("APP_change_Language_MUST_CLOSE_APP", resourceCulture);
            }
        }
        
        public static string AppCurrentVersion_Settings {
            get {
                return ResourceManager.GetString("AppCurrentVersion_Settings", resourceCulture);
            }
        }
        
        public static string ApplicationsDirectory_Search_By_Functionality_Literal {
            get {
                return ResourceManager.GetString("ApplicationsDirectory_Search_By_Functionality_Literal", resourceCulture);
            }
        }
        
        public static string ApplicationsDirectory_See_More_Features_Literal {
            get {
                return ResourceManager.GetString("ApplicationsDirectory_See_More_Features_Literal", resourceCulture);
            }
        }
        
        public static string ApplicationsDirectory_Suggestion_Action {
            get {
                return ResourceManager.GetString("ApplicationsDirectory_Suggestion_Action", resourceCulture);
            }
        }
        
        public static string ApplicationsDirectory_Suggestion_Literal {
            get {
                return ResourceManager.GetString("ApplicationsDirectory_Suggestion_Literal", resourceCulture);
            }
        }
        
        public static string ApplicationsDirectory_Title {
            get {
                return ResourceManager.GetString("ApplicationsDirectory_Title", resourceCulture);
            }
        }
        
        public static string ApplyFilters {
            get {
                return ResourceManager.GetString("ApplyFilters", resourceCulture);
            }
        }
        
        public static string AppVersion {
            get {
                return ResourceManager.GetString("AppVersion", resourceCulture);
            }
        }
        
        public static string AttachPhotoMethod {
            get {
                return ResourceManager.GetString("AttachPhotoMethod", resourceCulture);
            }
        }
        
        public static string AttestationNumReferenceOfCabinCrew {
            get {
                return ResourceManager.GetString("AttestationNumReferenceOfCabinCrew", resourceCulture);
            }
        }
        
        public static string Base {
            get {
                return ResourceManager.GetString("Base", resourceCulture);
            }
        }
        
        public static string Begin {
            get {
                return ResourceManager.GetString("Begin", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Add_Crew {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Add_Crew", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Base {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Base", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Check {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Check", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Check_Red_Fields {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Check_Red_Fields", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Competence_Comment {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Competence_Comment", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Crew_Page_Title {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Crew_Page_Title", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_CrewID {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_CrewID", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Date {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Date", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_DateLabel {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_DateLabel", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Day_To_Evaluate {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Day_To_Evaluate", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Departure {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Departure", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_DepartureValue {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_DepartureValue", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Comments {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Comments", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Competences {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Competences", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Competences_Validation {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Competences_Validation", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_CrewId {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_CrewId", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Date {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Date", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Final_Result {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Final_Result", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_GeneralSection {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_GeneralSection", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Override_Answer {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Override_Answer", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Overview_Comments {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Overview_Comments", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Remarks {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Remarks", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Sent {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Sent", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Sent_Error {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Sent_Error", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Sent_Error_CrewIds {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Sent_Error_CrewIds", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Sent_Error_Flight_Not_Found {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Sent_Error_Flight_Not_Found", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Supervised_Signature {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Supervised_Signature", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Supervisor {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Supervisor", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Evaluation_Supervisor_Signature {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Evaluation_Supervisor_Signature", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Fleet {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Fleet", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Flight_Number {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Flight_Number", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Flight_NumberValue {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Flight_NumberValue", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Flight_Suggestions {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Flight_Suggestions", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_JC {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_JC", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_New_Flight {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_New_Flight", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_No_Crew_Warning {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_No_Crew_Warning", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_No_Flights {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_No_Flights", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Page_Title {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Page_Title", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Rank {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Rank", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Required_Field {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Required_Field", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Saved_For_Later {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Saved_For_Later", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Select_Crew_Members {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Select_Crew_Members", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Sent_Pending_Evaluation_Body {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Sent_Pending_Evaluation_Body", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Sent_Pending_Evaluation_Title {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Sent_Pending_Evaluation_Title", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Start_Evaluation {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Start_Evaluation", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_TCP {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_TCP", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Values {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Values", resourceCulture);
            }
        }
        
        public static string CabinAnnualRouteCheck_Wrong_Field {
            get {
                return ResourceManager.GetString("CabinAnnualRouteCheck_Wrong_Field", resourceCulture);
            }
        }
        
        public static string CabinBriefing_Title {
            get {
                return ResourceManager.GetString("CabinBriefing_Title", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Text_1_1 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Text_1_1", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Text_2_1 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Text_2_1", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Text_2_2 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Text_2_2", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Text_2_3 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Text_2_3", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Text_2_4 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Text_2_4", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Text_3_1 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Text_3_1", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Text_5_1 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Text_5_1", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Text_6_1 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Text_6_1", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Title {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Title", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Title_1 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Title_1", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Title_2 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Title_2", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Title_3 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Title_3", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Title_4 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Title_4", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Title_5 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Title_5", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Title_6 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Title_6", resourceCulture);
            }
        }
        
        public static string CabinCrewBriefing_Title_7 {
            get {
                return ResourceManager.GetString("CabinCrewBriefing_Title_7", resourceCulture);
            }
        }
        
        public static string CabinCrewImprovementCheck_Evaluation_Remarks {
            get {
                return ResourceManager.GetString("CabinCrewImprovementCheck_Evaluation_Remarks", resourceCulture);
            }
        }
    }
}
