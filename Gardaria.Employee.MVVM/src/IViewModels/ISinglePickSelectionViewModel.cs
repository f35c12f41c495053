/*
 * Contract for a single-choice picker: a title, items of the nested ListItem type from
 * SelectionViewModel, and a settable selection for two-way binding.
 */
using System.Collections.ObjectModel;
using Gardaria.Employee.MVVM.ViewModels;
using static Gardaria.Employee.MVVM.ViewModels.SelectionViewModel;

namespace Gardaria.Employee.MVVM.IViewModels
{
    public interface ISinglePickSelectionViewModel
    {
        string Title { get; }
        ObservableCollection<ListItem> ItemList { get; }
        ListItem SelectedItem { get; set; }
    }
}
