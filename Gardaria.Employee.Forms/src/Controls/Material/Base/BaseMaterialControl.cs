using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Material.Base
{
    /// <summary>
    /// The shared part of the Material form fields, which the platforms draw as a native text
    /// input layout: the entered text, the floating hint (<see cref="Placeholder"/>), the help
    /// text under the field, the errors shown instead of it, and the command run when the field
    /// loses focus.
    /// </summary>
    public abstract class BaseMaterialControl : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
                                                                                       typeof(string),
                                                                                       typeof(BaseMaterialControl),
                                                                                       null,
                                                                                       BindingMode.TwoWay);

        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder),
                                                                                              typeof(string),
                                                                                              typeof(BaseMaterialControl),
                                                                                              null);

        public static readonly BindableProperty HelpTextProperty = BindableProperty.Create(nameof(HelpText),
                                                                                           typeof(string),
                                                                                           typeof(BaseMaterialControl),
                                                                                           null);

        public static readonly BindableProperty ErrorsProperty = BindableProperty.Create(nameof(Errors),
                                                                                         typeof(List<string>),
                                                                                         typeof(BaseMaterialControl),
                                                                                         null);

        public static readonly BindableProperty OnFocusLostCommandProperty = BindableProperty.Create(nameof(OnFocusLostCommand),
                                                                                                     typeof(ICommand),
                                                                                                     typeof(BaseMaterialControl),
                                                                                                     null);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public string HelpText
        {
            get => (string)GetValue(HelpTextProperty);
            set => SetValue(HelpTextProperty, value);
        }

        /// <summary>
        /// The errors of the bound value; none shown when null or empty.
        /// </summary>
        public List<string> Errors
        {
            get => (List<string>)GetValue(ErrorsProperty);
            set => SetValue(ErrorsProperty, value);
        }

        /// <summary>
        /// Run (without parameter) each time the field loses focus, e.g. to validate it.
        /// </summary>
        public ICommand OnFocusLostCommand
        {
            get => (ICommand)GetValue(OnFocusLostCommandProperty);
            set => SetValue(OnFocusLostCommandProperty, value);
        }
    }
}
