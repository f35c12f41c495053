/*
 * Describes one form field: its localized texts, type, keyboard, range, order, mandatory and
 * read-only flags, list and suggestion items, link texts, and a command with its parameter. Most
 * members are plain auto-properties that raise no change notification. The signature points,
 * visibility, enablement and uri go through SetProperty, so bound views are notified when those
 * values change.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel.Forms;
using Xamarin.Forms;

namespace Gardaria.Employee.MVVM.Models.Base
{
    public class Field : MvxNotifyPropertyChanged
    {
        public string NameCode { get; set; }

        public string Name_ES { get; set; }
        public string Name_EN { get; set; }
        public string Description_ES { get; set; }
        public string Description_EN { get; set; }

        public FieldTypes FieldType { get; set; }
        public FieldValueTypes FieldValueType { get; set; }

        public FieldKeyboardType KeyboardType { get; set; }

        /// <summary>
        /// Typed as object, so a bound can hold a number, a date or any other value.
        /// </summary>
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public int Order { get; set; }
        /// <summary>
        /// Nullable, so a field can also leave this flag unset.
        /// </summary>
        public bool? IsMandatory { get; set; }
        public bool ReadOnly { get; set; }

        public List<ValidationsRulesTypes> ValidationsRules { get; set; }

        /// <summary>
        /// Each inner sequence holds the points of one stroke.
        /// </summary>
        private IEnumerable<IEnumerable<Point>> _signaturePoints;
        public IEnumerable<IEnumerable<Point>> SignaturePoints
        {
            get => _signaturePoints;
            set => SetProperty(ref _signaturePoints, value);
        }

        public IEnumerable<object> DataListItems_ES { get; set; }

        public IEnumerable<object> DataListItems_EN { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<Suggestion> Suggestions_ES { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<Suggestion> Suggestions_EN { get; set; }

        public string AutoCompleteDisplayMemberPath { get; set; }

        /// <summary>
        /// Defaults to false, so a new field stays hidden until Visible is set to true.
        /// </summary>
        private bool _visible;
        public bool Visible
        {
            get => _visible;
            set => SetProperty(ref _visible, value);
        }

        /// <summary>
        /// Defaults to false, so a new field stays disabled until Enable is set to true.
        /// </summary>
        private bool _enable;
        public bool Enable
        {
            get => _enable;
            set => SetProperty(ref _enable, value);
        }

        private string _uri;
        public string Uri
        {
            get => _uri;
            set => SetProperty(ref _uri, value);
        }

        public string BeforeLinkText_ES { get; set; }

        public string BeforeLinkText_EN { get; set; }

        public string AfterLinkText_ES { get; set; }

        public string AfterLinkText_EN { get; set; }

        public string Command { get; set; }

        public object CommandParameter { get; set; }

    }
}
