/*
 * Declares the bindable surface of a custom button: its text, command and parameter, a colour type
 * and a size. The platform side reads these values and calls SendClicked on a tap. The only logic
 * here is TextSize, which maps the size to a text size, and SendClicked, which turns a tap into
 * the Clicked event followed by the command. Both the event and the command are skipped while the
 * button is disabled.
 */
using System.Windows.Input;
using Gardaria.Employee.Forms.Controls.Material.Base;
using Gardaria.Employee.Forms.Controls.Material.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// The app's Material button: <see cref="Type"/> picks its colours (Principal is the yellow
    /// call to action) and <see cref="Size"/> its height and text size. A tap runs
    /// <see cref="Command"/> with <see cref="CommandParameter"/> while the button is enabled and
    /// the command can run.
    /// </summary>
    public class MaterialButton : View
    {
        /// <summary>
        /// None of these properties has a changed callback. Their values are only stored here and
        /// read by whatever draws or taps the button.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
                                                                                       typeof(string),
                                                                                       typeof(MaterialButton),
                                                                                       null);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command),
                                                                                          typeof(ICommand),
                                                                                          typeof(MaterialButton),
                                                                                          null);

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter),
                                                                                                   typeof(object),
                                                                                                   typeof(MaterialButton),
                                                                                                   null);

        /// <summary>
        /// With the defaults, an unconfigured button is the Principal type at size M.
        /// </summary>
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type),
                                                                                       typeof(MaterialButtonType),
                                                                                       typeof(MaterialButton),
                                                                                       MaterialButtonType.Principal);

        /// <summary>
        /// Size also feeds TextSize: S and L map to their own text sizes, and M or any other value
        /// falls back to the M text size. TextSize is computed on each read and has no bindable
        /// property, so nothing is notified when it changes along with Size.
        /// </summary>
        public static readonly BindableProperty SizeProperty = BindableProperty.Create(nameof(Size),
                                                                                       typeof(MaterialButtonSize),
                                                                                       typeof(MaterialButton),
                                                                                       MaterialButtonSize.M);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public MaterialButtonType Type
        {
            get => (MaterialButtonType)GetValue(TypeProperty);
            set => SetValue(TypeProperty, value);
        }

        public MaterialButtonSize Size
        {
            get => (MaterialButtonSize)GetValue(SizeProperty);
            set => SetValue(SizeProperty, value);
        }

        /// <summary>
        /// The text size of the button's <see cref="Size"/>.
        /// </summary>
        public int TextSize => Size == MaterialButtonSize.S ? MaterialButtonTextSize.S
                             : Size == MaterialButtonSize.L ? MaterialButtonTextSize.L
                             : MaterialButtonTextSize.M;

        /// <summary>
        /// Raised when the button is tapped (whether or not a command runs).
        /// </summary>
        public event System.EventHandler Clicked;

        /// <summary>
        /// What a tap does; the platform button calls it.
        /// </summary>
        public void SendClicked()
        {
            // A disabled button raises nothing at all, neither Clicked nor the command, even if a
            // tap still arrives.
            if (!IsEnabled)
            {
                return;
            }

            // Clicked is raised before the command check, so listeners see every tap on an enabled
            // button, including when Command is null or CanExecute returns false.
            Clicked?.Invoke(this, System.EventArgs.Empty);
            // The same CommandParameter goes to both CanExecute and Execute; a null Command ends
            // the tap right after the event.
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
