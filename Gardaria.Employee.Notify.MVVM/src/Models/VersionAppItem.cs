/*
 * Describes an app version for binding: its version text, update date and a display label for that
 * update. Each property raises a change notification through SetProperty only when assigned a
 * different value.
 */
using MvvmCross.ViewModels;
using System;

namespace Gardaria.Employee.Notify.MVVM.Models
{
    public class VersionAppItem : MvxNotifyPropertyChanged
    {
        #region Attributes
        private string _version;
        private DateTime _updatedDate;
        private string _updatedLabel;
        #endregion

        #region Properties
        public string Version
        {
            get { return _version; }
            set { SetProperty(ref _version, value); }
        }
        public DateTime UpdatedDate
        {
            get
            {
                return _updatedDate;
            }
            set
            {
                SetProperty(ref _updatedDate, value);
            }
        }
        public string UpdatedLabel
        {
            get { return _updatedLabel; }
            set { SetProperty(ref _updatedLabel, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Does nothing, so strings start null and UpdatedDate starts at DateTime.MinValue until
        /// set.
        /// </summary>
        public VersionAppItem()
        {

        }
        #endregion

    }
}
