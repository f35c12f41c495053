/*
 * A settable flag for whether a ZED request is enabled, and an async command that starts a new
 * one.
 */
using MvvmCross.Commands;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Zed
{
    public interface IZedAccessViewModel
    {
        bool IsZedRequestEnabled { get; set; }
        IMvxAsyncCommand CmdNewRequest { get; }
    }
}
