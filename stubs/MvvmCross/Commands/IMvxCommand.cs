// Stand-in for MvvmCross: the command contracts.
using System.Threading.Tasks;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        /// <summary>Raises CanExecuteChanged so bound controls query CanExecute again.</summary>
        void RaiseCanExecuteChanged();

        void Execute();

        bool CanExecute();
    }

    public interface IMvxCommand<T> : IMvxCommand
    {
        void Execute(T parameter);

        bool CanExecute(T parameter);
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        /// <summary>Runs the command (if it can execute) and completes when it has finished.</summary>
        Task ExecuteAsync(object parameter = null);
    }

    public interface IMvxAsyncCommand<T> : IMvxCommand<T>
    {
        /// <summary>Runs the command (if it can execute) and completes when it has finished.</summary>
        Task ExecuteAsync(T parameter);
    }
}
