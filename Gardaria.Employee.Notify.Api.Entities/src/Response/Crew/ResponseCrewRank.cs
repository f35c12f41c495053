/*
 * Holds a short Id, a Code, and BeginDate and EndDate values, with no mapping and no check on the
 * order of the dates.
 */
using System;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Crew
{
    public class ResponseCrewRank
    {
        public short Id { get; set; }
        public string Code { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
