/*
 * Shows news in pages of ten, fetched with a cursor made of the date and id of the last item
 * shown. Each page is merged into the current list, dropping duplicate ids, and the list is
 * re-sorted newest first. The first load reads from the API only when the stored update time is at
 * least an hour old. Pull-to-refresh always goes to the API and resets the date cursor. With no
 * connection, or when the host cannot be resolved, the user gets an alert and the list is replaced
 * with the news stored on the device.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Services.Models;

using Xamarin.Essentials;
using Gardaria.Employee.Resources;
using System.Collections.Generic;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.MVVM.IViewModels.News;
using Gardaria.Employee.MVVM.ViewModels.Base;

namespace Gardaria.Employee.MVVM.ViewModels.News
{
    public class NewsListViewModel : BaseViewModel, INewsListViewModel
    {
        private readonly IManagementNews _managementNews;
        private MvxObservableCollection<NewsItem> _newsList;
        /// <summary>
        /// Page size passed to every paged request.
        /// </summary>
        private static readonly int NewsPerPage = 10;
        
        /// <summary>
        /// True once the backing list exists and is empty. Reading NewsList creates that list empty
        /// if it is missing.
        /// </summary>
        public bool LabelConnectionErrorVisible => _newsList != null && !_newsList.Any(); 

        public MvxObservableCollection<NewsItem> NewsList
        {
            get => _newsList ?? (_newsList = new MvxObservableCollection<NewsItem>());
            set
            {
                SetProperty(ref _newsList, value, nameof(NewsList));

                // Raised by hand because it depends on the list, not on a field of its own.
                RaisePropertyChanged(nameof(LabelConnectionErrorVisible));
            }
        }

        private long _selectedItemId;
        public long SelectedItemId
        {
            get => _selectedItemId;
            set => SetProperty(ref _selectedItemId, value, nameof(SelectedItemId));
        }

        private bool _isLoadingNextPage;
        public bool IsLoadingNextPage
        {
            get => _isLoadingNextPage;
            set => SetProperty(ref _isLoadingNextPage, value, nameof(IsLoadingNextPage));
        }

        private bool _hasConnectionProblems;
        public bool HasConnectionProblems
        {
            get => _hasConnectionProblems;
            set => SetProperty(ref _hasConnectionProblems, value, nameof(HasConnectionProblems));
        }

        public IMvxAsyncCommand<NewsItem> CmdGoNewsDetail =>
            new MvxAsyncCommand<NewsItem>(GoNewsDetail);

        public IMvxAsyncCommand CmdNewsRefresh =>
            new MvxAsyncCommand(Refresh);

        public IMvxAsyncCommand CmdLoadNextPage =>
            new MvxAsyncCommand(() =>LoadNextPage());

        public MvxNotifyTask LoadNewsTask { get; set; }

        public NewsListViewModel()
        {
            _managementNews = Mvx.IoCProvider.Resolve<IManagementNews>();
        }

        /// <summary>
        /// Cursor for the next page: the id and date of the oldest item shown. It starts at 0 and
        /// now, so the first page begins from the newest items.
        /// </summary>
        private long lastIdNewShowed = 0;
        private DateTime lastDateNewShowed = DateTime.Now;
        public override async Task InitializeAsync()
        {
            await TryLoadNews();
        }

        public async Task TryLoadNews()
        {
            await TryRun(async () =>
            {
                // When the preference has never been stored the default is the earliest date, so
                // the first run reads from the API.
                bool fromApi = Preferences.Get("LastUpdateNewsUtc", DateTime.MinValue).AddHours(1) <= DateTime.UtcNow;

                if (fromApi)
                {
                    // Saved before loading, so a failed load still waits an hour. If it was saved
                    // at 09:00 UTC, a start at 09:45 reads without forcing the API, and one at
                    // 10:00 forces it.
                    Preferences.Set("LastUpdateNewsUtc", DateTime.UtcNow);

                    await LoadNextPage(false, true);
                }
                else
                {
                    await LoadNextPage(false);
                }

            }, false, true);
        }

        public async Task Refresh()
        {
            IsRefreshing = true;

            await TryRun(async () =>
            {
                // Only the date cursor is reset; the id is overridden by forceFromApi, which sends
                // 0.
                lastDateNewShowed = DateTime.Now;

                // Skipped while a page is loading so the two loads do not overlap; IsRefreshing is
                // still cleared afterwards.
                if (!IsLoadingNextPage)
                {
                    HasConnectionProblems = false;

                    await LoadNextPage(false, true);
                }
            }, false, true);

            IsRefreshing = false;
        }

        public async Task LoadNextPage(bool changeIsBusy = true, bool forceFromApi = false)
        {
            var newsList = new MvxObservableCollection<NewsItem>();

            try
            {
                // Callers that pass changeIsBusy true, such as the next-page command, get no load
                // while the view model is busy.
                if (changeIsBusy && IsBusy) return;

                IsLoadingNextPage = true;

                if (!IsConnected)
                {
                    await ShowOfflineContent();
                    return;
                }

                var lastDateNew = lastDateNewShowed.ToString("s");
                var lastIdNew = lastIdNewShowed;

                var result = await _managementNews.GetNewsWithPagination(lastDateNew, forceFromApi ? 0 : lastIdNew, NewsPerPage, forceFromApi);

                // An empty page leaves the list and cursor unchanged and only recomputes the
                // empty-list label.
                if (result == null || !result.Any())
                {
                    IsLoadingNextPage = false;
                    await RaisePropertyChanged(nameof(LabelConnectionErrorVisible));

                    return;
                }

                foreach (NewsEntity newData in result)
                {
                    newsList.Add(new NewsItem(newData, newData.Image));
                }

                // The cursor moves to the last item of the page, which the next request continues
                // after.
                lastDateNewShowed = newsList.LastOrDefault().Value.CreatedDate;

                lastIdNewShowed = newsList.LastOrDefault().Value.NewsId;
            }
            catch (Exception exception) when (exception is WebException || exception.GetType().ToString().Equals("Java.Net.UnknownHostException"))
            {
                // WebException or Android's UnknownHostException is matched by its type name as
                // text, and both fall back to stored news.
                await ShowOfflineContent();
                return;
            }
            catch (Exception)
            {
                // Any other error clears the loading flag and is rethrown to TryRun.
                IsLoadingNextPage = false;
                throw;
            }

           
            // A new collection is built, so the NewsList setter gets a new instance and raises its
            // change notifications.
            MvxObservableCollection<NewsItem> _news = new MvxObservableCollection<NewsItem>(NewsList);

            // Incoming items whose Id already exists are dropped, the rest are appended, and the
            // whole list is then sorted by date, newest first.
            _news.AddRange(newsList.
                Where(item => !_news.
                    Any(existingItem => existingItem.Value.Id == item.Value.Id))
                .OrderByDescending(item => item.Value.CreatedDate));

             // The whole list is sorted again because a refresh can bring items newer than those
             // already shown; they move to the top.
             _news = new MvxObservableCollection<NewsItem>(_news.OrderByDescending(item => item.Value.CreatedDate));

            NewsList = _news;

            IsLoadingNextPage = false;
        }


        private async Task GoNewsDetail(NewsItem item)
        {
            SelectedItemId = item.Value.NewsId;

            await _navigationService.Navigate<NewsDetailViewModel, NewsItem>(item);
        }

        /// <summary>
        /// Shows the alert on the main thread, then replaces the whole list with the stored news
        /// and marks the connection problem. The paging cursor is left as it was.
        /// </summary>
        private async Task ShowOfflineContent()
        {
            MvxObservableCollection<NewsItem> newsList = new MvxObservableCollection<NewsItem>();

            var notConnectedStr = AppResources.No_Connection_Recovering_From_Repository_Message;

            InvokeOnMainThread(() =>
            {
                _messageService.ShowAlert(notConnectedStr);
            });

            var items = await _managementNews.GetAllNewsFromRepositoryAsync();

            foreach (NewsEntity item in items)
            {
                newsList.Add(new NewsItem(item, item.Image));
            }

            NewsList = newsList;

            HasConnectionProblems = true;
            IsLoadingNextPage = false;
        }
    }
}
