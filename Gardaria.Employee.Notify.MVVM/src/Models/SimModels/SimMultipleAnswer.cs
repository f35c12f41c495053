/*
 * Represents one selectable answer with an id, a title, a color string, an automation id and a
 * selected flag. Each setter stores the value and raises its change every time, even when the
 * value is unchanged, unlike setters built on SetProperty.
 */
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.Models.SimModels
{
    public class SimMultipleAnswer : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Backing stores; only the public setters below raise notifications.
        /// </summary>
        string _automationId { get; set; }
        int _id { get; set; }
        string _title { get; set; }
        bool _isSelected { get; set; }
        string _color { get; set; }

        public string AutomationId
        {
            get => _automationId;
            set { _automationId = value; RaisePropertyChanged(() => AutomationId); }
        }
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
  
        public string Color
        {
            get => _color;
            set { _color = value; RaisePropertyChanged(() => Color); }
        }
        public bool IsSelected
        {
            get => _isSelected;
            set { _isSelected = value; RaisePropertyChanged(() => IsSelected); }
        }
    }
}
