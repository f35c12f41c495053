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
		VisaElectron = 5,
		/// <summary>
		/// Other names of the same card types: the upper-case names of the payment form and the
		/// two-letter card codes.
		/// </summary>
		AMERICAN_EXPRESS = AmericanExpress,
		American_Express = AmericanExpress,
		ba = AmericanExpress,
		MASTERCARD = MasterCard,
		mc = MasterCard,
		MASTERCARD_DEBIT = MasterCardDebit,
		ms = MasterCardDebit,
		VISA = Visa,
		vi = Visa,
		VISA_ELECTRON_DEBIT = VisaElectron,
		ve = VisaElectron
	}
}
