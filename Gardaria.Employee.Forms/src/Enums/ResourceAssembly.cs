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
        /// The Android app's own image sets (its images first, then the shared sets); outside the
        /// Android app they are the Core images.
        /// </summary>
        Droid,
        NotifyDroid,
        Images,
        Calendar,
        GardariaEmployeeNotify,
        /// <summary>
        /// The images of the shared Forms screens, kept with the Core images.
        /// </summary>
        Forms,

        /// <summary>
        /// Names the crew area's pages give the image sets: BaseNotify is the Notify images;
        /// Shared, Employee, Base, Bundled, Resource, Resources and Xamarin the Core ones.
        /// </summary>
        BaseNotify = Notify,
        Shared = Core,
        Employee = Core,
        Base = Core,
        Bundled = Core,
        Resource = Core,
        Resources = Core,
        Xamarin = Core
    }
}
