/*
 * ActivityColorToHexColorConverter builds a hex color string from an activity color number. It
 * takes "#" plus six characters from a packed string of 30-character blocks, one block per number.
 * SignatureImageConverter picks an SVG file name from a bool enabled flag.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Forms.Converters.Schedule
{
    public class ActivityColorToHexColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Text that does not parse as an int falls back to color number 0, the first block.
            if (!int.TryParse(value.ToString(), out int colorNumber)) colorNumber = 0;

            var codeColorList = new[]
            {
                ToHexColor(colorNumber, 0),
                ToHexColor(colorNumber, 1),
                ToHexColor(colorNumber, 2),
                ToHexColor(colorNumber, 3)
            };

            return codeColorList[0];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();

        private string ToHexColor(int color, int order)
        {
            var allColors = "666666888888aaaaaabbbbbbdddddda32929cc3333d96666e69999f0c2c2b1365fdd4477e67399eea2bbf5c7d67a367a994499b373b3cca2cce1c7e15229a36633cc8c66d9b399e6d1c2f029527a336699668cb399b3ccc2d1e12952a33366cc668cd999b3e6c2d1f01b887a22aa9959bfb391d5ccbde6e128754e32926265ad8999c9b1c2dfd00d78131096184cb05288cb8cb8e0ba52880066aa008cbf40b3d580d1e6b388880eaaaa11bfbf4dd5d588e6e6b8ab8b00d6ae00e0c240ebd780f3e7b3be6d00ee8800f2a640f7c480fadcb3b1440edd5511e6804deeaa88f5ccb8865a5aa87070be9494d4b8b8e5d4d47057708c6d8ca992a9c6b6c6ddd3dd4e5d6c6274878997a5b1bac3d0d6db815bd47083a894a2beb8c1d4d4dae54a716c5c8d8785aaa5aec6c3cedddb6e6e41898951a7a77dc4c4a8dcdccb8d6f47b08b59c4a883d8c5ace7dcce";
            // Each color number owns a 30-character block of five 6-character entries, and order
            // picks one of them; e.g. color 2 with order 1 gives start 66 and count 6, so the
            // slice is characters 66 to 71. count always works out to 6. A negative number, or one
            // whose block runs past the end of the string, makes Substring throw
            // ArgumentOutOfRangeException.
            var start = color * 30 + order * 6;
            var count = color * 30 + (order + 1) * 6 - start;
            return "#" + allColors.Substring(start, count);
        }
    }

    public class SignatureImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-bool values, null included, give an empty string rather than an image name.
            if (!(value is bool isEnabled)) return string.Empty;

            return !isEnabled ? "firmar_no_disponible.svg" : "firmar.svg";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
