/*
 * One simulator session: the device used, the session type, the course and the session date.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class Session
    {
        public Facility Facility { get; set; }

        public string SessionType { get; set; }

        public Course Course { get; set; }

        public DateTime SessionDate { get; set; }
    }
}
