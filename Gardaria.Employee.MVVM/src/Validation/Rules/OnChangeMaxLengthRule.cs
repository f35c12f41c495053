/*
 * MaxLengthRule variant marked for on-change validation. It differs only in letting a null value
 * pass instead of failing.
 */
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
	public class OnChangeMaxLengthRule<T> : MaxLengthRule<T>, IOnChangeValidation<T>
	{
		public OnChangeMaxLengthRule(int maxLength) : base(maxLength)
		{
		}

		public override bool Check(T value)
		{
			if (value == null)
			{
				return true;
			}

			return value.ToString().Length <= MaxLength;
		}
	}
}
