/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Gardaria.Employee.Services.Validation
{
    public class ExtendedBindableObjectPropertyChanged
    {
        public ExtendedBindableObjectPropertyChanged()
        {
        }
    }
}
