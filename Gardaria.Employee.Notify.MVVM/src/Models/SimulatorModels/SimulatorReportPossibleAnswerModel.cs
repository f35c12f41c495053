/*
 * Bindable answer option that carries its question's id; only IsSelected raises change
 * notifications, through SetProperty.
 */
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.Models.SimulatorModels
{
    public class SimulatorReportPossibleAnswerModel : MvxNotifyPropertyChanged
    {
        private bool _isSelected;

        public int QuestionId { get; set; }

        public int Id { get; set; }

        public string Title { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public string Color { get; set; }

        public string Code { get; set; }
    }
}
