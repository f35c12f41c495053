/*
 * Resolves a file name to an image embedded in an assembly chosen by the subclass, using the first
 * manifest resource whose name ends in ".Images." plus the file name. SVG files, matched by
 * extension in any case, load through the SVG image source, and all other files through the plain
 * stream source.
 */
using FFImageLoading.Svg.Forms;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	public abstract class StringToImageSourceConverter : IValueConverter
	{
		protected abstract Assembly ResourcesAssembly { get; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is string file) || string.IsNullOrWhiteSpace(file))
				return null;

			try
			{
				var completeName = ResourcesAssembly.GetManifestResourceNames().FirstOrDefault(o => o.EndsWith($".Images.{file}"));

				// A missing resource throws and is caught below, so it gives null just as blank
				// input does.
				if (string.IsNullOrEmpty(completeName))
					throw new Exception($"Resource {completeName} not found!");

				// The stream lambdas run when the image loads, not here, so each load opens its
				// own resource stream.
				return file.ToLower().EndsWith(".svg") ?
					SvgImageSource.FromStream(() => ResourcesAssembly.GetManifestResourceStream(completeName)) :
					ImageSource.FromStream(() => ResourcesAssembly.GetManifestResourceStream(completeName));
			}
			catch
			{
				return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
