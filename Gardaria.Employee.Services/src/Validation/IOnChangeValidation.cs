namespace Gardaria.Employee.Services.Validation
{
    /// <summary>
    /// Marks a rule that ValidatableObject also runs every time its value changes, not only when
    /// Validate is called.
    /// </summary>
    public interface IOnChangeValidation<T> : IValidationRule<T>
    {
    }
}
