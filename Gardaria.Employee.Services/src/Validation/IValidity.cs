/*
 * Declares a value holder with a settable IsValid flag and a Validate call returning a bool.
 */
namespace Gardaria.Employee.Services.Validation
{
    public interface IValidity<T>
    {
        bool IsValid { get; set; }

        T Value { get; set; }

        bool Validate();
    }
}
