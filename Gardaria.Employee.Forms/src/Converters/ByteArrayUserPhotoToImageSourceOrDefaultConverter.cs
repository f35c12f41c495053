using System;
using System.Globalization;
using System.IO;
using System.Linq;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// A user's photo bytes as an image source. Without a photo, the parameter names the picture
	/// shown instead: the full name of an image embedded in one of the loaded Gardaria assemblies
	/// (e.g. "Gardaria.Employee.Notify.Resources.Images.crew-info-personal-no-photo.svg"); with no
	/// parameter nothing is shown.
	/// </summary>
	public class ByteArrayUserPhotoToImageSourceOrDefaultConverter : IValueConverter, IMarkupExtension
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is byte[] bytes && bytes.Length > 0)
			{
				return ImageSource.FromStream(() => new MemoryStream(bytes));
			}

			var resourceName = parameter as string;
			if (string.IsNullOrEmpty(resourceName))
			{
				return null;
			}

			var assembly = AppDomain.CurrentDomain.GetAssemblies()
			                        .Where(a => a.FullName.StartsWith("Gardaria.Employee", StringComparison.Ordinal))
			                        .FirstOrDefault(a => a.GetManifestResourceNames().Contains(resourceName));
			if (assembly == null)
			{
				return null;
			}

			Func<Stream> open = () => assembly.GetManifestResourceStream(resourceName);
			return resourceName.EndsWith(".svg", StringComparison.OrdinalIgnoreCase)
				? SvgImageSource.FromStream(open)
				: ImageSource.FromStream(open);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
