/*
 * View model contract that exposes its initial load as the bindable async command CmdFirstLoad.
 */
using MvvmCross.Commands;

namespace Gardaria.Employee.MVVM.IViewModels
{
    public interface IDelayedStartViewModel
    {
        IMvxAsyncCommand CmdFirstLoad { get; }
    }
}
