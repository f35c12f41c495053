using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
	/// <summary>
	/// Holds the minimum value and a message.
	/// </summary>
	public class MinValueRule<T> : IValidationRule<T>
	{
		private readonly T _minValue;

		public MinValueRule(T minValue)
		{
            _minValue = minValue;
		}

        public string ValidationMessage { get; set; }

		/// <summary>
		/// An empty value, or no minimum, passes; otherwise both must read as numbers (a decimal comma
		/// is accepted) or both as dates, and the value must be at least the minimum.
		/// </summary>
		public bool Check(T value)
		{
			return BoundValueComparer.IsWithinBound(value, _minValue, (valueToCheck, bound) => bound.CompareTo(valueToCheck) <= 0);
		}
	}
}
