/*
 * On-change rule that lets empty input pass. Otherwise both the value and the minimum must parse
 * as int, and the value must be at least the minimum.
 */
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
	public class MinIntValueRule<T> : IOnChangeValidation<T>
	{
		private readonly T _minValue;

		public MinIntValueRule(T minValue)
		{
            _minValue = minValue;
		}

        public string ValidationMessage { get; set; }

		public bool Check(T value)
		{
			// Null or empty text passes. With minimum 18, "17" fails, "18" passes, and "18.5"
			// fails because it does not parse.
			if (string.IsNullOrEmpty(value?.ToString())) { return true; }

			var valueParsed = int.TryParse(value.ToString(), out var valueLevel);
			var minValueParsed = int.TryParse(_minValue.ToString(), out var minValueLevel);

			if (!(valueParsed && minValueParsed))
			{
				return false;
			}

			return minValueLevel <= valueLevel;
		}
	}
}
