using System;

namespace Gardaria.Employee.Notify.Entities.Enums
{
    /// <summary>
    /// Values start at 1 and follow on in order.
    /// </summary>
    [Obsolete("Old Calendar entity")]
    public enum ServiceTypeEnum
    {
        TypeA = 1,
        TypeB,
        TypeC,
        TypeD,
        TypeE
    }
}
