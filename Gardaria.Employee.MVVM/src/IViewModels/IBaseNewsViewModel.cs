/*
 * Contract for a news section: a bindable news collection, a loading flag and a notify-task for
 * the fetch, plus commands that open the news list or one item.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.Models;

namespace Gardaria.Employee.MVVM.IViewModels
{
    public interface IBaseNewsViewModel
    {
        MvxObservableCollection<NewsItem> News { get; set; }

        bool IsLoadingNews { get; set; }

        MvxNotifyTask LoadNewsTask { get; set; }

        IMvxAsyncCommand CmdGoNews { get; }
        IMvxAsyncCommand<NewsItem> CmdGoNewsItem { get; }
    }
}
