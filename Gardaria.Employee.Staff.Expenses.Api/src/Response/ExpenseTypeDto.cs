using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    /// <summary>
    /// Kind of expense as the service returns it, with the extra data a line of this type must
    /// carry (file number, ISO number).
    /// </summary>
    public class ExpenseTypeDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public bool NeedExpedient { get; set; }

        public bool NeedISONumber { get; set; }

        public bool Active { get; set; }
    }
}
