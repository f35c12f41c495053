/*
 * Holds event name strings for analytics tracking. Most are grouped by app area in nested static
 * classes; the staff events are constants directly on this class. Values are lower-case snake
 * case, and the DirectoryApp ones carry a {0} slot for string.Format. Each is a const, so its
 * value is copied into the calling code at compile time, and changing one means rebuilding the
 * callers.
 */
namespace Gardaria.Employee.Entities.Enums
{
    public static class FirebaseTrackEvents
    {
        public static class LoginEvent
        {
            public const string Login = "login";
            public const string Logout = "logout";
        }

        /// <summary>
        /// Constant names and values differ here: Refresh is update_schedule and Sign is
        /// checkin_schedule, so search by value when tracing an event.
        /// </summary>
        public static class SchedulerEvent
        {
            public const string Refresh = "update_schedule";
            public const string Sign = "checkin_schedule";
            public const string Export = "export_schedule";
            public const string Download = "download_schedule";
            public const string RefreshFlights = "refresh_flight";
        }

        /// <summary>
        /// Each outcome of a cancel request adds a suffix to the canceldhc_request prefix: success,
        /// failed, duplicated or cancelled.
        /// </summary>
        public static class CancelDhc
        {
            public const string CancelDhcRequest = "canceldhc_request";
            public const string CancelDhcRequestSuccess = "canceldhc_request_success";
            public const string CancelDhcRequestFailed = "canceldhc_request_failed";
            public const string CancelDhcRequestDuplicated = "canceldhc_request_duplicated";
            public const string CancelDhcRequestCancelled = "canceldhc_request_cancelled";
        }

        /// <summary>
        /// Screen events end in _flightactivity. The callmeplease entries follow the same
        /// request-and-outcome suffixes as CancelDhc, plus allowed and not_allowed.
        /// </summary>
        public static class FlightActivityEvent
        {
            public const string GoGeneral = "general_flightactivity";
            public const string GoFlights = "flights_flightactivity";
            public const string GoCrews = "crew_flightactivity";
            public const string GoDeferreds = "deferred_flightactivity";
            public const string SendMailToAllCrew = "send_allcrewmail_flightactivity";
            public const string SendMailToCrew = "send_crewmail_flightactivity";
            public const string CrewAbsence = "send_crewabsence_flightactivity";
            public const string CallMePleaseRequest = "callmeplease_request";
            public const string CallMePleaseRequestSuccess = "callmeplease_request_success";
            public const string CallMePleaseRequestFailed = "callmeplease_request_failed";
            public const string CallMePleaseRequestDuplicated = "callmeplease_request_duplicated";
            public const string CallMePleaseAllowed = "callmeplease_allowed";
            public const string CallMePleaseNotAllowed = "callmeplease_not_allowed";
        }

        public static class SimulatorEvent
        {
            public const string Info = "info_simulatoractivity";
        }

        /// <summary>
        /// The class name starts in lower case as written, and it holds a single course event.
        /// </summary>
        public static class eLearningEvent
        {
            public const string Course = "course_elearningactivity";
        }

        /// <summary>
        /// The three values share the cabin_crew_improvement_check_save_ prefix, so Send's value
        /// ends in save_send.
        /// </summary>
        public static class CabinCrewImprovementCheck
        {
            public const string SaveInLocal = "cabin_crew_improvement_check_save_local";
            public const string Send = "cabin_crew_improvement_check_save_send";
            public const string SendInBackground = "cabin_crew_improvement_check_save_send_background";
        }

        /// <summary>
        /// Anual is spelled this way in both the class name and its values.
        /// </summary>
        public static class CabinAnualRouteCheck
        {
            public const string SaveInLocal = "cabin_anual_route_check_save_local";
            public const string Send = "cabin_anual_route_check_save_send";
            public const string SendInBackground = "cabin_anual_route_check_save_send_background";
        }

        public static class DirectoryApp
        {
            /// <summary>
            /// string.Format(NavigateToApp, "news") gives application_directory_app_news; used
            /// without formatting, the braces stay in the text.
            /// </summary>
            public const string NavigateToApp = "application_directory_app_{0}";
            public const string NavigateToWeb = "application_directory_web_{0}";
            public const string NewSuggestion = "directoryapp_suggestion_{0}";
        }

        /// <summary>
        /// Both values start with send_checkin_delay_, ending in late or no_show.
        /// </summary>
        public static class CheckInDelayEvent
        {
            public const string ReportCheckInDelayLate = "send_checkin_delay_late";
            public const string ReportCheckInDelayNoShow = "send_checkin_delay_no_show";
        }

        /// <summary>
        /// Values group by prefix: show_ for the images, call_ for the call actions, and navigate_
        /// and send_ for the create, modify and discharge flows. Names and values do not always
        /// match word for word: ShowLaboralOutAccidentImage becomes show_out_laboral and
        /// CallSteeringWheel becomes care_steering_wheel.
        /// </summary>
        public static class MedicalLeaves
        {
            public const string ShowLaboralOutAccidentImage = "medical_leaves_show_out_laboral_accident_image";
            public const string ShowLaboralAccidentImage = "medical_leaves_show_laboral_accident_image";
            public const string ShowCommonDiseaseImage = "medical_leaves_show_common_disease_image";

            public const string CallPRL = "medical_leaves_call_prl";
            public const string CallMutua = "medical_leaves_call_mutua";
            public const string CallCrewControlSpain = "medical_leaves_call_crew_control_spain";
            public const string CallCrewControlFrance = "medical_leaves_call_crew_control_france";
            public const string CallCrewControlItaly = "medical_leaves_call_crew_control_italy";
            public const string CallSteeringWheelFromSpain = "medical_leaves_call_care_steering_wheel_spain";
            public const string CallSteeringWheelFromFrance = "medical_leaves_call_care_steering_wheel_france";
            public const string CallSteeringWheelFromItaly = "medical_leaves_call_care_steering_wheel_italy";

            public const string NavigateToCreateMedicalLeave = "medical_leaves_navigate_create";
            public const string NavigateToModifyMedicalLeave = "medical_leaves_navigate_modify";
            public const string NavigateToDischargeMedicalLeave = "medical_leaves_navigate_discharge";

            public const string SendCreateMedicalLeave = "medical_leaves_send_create";
            public const string SendModifyMedicalLeave = "medical_leaves_send_modify";
            public const string SendDischargeMedicalLeave = "medical_leaves_send_discharge";

            public const string GetConfiguration = "medical_leaves_get_configuration";
            /// <summary>
            /// The handover variants add _handover or _handover_request after send_create, while
            /// SendCreateMedicalLeaveRequest adds only _request.
            /// </summary>
            public const string SendCreateMedicalLeaveWithHandoverRequest = "medical_leaves_send_create_handover_request";
            public const string SendCreateMedicalLeaveWithHandover = "medical_leaves_send_create_handover";
            public const string SendCreateMedicalLeaveRequest = "medical_leaves_send_create_request";
        }

        /// <summary>
        /// select_content and view_item equal the lower-cased SELECT_CONTENT and VIEW_ITEM members
        /// of FirebaseAnalyticsEvents.
        /// </summary>
        public const string SelectContent = "select_content";
        public const string ViewItem = "view_item";

        #region Staff
        /// <summary>
        /// The staff constants sit directly on the class, so they are read as
        /// FirebaseTrackEvents.HolidaysRequest and so on.
        /// </summary>
        public const string HolidaysRequest = "holidays_request";
        public const string HolidaysCancellationRequest = "holidays_cancellation_request";
        public const string HolidaysApprove = "holidays_approve";
        public const string HolidaysDeny = "holidays_deny";

        public const string StandbyPurchaseBegin = "standby_purchase_begin";
        public const string StandbyPurchaseCompleted = "standby_purchase_completed";
        public const string StandbyPurchaseCanceled = "standby_purchase_canceled";
        /// <summary>
        /// Unlike the three before it, this value, in_app_purchase, has no standby prefix.
        /// </summary>
        public const string StandbyInAppPurchase = "in_app_purchase";

        public const string ExpensesRequest = "expenses_request";
        public const string ExpensesApprove = "expenses_approve";
        public const string ExpensesDeny = "expenses_deny";

        public const string NewsReview = "news_review";

        public const string UniformityRequest = "uniformity_request";
        public const string UniformityCancellation = "uniformity_cancellation";
        /// <summary>
        /// The value writes pickup as one word: uniformity_confirmation_pickup.
        /// </summary>
        public const string UniformityConfirmationPickUp = "uniformity_confirmation_pickup";


        #endregion
    }
}
