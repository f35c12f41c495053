/*
 * Holds a table name in a lowercase name property.
 */
namespace Gardaria.Employee.Entities.Models
{
    public class DbTable
    {
        public string name { get; set; }
    }
}
