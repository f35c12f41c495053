// Stand-in for MvvmCross: synchronous commands.
using System;
using System.Globalization;
using MvvmCross.Base;

namespace MvvmCross.Commands
{
    /// <summary>
    /// Shared part of all commands: CanExecuteChanged, raised on the main thread.
    /// </summary>
    public abstract class MvxCommandBase : MvxMainThreadDispatchingObject
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            InvokeOnMainThread(() => CanExecuteChanged?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// Turns a command parameter into <typeparamref name="T"/>: null gives the default value,
        /// a value of another simple type (e.g. the string "1" from XAML) is converted.
        /// </summary>
        protected static T ToParameter<T>(object parameter)
        {
            if (parameter is T typed)
            {
                return typed;
            }
            if (parameter == null)
            {
                return default(T);
            }
            return (T)Convert.ChangeType(parameter, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        /// <summary>Runs the action when <see cref="CanExecute(object)"/> allows it.</summary>
        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute();
            }
        }

        public void Execute()
        {
            Execute(null);
        }
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return CanExecute(ToParameter<T>(parameter));
        }

        public bool CanExecute(T parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public bool CanExecute()
        {
            return CanExecute(default(T));
        }

        public void Execute(object parameter)
        {
            Execute(ToParameter<T>(parameter));
        }

        /// <summary>Runs the action when <see cref="CanExecute(T)"/> allows it.</summary>
        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
            {
                _execute(parameter);
            }
        }

        public void Execute()
        {
            Execute(default(T));
        }
    }
}
