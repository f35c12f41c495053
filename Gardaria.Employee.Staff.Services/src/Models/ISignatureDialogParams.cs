using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.Staff.Services.Models
{
    /// <summary>
    /// Signature drawn in the signature popup; IsBusy disables its confirm button.
    /// </summary>
    public interface ISignatureDialogParams : IBaseDialogParams
    {
    }
}
