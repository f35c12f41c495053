/*
 * Home screen contract that is itself an MvvmCross view model: a news collection, a walkthrough
 * load task and five async CmdGo commands taking a bool, for travels, expenses, holidays,
 * uniformity and bank guarantee forms.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.Entities.Models;

namespace Gardaria.Employee.Staff.MVVM.IViewModels
{
    public interface IHomeViewModel : IMvxViewModel
    {
        MvxObservableCollection<NewsItem> News { get; }

        MvxNotifyTask LoadWalkthroughDataTask { get; set; }

        IMvxAsyncCommand<bool> CmdGoTravels { get; }
        IMvxAsyncCommand<bool> CmdGoExpenses { get; }
        IMvxAsyncCommand<bool> CmdGoHolidays { get; }
        IMvxAsyncCommand<bool> CmdGoUniformity { get; }
        IMvxAsyncCommand<bool> CmdGoFormsBankGuarantee { get; }
    }
}
