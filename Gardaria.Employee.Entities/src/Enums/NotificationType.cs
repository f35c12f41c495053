/*
 * Notification kinds, most of them with a Description attribute holding a text key that can be
 * read through System.ComponentModel. The numbers form three groups: 0 and 101 to 141, then 18 to
 * 29, then 1 to 16 for local and staff types. Several members share a key, and None and OuterLink
 * share both number and key with Default and Link.
 */
using System.ComponentModel;

namespace Gardaria.Employee.Entities.Enums
{
    public enum NotificationType
    {
        /// <summary>
        /// Default is 0, the value an unset field of this type holds.
        /// </summary>
        [Description("notification_default")]
        Default = 0,
        [Description("notification_urgent")]
        Urgent = 101,
        [Description("notification_documentation")]
        UpdateDoc = 102,
        [Description("notification_medical_leave")]
        MedicDown = 103,
        [Description("notification_medical_leave_expand")]
        ExpandDown = 104,
        /// <summary>
        /// Some keys begin with notificacion_ and others with notification_; they are different
        /// keys.
        /// </summary>
        [Description("notificacion_medical_recuperation")]
        MedicalLeave = 105,
        [Description("notification_change")]
        ChangeRequest = 106,
        [Description("notification_share_scheduler")]
        ShareSchedule = 107,
        [Description("notification_fly_with")]
        FlightWith = 108,
        [Description("notification_activity_exceeded")]
        ActivityExceeded = 109,
        /// <summary>
        /// Osby and the members from 114 to 118 all use notificacion_schedule_next_day, so the key
        /// alone cannot tell them apart.
        /// </summary>
        [Description("notificacion_schedule_next_day")]
        Osby = 111,
        [Description("notificacion_schedule_next_day")]
        SmsCustom = 114,
        [Description("notificacion_schedule_next_day")]
        SmsServices = 115,
        [Description("notificacion_schedule_next_day")]
        SmsSBYOutput = 116,
        [Description("notificacion_schedule_next_day")]
        SmsRosterChanges = 117,
        [Description("notificacion_schedule_next_day")]
        CrewBooking = 118,
        /// <summary>
        /// FlightReport, Rea and CarckEvaluation reuse Default's key, notification_default.
        /// </summary>
        [Description("notification_default")]
        FlightReport = 119,
        [Description("notification_default")]
        Rea = 120,
        [Description("notification_hopOn")]
        HopOn = 134,
        [Description("notification_change_in_schedule")]
        ChangeInSchedule = 137,
        [Description("roster_calendar_notification")]
        RosterCalendar = 139,
        [Description("notification_additional_crew_new_request")]
        AdditionalCrewNewRequest = 140,
        [Description("notification_default")]
        CarckEvaluation = 141,

        #region Normalizar con notificaciones antigua tipos nuevas
        /// <summary>
        /// Link and Multilink share the key notificacion_link.
        /// </summary>
        [Description("notificacion_link")]
        Link = 18,
        [Description("notificacion_travels")]
        Travels = 19,
        [Description("notification_expenses")]
        Expenses = 20,
        [Description("notificacion_zed")]
        Zed = 21,
        [Description("notificacion_news")]
        News = 22,
        [Description("notification_holidays")]
        Holidays = 23,
        [Description("notificacion_link")]
        Multilink = 24,
        [Description("notificacion_uniformity_pilots")]
        UniformityPilots = 27,
        [Description("notificacion_uniformity_tcps")]
        UniformityTcps = 28,
        [Description("notification_aog")]
        Aog = 29,

        #endregion

        #region Tipos locales y de staff
        /// <summary>
        /// None is the same value as Default and OuterLink the same as Link, with the same key, so
        /// either name gives that key. The others take numbers free in both ranges above.
        /// </summary>
        [Description("notification_default")]
        None = Default,
        /// <summary>
        /// OuterLink has the same value as Link (18), so Enum.ToString and Enum.GetName on 18 may
        /// return either name.
        /// </summary>
        [Description("notificacion_link")]
        OuterLink = Link,
        /// <summary>
        /// From Alert onward no member carries a Description attribute. Their numbers, 1 to 16, sit
        /// below the group that starts at 18, so none of them clash.
        /// </summary>
        Alert = 1,
        System = 2,
        Notify = 3,
        ReportNotification = 4,
        EvaluationSent = 5,
        StaffOnboardingFlight = 10,
        StaffCrewFlightInformationAvailable = 11,
        StaffFlightInformationAvailable = 12,
        StaffCrewCalendarInformationAvailable = 13,
        StaffCrewActivityAssigned = 14,
        StaffVacationGranted = 15,
        StaffVacationDenied = 16,
        #endregion
    }
}
