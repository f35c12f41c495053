/*
 * Section that a simulator question belongs to, with an id, a code and display text.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.SIMRequest
{
    [ExcludeFromCodeCoverage]
    public class SectionSimRequest
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Text { get; set; }
    }
}
