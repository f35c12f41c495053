using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters.Reports.QualificationCard
{
    /// <summary>
    /// Colour of a course's expiry date on the qualification card: orange-red once the date has
    /// passed, dark grey while the course is still valid or has no expiry date.
    /// </summary>
    public class CrewQualificationCardExpirationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime expiryDate && expiryDate.Date < DateTime.Today
                ? Color.FromHex("#D2460C")
                : Color.FromHex("#333333");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
