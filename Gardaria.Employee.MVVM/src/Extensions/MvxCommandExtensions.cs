/*
 * Runs an MvvmCross command: async commands are started without awaiting their task, others
 * execute synchronously, and a null command does nothing.
 */
using MvvmCross.Commands;

namespace Gardaria.Employee.MVVM.Extensions
{
    public static class MvxCommandExtensions
    {
        public static void ExecuteAsyncAndForgetIfAble(this IMvxCommand context, object parameter = null)
        {
            var asyncCommand = context as IMvxAsyncCommand;
            if (asyncCommand != null)
            {
                if (asyncCommand is IMvxAsyncCommand asyncParamCommand)
                    asyncParamCommand.ExecuteAsync(parameter);
                // Returning here keeps an async command from also running through Execute.
                return;
            }

            if (context != null)
                context.Execute(parameter);
        }
    }
}
