/*
 * Maps generated Android resource ids to named constants, so calendar code can find its views
 * through these names.
 */
using Gardaria.Employee.Droid;

namespace WelsaLin.Droid.Resources.Controls.Calendar
{
    /// <summary>
    /// Ids of the views in the calendar module's layouts (_Module_Calendar,
    /// _Module_Calendar_CheckInDelay and _Module_Calendar_Day_Memo), by the name of each view.
    /// </summary>
    public static class Calendar
    {
        /// <summary>
        /// Each constant takes the generated id of the same name. If a view is renamed or removed
        /// in a layout, this class stops compiling until it is updated to match.
        /// </summary>
        public const int CalendarTimeSettingLayout = Resource.Id.CalendarTimeSettingLayout;
        public const int CalendarSettingTextView = Resource.Id.CalendarSettingTextView;
        public const int ShowSignatureImageView = Resource.Id.ShowSignatureImageView;
        public const int RefreshImageView = Resource.Id.RefreshImageView;
        public const int LastUpdateValue = Resource.Id.LastUpdateValue;
        public const int ScheduledHoursConstantLabel = Resource.Id.ScheduledHoursConstantLabel;
        public const int ScheduledHoursValue = Resource.Id.ScheduledHoursValue;
        public const int CalendarControl = Resource.Id.CalendarControl;
        public const int FloatingMenuControl = Resource.Id.FloatingMenuControl;

        /// <summary>
        /// Views used to report a delay or an absence, and to confirm the report.
        /// </summary>
        public const int ReportDelayTimeSectionContainer = Resource.Id.ReportDelayTimeSectionContainer;
        public const int DelayTimeTextField = Resource.Id.DelayTimeTextField;
        public const int ReasonDelayEditTextField = Resource.Id.ReasonDelayEditTextField;
        public const int ReportAbsenceSectionContainer = Resource.Id.ReportAbsenceSectionContainer;
        public const int ReasonAbsenceEditTextField = Resource.Id.ReasonAbsenceEditTextField;
        public const int SummaryLabel = Resource.Id.SummaryLabel;
        public const int ConfirmButton = Resource.Id.ConfirmButton;

        /// <summary>
        /// Label for the memos of a day.
        /// </summary>
        public const int DayMemosLabel = Resource.Id.DayMemosLabel;
    }
}
