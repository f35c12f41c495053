/*
 * View model contract that exposes a notifications count and an async command to open the
 * notifications.
 */
using MvvmCross.Commands;
namespace Gardaria.Employee.MVVM.IViewModels
{
    public interface IBaseNotificationsViewModel
    {
        int NotificationsCount { get; set; }

        IMvxAsyncCommand CmdGoNotifications { get; }
    }
}
