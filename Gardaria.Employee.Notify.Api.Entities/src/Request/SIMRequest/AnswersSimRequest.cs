/*
 * One possible answer offered for a simulator question: an id, a display title and a color string.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.SIMRequest
{
    [ExcludeFromCodeCoverage]
    public class AnswersSimRequest
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Color { get; set; }
    }
}
