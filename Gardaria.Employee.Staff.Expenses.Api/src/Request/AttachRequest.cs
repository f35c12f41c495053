/*
 * Describes an attachment by string id, name and optional size, without file bytes.
 */
namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class AttachRequest
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public decimal? Size { get; set; }
    }
}
