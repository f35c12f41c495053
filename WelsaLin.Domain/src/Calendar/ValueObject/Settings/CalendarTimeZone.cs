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

        // Names used by the settings screen and the calendar views for the same three zones; each
        // repeats its value's description so GetDescription reads the same whichever name it gets.

        [EnumDescription("UTC")]
        Iberian = Utc,

        [EnumDescription("CBT")]
        Base = BaseTime,

        [EnumDescription("CBT")]
        TimeZoneBase = BaseTime,

        [EnumDescription("ALT")]
        Airport = AirportTime,

        [EnumDescription("ALT")]
        LocalTime = AirportTime,

        [EnumDescription("ALT")]
        TimeZoneUser = AirportTime,
    }
}
