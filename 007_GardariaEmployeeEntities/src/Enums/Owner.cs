namespace Gardaria.Employee.Entities.Enums
{
    public enum Owner
    {
        /// <summary>
        /// Staff is 0 and the default.
        /// </summary>
        Staff,
        Notify
    }
}
