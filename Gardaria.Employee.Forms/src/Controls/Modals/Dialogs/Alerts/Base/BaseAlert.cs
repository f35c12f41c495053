/*
 * Builds the single-button footer shared by alerts and keeps that button in step with two bindable
 * properties. The button is created in the constructor, so the property callbacks, which write
 * straight into it, find it in place for any value set after construction.
 */
using System.Windows.Input;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Material.Enums;
using Gardaria.Employee.Forms.Controls.Modals.Base;
using Gardaria.Employee.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts.Base
{
    /// <summary>
    /// An alert: a modal whose footer is a single button (<see cref="ButtonText"/>, the app's
    /// accept text unless set) that runs <see cref="ButtonCommand"/>. Derived alerts fill the
    /// header and the body.
    /// </summary>
    public class BaseAlert : BaseModal
    {
        /// <summary>
        /// The default text is read from the resources once, when the type is first initialised, so
        /// every alert starts with that same accept text. A callback does not run for the default
        /// value, which is why the constructor copies ButtonText into the button itself.
        /// </summary>
        public static readonly BindableProperty ButtonTextProperty = BindableProperty.Create(nameof(ButtonText),
                                                                                             typeof(string),
                                                                                             typeof(BaseAlert),
                                                                                             AppResources.Dialog_AcceptButton,
                                                                                             propertyChanged: (bindable, oldValue, newValue) => ((BaseAlert)bindable)._button.Text = (string)newValue);

        /// <summary>
        /// Forwards each new command to the button. Null, the default, leaves the button without a
        /// command.
        /// </summary>
        public static readonly BindableProperty ButtonCommandProperty = BindableProperty.Create(nameof(ButtonCommand),
                                                                                                typeof(ICommand),
                                                                                                typeof(BaseAlert),
                                                                                                null,
                                                                                                propertyChanged: (bindable, oldValue, newValue) => ((BaseAlert)bindable)._button.Command = (ICommand)newValue);

        private readonly MaterialButton _button;

        public BaseAlert()
        {
            _button = new MaterialButton
            {
                Text = ButtonText,
                Type = MaterialButtonType.Principal,
                Size = MaterialButtonSize.M,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Footer is assigned once here. If Footer were replaced later, ButtonText and
            // ButtonCommand would keep updating a button that is no longer shown.
            Footer = _button;
        }

        public string ButtonText
        {
            get => (string)GetValue(ButtonTextProperty);
            set => SetValue(ButtonTextProperty, value);
        }

        public ICommand ButtonCommand
        {
            get => (ICommand)GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }
    }
}
