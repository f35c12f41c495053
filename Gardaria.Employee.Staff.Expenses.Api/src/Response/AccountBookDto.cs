/*
 * An account book identified by Guid, with a code and active flag.
 */
using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    public class AccountBookDto
    {
        public Guid Id { get; set; }

        public string Code { get; set; }

        public bool Active { get; set; }
    }
}
