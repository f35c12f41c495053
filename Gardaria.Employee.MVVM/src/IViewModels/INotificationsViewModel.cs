using System.Collections.ObjectModel;
using MvvmCross.Commands;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.MVVM.IViewModels
{
    /// <summary>
    /// Contract for the paged list of the user's notifications.
    /// </summary>
    public interface INotificationsViewModel
    {
        ObservableCollection<NotificationItem> NotificationList { get; set; }

        IMvxAsyncCommand<NotificationItem> GoToDetailPageCommand { get; }

        IMvxAsyncCommand RefreshNotificationsCommand { get; }

        IMvxAsyncCommand LoadMoreNotificationsCommand { get; }
    }
}
