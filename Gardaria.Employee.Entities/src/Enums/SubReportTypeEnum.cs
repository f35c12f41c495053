namespace Gardaria.Employee.Entities.Enums
{
    public enum SubReportTypeEnum
    {
        /// <summary>
        /// Starts at 1; 0 matches no member.
        /// </summary>
        Button = 1,
        Link = 2,
        /// <summary>
        /// Opens a form of the app, or another report's form, instead of a button or link.
        /// </summary>
        SPForm = 3,
        AnotherForm = 4
    }
}
