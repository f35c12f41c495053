/*
 * Describes one app module entry with a name, an icon and an async command taking a bool. Only
 * IsEnabled and IsVisible raise change notices, so later changes to Name, Icon or Command are not
 * pushed to bindings.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Staff.MVVM.Models
{
    public class Module : MvxNotifyPropertyChanged
    {
        public string Name { get; set; }

        public string Icon { get; set; }

        public IMvxAsyncCommand<bool> Command { get; set; }

        private bool _isEnabled;

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        private bool _isVisible;

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }
    }
}
