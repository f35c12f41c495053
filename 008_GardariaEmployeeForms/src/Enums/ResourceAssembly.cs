namespace Gardaria.Employee.Forms.Enums
{
    /// <summary>
    /// Core is 0 and is the value when unset.
    /// </summary>
    public enum ResourceAssembly
    {
        Core,
        Notify,
        Staff
    }
}
