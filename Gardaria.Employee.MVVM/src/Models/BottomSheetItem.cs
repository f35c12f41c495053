/*
 * Describes one bottom sheet entry: its title, its image source and the command run when it is
 * chosen.
 */
using System.Windows.Input;
using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.MVVM.Models
{
    public class BottomSheetItem : IBottomSheetItem
    {
        public string Title { get; set; }
        public string ImageSource { get; set; }
        public ICommand Command { get; set; }
    }
}
