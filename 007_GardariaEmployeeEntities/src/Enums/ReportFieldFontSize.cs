namespace Gardaria.Employee.Entities.Enums
{
    public enum ReportFieldFontSize
    {
        /// <summary>
        /// Micro is 0 and the default.
        /// </summary>
        Micro,
        Small,
        Medium,
        Large
    }
}
