using Gardaria.Employee.MVVM.Models.Base;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.Services.Models;
using CommonResources = Gardaria.Employee.Resources.AppResources;

namespace Gardaria.Employee.Staff.MVVM.Models.Uniformity
{
    /// <summary>
    /// Values of the signature popup shown before a pilot's pickup document is generated: the drawn
    /// signature as a Base64 image, which must not be empty.
    /// </summary>
    public class SignatureDialogParams : BaseDialogParams, ISignatureDialogParams
    {
        public SignatureDialogParams()
        {
            SignaturePointsBase64 = new ValidatableObject<string>();
            SignaturePointsBase64.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = CommonResources.Form_Required_Field_Message });
        }

        public ValidatableObject<string> SignaturePointsBase64 { get; }
    }
}
