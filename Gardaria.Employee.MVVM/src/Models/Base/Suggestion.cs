/*
 * Wraps one suggestion text.
 */
namespace Gardaria.Employee.MVVM.Models.Base
{
    public class Suggestion
    {
        public string Text { get; set; }
    }
}
