/*
 * Describes one bottom-sheet entry: a title, an image source string and a command.
 */
using System.Windows.Input;

namespace Gardaria.Employee.Services.IModels
{
    public interface IBottomSheetItem
    {
        string Title { get; set; }
        string ImageSource { get; set; }
        ICommand Command { get; set; }
    }
}
