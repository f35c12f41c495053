/*
 * Screen model with one behaviour: a back command that closes it through the navigation service.
 */
using MvvmCross.Commands;
using Gardaria.Employee.MVVM.ViewModels.Base.New;


namespace Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions
{
    public class FlightCrewBriefingViewModel : BaseViewModel
    {
        public IMvxCommand CmdBackPage => new MvxAsyncCommand(() => NavigationService.Close(this));
    }
}
