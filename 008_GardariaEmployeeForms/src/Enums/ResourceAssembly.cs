namespace Gardaria.Employee.Forms.Enums
{
    /// <summary>
    /// Core is 0 and is the value when unset.
    /// </summary>
    public enum ResourceAssembly
    {
        Core,
        Notify,
        Staff,
        /// <summary>
        /// Names the Android app gives its image sets: Droid and Images are the Core images;
        /// NotifyDroid, Calendar and GardariaEmployeeNotify the Notify ones.
        /// </summary>
        Droid,
        NotifyDroid,
        Images,
        Calendar,
        GardariaEmployeeNotify,
        /// <summary>
        /// The images of the shared Forms screens, kept with the Core images.
        /// </summary>
        Forms
    }
}
