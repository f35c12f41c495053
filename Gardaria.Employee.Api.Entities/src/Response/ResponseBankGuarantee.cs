/*
 * Describes a bank guarantee as returned; Amount is an int here, unlike the decimal Amount of
 * BankGuaranteeFormRequest, and CreatedAtUtc is non-nullable.
 */
using System;

namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseBankGuarantee
    {
        public int IdGuarantee { get; set; }
        public int IdMeta4 { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string Surnames { get; set; }
        public int Amount { get; set; }
        public int RepaymentPeriodInMonths { get; set; }
        public DateTime CreatedAtUtc { get; set; }
    }
}
