/*
 * Selects the icon for one expense filter category. The converter parameter names the category,
 * and the bool value picks the _blanc variant when true or the _gris variant when false. The
 * chosen file name goes through the base string-to-image converter.
 */
using System;
using System.Globalization;
using System.Text;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class ExpensesFilterBoolToImageSourceConverter : StaffStringToImageSourceConverter, IValueConverter
    {
        public new object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Kept when the parameter matches none of the five categories, whatever the bool is.
            var imageName = "expenses_mas_gris.svg";

            // The parameter must be set, because a null parameter throws on ToString. Matching
            // against Restaurant, GasStation, Transport, Hotel and Others is exact and
            // case-sensitive.
            switch (parameter.ToString())
            {
                case "Restaurant":
                    // Unboxing requires the value to be a bool; null or another type throws once a
                    // category matches.
                    if ((bool)value)
                    {
                        imageName = "expenses_restaurant_blanc.svg";
                    }
                    else
                    {
                        imageName = "expenses_restaurant_gris.svg";
                    }
                    break;
                case "GasStation":
                    if ((bool)value)
                    {
                        imageName = "expenses_gas_station_blanc.svg";
                    }
                    else
                    {
                        imageName = "expenses_gas_station_gris.svg";
                    }
                    break;
                // The Transport category uses the taxi images.
                case "Transport":
                    if ((bool)value)
                    {
                        imageName = "expenses_taxi_blanc.svg";
                    }
                    else
                    {
                        imageName = "expenses_taxi_gris.svg";
                    }
                    break;
                case "Hotel":
                    if ((bool)value)
                    {
                        imageName = "expenses_hotel_blanc.svg";
                    }
                    else
                    {
                        imageName = "expenses_hotel_gris.svg";
                    }
                    break;
                case "Others":
                    if ((bool)value)
                    {
                        imageName = "expenses_mas_blanc.svg";
                    }
                    else
                    {
                        imageName = "expenses_mas_gris.svg";
                    }
                    break;
                default:
                    break;
            }

            return base.Convert(imageName, targetType, parameter, culture);
        }
    }
}
