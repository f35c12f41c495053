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
	}
}
