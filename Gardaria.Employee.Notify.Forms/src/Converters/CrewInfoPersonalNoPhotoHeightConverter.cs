using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Height of the crew member's picture on the personal info page: a photo fills the 350 high
    /// header, while the placeholder shown without a photo stays smaller and centred in it.
    /// </summary>
    public class CrewInfoPersonalNoPhotoHeightConverter : IValueConverter
    {
        private const double PhotoHeight = 350d;
        private const double NoPhotoHeight = 150d;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is byte[] photo && photo.Length > 0 ? PhotoHeight : NoPhotoHeight;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A height cannot give back the photo bytes, so the source is left as it is.
            return Binding.DoNothing;
        }
    }
}
