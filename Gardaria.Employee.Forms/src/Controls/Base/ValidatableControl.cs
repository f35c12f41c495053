using System.Collections.Generic;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Base
{
    /// <summary>
    /// A content view that shows the validation state of the value it edits. IsValid and Errors
    /// are bound (two way) to a ValidatableObject of the view model; every change of IsValid
    /// calls <see cref="IsValidChanged"/>, where derived controls show or hide their errors.
    /// </summary>
    public class ValidatableControl : ContentView
    {
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid),
                                                                                          typeof(bool),
                                                                                          typeof(ValidatableControl),
                                                                                          true,
                                                                                          BindingMode.TwoWay,
                                                                                          propertyChanged: OnIsValidPropertyChanged);

        public static readonly BindableProperty ErrorsProperty = BindableProperty.Create(nameof(Errors),
                                                                                         typeof(List<string>),
                                                                                         typeof(ValidatableControl),
                                                                                         null,
                                                                                         BindingMode.TwoWay,
                                                                                         defaultValueCreator: bindable => new List<string>());

        /// <summary>
        /// True while the edited value passes its rules.
        /// </summary>
        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        /// <summary>
        /// The messages of the rules the value breaks; never null unless a binding sets null.
        /// </summary>
        public List<string> Errors
        {
            get => (List<string>)GetValue(ErrorsProperty);
            set => SetValue(ErrorsProperty, value);
        }

        /// <summary>
        /// Called after IsValid has changed.
        /// </summary>
        public virtual void IsValidChanged()
        {
        }

        private static void OnIsValidPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ValidatableControl)bindable).IsValidChanged();
        }
    }
}
