/*
 * Contract for a card payment form. Each card field is a settable string paired with a read-only
 * error string. Alongside them sit a collaboration toggle, per-pax and total amounts, and async
 * commands leading to CVV help, card type selection, collaboration details and confirmation.
 */
using MvvmCross.Commands;
using Gardaria.Employee.Staff.MVVM.Models.Travels.Card;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby
{
    public interface ITravelsPaymentViewModel
    {
        /// <summary>
        /// Both flags are read-only, so the implementation derives them from the fields and the
        /// view only binds.
        /// </summary>
        bool IsShowingErrorMessage { get; }
        bool IsContinueEnabled { get; }

        bool IsCollaborationToggled { get; set; }
        string CardNumber { get; set; }
        string CardNumberError { get; }
        string CardOwner { get; set; }
        string CardOwnerError { get; }
        /// <summary>
        /// CardType is settable as text, while SelectedCardType exposes the same choice as a
        /// read-only SelectionType.
        /// </summary>
        string CardType { get; set; }
        string CardTypeError { get; }
        SelectionType SelectedCardType { get; }
        string CardExpiration { get; set; }
        string CardExpirationError { get; }
        string CardControlCode { get; set; }
        string CardControlCodeError { get; }
        string InKindRetributionPerPax { get; }
        string SolidaryCollaborationTitle { get; }
        string SolidaryCollaborationResume { get; }
        string TotalAmount { get; }

        IMvxAsyncCommand CmdGoTravelsCVVExplanation { get; }
        IMvxAsyncCommand CmdGoTravelsCardSelection { get; }
        IMvxAsyncCommand CmdGoSolidaryCollaboration { get; }
        IMvxAsyncCommand CmdGoConfirmation { get; }
    }
}
