/*
 * Contract for staff view models exposing one async command, CmdGoMainTravels.
 */
using MvvmCross.Commands;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Base
{
    public interface IBaseStaffViewModel
    {
        IMvxAsyncCommand CmdGoMainTravels { get; }
    }
}
