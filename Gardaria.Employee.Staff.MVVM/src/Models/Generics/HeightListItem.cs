using MvvmCross.ViewModels;

namespace Gardaria.Employee.Staff.MVVM.Models.Generics
{
    /// <summary>
    /// One height (in centimetres, as text) of a product in a selectable list.
    /// </summary>
    public class HeightListItem : MvxNotifyPropertyChanged
    {
        private bool _isSelected;

        public string Height { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public HeightListItem(string height)
        {
            Height = height;
        }
    }
}
