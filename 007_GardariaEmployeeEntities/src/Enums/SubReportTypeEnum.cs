namespace Gardaria.Employee.Entities.Enums
{
    public enum SubReportTypeEnum
    {
        /// <summary>
        /// Starts at 1; 0 matches no member.
        /// </summary>
        Button = 1,
        Link = 2
    }
}
