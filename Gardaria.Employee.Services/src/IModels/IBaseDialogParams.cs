/*
 * Declares a single settable busy flag for dialog parameter objects.
 */
namespace Gardaria.Employee.Services.IModels
{
    public interface IBaseDialogParams
    {
        bool IsBusy { get; set; }
    }
}
