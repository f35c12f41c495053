/*
 * Declares synchronous tracking calls for analytics events in four areas: standby flight purchases
 * and refunds, expense requests and decisions, holiday requests, cancellations and decisions, and
 * uniformity orders, cancellations and pickup confirmations. Each method returns void, so callers
 * get no result or completion signal to await. Xamarin.Forms is imported only for the Page
 * parameter of the purchase-cancelled event.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.BL.IManagement
{
    public interface IManagementStaffAnalytics
    {
        void TrackStandbyPurchaseBegin(string userName);
        /// <summary>
        /// Alongside the user name it takes a Xamarin.Forms Page, the only event here that receives
        /// a UI object instead of plain values.
        /// </summary>
        void TrackStandbyPurchaseCancelled(string userName, Page currentPage);
        void TrackStandbyPurchaseCompleted(string userName, string originAirport, string destinationAirport, string departureDate, string returnDate, string travelType, string card, double outboundPaymentInKind, double inboundPaymentInKind, int passengers, bool isCrew, double totalAmount);
        /// <summary>
        /// Has exactly the same parameter list as TrackStandbyPurchaseCompleted, so callers choose
        /// between the two only by method name.
        /// </summary>
        void TrackStandbyPurchaseCompletedWithPredefinedParams(string userName, string originAirport, string destinationAirport, string departureDate, string returnDate, string travelType, string card, double outboundPaymentInKind, double inboundPaymentInKind, int passengers, bool isCrew, double totalAmount);
        void TrackStandbyRefundWithPredefinedParams(string userName, string originAirport, string destinationAirport, string departureDate, string returnDate, string travelType, int passengers, bool isCrew, double totalAmount);
        void TrackExpensesRequests(string employeeName, System.DateTime date, string status, string number, string cecoCentroCoste, string cecoDisplayName, string baseName, decimal amount, string employeeCIF);
        void TrackExpensesApproveOrDeny(string employeeName, System.DateTime date, string status, System.DateTime approvedOrDenyDate,  string number, string cecoCentroCoste, string cecoDisplayName, string baseName, decimal amount, string employeeCIF);
        /// <summary>
        /// The day count is nullable here and in the other holiday events, so they can be tracked
        /// without one.
        /// </summary>
        void TrackHolidaysRequests(string userName, System.DateTime start, System.DateTime end, System.DateTime creationDate, string status, int? days);
        void TrackHolidaysCancellationsRequests(string userName, System.DateTime start, System.DateTime end, System.DateTime creationDate, System.DateTime cancellationRequest, string status, int? days);
        void TrackHolidaysApproveOrDeny(string userName, System.DateTime start, System.DateTime end, System.DateTime creationDate, System.DateTime approvedOrDenyDate, string status, int? days);
        /// <summary>
        /// The @ prefix lets the C# keyword base serve as a parameter name.
        /// </summary>
        void TrackUniformityRequest(string id, string orderNumber, string @base, string basePickupAddress, string gender, string rank, int count, int points, string userId, System.DateTime date);
        void TrackUniformityCancellationRequest(string id, int points, int count, string referenceNumber, string @base, string basePickupAddress, System.DateTime creationDate, System.DateTime now);
        void TrackUniformityConfirmationPickUp(string orderId, int stars, string comments, System.DateTime date);
    }
}
