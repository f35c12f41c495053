namespace Gardaria.Employee.Entities.Enums
{
    public enum WalkthroughTypeEnum
    {
        /// <summary>
        /// StaffHome is 0 and the default.
        /// </summary>
        StaffHome,
        NotifyCalendar,
        BriefingPage,
        Defereds,
        BriefingPage2,
        /// <summary>
        /// The staff home walkthrough, same value as StaffHome.
        /// </summary>
        Staff = StaffHome
    }
}
