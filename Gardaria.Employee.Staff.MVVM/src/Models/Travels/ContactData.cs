using MvvmCross.ViewModels;

namespace Gardaria.Employee.Staff.MVVM.Models.Travels
{
    /// <summary>
    /// Contact details of a standby request. The passengers screen edits them in place, so every
    /// change is notified to the bindings and to the screen that validates them.
    /// </summary>
    public class ContactData : MvxNotifyPropertyChanged
    {
        private string _email;
        private string _phone;

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string Phone
        {
            get => _phone;
            set => SetProperty(ref _phone, value);
        }
    }
}
