using WelsaLin.CrossCutting.Attributes;

namespace WelsaLin.Domain.UserConfiguration.ValueObject
{
    /// <summary>
    /// Each entry names a setting, and its description is the name of the stored key.
    /// </summary>
    public enum UserConfigurations
    {
        [EnumDescription("CalendarTimeZone")]
        CalendarTimeZone = 0,

        /// <summary>
        /// The calendar settings screen stores the time zone under this name: the same key.
        /// </summary>
        [EnumDescription("CalendarTimeZone")]
        CalendarSettings = CalendarTimeZone
    }
}
