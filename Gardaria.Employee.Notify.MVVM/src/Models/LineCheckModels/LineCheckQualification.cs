/*
 * Holds one selectable qualification option. IsSelected raises change notifications so bound views
 * refresh when it is toggled, while the other fields stay plain properties.
 */
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.Models.LineCheckModels
{
    public class LineCheckQualification : MvxNotifyPropertyChanged
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public string Color { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            // SetProperty raises PropertyChanged only when the new value differs from the stored
            // one.
            set => SetProperty(ref _isSelected, value);
        }
    }
}
