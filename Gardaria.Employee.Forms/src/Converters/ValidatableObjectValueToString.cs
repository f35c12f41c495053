using System;
using System.Globalization;
using Gardaria.Employee.Services.Validation;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// Shows the Value of a ValidatableObject and builds a new wrapper from user input on the way
	/// back.
	/// </summary>
	public class ValidatableObjectValueToString : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
				return string.Empty;
			
			dynamic dynamicValue = value;
           // Late-bound access, so a value without a Value member throws at runtime.
           return dynamicValue.Value ?? string.Empty;
		}
		
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Text that is no whole number, such as "-" or an emptied entry, gives a wrapper of 0,
			// as an int wrapper starts, so the bound wrapper is never replaced by null.
			if (targetType == typeof(ValidatableObject<int>))
			{
				int.TryParse(value.ToString(), out var intValue);
				return new ValidatableObject<int> { Value = intValue };
			}

			if (targetType == typeof(ValidatableObject<double>))
			{
				// Direct casts: a value of another boxed type, such as a string from an Entry,
				// throws InvalidCastException.
				return new ValidatableObject<double> { Value = (double)value };
			}

			if (targetType == typeof(ValidatableObject<DateTime?>))
			{
				return new ValidatableObject<DateTime?> { Value = (DateTime?)value };
			}
			
			if (targetType == typeof(ValidatableObject<bool>))
			{
				return new ValidatableObject<bool> { Value = (bool)value };
			}

			if (targetType == typeof(ValidatableObject<object>))
			{
				return new ValidatableObject<object> { Value = value };
			}

			if (targetType == typeof(ValidatableObject<string>))
			{
				return new ValidatableObject<string> { Value = (string)value };
			}

			return null;
		}
	}
}
