using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// The days a holiday request covers, "dd MMM - dd MMM yyyy"; a request of a single day shows
    /// that day alone. Anything but a holiday gives an empty string.
    /// </summary>
    public class HolidaysToStringDateIntervalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Holiday holiday))
            {
                return string.Empty;
            }

            culture = culture ?? CultureInfo.CurrentCulture;
            if (holiday.InitialDate.Date == holiday.EndDate.Date)
            {
                return holiday.InitialDate.ToString("dd MMM yyyy", culture);
            }

            return $"{holiday.InitialDate.ToString("dd MMM", culture)} - {holiday.EndDate.ToString("dd MMM yyyy", culture)}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
