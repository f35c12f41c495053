/*
 * Declares a check on a value of T that carries a settable validation message.
 */
namespace Gardaria.Employee.Services.Validation
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }
        bool Check(T value);
    }
}
