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
	}
}
