/*
 * Holds two optional float figures, Target and SuperTarget; null means no value was given.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.Flight
{
    public class Commission
    {
        public float? Target { get; set; }

        public float? SuperTarget { get; set; }
    }
}
