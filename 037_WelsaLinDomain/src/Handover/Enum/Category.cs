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

        [EnumDescription("NO - SHOW")]
        NoShow = 3,

        [EnumDescription("TRAVEL")]
        Travel = 4
    }
}
