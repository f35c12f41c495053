/*
 * Pairs two strings, Nombre and Usuario; ResponseHolidaysUserInfoDto.Personas holds these.
 */
namespace Gardaria.Employee.Staff.Holidays.Entities.Response
{
	using System.ComponentModel.DataAnnotations;

	public class PersonaDto
	{
		public string Nombre { get; set; }
		
		public string Usuario { get; set; }
	}
}
