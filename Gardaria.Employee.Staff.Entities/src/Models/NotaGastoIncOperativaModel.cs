/*
 * Pairs a string Id with a Descripcion. Expense.IncOperativa holds a list of these.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    public class NotaGastoIncOperativaModel
    {
        public string Id { get; set; }
        public string Descripcion { get; set; }
    }
}
