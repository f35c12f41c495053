namespace Gardaria.Employee.Entities.Enums
{
    public enum Owner
    {
        /// <summary>
        /// Staff is 0 and the default.
        /// </summary>
        Staff,
        Notify,
        /// <summary>
        /// Who raised a local notification: the app itself, the employee's action or the system.
        /// None marks a notification with no owner.
        /// </summary>
        App,
        Employee,
        Os,
        None
    }
}
