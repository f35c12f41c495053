namespace Gardaria.Employee.Entities.Enums
{
    public static class UserRoleConstants
    {
        /// <summary>
        /// Crew
        /// </summary>
        public const string Crew = "Crew";
        /// <summary>
        /// Staff
        /// </summary>
        public const string Staff = "Staff";
        /// <summary>
        /// All
        /// </summary>
        public const string All = "Staff,Crew";
        /// <summary>
        /// Holidays
        /// </summary>
        public const string Holidays = "Holidays";
        /// <summary>
        /// Employees
        /// </summary>
        public const string Employees = "Employees";
        /// <summary>
        /// Uniformity
        /// </summary>
        public const string Uniformidad = "Uniformidad";
    }
}
