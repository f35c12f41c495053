namespace Gardaria.Employee.Staff.Entities.Enums
{
	/// <summary>
	/// Values start at 1, so 0 means no card type.
	/// </summary>
	public enum CardType : int
	{
		AmericanExpress = 1,
		MasterCard = 2,
		MasterCardDebit = 3,
		Visa = 4,
		VisaElectron = 5
	}
}
