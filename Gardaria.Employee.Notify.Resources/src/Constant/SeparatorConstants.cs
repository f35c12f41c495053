/*
 * One fixed marker string, named as a line separator.
 */
namespace Gardaria.Employee.Notify.Resources.Constant
{
    public class SeparatorConstants
    {

        public const string LineSeparator = "-- LineSeparator --";
    }
}
