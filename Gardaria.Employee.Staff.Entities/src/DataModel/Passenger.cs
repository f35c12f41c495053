/*
 * Passenger with name, NIF or passport, and a type held as free text.
 */
using System;
using Gardaria.Employee.Staff.Entities.Enums;

namespace Gardaria.Employee.Staff.Entities.DataModel
{
	public class Passenger
	{
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string NifPassport { get; set; }
		public string Type { get; set; }
	}
}
