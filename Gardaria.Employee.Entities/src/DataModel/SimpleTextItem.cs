/*
 * Wraps a single string in an object with a settable Text.
 */
namespace Gardaria.Employee.Entities.DataModel
{
    public class SimpleTextItem
    {
        public string Text { get; set; }
    }
}
