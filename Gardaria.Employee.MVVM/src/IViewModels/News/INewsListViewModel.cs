/*
 * Contract for a paged news list: a read-only bindable collection, flags for next-page loading and
 * for pull-to-refresh, and commands to refresh the list or open one item's detail.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.Models;

namespace Gardaria.Employee.MVVM.IViewModels.News
{
    public interface INewsListViewModel
    {
        MvxObservableCollection<NewsItem> NewsList { get; }

        bool IsLoadingNextPage { get; set; }
        bool IsRefreshing { get; set; }

        IMvxAsyncCommand<NewsItem> CmdGoNewsDetail { get; }

        IMvxAsyncCommand CmdNewsRefresh { get; }

    }
}
