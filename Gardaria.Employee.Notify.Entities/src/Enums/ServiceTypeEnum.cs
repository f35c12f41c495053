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
        TypeE,

        /// <summary>
        /// Service letter B; the same value as TypeB.
        /// </summary>
        Basic = TypeB,

        /// <summary>
        /// Service letter C; the same value as TypeC.
        /// </summary>
        Main = TypeC,

        /// <summary>
        /// Service letter D; the same value as TypeD.
        /// </summary>
        Upper = TypeD,

        /// <summary>
        /// A service letter with no known type.
        /// </summary>
        Unknown = TypeE + 1
    }
}
