using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Bridges an optional time to a time picker, which always holds a time. No time is shown as
    /// 00:00:01, the value the time picker view reads as "no time picked"; that value reads back as
    /// no time.
    /// </summary>
    public class NullableTimeConverter : IValueConverter
    {
        private static readonly TimeSpan NoTime = new TimeSpan(0, 0, 1);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TimeSpan time ? time : NoTime;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TimeSpan time && time != NoTime)
            {
                return (TimeSpan?)time;
            }

            return null;
        }
    }
}
