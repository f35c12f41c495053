/*
 * Builds the main More Options list. InitializeAsync clears the list, fetches directory app
 * permissions, then adds six items in a fixed order, each navigating to its own screen. The last
 * item passes the external application data of the fetched permissions to the directory screen.
 * ItemTappedCommand runs a tapped item's command with its parameter.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using WelsaLin.Domain.Permissions.ValueObject;
using WelsaLin.UseCases.Permissions;
using MvvmCross.Commands;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.MVVM.IViewModels;
using Gardaria.Employee.Notify.MVVM.Models.MoreOptions;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions
{
    public class MoreOptionsTabViewModel : BaseDropDownViewModel, IMoreOptionsTabViewModel
    {
        /// <summary>
        /// Use case whose results feed the applications directory item.
        /// </summary>
        private readonly GetDirectoryAppPermissionsApplicationService _getDirectoryPermissions;


        private ObservableCollection<MoreOptionsListItem> _options;

        public ICommand ItemTappedCommand => new Command<MoreOptionsListItem>(ExecuteItemCommand);
        public ObservableCollection<MoreOptionsListItem> Options
        {
            get { return _options; }
            set { SetProperty(ref _options, value); }
        }

        public MoreOptionsTabViewModel(GetDirectoryAppPermissionsApplicationService getDirectoryPermissions, IOpenAppOrStoreService openAppService)
        {
            _getDirectoryPermissions = getDirectoryPermissions;

            Options = new ObservableCollection<MoreOptionsListItem>();
        }

        public override async Task InitializeAsync()
        {
            // Clearing first keeps a repeated initialization from duplicating items.
            Options.Clear();
            
            // Awaited before any item is added, so the list stays empty until the permissions call
            // returns.
            var items = await _getDirectoryPermissions.ExecuteAsync();
            // Captured by the directory item's command, so every tap uses this one fetched result.
            var externalApps = items;

            // Items appear in the order they are added; the first opens the qualification card
            // screen.
            Options.Add(new MoreOptionsListItem
            {
                Title = AppResources.Qualification_Card,
                Command = new MvxAsyncCommand(async () => await NavigationService.Navigate<CrewQualificationCardViewModel>()),
            });

            Options.Add(new MoreOptionsListItem
            {
                Title = AppResources.Settings,
                Command = new MvxAsyncCommand(async () => await NavigationService.Navigate<MoreOptionsSettingsViewModel>()),
            });

            Options.Add(new MoreOptionsListItem
            {
                Title = AppResources.MoreOptions_OptionLabel_ErrorReport,
                Command = new MvxAsyncCommand(async () => await NavigationService.Navigate<ErrorReportViewModel>()),
            });

            Options.Add(new MoreOptionsListItem
            {
                Title = AppResources.CrewBriefing_Title,
                Command = new MvxAsyncCommand(async () => await NavigationService.Navigate<FlightCrewBriefingViewModel>()),
            });

            Options.Add(new MoreOptionsListItem
            {
                Title = AppResources.CabinBriefing_Title,
                Command = new MvxAsyncCommand(async () => await NavigationService.Navigate<CabinCrewBriefingViewModel>()),
            });

            // The Select is deferred, so each navigation hands over an unevaluated projection of
            // the fetched items to their ExternalApplicationData, enumerated by the receiving
            // screen.
            Options.Add(new MoreOptionsListItem
            {
                Title = AppResources.ApplicationsDirectory_Title,
                Command = new MvxAsyncCommand(async () => await NavigationService.Navigate<ApplicationDirectoryViewModel, IEnumerable<ExternalApplicationData>>(externalApps.Select(f => f.ExternalApplicationData))),
            });
        }

        /// <summary>
        /// The same forwarding as in the settings screen: the item's own Command runs with its
        /// CommandParameter.
        /// </summary>
        private static void ExecuteItemCommand(MoreOptionsListItem item)
        {
            item.Command.Execute(item.CommandParameter);
        }
    }
}
