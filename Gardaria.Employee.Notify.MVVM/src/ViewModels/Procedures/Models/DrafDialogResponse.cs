/*
 * Choices returned by a draft dialog, with explicit values from 0 to 2.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels.Procedures.Models
{
    public enum DrafDialogResponse
    {
        Continue = 0,
        Delete = 1,
        Cancel = 2
    }
}
