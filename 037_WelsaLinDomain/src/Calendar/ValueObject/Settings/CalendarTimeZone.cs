using WelsaLin.CrossCutting.Attributes;

namespace WelsaLin.Domain.Calendar.ValueObject.Settings
{
    /// <summary>
    /// The descriptions are the short labels, and the numeric value is what gets saved as a user
    /// setting.
    /// </summary>
    public enum CalendarTimeZone
    {
        [EnumDescription("UTC")]
        Utc = 0,

        [EnumDescription("CBT")]
        BaseTime = 1,

        [EnumDescription("ALT")]
        AirportTime = 2,
    }
}
