/*
 * Backs a page whose only action is a back command that closes this view model through navigation.
 */
using MvvmCross.Commands;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions
{
    public class CabinCrewBriefingViewModel : BaseViewModel
    {
        public IMvxCommand CmdBackPage => new MvxAsyncCommand(() => NavigationService.Close(this));
    }
}
