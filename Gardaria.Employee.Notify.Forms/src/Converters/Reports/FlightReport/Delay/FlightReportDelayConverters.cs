/*
 * Turns a flight report delay status into the colour, label and visibility used by Xamarin.Forms
 * bindings. Each converter casts the bound value straight to the delay status enum, so all three
 * expect that type. They group statuses the same way: Modified and Edited share the purple colour
 * and the Modified label, while NoJustify shares the Sent colour but is the only status that hides
 * its element. None of them converts back, and the converters keep no shared state, so the order
 * of calls does not matter.
 */
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport.Enum;
using Gardaria.Employee.Notify.Resources;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters.Reports.FlightReport.Delay
{
    /// <summary>
    /// The direct cast throws when the value is null or not this enum, and any unlisted value shows
    /// white; for example, Edited gives #732f96, the same as Modified.
    /// </summary>
    public class FlightReportDelayStatusToColorConverter : IValueConverter
    {
        /// <summary>
        /// NoJustify shares the Sent colour but keeps its own text below.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            (FlightReportDelayStatusEnum)value switch
            {
                FlightReportDelayStatusEnum.Pending => Color.FromHex("#f67706"),
                FlightReportDelayStatusEnum.PendingToSend => Color.FromHex("#ffcc00"),
                FlightReportDelayStatusEnum.Sent or FlightReportDelayStatusEnum.NoJustify=> Color.FromHex("#0da399"),
                FlightReportDelayStatusEnum.Error => Color.FromHex("#f43b38"),
                FlightReportDelayStatusEnum.Modified or FlightReportDelayStatusEnum.Edited => Color.FromHex("#732f96"),
                _ => Color.FromHex("#ffffff"),
            };

        /// <summary>
        /// Returns the incoming value as it is; no colour is mapped back to a status.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
    }

    /// <summary>
    /// Edited reuses the Modified label, which keeps the text in step with the colour converter's
    /// grouping.
    /// </summary>
    public class FlightReportDelayStatusToTextConverter : IValueConverter
    {
        /// <summary>
        /// The direct cast throws when the value is null or not this enum; an unlisted value gives
        /// empty text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            (FlightReportDelayStatusEnum)value switch
            {
                FlightReportDelayStatusEnum.Pending => AppResources.FlightReport_Status_Pending,
                FlightReportDelayStatusEnum.PendingToSend => AppResources.FlightReport_Status_Pending_To_Send,
                FlightReportDelayStatusEnum.Sent => AppResources.FlightReport_Status_Sent,
                FlightReportDelayStatusEnum.Error => AppResources.FlightReport_Status_Error,
                FlightReportDelayStatusEnum.Modified or FlightReportDelayStatusEnum.Edited => AppResources.FlightReport_Status_Modified,
                FlightReportDelayStatusEnum.NoJustify => AppResources.FlightReport_Status_No_Justify,
                _ => string.Empty,
            };

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
    }

    /// <summary>
    /// Returns a bool, and a null value throws from the cast as in the other two converters.
    /// </summary>
    public class FlightReportDelayStatusToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Only NoJustify hides the bound element.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
                (FlightReportDelayStatusEnum)value switch
                {
                    FlightReportDelayStatusEnum.NoJustify => false,
                    _ => true,
                };

        /// <summary>
        /// Passes the bool back unchanged; visibility is not turned back into a status.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
    }
}
