/*
 * Attachment with a string id and raw bytes, which Newtonsoft writes to JSON as base64.
 */
namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    public class ExpenseAttachmentDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public decimal? Size { get; set; }

        public byte[] FileStream { get; set; }
    }
}
