namespace Gardaria.Employee.Notify.MVVM.Models.Calendar.Settings
{
	/// <summary>
	/// Which button closed the calendar settings.
	/// </summary>
	public enum CalendarSettingContext
    {
        Cancel,
        Confirm
    }
}
