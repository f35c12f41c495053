using System;

namespace Gardaria.Employee.Notify.MVVM.Models.Enums
{
    /// <summary>
    /// Flags, so values can be combined. Each member must stay a distinct power of two.
    /// </summary>
    [Flags]
    public enum ExternalAppEnum
    {
        None = 0,
        Coruson = 1,
        Incenteev = 2,
        FlightFolderClosure = 4,
        FlightEnvelope = 8,

        // Shortcut for values that appears on home 
        AppearsOnHome = Incenteev
    }
}
