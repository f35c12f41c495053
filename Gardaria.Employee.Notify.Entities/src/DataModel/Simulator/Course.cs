namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    /// <summary>
    /// A simulator course, identified by its code.
    /// </summary>
    public class Course
    {
        /// <summary>
        /// Code
        /// </summary>
        public string Code{ get; set; }
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }
    }
}
