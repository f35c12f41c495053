using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    /// <summary>
    /// Employee collective a collective expense type applies to.
    /// </summary>
    public class CollectiveDto
    {
        public Guid Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public bool Active { get; set; }
    }
}
