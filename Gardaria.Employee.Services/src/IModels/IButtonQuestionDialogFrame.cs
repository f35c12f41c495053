/*
 * Describes one button in a question dialog: two identifiers, its width, label text, selection
 * state and an asynchronous MvvmCross command.
 */
using MvvmCross.Commands;

namespace Gardaria.Employee.Services.IModels
{
    public interface IButtonQuestionDialogFrame
    {
        string AutomationId { get; set; }
        int Id { get; set; }
        int ButtonWidth { get; set; }
        string Text { get; set; }
        bool IsSelected { get; set; }
        MvxAsyncCommand Action { get; set; }
    }
}
