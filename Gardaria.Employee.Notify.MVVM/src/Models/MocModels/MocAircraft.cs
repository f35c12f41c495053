/*
 * Holds an aircraft identifier and an IsToday flag, with no change notification.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.MocModels
{
    public class MocAircraft
    {
        public string AircraftId { get; set; }
        public bool IsToday { get; set; }
    }
}
