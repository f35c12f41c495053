/*
 * Bindable user account model. It holds the login and password, the crew and staff records, a list
 * of topic strings, a photo as raw bytes, feature flags for travels, expenses, holidays, news and
 * AcuerdosZed, and two timestamps. Every setter goes through SetProperty, so bound views are
 * notified only when a value actually changes.
 */
using System;
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.MVVM.Models.User
{
    public class User : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields; the reference types start as null until they are set.
        /// </summary>
        private string _login;
        private string _password;
        /// <summary>
        /// Typed as UserCrew, not as the CrewData class in the Crew namespace.
        /// </summary>
        private UserCrew _crewData;
        private List<string> _topics;
        private UserStaff _staffData;
        /// <summary>
        /// SetProperty compares array references, so changing bytes inside the same array raises no
        /// notification; assign a new array instead.
        /// </summary>
        private byte[] _photo;
        //VISIBILITY
        private bool _isTravelsEnabled;
        private bool _isExpensesEnabled;
        private bool _isHolidaysEnabled;
        private bool _isNewsEnabled;
        private bool _isAcuerdosZedEnabled;
        /// <summary>
        /// Both timestamps start at DateTime.MinValue until they are assigned.
        /// </summary>
        private DateTime _lastAuthUtc;
        private DateTime _lastSyncUtc;

        public string Login
        {
            get
            {
                return _login;
            }
            set
            {
                SetProperty(ref _login, value, nameof(Login));
            }
        }
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                SetProperty(ref _password, value, nameof(Password));
            }
        }
        public UserCrew CrewData
        {
            get
            {
                return _crewData;
            }
            set
            {
                SetProperty(ref _crewData, value, nameof(CrewData));
            }
        }
        public List<string> Topics
        {
            get
            {
                return _topics;
            }
            set
            {
                // The same reference rule applies: editing the topic list in place does not
                // notify.
                SetProperty(ref _topics, value, nameof(Topics));
            }
        }
        public UserStaff StaffData
        {
            get
            {
                return _staffData;
            }
            set
            {
                SetProperty(ref _staffData, value, nameof(StaffData));
            }
        }
        public byte[] Photo
        {
            get
            {
                return _photo;
            }
            set
            {
                SetProperty(ref _photo, value, nameof(Photo));
            }
        }
        //VISIBILITY
        public bool IsTravelsEnabled
        {
            get
            {
                return _isTravelsEnabled;
            }
            set
            {
                SetProperty(ref _isTravelsEnabled, value, nameof(IsTravelsEnabled));
            }
        }
        public bool IsExpensesEnabled
        {
            get
            {
                return _isExpensesEnabled;
            }
            set
            {
                SetProperty(ref _isExpensesEnabled, value, nameof(IsExpensesEnabled));
            }
        }
        public bool IsHolidaysEnabled
        {
            get
            {
                return _isHolidaysEnabled;
            }
            set
            {
                SetProperty(ref _isHolidaysEnabled, value, nameof(IsHolidaysEnabled));
            }
        }
        public bool IsNewsEnabled
        {
            get
            {
                return _isNewsEnabled;
            }
            set
            {
                SetProperty(ref _isNewsEnabled, value, nameof(IsNewsEnabled));
            }
        }
        public bool IsAcuerdosZedEnabled
        {
            get
            {
                return _isAcuerdosZedEnabled;
            }
            set
            {
                SetProperty(ref _isAcuerdosZedEnabled, value, nameof(IsAcuerdosZedEnabled));
            }
        }   
        /// <summary>
        /// The names mark these values as UTC, but the setter stores whatever DateTime is passed,
        /// without converting its Kind.
        /// </summary>
        public DateTime LastAuthUtc
        {
            get
            {
                return _lastAuthUtc;
            }
            set
            {
                SetProperty(ref _lastAuthUtc, value, nameof(LastAuthUtc));
            }
        }
        public DateTime LastSyncUtc
        {
            get
            {
                return _lastSyncUtc;
            }
            set
            {
                SetProperty(ref _lastSyncUtc, value, nameof(LastSyncUtc));
            }
        }
    }
}
