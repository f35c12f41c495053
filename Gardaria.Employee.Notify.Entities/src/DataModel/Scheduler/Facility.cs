/*
 * Training facility with a device, three address lines and a location.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler
{
    public class Facility
    {
        public string Device { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; } 
        public string Location { get; set; } 
        /// <summary>
        /// True when any of the three address lines is non-empty; Device and Location do not count.
        /// </summary>
        public bool HasAddress => !string.IsNullOrEmpty(Address1) || !string.IsNullOrEmpty(Address2) || !string.IsNullOrEmpty(Address3);
    }
}
