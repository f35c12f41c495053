/*
 * Defines the string keys that name messages, grouped by feature area. Each value comes from
 * nameof, so it equals the constant's own identifier: ForceLogout holds "ForceLogout". Renaming a
 * constant therefore changes the key itself. Code that refers to the constant follows the rename,
 * but any place that spells the key as a literal string would stop matching. Every member is a
 * const string, so the class has no state and needs no setup.
 */
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Services.Constants
{
    public static class MessagingConstants
    {
        //USERS
        public const string ForceLogout = nameof(ForceLogout);

        //NOTIFICATIONS
        public const string NotificationsChange = nameof(NotificationsChange);
        public const string LoadNotifications = nameof(LoadNotifications);
        /// <summary>
        /// ActionLoadNotifications is a separate value from LoadNotifications, not a variant of it,
        /// because keys compare as whole strings.
        /// </summary>
        public const string ActionLoadNotifications = nameof(ActionLoadNotifications);

        //SEND
        public const string SendTransitionStarted = nameof(SendTransitionStarted);
        /// <summary>
        /// Started, Ended and Cancelled are three distinct string values, so code that matches keys
        /// by value can tell the three transition outcomes apart.
        /// </summary>
        public const string SendTransitionEnded = nameof(SendTransitionEnded);
        public const string SendTransitionCancelled = nameof(SendTransitionCancelled);

        //HOLIDAYS
        public const string RefreshHolidays = nameof(RefreshHolidays);

        //MY HOLIDAYS TASK
        public const string RefreshMyHolidaysTasks = nameof(RefreshMyHolidaysTasks);

        //SNACK
        public const string ShowSnack = nameof(ShowSnack);

        //MY REQUEST
        public const string RefreshExpensesRequests = nameof(RefreshExpensesRequests);

        //MY ORDER
        public const string RefreshOrders = nameof(RefreshOrders);

        //SOTRE
        public const string ResetShoppingCartContainer = nameof(ResetShoppingCartContainer);
        public const string LoadShoppingCartContainer = nameof(LoadShoppingCartContainer);

        //BARCELONA TRAVELAPP
        public const string RefreshMyBookingsCollection = nameof(RefreshMyBookingsCollection);
        public const string LoadDetailBookingFromDb = nameof(LoadDetailBookingFromDb);

        //AIRPORT
        public const string AirportsRefreshed = nameof(AirportsRefreshed);

        //AIRCRAFT BASE
        public const string AircraftsRefreshed = nameof(AircraftsRefreshed);

        //RANK BASE
        public const string RanksRefreshed = nameof(RanksRefreshed);

        //SCHEDULER
        public const string ScheduleDaysRefresh = nameof(ScheduleDaysRefresh);
        public const string HasConflicts = nameof(HasConflicts);
        public const string NotificationRecieved = nameof(NotificationRecieved);

        // FLIGHT REPORT
        public const string FlightReportQuestionsRefreshed = nameof(FlightReportQuestionsRefreshed);
        public const string FlightReportConfigurationRefreshed = nameof(FlightReportConfigurationRefreshed);

        // LINE CHECK SECTIONS
        public const string LineCheckSectionsRefreshed = nameof(LineCheckSectionsRefreshed);

        // APPLICATION ERROR
        public const string Error = nameof(Error);

        // PERMISSIONS
        public const string PermissionsRefreshed = nameof(PermissionsRefreshed);

        // LAST REPORTS
        public const string UpdateHistoryCount = nameof(UpdateHistoryCount);
        public const string SendPendingReports = nameof(SendPendingReports);

        // AIRPORT BASES
        public const string AirportBasesRefreshed = nameof(AirportBasesRefreshed);

        // CABIN REPORTS

        public const string CabinAnnualRouteCheckRefreshed = nameof(CabinAnnualRouteCheckRefreshed);
        /// <summary>
        /// Each cabin report type has two keys, one for Refreshed and one for PendingSent, so the
        /// two events can be handled separately.
        /// </summary>
        public const string CabinAnnualRouteCheckPendingSent = nameof(CabinAnnualRouteCheckPendingSent);
        public const string CabinCrewImprovementCheckRefreshed = nameof(CabinCrewImprovementCheckRefreshed);
        public const string CabinCrewImprovementCheckPendingSent = nameof(CabinCrewImprovementCheckPendingSent);
    }
}
