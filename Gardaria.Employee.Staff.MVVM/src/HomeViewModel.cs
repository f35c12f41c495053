/*
 * Drives the staff home screen. After the base initialization, LoadUser refreshes the staff user
 * data when it is missing or flagged for reload, shows the onboarding walkthrough once, fetches
 * the remote module configuration and turns it into the tile list bound through Modules. Each tile
 * pairs a localized name and icon with one of the CmdGo commands, whose handlers either navigate
 * to another view model or open an external page or app. The remote configuration is cached in
 * _modulesConfig and shared by the walkthrough and the tile builder, so GetModulesConfiguration
 * must finish before either reads it. DoStartNotifyAsync is a separate flow that loads notify
 * permissions and navigates to the notify tabs or to a home view model.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.MVVM.IoC.Walkthrough;
using Gardaria.Employee.MVVM.Models.RemoteConfig;
using Gardaria.Employee.MVVM.Models.Walkthrough;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.MVVM.IViewModels;
using Gardaria.Employee.Staff.MVVM.Models.Enums;
using Gardaria.Employee.Staff.MVVM.ViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.ViewModels.Forms.BankGuarantee;
using Gardaria.Employee.Staff.MVVM.ViewModels.Holidays;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Orders;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.Permissions.ValueObject;
using Xamarin.Essentials;
using Gardaria.Employee.MVVM.Models.Enums;
using StaffAppResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.Staff.MVVM
{
    public class HomeViewModel : BaseNewsViewModel, IHomeViewModel
    {
        #region Constants

        /// <summary>
        /// Targets opened through Launcher by the static GoMyGardaria, GoDoGood and HelpDesk
        /// handlers, outside the app's own navigation.
        /// </summary>
        private const string _myGardariaUri = "https://intranet.example/sites/portal";
        private const string _doGoodUri = "https://www.dogoodpeople.app/auth/sign-in/company";
        private const string HelpDeskUri = "https://servicedesk.example/servicedesk/customer/portal/52";

        /// <summary>
        /// Animation assets for the walkthrough pages built in LoadWalkthroughData; the uniformity
        /// page picks the TCPS or pilot variant from User.Range.
        /// </summary>
        private const string _holidayAnimationIcon = "animation_holiday.json";
        private const string _travelsAnimationIcon = "around_the_world.json";
        private const string _expensesAnimationIcon = "smiley_stack_custom.json";
        private const string _uniformityTcpsAnimationIcon = "icon_tcps.json";
        private const string _uniformityPilotAnimationIcon = "icon_pilotos.json";
        private const string _uniformityMainAnimationIcon = "icon_envio.json";

        /// <summary>
        /// Compared with the user's Range, ordinally and case-sensitively, to choose between the
        /// TCPS and pilot icon variants; any other Range value, including "tcps", gets the pilot
        /// variant.
        /// </summary>
        private const string _tcps = "TCPS";

        /// <summary>
        /// Tile icons assigned in UpdateStaffUserData, one per module case.
        /// </summary>
        private const string _tcpsSvgIcon = "uniformidad_3_blanco.svg";
        private const string _pilotSvgIcon = "uniformidad_4_blanco_1.svg";
        private const string _travelsSvgIcon = "mis_viajes_ico_blanco.svg";
        private const string _holidaysSvgIcon = "vacaciones_blanco.svg";
        private const string _expensesSvgIcon = "gastos_blanco.svg";
        private const string _formsSvgIcon = "aval_bancario_en_blanco.svg";
        private const string _myGardariaSvgIcon = "my_gardaria.svg";
        private const string _doGoodSvgIcon = "dogood_icon.svg";
        private const string _hoopCarpool = "Hoop_Carpool.svg";
        private const string HelpdeskIcon = "helpdesk_icon.svg";
        /// <summary>
        /// Key under which the walkthrough's viewed state is both checked and saved, so the same id
        /// must be used on both sides.
        /// </summary>
        private const WalkthroughTypeEnum WalkthroughId = WalkthroughTypeEnum.Staff;

        #endregion Constants

        #region Objects

        private readonly IWalkthroughBuilder _walkthroughBuilder;
        private readonly IWalkthroughService _walkthroughService;
        private readonly ICheckVersionService _checkVersionService;
        /// <summary>
        /// Cached remote module configuration; null until GetModulesConfiguration runs, and never
        /// null afterwards because of the fallback there.
        /// </summary>
        private RemoteConfigModules _modulesConfig;

        #endregion Objects

        #region Variables

        private bool _isLoadingData;
        private bool _hasVerifiedExpensesAccess;
        private bool _isAppSelectorVisible;
        private bool _isVisible;
        private bool _canGoNews;
        private bool _showLoadingPaginatorAnimation;

        #endregion Variables

        /// <summary>
        /// Always true, whatever the user type.
        /// </summary>
        public bool IsPowerOffIconVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Plain auto-properties with no change notification, so LoadUser raises their change
        /// events itself after setting them.
        /// </summary>
        public bool IsBackButtonVisible { get; set; }

        public bool IsPowerButtonVisible { get; set; }

        public override bool IsLoadingData
        {
            get { return _isLoadingData; }
            set => SetProperty(ref _isLoadingData, value);
        }

        /// <summary>
        /// Replaced as a whole by UpdateStaffUserData, so the view gets one property-changed event
        /// rather than one per added tile.
        /// </summary>
        private MvxObservableCollection<Models.Module> _modules = new MvxObservableCollection<Models.Module>();

        public MvxObservableCollection<Models.Module> Modules
        {
            get { return _modules; }
            set => SetProperty(ref _modules, value);
        }

        public bool HasVerifiedExpensesAccess
        {
            get { return _hasVerifiedExpensesAccess; }
            protected set => SetProperty(ref _hasVerifiedExpensesAccess, value);
        }

        public bool IsAppSelectorVisible
        {
            get { return _isAppSelectorVisible; }
            protected set => SetProperty(ref _isAppSelectorVisible, value);
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            protected set => SetProperty(ref _isVisible, value);
        }

        public bool CanGoNews
        {
            get { return _canGoNews; }
            protected set => SetProperty(ref _canGoNews, value);
        }

        public bool ShowLoadingPaginatorAnimation
        {
            get { return _showLoadingPaginatorAnimation; }
            set => SetProperty(ref _showLoadingPaginatorAnimation, value);
        }

        #region Comands

        /// <summary>
        /// Each get builds a new command instance; the tile keeps the one it received when the tile
        /// list was built. CanExecute takes the bool passed from the view and also blocks while the
        /// view model is busy.
        /// </summary>
        public IMvxAsyncCommand<bool> CmdGoTravels =>
            new MvxAsyncCommand<bool>(GoTravels, (enabled) => !IsBusy && enabled);

        public IMvxAsyncCommand<bool> CmdGoExpenses =>
            new MvxAsyncCommand<bool>(GoExpenses, (enabled) => !IsBusy && enabled);

        public IMvxAsyncCommand<bool> CmdGoHolidays =>
            new MvxAsyncCommand<bool>(GoHolidays, (enabled) => !IsBusy && enabled);

        public IMvxAsyncCommand<bool> CmdGoUniformity =>
            new MvxAsyncCommand<bool>(GoUniformity, (enabled) => !IsBusy && enabled);

        public IMvxAsyncCommand<bool> CmdGoFormsBankGuarantee =>
            new MvxAsyncCommand<bool>(GoFormsBankGuarantee, (enabled) => !IsBusy && enabled);

        public IMvxAsyncCommand<bool> CmdGoMyGardaria =>
            new MvxAsyncCommand<bool>(GoMyGardaria, (enabled) => !IsBusy && enabled);

        public IMvxAsyncCommand<bool> CmdGoDoGood =>
            new MvxAsyncCommand<bool>(GoDoGood, (enabled) => !IsBusy && enabled);

        public IMvxAsyncCommand<bool> CmdGoHoopCarpool =>
            new MvxAsyncCommand<bool>(GoHoopCarpool, (enabled) => !IsBusy && enabled);

        public IMvxAsyncCommand<bool> CmdHelpDesk =>
            new MvxAsyncCommand<bool>(HelpDesk, (enabled) => !IsBusy && enabled);

        #endregion Comands

        #region MvxNotifyTasks

        public MvxNotifyTask LoadWalkthroughDataTask { get; set; }

        public MvxNotifyTask LoadCheckVersionTask { get; set; }

        public MvxNotifyTask LoadUserInfoTask { get; set; }

        #endregion

        /// <summary>
        /// Services come from the MvvmCross IoC container instead of constructor parameters, so
        /// they must be registered before this view model is created.
        /// </summary>
        public HomeViewModel()
        {
            CurrentApplication = CurrentApplicationEnum.Staff;
            _walkthroughService = MvvmCross.Mvx.IoCProvider.Resolve<IWalkthroughService>();
            _walkthroughBuilder = MvvmCross.Mvx.IoCProvider.Resolve<IWalkthroughBuilder>();
            _checkVersionService = MvvmCross.Mvx.IoCProvider.Resolve<ICheckVersionService>();
        }

        /// <summary>
        /// The base initialization must run first; the user, its tiles and the walkthrough then
        /// load in LoadUserInfoTask.
        /// </summary>
        public override async Task InitializeAsync()
        {
            // IMPORTANT: Call the base method first.
            await base.InitializeAsync();

            // Not awaited: InitializeAsync returns before the user is loaded, and the view can
            // bind to this task's completion and error state.
            LoadUserInfoTask = MvxNotifyTask.Create(LoadUser);
        }

        protected override async Task DoStartNotifyAsync()
        {
            // The paginator animation covers the permission load and data preparation and is
            // switched off before navigating in both branches.
            ShowLoadingPaginatorAnimation = true;

            var permissionsLoaded = await LoadNotifyPermissionsAsync();

            if (permissionsLoaded)
            {
                // Requires User.CrewData to be set, since its CrewId is read here; the loaded
                // permissions are passed as a list snapshot.
                await ApplicationDataIfNotExistService.ExecuteAsync(User.CrewData.CrewId, NotifyPermissions.ToList());
                ShowLoadingPaginatorAnimation = false;

                var nextViewModel = _viewModelResolverService.GetNotifyTabsViewModel();

                await _navigationService.Navigate(nextViewModel);

                return;
            }

            ShowLoadingPaginatorAnimation = false;

            // With no permissions loaded, the home view model is resolved by IsCrew, so crew and
            // staff users each go back to their own home screen.
            var viewModel = _viewModelResolverService.GetHomeViewModel(IsCrew);
            // Go HomeViewModel
            await _navigationService.Navigate(viewModel);

            return;
        }

        protected async Task LoadUser()
        {
            // Fetches fresh staff data only when it is absent or flagged for reload and a
            // connection exists; on failure or offline the current User is kept as is.
            if (User.StaffData == null || User.StaffData.HasToReloadData)
            {
                if (_connectionService.IsConnected())
                {
                    var result = await _managementUser.GetUserStaffData();
                    if (result.IsSuccess)
                    {
                        User = result.Data;
                    }
                }
            }

            // The walkthrough step loads the module configuration itself, so the later
            // GetModulesConfiguration call only returns the cached value.
            await TryLoadWalkthroughData();

            // The preference defaults to false, so the notification subscription is attempted on
            // every load until that key is stored as true.
            if (!Preferences.Get("IsSubscribed", false))
            {
                _managementLogin.TryPeopleNotificationsSubscribe();
            }
            await GetModulesConfiguration();

            // Tiles are built from the current User, so this must come after the reload above and
            // after the configuration is loaded.
            UpdateStaffUserData(User);

            // Crew users get the back button and app selector; other users get the power button
            // instead, so exactly one of the two buttons shows.
            IsBackButtonVisible = IsAppSelectorVisible = User.IsCrew;
            IsPowerButtonVisible = !User.IsCrew;
            IsLoadingData = true;
            // Needed because IsBackButtonVisible and IsPowerButtonVisible do not notify on set.
            RaisePropertiesChanged(new string[] { nameof(IsBackButtonVisible), nameof(IsPowerButtonVisible), nameof(IsLoadingData) });
            // Set last so the screen appears only after the tiles and button states are ready.
            IsVisible = true;
        }

        #region InitData

        /// <summary>
        /// Fetches and activates the remote configuration only while nothing is cached, so repeated
        /// calls cost nothing. When the GeneralModulesConfig value cannot be read, a
        /// RemoteConfigModules built with true is used, so later code can read _modulesConfig
        /// without a null check.
        /// </summary>
        private async Task GetModulesConfiguration()
        {
            if (_modulesConfig == null)
            {
                await _remoteConfigurationService.FetchAndActivateAsync();
                _modulesConfig = await _remoteConfigurationService.GetAsync<RemoteConfigModules>(nameof(RemoteConfigConstants.GeneralModulesConfig));

                if (_modulesConfig == null)
                {
                    _modulesConfig = new RemoteConfigModules(true);
                }
            }
        }

        /// <summary>
        /// The walkthrough shows only if it was not viewed before and this instance has not run
        /// this step yet; IsIntialized is then set so a second call never shows it again.
        /// </summary>
        private async Task TryLoadWalkthroughData()
        {
            await TryRun(async () =>
            {
                await GetModulesConfiguration();

                if (!await _walkthroughService.IsWalkthroughViewed(WalkthroughId) && !IsIntialized)
                {
                    LoadWalkthroughData();
                }

                IsIntialized = true;
            }, false, true);
        }

        private void LoadWalkthroughData()
        {
            // Page order is fixed: holidays, then the two uniformity pages, then travels and
            // expenses, which are always added. For example, a user without holidays but with
            // uniformity and Range "TCPS" gets four pages: TCPS icon, shipping icon, travels,
            // expenses.
            var walkthroughItemList = new ObservableCollection<StaffWalkthroughItem>();

            if (User.StaffData.IsHolidaysEnabled)
            {
                // Both the user flag and the remote IsVisible must hold; the configuration must
                // contain an entry named "Holidays", or the lookup returns null and the property
                // access throws.
                if (_modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(Holidays)).IsVisible)
                {
                    walkthroughItemList.Add(new StaffWalkthroughItem(_holidayAnimationIcon, AppResources.Walkthrough_Staff_Title_3, AppResources.Walkthrough_Staff_Description_3));
                }
            }

            if (User.StaffData.IsUniformidadEnabled)
            {
                // Uniformity adds two pages when allowed; the lookup needs an entry named
                // "Uniformity" in the configuration.
                if (_modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(Uniformity)).IsVisible)
                {
                    walkthroughItemList.Add(new StaffWalkthroughItem(_tcps == User.Range ? _uniformityTcpsAnimationIcon : _uniformityPilotAnimationIcon, AppResources.Walkthrough_Staff_Title_4, AppResources.Walkthrough_Staff_Description_4));
                    walkthroughItemList.Add(new StaffWalkthroughItem(_uniformityMainAnimationIcon, AppResources.Walkthrough_Staff_Title_5, AppResources.Walkthrough_Staff_Description_5));
                }
            }

            walkthroughItemList.Add(new StaffWalkthroughItem(_travelsAnimationIcon, AppResources.Walkthrough_Staff_Title_1, AppResources.Walkthrough_Staff_Description_1));
            walkthroughItemList.Add(new StaffWalkthroughItem(_expensesAnimationIcon, AppResources.Walkthrough_Staff_Title_2, AppResources.Walkthrough_Staff_Description_2));

            // Dismissing the walkthrough calls OnWalkthroughDismiss, which stores the viewed state
            // checked on the next load.
            _walkthroughBuilder
                .SetContinueButtonTitle(AppResources.Walkthrough_Button_Next_1)
                .SetFinalizeButtonTitle(AppResources.Walkthrough_Button_Next_2)
                .SetOnDismissCallback(OnWalkthroughDismiss)
                .SetItemSource(new ObservableCollection<StaffWalkthroughItem>(walkthroughItemList))
                .Show();
        }

        private void OnWalkthroughDismiss()
        {
            // Saves under the same WalkthroughId that TryLoadWalkthroughData checks with
            // IsWalkthroughViewed.
            _walkthroughService.SaveWalkthrough(WalkthroughId);
        }

        private void UpdateStaffUserData(EmployeeUser userInfo)
        {
            var modules = new List<Models.Module>();

            // Only modules flagged InStack become tiles, and they keep the order of the remote
            // configuration; names matching no case produce no tile. In each case the lookup by
            // name finds an entry, because the module being iterated has that name.
            foreach (var configModule in _modulesConfig.StaffModules.Where(x => x.InStack))
            {
                switch (configModule.Name)
                {
                    case nameof(Travels):
                        {
                            // A Travels tile depends only on remote IsVisible; the user flag and
                            // remote IsEnabled only decide whether it is enabled. With IsVisible
                            // and IsEnabled true but IsTravelsEnabled false, the tile shows but is
                            // disabled.
                            bool action = userInfo.StaffData.IsTravelsEnabled && _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(Travels)).IsEnabled;
                            bool visible = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(Travels)).IsVisible;
                            if (visible)
                            {
                                modules.Add(new Models.Module()
                                {
                                    Name = StaffAppResources.Employee_Portal_Flights,
                                    Icon = _travelsSvgIcon,
                                    IsEnabled = action,
                                    IsVisible = visible,
                                    Command = CmdGoTravels
                                });
                            }
                        }
                        break;

                    case nameof(Expenses):
                        {
                            // Same rule as Travels: visible per the remote configuration, enabled
                            // only when the user also has expenses.
                            bool action = userInfo.StaffData.IsExpensesEnabled && _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(Expenses)).IsEnabled;
                            bool visible = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(Expenses)).IsVisible;
                            if (visible)
                            {
                                modules.Add(new Models.Module()
                                {
                                    Name = StaffAppResources.Employee_Portal_Expenses,
                                    Icon = _expensesSvgIcon,
                                    IsEnabled = action,
                                    IsVisible = visible,
                                    Command = CmdGoExpenses
                                });
                            }
                        }
                        break;
                    case nameof(Holidays):
                        {
                            bool action = userInfo.StaffData.IsHolidaysEnabled && _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(Holidays)).IsEnabled;
                            // Unlike Travels and Expenses, visibility here also requires action,
                            // so a user without holidays gets no Holidays tile at all instead of a
                            // disabled one.
                            bool visible = action && _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(Holidays)).IsVisible;
                            if (visible)
                            {
                                modules.Add(new Models.Module()
                                {
                                    Name = StaffAppResources.Employee_Portal_Holidays,
                                    Icon = _holidaysSvgIcon,
                                    IsEnabled = action,
                                    IsVisible = visible,
                                    Command = CmdGoHolidays
                                });
                            }
                        }
                        break;
                    case nameof(Uniformity):
                        {
                            bool action = userInfo.StaffData.IsUniformidadEnabled && _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(Uniformity)).IsEnabled;
                            // Also hidden entirely unless enabled for both user and configuration;
                            // the icon variant follows the same Range rule as the walkthrough.
                            bool visible = action && _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(Uniformity)).IsVisible;
                            if (visible)
                            {
                                modules.Add(new Models.Module()
                                {
                                    Name = StaffAppResources.Employee_Portal_Uniformity,
                                    Icon = _tcps == userInfo.Range ? _tcpsSvgIcon : _pilotSvgIcon,
                                    IsEnabled = action,
                                    IsVisible = action && _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(Uniformity)).IsVisible,
                                    Command = CmdGoUniformity
                                });
                            }
                        }
                        break;
                    // nameof on a qualified member yields only the last identifier, so this case
                    // matches a configuration entry named "Forms".
                    case nameof(RemoteConfigConstants.Forms):
                        {
                            bool action = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(RemoteConfigConstants.Forms)).IsEnabled;
                            bool visible = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(RemoteConfigConstants.Forms)).IsVisible;
                            if (visible)
                            {
                                modules.Add(new Models.Module()
                                {
                                    Name = StaffAppResources.Request_Bank_Guarantee,
                                    Icon = _formsSvgIcon,
                                    IsEnabled = false,
                                    IsVisible = false,
                                    Command = CmdGoFormsBankGuarantee
                                });
                            }
                        }
                        break;
                    case nameof(RemoteConfigConstants.MyGardaria):
                        {
                            // External modules ignore user flags and use only the remote flags;
                            // the tile is added when visible, with its own IsVisible true only
                            // when it is also enabled.
                            bool action = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(RemoteConfigConstants.MyGardaria)).IsEnabled;
                            bool visible = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(RemoteConfigConstants.MyGardaria)).IsVisible;
                            if (visible)
                            {
                                modules.Add(new Models.Module()
                                {
                                    Name = StaffAppResources.My_Gardaria,
                                    Icon = _myGardariaSvgIcon,
                                    IsEnabled = action,
                                    IsVisible = action && visible,
                                    Command = CmdGoMyGardaria
                                });
                            }
                        }
                        break;
                    case nameof(RemoteConfigConstants.DoGood):
                        {
                            bool action = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(RemoteConfigConstants.DoGood)).IsEnabled;
                            bool visible = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(RemoteConfigConstants.DoGood)).IsVisible;
                            if (visible)
                            {
                                modules.Add(new Models.Module()
                                {
                                    Name = StaffAppResources.DoGood,
                                    Icon = _doGoodSvgIcon,
                                    IsEnabled = action,
                                    IsVisible = action && visible,
                                    Command = CmdGoDoGood
                                });
                            }
                        }
                        break;
                    case nameof(RemoteConfigConstants.HoopCarpool):
                        {
                            bool action = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(RemoteConfigConstants.HoopCarpool)).IsEnabled;
                            bool visible = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(RemoteConfigConstants.HoopCarpool)).IsVisible;

                            if (visible)
                            {
                                modules.Add(new Models.Module()
                                {
                                    Name = StaffAppResources.HoopCarpool,
                                    Icon = _hoopCarpool,
                                    IsEnabled = action,
                                    IsVisible = action && visible,
                                    Command = CmdGoHoopCarpool
                                });
                            }
                        }
                        break;
                    case nameof(RemoteConfigConstants.HelpDesk):
                        {
                            bool action = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(RemoteConfigConstants.HelpDesk)).IsEnabled;
                            bool visible = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(RemoteConfigConstants.HelpDesk)).IsVisible;

                            if (visible)
                            {
                                modules.Add(new Models.Module()
                                {
                                    Name = StaffAppResources.HelpDesk,
                                    Icon = HelpdeskIcon,
                                    IsEnabled = action,
                                    IsVisible = action && visible,
                                    Command = CmdHelpDesk
                                });
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            // One assignment replaces the list so the view rebuilds its tiles once.
            Modules = new MvxObservableCollection<Models.Module>(modules);

            // Requires a "News" entry in the configuration whatever its InStack value, since its
            // IsEnabled is read directly.
            CanGoNews = _modulesConfig.StaffModules.FirstOrDefault(m => m.Name == nameof(News)).IsEnabled;
        }

        #endregion InitData

        #region Commands

        /// <summary>
        /// The enabled argument only feeds CanExecute; navigation itself does not depend on it.
        /// </summary>
        private async Task GoTravels(bool enabled)
        {
            await _navigationService.Navigate<MainTravelsViewModel>();
        }

        private async Task GoExpenses(bool enabled)
        {
            await _navigationService.Navigate<ExpensesListViewModel>();
        }

        private async Task GoHolidays(bool enabled)
        {
            await _navigationService.Navigate<HolidaysListViewModel>();
        }

        private async Task GoFormsBankGuarantee(bool enabled)
        {
            await _navigationService.Navigate<BankGuaranteeFormViewModel>();
        }

        /// <summary>
        /// Static because it uses only constants; Launcher hands the URI to the system's default
        /// handler instead of navigating inside the app.
        /// </summary>
        private static async Task GoMyGardaria(bool enabled)
        {
            await Launcher.OpenAsync(new Uri(_myGardariaUri));
        }

        private static async Task GoDoGood(bool enabled)
        {
            await Launcher.OpenAsync(new Uri(_doGoodUri));
        }

        private async Task GoHoopCarpool(bool enabled)
        {
            // The service gets both store locations and both platform bundle identifiers so it can
            // open the installed app or its store page on either platform.
            await _openAppOrStoreService.OpenAppOrStoreAsync(new ExternalApplicationData
            {
                AppStore = "itms-apps://itunes.apple.com/es/app/hoop-carpool-compartir-coche/id1323765310",
                GooglePlay = "https://play.google.com/store/apps/details?id=com.hoopcarpool",
                AndroidBundleId = "com.hoopcarpool",
                AppleBundleId = "hoopcarpool://"
            });
        }

        private async Task GoUniformity(bool enabled)
        {
            await _navigationService.Navigate<UniformityOrdersViewModel>();
        }

        /// <summary>
        /// Static like the other Launcher handlers; it opens the helpdesk portal outside the app.
        /// </summary>
        private static async Task HelpDesk(bool enabled)
        {
            await Launcher.OpenAsync(new Uri(HelpDeskUri));
        }

        #endregion Commands
    }
}
