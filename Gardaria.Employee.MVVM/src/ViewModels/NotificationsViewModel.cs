/*
 * Drives a paged notifications list. InitializeAsync loads the first page, updates the app badge
 * from the pending count, and subscribes to "ActionLoadNotifications" so later messages reload the
 * list. Pull-to-refresh, a tap on an item and "load more" all go through LoadNotificationsAsync.
 * It fetches by per-owner offsets, either replaces the collection or appends to it, marks items
 * without a deep link as read, and broadcasts "NotificationsChange". PaginatorEnabled is turned
 * off while a load runs and follows connectivity afterwards.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting;
using Xamarin.Forms;

namespace Gardaria.Employee.MVVM.ViewModels
{
    public class NotificationsViewModel : BaseViewModel, INotificationsViewModel
    {
        /// <summary>
        /// Page size for every request. LoadMoreNotificationsAsync also uses it as a threshold: a
        /// list shorter than this never pages further.
        /// </summary>
        private const int LastNotificationsRequest = 20;

        private readonly IManagementNotification _notificationManagement;
        private readonly INotificationsService _pushNotificationsService;
        private readonly IMessagingCenterService _messaging;

        private bool _isEmptyList;
        private bool _paginatorEnabled;
        private bool _isLoadingMore;
        private ObservableCollection<NotificationItem> _notificationList;

        #region [Properties]

        public bool PaginatorEnabled
        {
            get => _paginatorEnabled;
            set
            {
                _paginatorEnabled = value;
                RaisePropertyChanged();
            }
        }

        public bool IsLoadingMore
        {
            get => _isLoadingMore;
            set
            {
                _isLoadingMore = value;
                RaisePropertyChanged();
            }
        }

        public bool IsEmptyList
        {
            get => _isEmptyList;
            set
            {
                _isEmptyList = value;
                RaisePropertyChanged();
            }
        }


        public ObservableCollection<NotificationItem> NotificationList
        {
            get => _notificationList;
            set
            {
                _notificationList = value;
                // The value must not be null, because Any() is called on it. Assigning a
                // collection here recomputes IsEmptyList before the change notification is raised.
                IsEmptyList = !_notificationList.Any();
                RaisePropertyChanged();
            }
        }

        #endregion

        #region [Tasks]

        public MvxNotifyTask LoadNotificationsTask { get; set; }

        #endregion

        #region [Commands]

        public IMvxAsyncCommand<NotificationItem> GoToDetailPageCommand
        {
            get
            {
                // A new command is built on each get. Its CanExecute blocks taps while IsBusy is
                // set, for example during the initial load.
                return new MvxAsyncCommand<NotificationItem>(GoToDetailPageAsync, (NotificationItem) => !IsBusy);
            }
        }


        public IMvxAsyncCommand RefreshNotificationsCommand
        {
            get
            {
                return new MvxAsyncCommand(RefreshNotificationsAsync);
            }
        }

        public IMvxAsyncCommand LoadMoreNotificationsCommand
        {
            get
            {
                return new MvxAsyncCommand(LoadMoreNotificationsAsync);
            }
        }

        #endregion

        public NotificationsViewModel(
            IManagementNotification notificationManagement,
            INotificationsService pushNotificationsService,
            IMessagingCenterService messaging
            )
        {
            _notificationManagement = notificationManagement;
            _pushNotificationsService = pushNotificationsService;
            _messaging = messaging;

            // Paging starts enabled so the first "load more" from the view is accepted.
            PaginatorEnabled = true;

            NotificationList = new ObservableCollection<NotificationItem>();
        }

        #region [Life Cycle]

        public override async Task InitializeAsync()
        {
            await ActionLoadNotificationsAsync();

            // The subscription is made only after the first load completes. The reload is posted
            // to the main thread because it replaces a UI-bound collection. ViewDestroy removes
            // it.
            _messaging.Subscribe<string>(this, "ActionLoadNotifications", (sender) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await ActionLoadNotificationsAsync();
                });
            });
        }
        
        #endregion

        private async Task ActionLoadNotificationsAsync()
        {
            IsBusy = true;

            await LoadNotificationsAsync(clear: true);

            // IsBusy covers only the list load. The badge and pending-count work below runs after
            // the UI is released.
            IsBusy = false;
            
            try
            {
                var pendingNotifications = await _notificationManagement.GetPendingNotificationsCountAsync();
                await _loggerService.TraceDiagnostic("PendingNotifications", $"Pending notifications: {pendingNotifications}");
                await _loggerService.TraceDiagnostic("PendingNotifications", $"IsConected: {_connectionService.IsConnected()}");

                if(!_connectionService.IsConnected())
                {
                    // When offline, items still flagged as new are subtracted from the pending
                    // count. For example, 5 pending with 2 new items loaded gives a badge of 3.
                    pendingNotifications = pendingNotifications - NotificationList.Count(c => c.IsNewNotification);
                }

                if (!_connectionService.IsConnected())
                {
                    await _loggerService.TraceDiagnostic("PendingNotifications", "Pending notifications: " + pendingNotifications);
                }

                _pushNotificationsService.SetNotificationsBadge(pendingNotifications);

                if (pendingNotifications > 0)
                {
                    _snackBarService.ShowSnack(_translationService.Translate("Many_Notifications_Pending_To_Read"));
                }

            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }

        }

        private async Task GoToDetailPageAsync(NotificationItem notificationItem)
        {
            // Items without a deep link do nothing when tapped. LoadNotificationsAsync already
            // marks them read when they load.
            if (!string.IsNullOrEmpty(notificationItem.DeepLink))
            {
                if (notificationItem.Status == NotificationStatusEnum.New)
                {
                    // The status is set locally before it is persisted. The change is then
                    // broadcast so other listeners can update their counts.
                    notificationItem.Status = NotificationStatusEnum.Read;
                    await TryRun(async () => 
                    {
                        await _notificationManagement.ChangeNotificationStatusAsync(notificationItem.Yield().ToList());
                        _messaging.Send("NotificationsChange", "NotificationsChange");
                    });
                }

                if (!string.IsNullOrEmpty(notificationItem.DeepLinkQueryStringData))
                {
                    // The query string data is concatenated directly onto the deep link, so it
                    // must already carry its own separator.
                    await _navigationService.Navigate(notificationItem.DeepLink + notificationItem.DeepLinkQueryStringData);
                }
                else
                {
                    await _navigationService.Navigate(notificationItem.DeepLink);
                }

                // The list reloads from the first page after navigation returns, so read states
                // shown match the stored ones.
                await RefreshNotificationsAsync();
            }
        }

        private async Task RefreshNotificationsAsync()
        {
            IsRefreshing = true;

            await LoadNotificationsAsync(clear: true);

            IsRefreshing = false;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            _messaging.Unsubscribe<string>(this, "ActionLoadNotifications");

            // The subscription is removed before the base teardown so no reload message reaches a
            // destroyed view.
            base.ViewDestroy(viewFinishing);
        }

        private async Task LoadNotificationsAsync(bool clear = false)
        {
            try
            {
                // Paging is disabled for the whole load. It is turned back on only when a
                // non-empty result is processed. An empty result or an exception leaves it off
                // until ConnectionChange or a later successful load.
                PaginatorEnabled = false;

                var notReadNotifications = new List<NotificationItem>();
                // The offsets are the counts already loaded per owner. For example, 15 "Crew" and
                // 5 "Staff" items request GetAsync(15, 5, 20). A clearing load starts both owners
                // at 0.
                int crew = clear ? 0 : NotificationList.Count(c => c.Owner == "Crew");
                int staff = clear ? 0 : NotificationList.Count(c => c.Owner == "Staff");
                var notifications = (await _notificationManagement.GetAsync(crew, staff, LastNotificationsRequest)).OrderByDescending(n => n.Date).ToList();

                if (!notifications.Any())
                {
                    // On an empty result nothing is replaced, so a clearing load keeps the
                    // previously shown list.
                    return;
                }

                if (clear || !NotificationList.Any()) 
                {
                    // A refresh, or a list that was empty, replaces the collection through the
                    // setter. Otherwise the new page is appended in place.
                    NotificationList = new ObservableCollection<NotificationItem>(notifications);
                }
                else
                {
                    foreach (var item in notifications)
                    {
                        NotificationList.Add(item);
                    }
                }

                IsEmptyList = false;

                // Notifications that have no deep link have no detail page, so displaying them
                // counts as reading them. Items with a deep link stay new until tapped in
                // GoToDetailPageAsync.
                var notificationsRead = notifications.Where(n => (n.Status != NotificationStatusEnum.Read) && string.IsNullOrEmpty(n.DeepLink));
                foreach (var notification in notificationsRead.ToList())
                {
                    notification.Status = NotificationStatusEnum.Read;
                    notReadNotifications.Add(notification);
                }

                // The status change is persisted even when nothing needed marking.
                await _notificationManagement.ChangeNotificationStatusAsync(notReadNotifications);

                PaginatorEnabled = true;
                _messaging.Send("NotificationsChange", "NotificationsChange");
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private async Task LoadMoreNotificationsAsync()
        {
            // Offline, or with fewer than 20 items loaded, paging is switched off instead of
            // requesting another page. After any load that appended a page, the count is at least
            // 20, so this guard then depends only on connectivity.
            if (NotificationList.Count < LastNotificationsRequest || !IsConnected)
            {
                PaginatorEnabled = false;
                return;
            }

            IsLoadingMore = true;

            await LoadNotificationsAsync(clear: false);

            IsLoadingMore = false;
        }

        public override void ConnectionChange()
        {
            base.ConnectionChange();
            // The paginator follows connectivity, which also re-enables it after a load left it
            // off.
            PaginatorEnabled = IsConnected;
        }
    }
}
