/*
 * Holds one employee's identity fields and guarantee ceiling, which is kept as a decimal.
 */
namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseBankGuaranteMaxAmount
    {
        public int IdMeta4 { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string IdLegal { get; set; }
        public decimal GuaranteeMaxAmount { get; set; }
    }
}
