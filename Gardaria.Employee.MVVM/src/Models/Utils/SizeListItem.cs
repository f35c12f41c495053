using MvvmCross.ViewModels;

namespace Gardaria.Employee.MVVM.Models.Utils
{
    /// <summary>
    /// One size of a product in a selectable list.
    /// </summary>
    public class SizeListItem : MvxNotifyPropertyChanged
    {
        private bool _isSelected;

        public string Size { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public SizeListItem(string size)
        {
            Size = size;
        }
    }
}
