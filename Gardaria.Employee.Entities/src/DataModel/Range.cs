/*
 * Pair of double bounds, with no check on their order.
 */
namespace Gardaria.Employee.Entities.DataModel
{
    public class Range
    {
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
    }
}
