using System.Globalization;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// The dimmed opacity an opacity converter is given as its parameter: a number, or a text
	/// read with the invariant culture as XAML writes it ("0.3"); half opacity without one.
	/// </summary>
	internal static class OpacityParameter
	{
		private const double DefaultOpacity = 0.5d;

		public static double Read(object parameter)
		{
			switch (parameter)
			{
				case double opacity:
					return opacity;
				case string text when double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed):
					return parsed;
				default:
					return DefaultOpacity;
			}
		}
	}
}
