/*
 * Opens the agreements web page at a URL that the management layer supplies, through a command
 * that is disabled while busy. GoZed checks the busy and API state, waits for the URL, and accepts
 * it only with an http or https scheme. It then navigates to the agreements screen with that URL.
 */
using MvvmCross;
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.MVVM.IViewModels.Zed;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Zed
{
    public class ZedAccessViewModel : BaseStaffViewModel, IZedAccessViewModel
    {
        private readonly IManagementZed _managementZed;
        private bool _isZedRequestEnabled = true;
        public bool IsZedRequestEnabled
        {
            get => _isZedRequestEnabled;
            set => SetProperty(ref _isZedRequestEnabled, value);
        }
        public IMvxAsyncCommand CmdNewRequest => new MvxAsyncCommand(
                                                            execute: async () => await GoZedAgreements(),
                                                            canExecute: () => !IsBusy);
        public ZedAccessViewModel()
        {
            _managementZed = Mvx.IoCProvider.Resolve<IManagementZed>();
        }

        private async Task GoZedAgreements()
        {
            // The URL request starts here, before GoZed runs its guards.
            await GoZed(_managementZed.GetZedAgreementsUrl());
        }

        private async Task GoZed(Task<string> getUrlTask)
        {
            if (IsBusy || !CanPerformApiOperation(true))
                return;

            await TryRun(
            body: async () =>
            {
                var url = await getUrlTask;

                if (!url.StartsWith("http://", StringComparison.InvariantCulture) && !url.StartsWith("https://", StringComparison.InvariantCulture))
                    throw new ArgumentException(AppResources.Zed_Agreements_Error);

                var config = new ZedAgreementsViewModel.InitConfig
                {
                    Url = url
                };

                await _navigationService.Navigate<ZedAgreementsViewModel, ZedAgreementsViewModel.InitConfig>(config);

                return;
            },
            hasBusy: false);
        }

    }
}
