/*
 * Two converters turn a FlightReportFacilityStatusEnum into a status color and a status label,
 * with the same cases in each switch so color and text stay paired. Modified and Updated share one
 * color and one label. Values outside the listed cases get white and an empty string. ConvertBack
 * on both returns its input unchanged.
 */
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport.Enum;
using Gardaria.Employee.Notify.Resources;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters.Reports.FlightReport.Facility
{
    public class FlightReportFacilityStatusToColorConverter : IValueConverter
    {
        /// <summary>
        /// value is unboxed straight to the enum, so a null binding throws a NullReferenceException
        /// and a boxed value of another type throws an InvalidCastException; the culture argument
        /// is not used.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            (FlightReportFacilityStatusEnum)value switch
            {
                FlightReportFacilityStatusEnum.Pending => Color.FromHex("#f67706"),
                FlightReportFacilityStatusEnum.PendingToSend => Color.FromHex("#ffcc00"),
                FlightReportFacilityStatusEnum.Sent => Color.FromHex("#0da399"),
                FlightReportFacilityStatusEnum.Error => Color.FromHex("#f43b38"),
                FlightReportFacilityStatusEnum.Modified or FlightReportFacilityStatusEnum.Updated => Color.FromHex("#732f96"),
                _ => Color.FromHex("#ffffff"),
            };

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
    }

    public class FlightReportFacilityStatusToTextConverter : IValueConverter
    {
        /// <summary>
        /// Labels come from AppResources, and both the default case and any status not named above
        /// give an empty string, so nothing is displayed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            (FlightReportFacilityStatusEnum)value switch
            {
                FlightReportFacilityStatusEnum.Pending => AppResources.FlightReport_Status_Pending,
                FlightReportFacilityStatusEnum.PendingToSend => AppResources.FlightReport_Status_Pending_To_Send,
                FlightReportFacilityStatusEnum.Sent => AppResources.FlightReport_Status_Sent,
                FlightReportFacilityStatusEnum.Error => AppResources.FlightReport_Status_Error,
                FlightReportFacilityStatusEnum.Modified or FlightReportFacilityStatusEnum.Updated => AppResources.FlightReport_Status_Modified,
                _ => string.Empty,
            };

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
    }
}
