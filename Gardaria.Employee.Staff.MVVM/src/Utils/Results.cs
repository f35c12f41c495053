namespace Gardaria.Employee.Staff.MVVM.Utils
{
    /// <summary>
    /// Class that stores the Results that can be passed from one ViewModel to another one.
    /// </summary>
    public static class Results
    {
        /// <summary>
        /// Gets or sets a value indicating whether the bookings need to be refreshed.
        /// </summary>
        public static bool NeedToRefreshBookings { get; set; }
    }
}
