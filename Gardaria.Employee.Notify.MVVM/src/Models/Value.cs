/*
 * A plain holder for one double, DefaultValue, with no change notification.
 */
namespace Gardaria.Employee.Notify.MVVM.Models
{
    public class Value
    {
        public double DefaultValue { get; set; }
    }
}
