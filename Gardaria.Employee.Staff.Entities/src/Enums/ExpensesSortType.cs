/*
 * Sort options for expenses, each with a translation key for its label and an ApiValue string;
 * Number and Status use booking keys, while the others use expense keys.
 */
using System.Runtime.CompilerServices;
using Gardaria.Employee.Staff.Entities.Attributes;

namespace Gardaria.Employee.Staff.Entities.Enums
{
	public enum ExpensesSortType : int
	{
        [TraslationKey("Booking_OrderBy_Number")]
        [ApiValue("number")]
		Number = 0,
        [TraslationKey("Booking_OrderBy_Status")]
        [ApiValue("status")]
		Status = 1,
		[TraslationKey("Expenses_FilterPopup_Ceco")]
		[ApiValue("ceco")]
		Ceco = 2,
        [TraslationKey("Expenses_OrderBy_Amount")]
        [ApiValue("amount")]
		Amount = 3,
		[TraslationKey("Expenses_OrderBy_Date")]
		[ApiValue("date")]
		DateExpensesCreate = 4,
	}
}
