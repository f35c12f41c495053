/*
 * Maps an expense line's type code to one of four category icon names and lets the base
 * string-to-image converter turn that name into the binding result.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters {
    public class ExpenseCecoTypeToImageConverter : StaffStringToImageSourceConverter, IValueConverter {

        public new object Convert (object value, Type targetType, object parameter, CultureInfo culture) {
            var imageName = string.Empty;
            try {
                // Nine codes share the restaurant icon, CAR gets the taxi icon and HTEL the hotel
                // icon. Matching is exact and case-sensitive, so "car" falls to the default.
                switch (value.ToString ()) {
                    case "BRK":
                    case "DCI":
                    case "DCN":
                    case "MDI":
                    case "MDN":
                    case "DINN":
                    case "IDIN":
                    case "ILUN":
                    case "LUNC":
                        imageName = "expense-line-type-image-restaurant.svg";
                        break;
                    case "CAR":
                        imageName = "expense-line-type-image-taxi.svg";
                        break;
                    case "HTEL":
                        imageName = "expense-line-type-image-hotel.svg";
                        break;
                    default:
                        imageName = "expense-line-type-image-mas.svg";
                        break;
                }

            } catch (Exception) {
                // A null value makes ToString throw, and this catch sends it to the same default
                // icon as an unknown code.
                imageName = "expense-line-type-image-mas.svg";

            }

            return base.Convert (imageName, targetType, parameter, culture);
        }

        public new object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture) {
            // Back-conversion is not supported and throws.
            throw new InvalidOperationException();
        }
    }
}
