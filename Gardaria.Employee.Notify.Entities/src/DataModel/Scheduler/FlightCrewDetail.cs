/*
 * Crew detail for flights, adding check-in, rotation details and the IsFirstJump flag.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler
{
    public class FlightCrewDetail : CrewDetail
    {
        public CrewCheckIn CheckIn { get; set; }
        public RotationDetails RotationDetails { get; set; }  
        public bool IsFirstJump { get; set; }
    }
}
