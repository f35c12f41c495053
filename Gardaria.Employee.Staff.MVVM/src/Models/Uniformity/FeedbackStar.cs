using MvvmCross.ViewModels;

namespace Gardaria.Employee.Staff.MVVM.Models.Uniformity
{
    /// <summary>
    /// One star of the rating given when a uniform order is picked up; Value is its position, from
    /// one.
    /// </summary>
    public class FeedbackStar : MvxNotifyPropertyChanged
    {
        private bool _isSelected;

        public int Value { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public FeedbackStar(int value)
        {
            Value = value;
        }
    }
}
