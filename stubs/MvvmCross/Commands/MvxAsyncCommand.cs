// Stand-in for MvvmCross: asynchronous commands.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MvvmCross.Commands
{
    /// <summary>
    /// Shared part of the async commands. Unless concurrent executions are allowed, the command
    /// cannot execute while a run is in progress, and CanExecuteChanged is raised when a run
    /// starts and ends.
    /// </summary>
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        private readonly bool _allowConcurrentExecutions;
        private int _runningExecutions;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        /// <summary>
        /// IsRunning is private in this stub, unlike MvvmCross, where the async command exposes it
        /// as a public property.
        /// </summary>
        private bool IsRunning => Volatile.Read(ref _runningExecutions) > 0;

        public bool CanExecute(object parameter)
        {
            return (_allowConcurrentExecutions || !IsRunning) && CanExecuteImpl(parameter);
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        /// <summary>
        /// Starts the command without waiting for it, as ICommand requires. An exception from the
        /// command is rethrown on the caller's synchronization context.
        /// </summary>
        public async void Execute(object parameter)
        {
            await ExecuteAsyncCore(parameter);
        }

        public void Execute()
        {
            Execute(null);
        }

        protected async Task ExecuteAsyncCore(object parameter)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            Interlocked.Increment(ref _runningExecutions);
            if (!_allowConcurrentExecutions)
            {
                RaiseCanExecuteChanged();
            }

            try
            {
                await ExecuteAsyncImpl(parameter);
            }
            finally
            {
                Interlocked.Decrement(ref _runningExecutions);
                if (!_allowConcurrentExecutions)
                {
                    RaiseCanExecuteChanged();
                }
            }
        }

        protected abstract bool CanExecuteImpl(object parameter);

        protected abstract Task ExecuteAsyncImpl(object parameter);
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public Task ExecuteAsync(object parameter = null)
        {
            return ExecuteAsyncCore(parameter);
        }

        protected override bool CanExecuteImpl(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        protected override Task ExecuteAsyncImpl(object parameter)
        {
            return _execute();
        }
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>
    {
        private readonly Func<T, CancellationToken, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this((parameter, cancellationToken) => execute(parameter), canExecute, allowConcurrentExecutions)
        {
        }

        /// <summary>
        /// The command offers no way to cancel a run, so the token passed to
        /// <paramref name="execute"/> is never cancelled.
        /// </summary>
        public MvxAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter)
        {
            return CanExecute((object)parameter);
        }

        public void Execute(T parameter)
        {
            Execute((object)parameter);
        }

        public Task ExecuteAsync(T parameter)
        {
            return ExecuteAsyncCore(parameter);
        }

        protected override bool CanExecuteImpl(object parameter)
        {
            return _canExecute == null || _canExecute(ToParameter<T>(parameter));
        }

        protected override Task ExecuteAsyncImpl(object parameter)
        {
            // The token is always CancellationToken.None in this stub, unlike MvvmCross, where the
            // async command has a Cancel method that cancels the token given to a running execute
            // delegate.
            return _execute(ToParameter<T>(parameter), CancellationToken.None);
        }
    }
}
