/*
 * Turns a filter on/off flag into the toolbar filter icon name, with true giving toolbar_filter_on
 * and false giving toolbar_filter_off. It also remembers the flag for ConvertBack.
 */
using System;
using System.Globalization;
using System.Reflection;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Resources;
using MvvmCross;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class BoolToFilterImageSourceConverter : IValueConverter
    {
        private readonly Assembly asembly = typeof(AppResources).GetTypeInfo().Assembly;
        /// <summary>
        /// Resolved through Mvx.IoCProvider when the instance is created, so ILoggerService has to
        /// be registered before XAML builds this converter.
        /// </summary>
        private readonly ILoggerService logger = Mvx.IoCProvider.Resolve<ILoggerService>();

        /// <summary>
        /// Shared by every binding that uses this instance, so ConvertBack returns whichever flag
        /// Convert saw last, not the value passed in.
        /// </summary>
        private bool lastValue;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool isFilterOn))
            {
                return null;
            }
            try
            {
                var imageName = "toolbar_filter_on";
                var offImageName = "toolbar_filter_off";

                lastValue = isFilterOn;

                if (!isFilterOn)
                {
                    imageName = offImageName;
                }

                    return imageName;

            }
            catch (Exception ex)
            {
                // Any exception is logged and yields null.
                logger.SaveException(ex);
                return null;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return lastValue;
        }
    }
}
