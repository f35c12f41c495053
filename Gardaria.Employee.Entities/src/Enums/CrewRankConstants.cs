namespace Gardaria.Employee.Entities.Enums
{
    /// <summary>
    /// Crew rank constants
    /// </summary>
    public static class CrewRankConstants
    {
        /// <summary>
        /// Capitain
        /// </summary>
        public const string Capitain = "CP";
        /// <summary>
        /// First officer
        /// </summary>
        public const string FirstOficer = "FO";
    }
}
