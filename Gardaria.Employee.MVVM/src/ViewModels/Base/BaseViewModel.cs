/*
 * Two stacked base view models. BaseNotificationsViewModel tracks the pending notification count
 * and listens for messages that trigger reloads. BaseNewsViewModel builds on it to keep a
 * four-item news preview. Each InitializeAsync awaits its base first and then starts its own loads
 * without awaiting them, so screen start-up does not wait on the network. Errors in every load go
 * through TryRun. The commands open the news list, a news detail or the notifications screen.
 */
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.IViewModels.News;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.MVVM.ViewModels.News;
using Gardaria.Employee.Services.Models;

namespace Gardaria.Employee.MVVM.ViewModels.Base
{
    public class BaseNewsViewModel : BaseNotificationsViewModel, IBaseNewsViewModel
    {
        private readonly INewsService _newsService;
        /// <summary>
        /// UTC time of the last preview load. MinValue makes the first call load.
        /// </summary>
        private DateTime _temporalLastNewsQueryTime = DateTime.MinValue;

        private bool _isLoadingNews;
        public bool IsLoadingNews
        {
            get => _isLoadingNews;
            set => SetProperty(ref _isLoadingNews, value, nameof(IsLoadingNews));
        }

        private MvxObservableCollection<NewsItem> _news;
        public MvxObservableCollection<NewsItem> News
        {
            get => _news;
            set => SetProperty(ref _news, value, nameof(News));
        }

        public virtual bool IsLoadingData { get; set; }

        private long _selectedItemId;
        public long SelectedItemId
        {
            get => _selectedItemId;
            set => SetProperty(ref _selectedItemId, value, nameof(SelectedItemId));
        }

        public MvxNotifyTask LoadNewsTask { get; set; }

        /// <summary>
        /// A new command is built on each read, and it can only run while the view model is not
        /// busy.
        /// </summary>
        public IMvxAsyncCommand CmdGoNews =>
            new MvxAsyncCommand(GoNewsAsync, () => !IsBusy);

        public IMvxAsyncCommand<NewsItem> CmdGoNewsItem =>
            new MvxAsyncCommand<NewsItem>(GoNewsItemAsync, (NewsItem goNewsItem) => !IsBusy && !IsLoadingNews);

        public BaseNewsViewModel() : base()
        {
            _newsService = Mvx.IoCProvider.Resolve<INewsService>();
        }

        public override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // Started but not awaited, so InitializeAsync returns before the news arrive.
            MvxNotifyTask.Create(TryLoadNewsAsync);
        }

        private async Task TryLoadNewsAsync()
        {
            await TryRun(async () =>
            {
                // Reloads when the list is missing or empty, or at least one hour has passed. A
                // load at 10:00 UTC is skipped at 10:30 but repeated at 11:00. The time is stored
                // before loading, so a failed load with items already shown waits another hour.
                if (News == null || News.Count == 0 || _temporalLastNewsQueryTime.AddHours(1) <= DateTime.UtcNow)
                {
                    _temporalLastNewsQueryTime = DateTime.UtcNow;
                    await LoadNewsAsync();
                }
            }, true);
        }

        private async Task LoadNewsAsync()
        {
            IsLoadingNews = true;

            await ManagedDataLoadAsync(async () =>
            {
                // The current local time in sortable form is passed as the date to page back from,
                // so the newest items come first.
                var lastDateNew = DateTime.Now.ToString("s");

                // Always asks for the 4 newest items; offline it reads through the same call
                // without forcing the API, from the news stored on the device (fastLoad).
                var rawNews = _connectionService.IsConnected() ?
                    await _newsService.GetNewsWithPagination(lastDateNew, 0, 4, true, false) :
                    await _newsService.GetNewsWithPagination(lastDateNew, 0, 4, false, fastLoad: true);

                if (rawNews != null)
                {
                    // A null result keeps the previous list. Items are sorted newest first by
                    // parsing CreatedDate.
                    News = new MvxObservableCollection<NewsItem>(rawNews.Select(rawItem => new NewsItem(rawItem, rawItem.Image)).OrderByDescending(x => Convert.ToDateTime(x.Value.CreatedDate)));
                }

                IsLoadingNews = false;

            }, nameof(IsLoadingNews));
        }

        public async Task GoNewsAsync()
        {
            await _navigationService.Navigate<NewsListViewModel>();
        }

        public async Task GoNewsItemAsync(NewsItem newsItem)
        {
            // The id is stored before navigation, so it is already set when the detail screen
            // opens.
            SelectedItemId = newsItem.Value.NewsId;

            await _navigationService.Navigate<NewsDetailViewModel, NewsItem>(newsItem);
        }
    }

    public class BaseNotificationsViewModel : BaseViewModel, IBaseNotificationsViewModel
    {
        private readonly INotificationsService _notificationsService;
        protected readonly IManagementNotification _managementNotification;
        protected readonly IMessagingCenterService _messaging;

        private int _notificationsCount;
        public int NotificationsCount
        {
            get => _notificationsCount;
            set => SetProperty(ref _notificationsCount, value, nameof(NotificationsCount));
        }

        /// <summary>
        /// Builds a new command on every read, with no busy check.
        /// </summary>
        public IMvxAsyncCommand CmdGoNotifications => new MvxAsyncCommand(NavigateToNotificationsAsync);

        public BaseNotificationsViewModel() : base()
        {
            _notificationsService = Mvx.IoCProvider.Resolve<INotificationsService>();
            _managementNotification = Mvx.IoCProvider.Resolve<IManagementNotification>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        public override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // Neither call is awaited: the fetch and the count run alongside the rest of
            // initialization.
            TryLoadNotificationsAsync();

            CheckNotificationsAsync();

            // "NotificationsChange" recounts the pending notifications and updates the badge, and
            // "LoadNotifications" fetches them again.
            _messaging.Subscribe<string>("NotificationsChange", "NotificationsChange", async sender =>
            {
                await CheckNotificationsAsync();
            });

            _messaging.Subscribe<string>("LoadNotifications", "LoadNotifications", async sender =>
            {
                await TryLoadNotificationsAsync();
            });
        }

        private async Task TryLoadNotificationsAsync()
        {
            await TryRun(async () =>
            {
                // The result is discarded, so only the management layer's own handling of the
                // fetch has any effect.
                await _managementNotification.GetAsync(0, 0, 20);

            }, true);
        }

        private async Task CheckNotificationsAsync()
        {
            await TryRun(async () =>
            {
                // The count is set first and then pushed to the app badge, so the badge always
                // shows the value just read.
                NotificationsCount = await _managementNotification.GetPendingNotificationsCountAsync();
                _notificationsService.SetNotificationsBadge(NotificationsCount);
            }, true);
        }

        private async Task NavigateToNotificationsAsync()
        {
            await _navigationService.Navigate<NotificationsViewModel>();
        }
    }
}
