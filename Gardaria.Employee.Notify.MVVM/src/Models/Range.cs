/*
 * Holds a pair of bounds as MinValue and MaxValue doubles.
 */
namespace Gardaria.Employee.Notify.MVVM.Models
{
    public class Range
    {
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
    }
}
