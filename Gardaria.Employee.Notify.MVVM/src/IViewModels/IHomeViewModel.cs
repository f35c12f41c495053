/*
 * Contract for the home view model, exposing two async start commands and a synchronous refresh
 * command for binding.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    public interface IHomeViewModel: IMvxViewModel
    {
        IMvxAsyncCommand CmdStartNotify { get; }
        IMvxAsyncCommand CmdStartStaff { get; }
        IMvxCommand RefreshHomeCommand { get; }
    }
}
