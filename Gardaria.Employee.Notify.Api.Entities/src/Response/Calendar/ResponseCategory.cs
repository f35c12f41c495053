/*
 * Holds a category id, a description and the two DateTime bounds ActiveBegin and ActiveEnd, with
 * no logic or validation.
 */
using System;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
    public class ResponseCategory
    {
        public int CategoryId { get; set; }
        public DateTime ActiveBegin { get; set; }
        public DateTime ActiveEnd { get; set; }
        public string Description { get; set; }
    }
}
