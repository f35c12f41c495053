/*
 * Pairs a string Id with a BaseName. Expense and UserDto hold these.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    public class BaseModel
    {
        public string Id { get; set; }
        public string BaseName { get; set; }
    }
}
