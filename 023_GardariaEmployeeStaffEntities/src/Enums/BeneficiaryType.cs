namespace Gardaria.Employee.Staff.Entities.Enums
{
	/// <summary>
	/// Passenger age band.
	/// </summary>
	public enum BeneficiaryType : int
	{
		ADT = 1,
		TEEN = 2,
		CHILD = 3,
		INF = 4
	}
}
