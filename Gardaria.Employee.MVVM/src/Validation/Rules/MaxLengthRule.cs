/*
 * Validation rule that passes when a non-null value's text is at most MaxLength characters.
 */
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
	public class MaxLengthRule<T> : IValidationRule<T>
	{
		public int MaxLength { get; set; }

		public MaxLengthRule(int maxLength)
		{
			MaxLength = maxLength;
		}

		public string ValidationMessage { get; set; }

		/// <summary>
		/// Virtual so the on-change variant can let null pass. With MaxLength 5, "abcde" passes and
		/// "abcdef" fails.
		/// </summary>
		public virtual bool Check(T value)
		{
			if (value == null)
			{
				return false;
			}
			return value.ToString().Length <= MaxLength;
		}
	}
}
