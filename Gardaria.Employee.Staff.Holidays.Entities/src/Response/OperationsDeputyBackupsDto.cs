/*
 * Response shape holding a single Username string and nothing else.
 */
namespace Gardaria.Employee.Staff.Holidays.Entities.Response
{
	using System.ComponentModel.DataAnnotations;

	public class OperationsDeputyBackupsDto
    {
        public string Username { get; set; }
    }
}
