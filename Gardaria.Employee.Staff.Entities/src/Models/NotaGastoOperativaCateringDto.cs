/*
 * Pairs an int Id with a Descripcion. UserDto lists these as OperativaCatering.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    public class NotaGastoOperativaCateringDto
    {
        public int Id { get; set; }
        public string Descripcion { get; set; }
    }
}
