/*
 * Holds the observable collection of button frames that a buttons question dialog shows.
 */
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Services.IModels
{
    public interface IButtonsQuestionDialogParams
    {
        MvxObservableCollection<IButtonQuestionDialogFrame> Frames { get; set; }
    }
}
