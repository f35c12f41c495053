/*
 * A rank held over a period, with a short id, its code, and the begin and end dates.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.SIMRequest
{
    [ExcludeFromCodeCoverage]
    public class CrewRank
    {
        public short Id { get; set; }
        public string Code { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
