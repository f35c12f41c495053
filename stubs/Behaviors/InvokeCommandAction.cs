// Stand-in for Behaviors.Forms: an action that executes a bound command.
using System.Globalization;
using System.Windows.Input;
using Xamarin.Forms;

namespace Behaviors
{
    /// <summary>
    /// Executes <see cref="Command"/> when it can execute. The parameter is
    /// <see cref="CommandParameter"/> when set; otherwise the event arguments, passed through
    /// <see cref="Converter"/> when one is set.
    /// </summary>
    public class InvokeCommandAction : BindableObject, IAction
    {
        #region BindableProperties

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(InvokeCommandAction));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(InvokeCommandAction));
        public static readonly BindableProperty ConverterProperty = BindableProperty.Create(nameof(Converter), typeof(IValueConverter), typeof(InvokeCommandAction));
        public static readonly BindableProperty ConverterParameterProperty = BindableProperty.Create(nameof(ConverterParameter), typeof(object), typeof(InvokeCommandAction));

        #endregion

        #region Public Properties

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public IValueConverter Converter
        {
            get { return (IValueConverter)GetValue(ConverterProperty); }
            set { SetValue(ConverterProperty, value); }
        }

        public object ConverterParameter
        {
            get { return GetValue(ConverterParameterProperty); }
            set { SetValue(ConverterParameterProperty, value); }
        }

        #endregion

        public bool Execute(object sender, object parameter)
        {
            var command = Command;
            if (command == null)
            {
                return false;
            }

            object resolvedParameter;
            if (CommandParameter != null)
            {
                resolvedParameter = CommandParameter;
            }
            else if (Converter != null)
            {
                resolvedParameter = Converter.Convert(parameter, typeof(object), ConverterParameter, CultureInfo.CurrentUICulture);
            }
            else
            {
                resolvedParameter = parameter;
            }

            if (!command.CanExecute(resolvedParameter))
            {
                return false;
            }

            command.Execute(resolvedParameter);
            return true;
        }
    }
}
