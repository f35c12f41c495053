/*
 * Describes one section as a tree node: sections nest through SubSections and hold their
 * QuestionResponse items, each with a DisplayOrder value.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Response.CabinAnualRouteCheck
{
    public class SectionResponse
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public byte DisplayOrder { get; set; }
        public IEnumerable<QuestionResponse> Questions { get; set; }
        public IEnumerable<SectionResponse> SubSections { get; set; }
    }
}
