/*
 * Gives each handover task category a fixed number from 0 to 10 and, through EnumDescription, the
 * upper-case text that stands for it.
 */
using WelsaLin.CrossCutting.Attributes;

namespace WelsaLin.Domain.Handover.Enum
{
    /// <summary>
    /// Numbers start at 0, so an unset value reads as UrgentCall.
    /// </summary>
    public enum Category
    {
        [EnumDescription("URGENT CALL")]
        UrgentCall = 0,

        [EnumDescription("SICK")]
        Sick = 1,

        [EnumDescription("LATE ARRIVALS")]
        LateArrivals = 2,

        /// <summary>
        /// The text keeps spaces around the hyphen, so it differs from the member name by more than
        /// case.
        /// </summary>
        [EnumDescription("NO - SHOW")]
        NoShow = 3,

        [EnumDescription("TRAVEL")]
        Travel = 4,

        [EnumDescription("HANDOVER")]
        Handover = 5,

        [EnumDescription("TASK DEC")]
        TaskDec = 6,

        [EnumDescription("FLIGHT CHANGES")]
        FlightChanges = 7,

        [EnumDescription("DELAY")]
        Delay = 8,

        [EnumDescription("ABSENCE")]
        Absence = 9,

        [EnumDescription("CREW ABSENCE")]
        CrewAbsence = 10
    }
}
