using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
	/// <summary>
	/// Holds the maximum value and a message.
	/// </summary>
	public class MaxValueRule<T> : IValidationRule<T>
	{
		private readonly T _maxValue;

		public MaxValueRule(T maxValue)
		{
            _maxValue = maxValue;
		}

        public string ValidationMessage { get; set; }

		/// <summary>
		/// An empty value, or no maximum, passes; otherwise both must read as numbers (a decimal comma
		/// is accepted) or both as dates, and the value must be at most the maximum.
		/// </summary>
		public bool Check(T value)
		{
			return BoundValueComparer.IsWithinBound(value, _maxValue, (valueToCheck, bound) => bound.CompareTo(valueToCheck) >= 0);
		}
	}
}
