using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    /// <summary>
    /// Kind of approver that expenses of a collective expense type are routed to.
    /// </summary>
    public class ApproverTypeDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public bool Active { get; set; }
    }
}
