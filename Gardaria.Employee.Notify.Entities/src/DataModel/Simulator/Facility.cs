namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    /// <summary>
    /// The facility used for a simulator session.
    /// </summary>
    public class Facility
    {
        /// <summary>
        /// Device of the facility being used
        /// </summary>
        public string Device { get; set; }

        /// <summary>
        /// Facility Description
        /// </summary>
        public string Description { get; set; }
    }
}
