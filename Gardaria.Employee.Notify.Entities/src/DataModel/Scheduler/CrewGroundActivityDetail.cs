/*
 * Crew detail for ground activities, adding role, category and base.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler
{
    public class CrewGroundActivityDetail : CrewDetail
    {
        public string Role { get; set; }
        public string Category { get; set; }
        public string Base { get; set; }
    }
}
