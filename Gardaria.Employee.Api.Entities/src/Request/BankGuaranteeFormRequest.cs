/*
 * Carries a bank guarantee request; CreatedAtUtc starts as the UTC construction time unless a
 * caller or deserializer sets it, even to null.
 */
using System;

namespace Gardaria.Employee.Api.Entities.Request
{
        public class BankGuaranteeFormRequest
    {
        public int? IdMeta4 { get; set; }
        public decimal Amount { get; set; }
        public int RepaymentPeriodInMonths { get; set; }
        public DateTime? CreatedAtUtc { get; set; } = DateTime.UtcNow;
    }
}
