/*
 * Exposes only an async accept command for a travel calendar screen.
 */
using MvvmCross.Commands;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby
{
    public interface ITravelsCalendarViewModel
    {
        IMvxAsyncCommand CmdAccept { get; }
    }
}
