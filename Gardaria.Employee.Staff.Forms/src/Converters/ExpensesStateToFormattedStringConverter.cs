/*
 * Builds a one-span coloured label for an expense's status, taking the text from AppResources and
 * the colour from the status group. The converter parameter, when it parses as true, switches the
 * wording for SentConstrained only. The span uses Roboto-medium at size 12 on a transparent
 * background.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class ExpensesStateToFormattedStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = Color.Transparent;
            var text = "";
            var font = "Roboto-medium";
            var isFilter = false;
         
            var formatString = new FormattedString();

            // A null status gives an empty FormattedString, so the label shows nothing instead of
            // throwing on the cast below.
            if (value == null)
                return formatString;

            // The parameter is cast to string, so it must be a string or null. Null, or text other
            // than true/false in any case, leaves isFilter false.
            bool.TryParse((string) parameter, out isFilter);

            switch ((ExpenseStatus) value)
            {
                case ExpenseStatus.Draft:
                    color = Color.FromHex("#23aba1");
                    text = AppResources.Expenses_State_Draft;
                    break;
                case ExpenseStatus.Confirmed:
                    color = Color.FromHex("#999900");
                    text = AppResources.Expenses_State_Ok;
                    break;
                // LimboOk shares Confirmed's colour but shows the Expenses_FilterPopup_PaidState
                // text.
                case ExpenseStatus.LimboOk:
                    color = Color.FromHex("#999900");
                    text = AppResources.Expenses_FilterPopup_PaidState;
                    break;
                case ExpenseStatus.Denied:
                    color = Color.FromHex("#d2460c");
                    text = AppResources.Expenses_State_Ko;
                    break;
                case ExpenseStatus.LimboKo:
                    color = Color.FromHex("#d2460c");
                    text = AppResources.Expenses_FilterPopup_ShippingErrorState;
                    break;
                case ExpenseStatus.PaymentError:
                    color = Color.FromHex("#d2460c");
                    text = AppResources.Expenses_FilterPopup_PaymentErrorState;
                    break;
                case ExpenseStatus.PendingPayment:
                    color = Color.FromHex("#999999");
                    text = AppResources.Expenses_FilterPopup_PendingPaymentState;
                    break;
                // PendingWithLimitExceeded is shown with the Expenses_State_Cancelled text in the
                // same #d2460c as Denied.
                case ExpenseStatus.PendingWithLimitExceeded:
                    color = Color.FromHex("#d2460c");
                    text = AppResources.Expenses_State_Cancelled;
                    break;

                // Every status not listed above, SentConstrained included, is grey #999999. Only
                // SentConstrained with isFilter true gets the pending-review text; all others get
                // the pending text.
                default:
                    if (isFilter)
                    {
                        color = Color.FromHex("#999999");
                        text = (ExpenseStatus) value == ExpenseStatus.SentConstrained ?  AppResources.Expenses_FilterPopup_PendingReviewState : AppResources.Expenses_State_Pending;
                    }
                    else
                    {
                        color = Color.FromHex("#999999");
                        text = AppResources.Expenses_State_Pending;
                    }
                    break;
            }

            formatString.Spans.Add(
                new Span
                {
                    Text = text,
                    ForegroundColor = color,
                    FontSize = 12,
                    BackgroundColor = Color.Transparent,
                    FontFamily = font
                });

            return formatString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Back-conversion is not supported.
            throw new NotImplementedException();
        }
    }
}
