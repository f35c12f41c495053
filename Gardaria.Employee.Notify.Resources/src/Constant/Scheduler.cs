/*
 * Scheduler group names held as exact strings, one of which contains an embedded space.
 */
namespace Gardaria.Employee.Notify.Resources.Constant
{
    public class Scheduler
    {
        public const string GroupELearning = "Elearning";
        public const string GroupSimulator = "Simulador";
        public const  string GroupGroundActivity = "Ground Activity";

    }
}
