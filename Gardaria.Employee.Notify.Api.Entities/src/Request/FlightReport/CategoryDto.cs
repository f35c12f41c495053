/*
 * Delay category mapped into a Category; Delays must be non-null because the mapper projects it
 * with Select.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class CategoryDto
    {
        public short Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public List<DelayDto> Delays { get; set; }
    }
}
