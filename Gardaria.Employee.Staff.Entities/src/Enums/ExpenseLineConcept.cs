/*
 * Expense concepts with explicit numeric codes that are neither sequential nor in declaration
 * order; no member is 0, so a default value names no concept.
 */
namespace Gardaria.Employee.Staff.Entities.Enums
{
	public enum ExpenseLineConcept : int
	{
		MaterialOficina = 8,
		GastosRepresentacion = 26,
		Metro = 32,
		Invitaciones = 7,
		Telephone = 10,
		IncidenciasOperativas = 23,
		Others = 11,
		LunchInternational = 24,
		StandardFood = 1,
		DinnerInternational = 25,
		HalfLunchNational = 37,
		StandardDinner = 18,
		Breakfast = 16,
		InternationalDiet = 36,
		NationalDiet = 35,
		HalfInternationalDiet = 38,
		Kilometraje = 13,
		Taxi = 6,
		Parking = 5,
		Peaje = 4,
		AlquilerVehiculo = 9,
		Hotel = 2
	}
}
