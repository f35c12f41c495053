/*
 * Describes one bindable entry in an options list: a title, a description, an image name, and a
 * command with the parameter it is invoked with. Each setter goes through SetProperty, which
 * stores the value and raises a change under the given name only when the value differs.
 */
using System.Windows.Input;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.Models.MoreOptions
{
    public class MoreOptionsListItem : MvxNotifyPropertyChanged
    {
        string _title, _imageName;
        ICommand _command;
        object _commandParameter;
        string _description;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value, "Title");
        }
        public string ImageName
        {
            get => _imageName;
            set => SetProperty(ref _imageName, value, "ImageName");
        }
        public ICommand Command
        {
            get => _command;
            set => SetProperty(ref _command, value, "Command");
        }
        public object CommandParameter
        {
            get => _commandParameter;
            set => SetProperty(ref _commandParameter, value, "CommandParameter");
        }
        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value, "Description");
        }
    }
}
