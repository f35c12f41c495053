/*
 * Holds form-level metadata: localized title, description and button texts, the form type, the
 * remember-data flag and a creation date. CreatedDate alone raises change notification through
 * SetProperty.
 */
using MvvmCross.ViewModels;
using System;
using Gardaria.Employee.Entities.DataModel.Forms;

namespace Gardaria.Employee.MVVM.Models.Base
{
    public class Form : MvxNotifyPropertyChanged
    {
        public string Title_ES { get; set; }
        public string Title_EN { get; set; }

        public string Description_ES { get; set; }
        public string Description_EN { get; set; }

        public string SaveButtonText_ES { get; set; }
        public string SaveButtonText_EN { get; set; }

        public string SubmitButtonText_ES { get; set; }
        public string SubmitButtonText_EN { get; set; }
        public FormType FormType { get; set; }

        public bool RememberData { get; set; }

        /// <summary>
        /// Set to DateTime.Today when the form is built, which is the local date with a midnight
        /// time part; it is nullable, so it can be cleared later.
        /// </summary>
        private DateTime? _createdDate = DateTime.Today;
        public DateTime? CreatedDate
        {
            get => _createdDate;
            set => SetProperty(ref _createdDate, value);
        }
    }
}
