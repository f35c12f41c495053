/*
 * Validation rule for a single form field: a null value fails, and otherwise the field's own
 * validatable value decides.
 */
using Xamarin.Forms;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Entities.DataModel.Forms;
using Gardaria.Employee.MVVM.Models.Forms;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    public class FormFieldRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }
        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            var field = value as FieldModel;

            // Fields of type cani are judged by SignaturePointsBase64 instead of FieldValue, and
            // every other type validates FieldValue.
            if (field.FieldType == FieldTypes.cani)
            {
                return field.SignaturePointsBase64.Validate();
            }

            return field.FieldValue.Validate();
        }
    }
}
