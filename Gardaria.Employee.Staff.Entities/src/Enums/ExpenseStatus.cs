/*
 * Lists the statuses an expense claim can have, each tagged with the string used for it in the API
 * and, through Cancelled, a translation key for its label on screen.
 */
using Gardaria.Employee.Staff.Entities.Attributes;

namespace Gardaria.Employee.Staff.Entities.Enums
{
	/// <summary>
	/// Each API value matches the numeric value. Values 5 to 9 are unused.
	/// </summary>
	public enum ExpenseStatus : int
	{
		/// <summary>
		/// Draft is zero, so a default ExpenseStatus value reads as Draft.
		/// </summary>
		[TraslationKey("Expenses_FilterPopup_DraftState")]
		[ApiValue("0")]
		Draft = 0,
		[TraslationKey("Expenses_FilterPopup_PendState")]
		[ApiValue("1")]
		Pending = 1,
		/// <summary>
		/// Confirmed and Cancelled use Expenses_State keys, unlike the Expenses_FilterPopup keys of
		/// the others.
		/// </summary>
		[TraslationKey("Expenses_State_Ok")]
		[ApiValue("2")]
		Confirmed = 2,
		[TraslationKey("Expenses_FilterPopup_DeniedState")]
		[ApiValue("3")]
		Denied = 3,
		[TraslationKey("Expenses_FilterPopup_PendingReviewState")]
		[ApiValue("4")]
		PendingReview = 4,
		[TraslationKey("Expenses_FilterPopup_PendingPaymentState")]
		[ApiValue("10")]
		PendingPayment = 10,
		[TraslationKey("Expenses_FilterPopup_ShippingErrorState")]
		[ApiValue("11")]
		ShippingError = 11,
		[TraslationKey("Expenses_FilterPopup_PaidState")]
		[ApiValue("12")]
		Paid = 12,
		[TraslationKey("Expenses_FilterPopup_PaymentErrorState")]
		[ApiValue("13")]
		PaymentError = 13,
		/// <summary>
		/// Cancelled is the last member with a TraslationKey; members from 15 on carry only an
		/// ApiValue.
		/// </summary>
		[TraslationKey("Expenses_State_Cancelled")]
		[ApiValue("14")]
		Cancelled = 14,
		/// <summary>
		/// Statuses beyond the ones above that the screens name.
		/// </summary>
		[ApiValue("15")]
		PendingApproval_FinaceManager = 15,
		[ApiValue("16")]
		EnSeguimientoDelApprovador = 16,
		[ApiValue("17")]
		Aprobada = 17,
		[ApiValue("18")]
		Rechazada = 18,
		[ApiValue("19")]
		CanceladaAutomaticamente = 19,
		[ApiValue("20")]
		Modified = 20,
		[ApiValue("21")]
		PendingUpdating = 21,
		[ApiValue("22")]
		ProcessedIncorrectly = 22,
		[ApiValue("23")]
		Delete = 23,
		[ApiValue("24")]
		LimboOk = 24,
		[ApiValue("25")]
		LimboKo = 25,
		[ApiValue("26")]
		PendingWithLimitExceeded = 26,
		[ApiValue("27")]
		SentConstrained = 27,
		[ApiValue("28")]
		ApprovalDelegated = 28,
		[ApiValue("29")]
		PendingTicketPresentation = 29,
		/// <summary>
		/// Casting a number above 30, or from 5 to 9, to ExpenseStatus gives a value that matches
		/// no named member.
		/// </summary>
		[ApiValue("30")]
		WaitingResolution = 30,
	}
}
