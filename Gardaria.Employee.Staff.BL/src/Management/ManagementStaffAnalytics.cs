/*
 * Sends analytics events for standby travel purchases and refunds, expense and holiday requests
 * and their approvals, and uniform orders. Each public method builds a fresh dictionary of named
 * parameters from its arguments. It passes that dictionary, with a fixed event name, to TrackEvent
 * on the analytics service resolved in the constructor. Usernames go through EncodeSensitiveData
 * before they are added, and dates are turned into text with the "dd MMM yyyy" pattern. The only
 * shared state is that service field, so the methods can be called in any order and do not depend
 * on one another.
 */
using Gardaria.Employee.BL.Management;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using MvvmCross;
using Xamarin.Forms;
using System.Collections.Generic;
using System;

namespace Gardaria.Employee.Staff.BL.Management
{
    /// <summary>
    /// Implements IManagementStaffAnalytics on top of ManagementBase and keeps no per-call state,
    /// so one instance can serve repeated tracking calls.
    /// </summary>
    public class ManagementStaffAnalytics : ManagementBase, IManagementStaffAnalytics
    {
        /// <summary>
        /// Set once in the constructor. Every method here sends its event through it, and the
        /// methods that take a username also use it to encode that name.
        /// </summary>
        protected readonly IBaseFirebaseAnalyticsService _baseFirebaseAnalyticsService;

        /// <summary>
        /// Resolves the service from the MvvmCross IoC container at construction, so
        /// IBaseFirebaseAnalyticsService must be registered before this class is created.
        /// </summary>
        public ManagementStaffAnalytics()
        {
            _baseFirebaseAnalyticsService = Mvx.IoCProvider.Resolve<IBaseFirebaseAnalyticsService>();
        }
        public void TrackStandbyPurchaseCancelled(string userName, Page currentPage)
        {
            // Only pages whose runtime type name contains "Travels" (case-sensitive) are tracked.
            // For a type named TravelsDetailPage an event is sent; for HomePage nothing happens. A
            // null currentPage throws here before any check.
            if (currentPage.GetType().Name.Contains("Travels"))
            {
                // The page's runtime type name is stored as text, so the event records which
                // travel screen it was raised from.
                Dictionary<string, object> itemsDic = new Dictionary<string, object>
                {
                    { "Username", _baseFirebaseAnalyticsService.EncodeSensitiveData(userName) },
                    { "currentPage", currentPage.GetType().Name }
                };

                _baseFirebaseAnalyticsService.TrackEvent("standby_purchase_canceled", itemsDic);
            }

        }

        /// <summary>
        /// Builds the "purchase" event. isCrew is sent as the text "True" or "False", currency is
        /// always "EUR" whatever the card, and totalAmount appears twice, under "value" and under
        /// "TotalAmount". The upper-case literals are lowered at run time, giving the keys
        /// "payment_type", "currency" and "value".
        /// </summary>
        public void TrackStandbyPurchaseCompletedWithPredefinedParams(string userName,
                                                                      string originAirport,
                                                                      string destinationAirport,
                                                                      string departureDate,
                                                                      string returnDate,
                                                                      string travelType,
                                                                      string card,
                                                                      double outboundPaymentInKind,
                                                                      double inboundPaymentInKind,
                                                                      int passengers,
                                                                      bool isCrew,
                                                                      double totalAmount)
        {
            // Calling ToString on a string parameter returns the same text. A null DepartureDate or
            // ReturnDate, for example a one-way trip with no return date, is passed on as null.
            Dictionary<string, object> itemsDic = new Dictionary<string, object>
            {
                { "Username", _baseFirebaseAnalyticsService.EncodeSensitiveData(userName) },
                { "IsCrew", isCrew.ToString() },
                { "OriginAirport", originAirport },
                { "DestinationAirport", destinationAirport },
                { "DepartureDate", departureDate?.ToString() },
                { "ReturnDate", returnDate?.ToString() },
                { "TravelType", travelType },
                { "OutboundPaymentInKind", outboundPaymentInKind },
                { "InboundPaymentInKind", inboundPaymentInKind },
                { "PAYMENT_TYPE".ToLower(), card },
                { "CURRENCY".ToLower(), "EUR"},
                { "VALUE".ToLower(), totalAmount },
                { "TotalAmount", totalAmount },
                { "Passengers", passengers }
            };

            // Sends with the event name "purchase". This is separate from the
            // "standby_purchase_completed" event that TrackStandbyPurchaseCompleted sends for the
            // same arguments.
            _baseFirebaseAnalyticsService.TrackEvent("PURCHASE".ToLower(), itemsDic);

        }

        /// <summary>
        /// Builds the "refund" event from the same trip fields as the purchase event, but without
        /// card or payment-in-kind values. Currency is again fixed at "EUR", and totalAmount is
        /// sent under both "TotalAmount" and "value".
        /// </summary>
        public void TrackStandbyRefundWithPredefinedParams(string userName,
                                                                      string originAirport,
                                                                      string destinationAirport,
                                                                      string departureDate,
                                                                      string returnDate,
                                                                      string travelType,
                                                                      int passengers,
                                                                      bool isCrew,
                                                                      double totalAmount)
        {
            // Each entry in a collection initializer calls Add, and a repeated key throws
            // ArgumentException, so any new key must differ from the ones already listed.
            Dictionary<string, object> itemsDic = new Dictionary<string, object>
            {
                { "Username", _baseFirebaseAnalyticsService.EncodeSensitiveData(userName) },
                { "IsCrew", isCrew.ToString() },
                { "OriginAirport", originAirport },
                { "DestinationAirport", destinationAirport },
                { "DepartureDate", departureDate?.ToString() },
                { "ReturnDate", returnDate?.ToString() },
                { "TotalAmount", totalAmount },
                { "TravelType", travelType },
                { "Passengers", passengers },
                 { "VALUE".ToLower(), totalAmount },
                { "CURRENCY".ToLower(), "EUR" },
            };

            _baseFirebaseAnalyticsService.TrackEvent("REFUND".ToLower(), itemsDic);

        }

        /// <summary>
        /// Takes the same arguments as TrackStandbyPurchaseCompletedWithPredefinedParams but sends
        /// them as "standby_purchase_completed" with no "currency" entry. The date strings go in
        /// unchanged, which for strings gives the same result as the ?.ToString() form used above,
        /// nulls included.
        /// </summary>
        public void TrackStandbyPurchaseCompleted(string userName,
                                                  string originAirport,
                                                  string destinationAirport,
                                                  string departureDate,
                                                  string returnDate,
                                                  string travelType,
                                                  string card,
                                                  double outboundPaymentInKind,
                                                  double inboundPaymentInKind,
                                                  int passengers,
                                                  bool isCrew,
                                                  double totalAmount
                                                  )
        {

            Dictionary<string, object> itemsDic = new Dictionary<string, object>
            {
                { "Username", _baseFirebaseAnalyticsService.EncodeSensitiveData(userName) },
                { "IsCrew", isCrew.ToString() },
                { "OriginAirport", originAirport },
                { "DestinationAirport", destinationAirport },
                { "DepartureDate", departureDate},
                { "ReturnDate", returnDate },
                { "TravelType", travelType },
                { "OutboundPaymentInKind", outboundPaymentInKind },
                { "InboundPaymentInKind", inboundPaymentInKind },
                { "PAYMENT_TYPE".ToLower(), card },
                { "TotalAmount", totalAmount },
                { "VALUE".ToLower(), totalAmount },
                { "Passengers", passengers }
            };

            _baseFirebaseAnalyticsService.TrackEvent("standby_purchase_completed", itemsDic);

        }

        /// <summary>
        /// Uses the TrackEvent overload that takes a single key and value instead of a dictionary;
        /// the only parameter is the encoded username.
        /// </summary>
        public void TrackStandbyPurchaseBegin(string userName)
        {

            string username = _baseFirebaseAnalyticsService.EncodeSensitiveData(userName);

            _baseFirebaseAnalyticsService.TrackEvent("standby_purchase_begin", "Username", username);

        }

        /// <summary>
        /// Dates use the "dd MMM yyyy" pattern with the current culture, so the month abbreviation
        /// depends on the device language. The decimal amount is cast to double for the payload,
        /// which can drop digits beyond roughly 15 significant figures.
        /// </summary>
        public void TrackExpensesRequests(string employeeName, DateTime date, string status, string number, string cecoCentroCoste, string cecoDisplayName, string baseName, decimal amount, string employeeCIF)
        {

            Dictionary<string, object> itemsDic = new Dictionary<string, object>
            {
                { "Username", _baseFirebaseAnalyticsService.EncodeSensitiveData(employeeName) },
                { "CreationDate", date.ToString("dd MMM yyyy") },
                { "StatusRequest",status },
                { "Number", number },
                { "CecoCentroCoste",cecoCentroCoste },
                { "CecoDisplayName",cecoDisplayName },
                { "BaseName",baseName },
                { "TotalAmount", (double)amount },
                { "EmployeeCIF",employeeCIF },
            };
            _baseFirebaseAnalyticsService.TrackEvent("expenses_request", itemsDic);

        }

        /// <summary>
        /// The delay is measured from the request date to the decision date. Status decides three
        /// things: exactly "Confirmed" (case-sensitive) gives the keys ApprovedDelay and
        /// ApprovedDate and the event "expenses_approve". Any other value, null included, gives
        /// DenyDelay, DenyDate and "expenses_deny".
        /// </summary>
        public void TrackExpensesApproveOrDeny(string employeeName, DateTime date, string status, DateTime approvedOrDenyDate, string number, string cecoCentroCoste, string cecoDisplayName, string baseName, decimal amount, string employeeCIF)
        {
            // Reads the Days, Hours, Minutes and Seconds parts of the same TimeSpan. For a gap of
            // 1 day, 2 hours and 30 minutes the text is "1 days 2 hours 30 minutes 0 seconds". If
            // the decision date is earlier than the request date, every part is negative or zero.
            string difference = approvedOrDenyDate.Subtract(date).Days + " days " + approvedOrDenyDate.Subtract(date).Hours + " hours " + approvedOrDenyDate.Subtract(date).Minutes + " minutes " + approvedOrDenyDate.Subtract(date).Seconds + " seconds";
            Dictionary<string, object> itemsDic = new Dictionary<string, object>
            {
                { "Username", _baseFirebaseAnalyticsService.EncodeSensitiveData(employeeName) },
                { "CreationDate", date.ToString("dd MMM yyyy") },
                { (status == "Confirmed" ? "ApprovedDelay" : "DenyDelay"), difference},
                { (status == "Confirmed" ? "ApprovedDate" : "DenyDate"), approvedOrDenyDate.ToString("dd MMM yyyy") },
                { "StatusRequest",status},
                { "Number",number},
                { "CecoCentroCoste",cecoCentroCoste },
                { "CecoDisplayName", cecoDisplayName },
                { "BaseName",baseName },
                { "TotalAmount",(double)amount},
                { "EmployeeCIF", employeeCIF },
            };

            _baseFirebaseAnalyticsService.TrackEvent(status == "Confirmed" ? "expenses_approve" : "expenses_deny", itemsDic);

        }


        /// <summary>
        /// days is nullable and is added as it is, so a null reaches TrackEvent as the BusinessDays
        /// value.
        /// </summary>
        public void TrackHolidaysRequests(string userName, DateTime start, DateTime end, DateTime creationDate, string status, int? days)
        {

            Dictionary<string, object> itemsDic = new Dictionary<string, object>
            {
                { "Username", _baseFirebaseAnalyticsService.EncodeSensitiveData(userName) },
                { "CreationDate", creationDate.ToString("dd MMM yyyy") },
                { "StartDate", start.ToString("dd MMM yyyy") },
                { "EndDate",  end.ToString("dd MMM yyyy") },
                { "StatusRequest", status },
                { "BusinessDays", days }
            };

            _baseFirebaseAnalyticsService.TrackEvent("holidays_request", itemsDic);

        }

        /// <summary>
        /// Sends the same fields as TrackHolidaysRequests plus CancellationDate, which is taken
        /// from cancellationRequest and formatted the same way.
        /// </summary>
        public void TrackHolidaysCancellationsRequests(string userName, DateTime start, DateTime end, DateTime creationDate, DateTime cancellationRequest, string status, int? days)
        {

            Dictionary<string, object> itemsDic = new Dictionary<string, object>
            {
                { "Username", _baseFirebaseAnalyticsService.EncodeSensitiveData(userName) },
                { "CreationDate", creationDate.ToString("dd MMM yyyy") },
                { "CancellationDate", cancellationRequest.ToString("dd MMM yyyy")},
                { "StartDate", start.ToString("dd MMM yyyy") },
                { "EndDate",  end.ToString("dd MMM yyyy") },
                { "StatusRequest", status },
                { "BusinessDays", days }
            };

            _baseFirebaseAnalyticsService.TrackEvent("holidays_cancellation_request", itemsDic);

        }

        /// <summary>
        /// Mirrors TrackExpensesApproveOrDeny, but the approval test compares status with
        /// "Approved" rather than "Confirmed". The delay runs from creationDate, not from the start
        /// date. Any status other than exactly "Approved" is reported as a denial under
        /// "holidays_deny".
        /// </summary>
        public void TrackHolidaysApproveOrDeny(string userName, DateTime start, DateTime end, DateTime creationDate, DateTime approvedOrDenyDate, string status, int? days)
        {
            string difference = approvedOrDenyDate.Subtract(creationDate).Days + " days " + approvedOrDenyDate.Subtract(creationDate).Hours + " hours " + approvedOrDenyDate.Subtract(creationDate).Minutes + " minutes " + approvedOrDenyDate.Subtract(creationDate).Seconds + " seconds";

            var itemsDic = new Dictionary<string, object>
            {
                { "Username", _baseFirebaseAnalyticsService.EncodeSensitiveData(userName) },
                { "CreationDate", creationDate.ToString("dd MMM yyyy") },
                { (status == "Approved" ? "ApprovedDelay" : "DenyDelay"), difference},
                { (status == "Approved" ? "ApprovedDate" : "DenyDate"), approvedOrDenyDate.ToString("dd MMM yyyy") },
                { "StartDate", start.ToString("dd MMM yyyy") },
                { "EndDate",  end.ToString("dd MMM yyyy") },
                { "StatusRequest", status },
                { "BusinessDays", days },
            };

            _baseFirebaseAnalyticsService.TrackEvent(status == "Approved" ? "holidays_approve" : "holidays_deny", itemsDic);

        }

        public void TrackUniformityRequest(string id, string orderNumber, string @base, string basePickupAddress, string gender, string rank, int count, int points, string userId, DateTime date)
        {
            var itemsDic = new Dictionary<string, object>
            {
                { "Id", id },
                { "UserId", userId },
                { "OrderNumber", orderNumber },
                { "BaseName", @base },
                { "BasePickupAddress", basePickupAddress },
                { "Gender", gender },
                { "Rank", rank},
                { "ProductsCount", count},
                { "OrderPoints", points},
                { "CreationDate", date.ToString("dd MMM yyyy") },

            };
            _baseFirebaseAnalyticsService.TrackEvent("uniformity_request", itemsDic);

        }

        /// <summary>
        /// referenceNumber is sent under "OrderNumber", the same key the request event uses, so
        /// request and cancellation events share that field. date becomes CancellationDate, and
        /// creationDate fills CreationDate.
        /// </summary>
        public void TrackUniformityCancellationRequest(string id, int points, int count, string referenceNumber, string @base, string basePickupAddress, DateTime creationDate, DateTime date)
        {
            var itemsDic = new Dictionary<string, object>
            {
                 { "Id", id },
                 { "OrderNumber", referenceNumber },
                 { "BaseName", @base },
                 { "BasePickupAddress", basePickupAddress },
                 { "ProductsCount", count},
                 { "OrderPoints", points},
                 { "CreationDate", creationDate.ToString("dd MMM yyyy") },
                 { "CancellationDate", date.ToString("dd MMM yyyy") }

            };
            _baseFirebaseAnalyticsService.TrackEvent("uniformity_cancellation", itemsDic);

        }

        /// <summary>
        /// The pickup date is sent under "ConfirmationPickUp", along with the star rating and the
        /// free-text comments.
        /// </summary>
        public void TrackUniformityConfirmationPickUp(string orderId, int stars, string comments, DateTime date)
        {
            var itemsDic = new Dictionary<string, object>
            {
                { "Id", orderId },
                { "Stars", stars },
                { "Comments", comments },
                { "ConfirmationPickUp", date.ToString("dd MMM yyyy") }

            };
            _baseFirebaseAnalyticsService.TrackEvent("uniformity_confirmation_pickup", itemsDic);
        }
    }
}
