/*
 * Lets a user enter a phone number with an international dialling code chosen from a picker,
 * showing the selected code's SVG icon and exposing the code through PhonePrefix. Assigning
 * InternationalCodes fills the picker and selects its first entry, and assigning Country selects
 * the entry for that country. Each non-null picker selection goes through OnPickerPropertyChanged,
 * which updates the icon and prefix and swaps the country-specific validation rule on the bound
 * Phone object. That rule is applied again whenever a new Phone object is bound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.MVVM.Models.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls
{
    public partial class PhoneEntry : ContentView
    {

        /// <summary>
        /// Source list for the picker; its change handler rebuilds the picker's items and display
        /// binding.
        /// </summary>
        public static readonly BindableProperty InternationalCodesProperty =
            BindableProperty.Create("InternationalCodes",
                                     typeof(List<CountryCode>),
                                     typeof(PhoneEntry),
                                     default(List<CountryCode>),
                                     defaultBindingMode: BindingMode.OneWay,
                                     propertyChanged: OnInternationalCodesPropertyChanged);

        public List<CountryCode> InternationalCodes
        {
            get => ((List<CountryCode>)GetValue(InternationalCodesProperty));
            set => SetValue(InternationalCodesProperty, value);
        }

        public static readonly BindableProperty CountryProperty =
            BindableProperty.Create("Country",
                                     typeof(string),
                                     typeof(PhoneEntry),
                                     string.Empty,
                                     defaultBindingMode: BindingMode.OneWay,
                                     propertyChanged: OnCountryPropertyChanged);

        public string Country
        {
            get => ((string)GetValue(CountryProperty));
            set => SetValue(CountryProperty, value);
        }

        /// <summary>
        /// Validatable phone value whose Validations list this control edits; the item at index 1
        /// is treated as the slot for the current country's rule.
        /// </summary>
        public static readonly BindableProperty PhoneProperty =
            BindableProperty.Create(nameof(Phone),
                                    typeof(ValidatableObject<string>),
                                    typeof(PhoneEntry),
                                    propertyChanged: OnPhonePropertyChanged,
                                    defaultBindingMode: BindingMode.OneWay);

        public ValidatableObject<string> Phone
        {
            get => ((ValidatableObject<string>)GetValue(PhoneProperty));
            set => SetValue(PhoneProperty, value);
        }

        /// <summary>
        /// Dialling code of the current selection, written by the control; TwoWay by default so a
        /// bound view model receives it.
        /// </summary>
        public static readonly BindableProperty PhonePrefixProperty =
            BindableProperty.Create(nameof(PhonePrefix),
                                    typeof(string),
                                    typeof(PhoneEntry),
                                    string.Empty,
                                    defaultBindingMode: BindingMode.TwoWay);

        public string PhonePrefix
        {
            get => ((string)GetValue(PhonePrefixProperty));
            set => SetValue(PhonePrefixProperty, value);
        }
        private const string OnFocusLostEvent = nameof(OnFocusLostEvent);

        public PhoneEntry()
        {
            InitializeComponent();
            // Subscribing here routes every selection change, from the user or from code, through
            // OnPickerPropertyChanged.
            ICodePicker.PropertyChanged += OnPickerPropertyChanged;
        }

        private void OnPickerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ICodePicker.SelectedItem) && ICodePicker.SelectedItem != null)
            {
                 SvgIconCode.SvgName = ((CountryCode)ICodePicker.SelectedItem).SvgIcon;
                 PhonePrefix = ((CountryCode)ICodePicker.SelectedItem).Code;
                 ChangeValidations(Phone);
            }
        }

        /// <summary>
        /// Finds codes whose Country equals the selected item's Country, drops the rule at index 1
        /// when there are at least two, and appends the match's rule, leaving index 0 in place. For
        /// example, Validations [required, ruleA] become [required, ruleB] after choosing country
        /// B, while [required] alone just gains ruleB. Does nothing until both a phone object and a
        /// code list exist.
        /// </summary>
        private void ChangeValidations(ValidatableObject<string> phone)
        {
            if (phone != null && InternationalCodes != null)
            {
                foreach (CountryCode c in InternationalCodes)
                {
                    if (c.Country == ((CountryCode)ICodePicker.SelectedItem).Country)
                    {
                        if (phone.Validations.Count() > 1)
                        {
                            phone.Validations.RemoveAt(1);
                        }
                        Phone.Validations.Add(c.Validation);
                    }
                }
            }
        }
        protected override void OnChildRemoved(Element child)
        {
            // Unhooks the picker handler whenever any child is removed, so later selections no
            // longer update the icon, prefix or rules.
            ICodePicker.PropertyChanged -= OnPickerPropertyChanged;
            base.OnChildRemoved(child);
        }
        /// <summary>
        /// Runs after the new value is stored, so Phone inside ChangeValidations already refers to
        /// newValue and receives the current selection's rule.
        /// </summary>
        private static void OnPhonePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PhoneEntry).ChangeValidations((ValidatableObject<string>)newValue);
        }
        private static void OnCountryPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PhoneEntry phone = bindable as PhoneEntry;
            // While InternationalCodes is null, a new Country has no effect on the selection, icon
            // or prefix.
            if (phone.InternationalCodes != null)
            {
                CountryCode countryCode = phone.InternationalCodes.Where(x => x.Country == (string)newValue).First();
                phone.SvgIconCode.SvgName = countryCode.SvgIcon;
                // Setting SelectedItem also fires OnPickerPropertyChanged, which sets the icon and
                // prefix again and updates the phone's country rule.
                phone.ICodePicker.SelectedItem = countryCode;
                phone.PhonePrefix = countryCode.Code;
            }
        }
        private static void OnInternationalCodesPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PhoneEntry phone = bindable as PhoneEntry;

            phone.InternationalCodes = ((List<CountryCode>)newValue);
            phone.ICodePicker.ItemsSource = phone.InternationalCodes;
            // The picker shows each entry's Code, the same value that becomes PhonePrefix.
            phone.ICodePicker.ItemDisplayBinding = new Binding("Code");
            // Setting the selection fires OnPickerPropertyChanged, which sets the flag, prefix and
            // country rule. A missing or empty list leaves the selection unset.
            if (phone.InternationalCodes != null && phone.InternationalCodes.Count > 0)
            {
                phone.ICodePicker.SelectedItem = phone.InternationalCodes[0];
            }
        }
    }
}
