using System;

namespace Gardaria.Employee.Notify.Entities.Exceptions
{
    /// <summary>
    /// Exception type with no message or inner exception. Only its type distinguishes it.
    /// </summary>
    public class InvalidCrewRank : Exception
    {
        public InvalidCrewRank() : base() { }
    }
}
