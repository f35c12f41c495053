/*
 * Names the "Group" property and the string values that activities are grouped by, including one
 * for ungrouped items.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Constants
{
    public static class ActivityGroupConstants
    {
        public const string Property = "Group";

        public const string UnGroupedGroupValue = "UnGrouped";
        public const string AirplaneGroupValue = "Flight";
        public const string ElearningGroupValue = "Elearning";
        public const string SimulatorGroupValue = "Simulator";
        public const string GroundActivityGroupValue = "Ground Activity";
    }
}
