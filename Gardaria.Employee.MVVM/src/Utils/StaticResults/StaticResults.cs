/*
 * Holds one process-wide, settable selection list item that any code can share.
 */
using Gardaria.Employee.MVVM.ViewModels;

namespace Gardaria.Employee.MVVM.Utils.StaticResults
{
    public static class StaticResults
    {
        public static SelectionViewModel.ListItem SinglePickResult { get; set; }
    }
}
