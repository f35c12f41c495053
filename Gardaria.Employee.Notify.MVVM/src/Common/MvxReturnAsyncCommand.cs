/*
 * An async MvvmCross command that can also return the result of its delegate. The base command
 * runs the delegate as a plain Task, while ExecuteWithResponseAsync awaits the stored typed
 * delegate and returns its value.
 */
using MvvmCross.Commands;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.MVVM.Common
{
    public class MvxReturnAsyncCommand<T,S> : MvxAsyncCommand<T>
    {
        private readonly Func<T, Task<S>> action;

        /// <summary>
        /// The cast works because Task&lt;S&gt; is a Task and Func is covariant in its result; only
        /// this constructor sets action.
        /// </summary>
        public MvxReturnAsyncCommand(Func<T, Task<S>> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            :base((Func<T, Task>)execute, canExecute, allowConcurrentExecutions)
        {
            this.action = execute;
        }

        public MvxReturnAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(execute, canExecute, allowConcurrentExecutions)
        {
        }
        public MvxReturnAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(execute, canExecute, allowConcurrentExecutions)
        {
        }

        protected override System.Threading.Tasks.Task ExecuteAsyncImpl(object parameter)
        {
            return base.ExecuteAsyncImpl(parameter);
        }

        /// <summary>
        /// Calls the delegate directly rather than through the base execute path, so canExecute is
        /// not consulted; the parameter is cast straight to T.
        /// </summary>
        public async Task<S> ExecuteWithResponseAsync(object parameter)
        {
            return await action((T)parameter);
        }
    }
}
