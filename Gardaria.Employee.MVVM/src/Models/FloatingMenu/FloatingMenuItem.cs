/*
 * Holds the data for one floating menu entry: its text, image source, visibility (shown by
 * default) and the command it runs.
 */
using System.Windows.Input;

namespace Gardaria.Employee.MVVM.Models.FloatingMenu
{
    public class FloatingMenuItem
    {
        public string Text { get; set; }
        public string ImageName { get; set; }
        public string ImageAssembly { get; set; }
        public bool IsVisible { get; set; } = true;
        public ICommand Command { get; set; }
    }
}
