/*
 * Carries a request id, new status and comments; unset, they stay Guid.Empty, 0 and null.
 */
namespace Gardaria.Employee.Staff.Holidays.Entities.Request
{
    using System;

    public class ChangeStatusRequest
    {
        public Guid requestId { get; set; } = default(Guid);

        public int status { get; set; } = default(int);

        public string comments { get; set; } = default(string);
    }
}
