/*
 * Represents one picker option with an id and a title, and raises a change on every assignment,
 * even of an equal value.
 */
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.Models.SimModels
{
    public class SimPickerAnswer : MvxNotifyPropertyChanged
    {
        int _id;
        string _title;
        public int Id
        {
            get => _id;
            set { _id = value; RaisePropertyChanged(() => Id); }
        }
        public string Title
        {
            get => _title;
            set { _title = value; RaisePropertyChanged(() => Title); }
        }
    }
}
