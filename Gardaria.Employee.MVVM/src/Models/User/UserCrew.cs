/*
 * Bindable crew record held by User.CrewData. It has the same fields as Crew.CrewData but notifies
 * through SetProperty, so a notification fires only when a value changes. TrainingQualifications
 * is typed as IList<int>, so any list implementation can be assigned.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.MVVM.Models.User
{
    public class UserCrew : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields; CrewId starts at 0, and the strings and the list start as null until
        /// set.
        /// </summary>
        private int _crewId;
        private string _name;
        private string _fullName;
        private string _base;
        private string _email;
        private string _role;
        private string _check;
        private string _phone;
        private IList<int> _trainingQualifications;

        /// <summary>
        /// CrewId is compared by value, so assigning the same id again raises no notification.
        /// </summary>
        public int CrewId
        {
            get
            {
                return _crewId;
            }
            set
            {
                SetProperty(ref _crewId, value, nameof(CrewId));
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value, nameof(Name));
            }
        }
        public string FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                SetProperty(ref _fullName, value, nameof(FullName));
            }
        }
        public string Base
        {
            get
            {
                return _base;
            }
            set
            {
                SetProperty(ref _base, value, nameof(Base));
            }
        }
        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                SetProperty(ref _email, value, nameof(Email));
            }
        }
        public string Role
        {
            get
            {
                return _role;
            }
            set
            {
                SetProperty(ref _role, value, nameof(Role));
            }
        }
        public string Check
        {
            get
            {
                return _check;
            }
            set
            {
                SetProperty(ref _check, value, nameof(Check));
            }
        }
        public string Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                SetProperty(ref _phone, value, nameof(Phone));
            }
        }
        /// <summary>
        /// SetProperty compares references here, so adding or removing qualifications in the same
        /// list raises no notification; assign a new list to refresh bindings.
        /// </summary>
        public IList<int> TrainingQualifications
        {
            get
            {
                return _trainingQualifications;
            }
            set
            {
                SetProperty(ref _trainingQualifications, value, nameof(TrainingQualifications));
            }
        }
    }
}
