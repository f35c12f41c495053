namespace Gardaria.Employee.Staff.Entities.Enums
{
	/// <summary>
	/// Passenger age band.
	/// </summary>
	public enum BeneficiaryType : int
	{
		Adult = 1,
		Teen = 2,
		Child = 3,
		Infant = 4,
		/// <summary>
		/// Other names of Infant (under two, travelling on a lap without a seat).
		/// </summary>
		INFANT = Infant,
		Baby = Infant,
		INFANT_NOT_SEAT = Infant
	}
}
