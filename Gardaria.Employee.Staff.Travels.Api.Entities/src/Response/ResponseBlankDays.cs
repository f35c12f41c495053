/*
 * Holds a single DateTime under the property BlanksDays.
 */
using System;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Response
{
    public class ResponseBlankDays
    {
        public DateTime BlanksDays { get; set; }
    }
}
