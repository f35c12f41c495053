using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    /// <summary>
    /// Sub-type of an expense type; unlike the app model its Id is never null, so a line without a
    /// sub-type carries no ExpenseSubTypeDto at all.
    /// </summary>
    public class ExpenseSubTypeDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public bool Active { get; set; }
    }
}
