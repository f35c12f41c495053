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
        Large,
        /// <summary>
        /// Other names for Medium, the size a field gets when its definition names none.
        /// </summary>
        Default = Medium,
        Normal = Medium,
        M = Medium
    }
}
