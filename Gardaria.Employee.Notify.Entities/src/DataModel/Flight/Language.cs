/*
 * Code and description pair, both plain strings with no checks.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.Flight
{
    public class Language
    {
        public string Code { get; set; }

        public string Description { get; set; }
    }
}
