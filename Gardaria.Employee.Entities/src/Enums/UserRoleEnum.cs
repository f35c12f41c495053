using System;

namespace Gardaria.Employee.Entities.Enums
{
    /// <summary>
    /// Flags: combine with bitwise OR and test with HasFlag or masks.
    /// </summary>
    [Flags]
    public enum UserRoleEnum
    {
        /// <summary>
        /// None is 0, so HasFlag(None) is always true.
        /// </summary>
        None = 0,
        /// <summary>
        /// Crew
        /// </summary>
        Crew = 1,
        /// <summary>
        /// Staff
        /// </summary>
        Staff = 2,
        /// <summary>
        /// All
        /// </summary>
        All = 1 + 2,
        /// <summary>
        /// A user with no role; same value as None.
        /// </summary>
        Unassigned = None,
        /// <summary>
        /// The crew (Notify) area; same value as Crew.
        /// </summary>
        Notify = Crew,
        /// <summary>
        /// Pilot
        /// </summary>
        Pilot = 4
    }
}
