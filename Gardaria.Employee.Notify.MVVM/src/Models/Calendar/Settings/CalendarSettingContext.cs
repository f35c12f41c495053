namespace Gardaria.Employee.Notify.MVVM.Models.Calendar.Settings
{
	/// <summary>
	/// Which button closed the calendar settings.
	/// </summary>
	public enum CalendarSettingContext
    {
        Cancel,
        Confirm,
        /// <summary>
        /// Only the off-day display changed, so the calendar items need no remapping.
        /// </summary>
        DisplayOffDay
    }
}
