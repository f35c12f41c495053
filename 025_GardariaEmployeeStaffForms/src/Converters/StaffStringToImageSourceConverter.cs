using System;
using System.Globalization;
using System.Reflection;
using Gardaria.Employee.Forms.Converters;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// The staff pages' file-name-to-image converter: resolves a file name ("menu-back.svg") to the
    /// image embedded under "Images" in this assembly, where the staff images are kept.
    /// </summary>
    public class StaffStringToImageSourceConverter : StringToImageSourceConverter
    {
        protected override Assembly ResourcesAssembly => typeof(StaffStringToImageSourceConverter).GetTypeInfo().Assembly;

        /// <summary>
        /// The image source of <paramref name="file"/>, or null when no such image is embedded.
        /// </summary>
        public ImageSource ConvertFromString(string file)
        {
            return Convert(file, typeof(ImageSource), null, CultureInfo.CurrentCulture) as ImageSource;
        }
    }
}
