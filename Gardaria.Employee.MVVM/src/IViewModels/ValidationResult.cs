/*
 * Associates one field identifier with an error message string.
 */
namespace Gardaria.Employee.MVVM.IViewModels
{
    public class ValidationResult
    {
        public string FieldId { get; set; }

        public string Error { get; set; }
    }
}
