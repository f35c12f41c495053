/*
 * Backs the settings list, which holds tappable option items that each run their own command, and
 * offers a logout command. Initialization adds an item that shows the running app version and
 * opens the version screen. ItemTappedCommand forwards a tapped item to its command with its
 * parameter.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Models.MoreOptions;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using Xamarin.Forms;


namespace Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions
{
    public class MoreOptionsSettingsViewModel : BaseViewModel
    {
        private readonly ILogoutService _logoutService;

        private ObservableCollection<MoreOptionsListItem> _options;

        public MoreOptionsSettingsViewModel(ILogoutService logoutService)
        {
            _logoutService = logoutService;
            // Created here so InitializeAsync can add to it without a null check.
            Options = new ObservableCollection<MoreOptionsListItem>();
        }

        public ICommand ItemTappedCommand => new Command<MoreOptionsListItem>(ExecuteItemCommand);

        public IMvxAsyncCommand CmdCloseSession => new MvxAsyncCommand(DoCloseSessionAsync, () => true);

        public ObservableCollection<MoreOptionsListItem> Options
        {
            get { return _options; }
            set { SetProperty(ref _options, value); }
        }

        /// <summary>
        /// Logout failures are not rethrown: the exception goes to ProcessException and a generic
        /// error snack bar is shown.
        /// </summary>
        protected virtual async Task DoCloseSessionAsync()
        {
            try
            {
                await _logoutService.DoLogoutAsync();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error,
                    null, null, null, Xamarin.Forms.Color.FromRgb(210, 70, 12), 12);
            }
        }

        public override Task InitializeAsync()
        {
            // The description is the current app version as tracked by Xamarin.Essentials, with a
            // leading "v".
            Options.Add(new MoreOptionsListItem
            {
                Title = AppResources.AppVersion,
                Command = new MvxAsyncCommand(async () => await NavigationService.Navigate<AppVersionViewModel>()),
                Description = $"v{Xamarin.Essentials.VersionTracking.CurrentVersion}"
            });

            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs the item's own Command with the item's CommandParameter, so items need no tap
        /// handling of their own.
        /// </summary>
        private static void ExecuteItemCommand(MoreOptionsListItem item)
        {
            item.Command.Execute(item.CommandParameter);
        }
    }
}
