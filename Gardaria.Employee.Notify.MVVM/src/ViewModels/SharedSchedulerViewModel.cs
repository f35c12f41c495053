/*
 * Shows one week of shared crew schedules, with the signed-in crew member's own entry kept apart
 * from everyone else's. Loading first fetches rank types and airport bases together, reading local
 * storage and going to the API only when the local result failed or was empty. It then fetches the
 * week's schedule and reapplies any active filter or name search. Rank and base results can also
 * arrive through messaging-center broadcasts, which update the same state that HasErrors reads.
 * Before the filter popup opens, rank and base Ids are swapped for GUIDs, and DoFilter maps the
 * chosen GUIDs back through two dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.Domain.Common.ValueObject;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.IViewModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Notify.MVVM.Models;
using Gardaria.Employee.MVVM.ViewModels.Base;
using WelsaLin.UseCases.Common.Airports;
using WelsaLin.UseCases.Common.Ranks;
using MvvmCross.Commands;
using System.Globalization;
using Xamarin.Forms;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.CrossCutting.ComponentModel;
using MvvmCross;
using Gardaria.Employee.Notify.BL.IManagement;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    /// <summary>
    /// The rank and base lists, the Id dictionaries and the last filter or search are shared state.
    /// The filter popup, DoFilter and LoadCalendarAsync each read and rewrite that state.
    /// </summary>
    public class SharedSchedulerViewModel : BaseDropDownViewModel, ISharedSchedulerViewModel
    {
        #region Datas

        private readonly IMessagingCenterService _messagingCenterService;

        private readonly IManagementSharedScheduler _managementSharedScheduler;

        private readonly GetAirportBasesFromLocalApplicationService
            _getAirportBasesFromLocalApplicationService;

        private readonly GetAirportBasesFromApiAndSaveLocalApplicationService
            _getAirportBasesFromApiAndSaveLocalApplicationService;

        private readonly GetRankTypesFromLocalApplicationService _getRankTypesFromLocalApplicationService;

        private readonly GetRankTypesFromApiAndSaveLocalApplicationService
            _getRankTypesFromApiAndSaveLocalApplicationService;

        /// <summary>
        /// The key is a rank's original Id and the value is the same RankType object, whose Id now
        /// holds a GUID. DoFilter reads the key back to match schedule ranks.
        /// </summary>
        private Dictionary<string, RankType> _customIdsRankType;

        /// <summary>
        /// The key is the base Id at the moment of remapping. DoFilter matches bases by their
        /// current GUID and returns BaseName, so these keys only need to be unique.
        /// </summary>
        private Dictionary<string, AirportBase> _customIdsBases;


        private bool _statusBarVisible;

        /// <summary>
        /// Computed once, in the constructor. Every week offset is added to this value.
        /// </summary>
        readonly DateTime _startTime;
        /// <summary>
        /// Start of the displayed week. It must be set before Week is assigned, because the Week
        /// setter builds its text from this field rather than from the new value.
        /// </summary>
        private DateTime _startTimeWeek;

        private ObservableCollection<SharedSchedule> _schedule;

        private SharedSchedule _ownSchedule;

        public string WorkingImage { get; }

        public string IsBusyText { get; }

        public SharedSchedule OwnScheduler
        {
            get => _ownSchedule;
            set
            {
                _ownSchedule = value;
                RaisePropertyChanged(() => OwnScheduler);
            }
        }
        
        /// <summary>
        /// Week offset from _startTime; zero is the starting week. For example, -1 moves the fetch
        /// window back 7 days.
        /// </summary>
        private int _currentSelectedWeek;

        private string _filterDescription;

        public string FilterDescription
        {
            get => _filterDescription;
            set => SetProperty(ref _filterDescription, value);
        }

        public ObservableCollection<SharedSchedule> Schedule
        {
            get => _schedule;
            set
            {
                _schedule = value;
                RaisePropertyChanged(() => Schedule);
            }
        }

        public int CurrentSelectedWeek
        {
            get => _currentSelectedWeek;
            set => SetProperty(ref _currentSelectedWeek, value);
        }

        private IMvxAsyncCommand _cmdRefreshCrew;
        public IMvxAsyncCommand CmdRefreshCrew
        {
            get => _cmdRefreshCrew;
            set => SetProperty(ref _cmdRefreshCrew, value);
        }
        
        private Week _week;
        /// <summary>
        /// The full fetched week, including the user's own entry. Schedule holds only the displayed
        /// subset.
        /// </summary>
        private IEnumerable<SharedSchedule> _allSchedule;

        public Week Week
        {
            get => _week;
            set
            {
                _week = value;

                var str = _startTimeWeek.ToString("MMMM yyyy", CultureInfo.CurrentCulture);

                // Upper-cases only the first character of the culture's month-and-year text,
                // leaving the rest as formatted.
                FilterDescription = str[0].ToString().ToUpper() + str.Substring(1, str.Length - 1);
                RaisePropertyChanged(() => Week);
            }
        }

        private string _textSearched;
        private string _labelStatusBarSearch;
        private List<RankType> _rankTypes;
        private OperationResult<RankTypes> _rankTypesResult;
        private List<AirportBase> _bases;
        private OperationResult<AirportBases> _basesResult;
        /// <summary>
        /// Raw text from the search popup, before the '_' split. Storing it unsplit lets
        /// LoadCalendarAsync pass it back through DoSearch unchanged.
        /// </summary>
        private string _lastSearch;
        /// <summary>
        /// The ';'-separated Ids that DoFilter last received. DoSearch and DoFilter each clear the
        /// other's field, so at most one of the two is non-empty.
        /// </summary>
        private string _lastFilter;

        public string LabelStatusBarSearch
        {
            get => _labelStatusBarSearch;
            set => SetProperty(ref _labelStatusBarSearch, value);
        }

        public string TextSearched
        {
            get => _textSearched;
            set => SetProperty(ref _textSearched, value);
        }

        public bool StatusBarVisible
        {
            get => _statusBarVisible;
            set => SetProperty(ref _statusBarVisible, value);
        }
        #endregion

        /// <summary>
        /// The null checks come before IsSuccess and IsEmpty so those members are never read on a
        /// missing result. Any missing, failed or empty result for ranks or bases counts as an
        /// error.
        /// </summary>
        public bool HasErrors =>
            RankTypesResult == null ||
            BasesResult == null ||
            RankTypesResult.Data == null ||
            BasesResult.Data == null ||
            !RankTypesResult.IsSuccess ||
            RankTypesResult.Data.IsEmpty ||
            !BasesResult.IsSuccess ||
            BasesResult.Data.IsEmpty;


        /// <summary>
        /// Each read of these command properties builds a new command instance.
        /// </summary>
        public IMvxAsyncCommand CmdFilter => new MvxAsyncCommand(DoFilterAsync);

        public IMvxAsyncCommand CmdSearch => new MvxAsyncCommand(DoShowSearchPopupAsync);

        public IMvxAsyncCommand CmdSubtractOneWeek => new MvxAsyncCommand(RemoveWeekAsync);

        public IMvxAsyncCommand CmdAddOneWeek => new MvxAsyncCommand(AddWeekAsync);

        public IMvxAsyncCommand CmdResetList => new MvxAsyncCommand(() =>
        {
            // The undo forgets the last filter or search and hides its bar, so the reload lists the whole week.
            _lastFilter = _lastSearch = string.Empty;
            StatusBarVisible = false;
            return Refresh();
        });

        public SharedSchedulerViewModel(
            GetAirportBasesFromLocalApplicationService getAirportBasesFromLocalApplicationService,
            GetAirportBasesFromApiAndSaveLocalApplicationService getAirportBasesFromApiAndSaveLocalApplicationService,
            IMessagingCenterService messagingCenterService,
            GetRankTypesFromLocalApplicationService getRankTypesFromLocalApplicationService,
            GetRankTypesFromApiAndSaveLocalApplicationService getRankTypesFromApiAndSaveLocalApplicationService)
        {
            _managementSharedScheduler = Mvx.IoCProvider.Resolve<IManagementSharedScheduler>();
            _getAirportBasesFromLocalApplicationService = getAirportBasesFromLocalApplicationService;
            _getAirportBasesFromApiAndSaveLocalApplicationService =
                getAirportBasesFromApiAndSaveLocalApplicationService;
            IsBusyText = AppResources.Shared_Scheduler_Working_Label;
            WorkingImage = "scheduler-loading.gif";
            // UTC start of the week on the day the view model is created. Later offsets do not
            // recompute it.
            _startTime = DateTime.UtcNow.StartOfWeek();
            _customIdsRankType = new Dictionary<string, RankType>();
            _customIdsBases = new Dictionary<string, AirportBase>();
            _messagingCenterService = messagingCenterService;
            _getRankTypesFromLocalApplicationService = getRankTypesFromLocalApplicationService;
            _getRankTypesFromApiAndSaveLocalApplicationService = getRankTypesFromApiAndSaveLocalApplicationService;
        }

        /// <summary>
        /// Ranks and bases load concurrently. The calendar loads only after both finish, because
        /// the filter it may reapply reads _rankTypes and _bases.
        /// </summary>
        private async Task Load()
        {
            IsBusy = true;
            await Task.WhenAll(LoadRankTypesAsync(), LoadBasesAsync());
            await LoadCalendarAsync();
            IsBusy = false;

            if (HasErrors)
            {
                ShowProceduresErrorSnackBar();
            }
        }

        /// <summary>
        /// Same sequence as Load, but it toggles IsRefreshing instead of IsBusy, so the
        /// pull-to-refresh indicator shows rather than the busy overlay.
        /// </summary>
        private async Task Refresh()
        {
            IsRefreshing = true;
            await Task.WhenAll(LoadRankTypesAsync(), LoadBasesAsync());
            await LoadCalendarAsync();
            IsRefreshing = false;

            if (HasErrors)
            {
                ShowProceduresErrorSnackBar();
            }
        }

        public override async Task InitializeAsync()
        {
            // Unsubscribing first means a repeated initialisation starts with no registration for
            // either message before subscribing again.
            Unsubscribe();
            Subscribe();
            await Load();
        }

        public void Dispose()
        {
            Unsubscribe();
        }

        private void Subscribe()
        {
            // API refreshes broadcast under these message names, and the handlers adopt those
            // results as the current ones.
            _messagingCenterService.Subscribe<string, OperationResult<AirportBases>>(this, "AirportBasesRefreshed", CheckAirportBases);
            _messagingCenterService.Subscribe<string, OperationResult<RankTypes>>(this, "RanksRefreshed", RankTypeBases);
        }

        private void Unsubscribe()
        {
            _messagingCenterService.Unsubscribe<string, OperationResult<AirportBases>>(this, "AirportBasesRefreshed");
            _messagingCenterService.Unsubscribe<string, OperationResult<RankTypes>>(this, "RanksRefreshed");
        }

        #region Messages Subscription

        /// <summary>
        /// Each assignment raises a change on HasErrors. _rankTypes is replaced only when Data is
        /// present; otherwise the previous list stays.
        /// </summary>
        private OperationResult<RankTypes> RankTypesResult
        {
            get => _rankTypesResult;
            set
            {
                _rankTypesResult = value;
                if (value.Data != null)
                {
                    _rankTypes = value.Data.RankTypesList.ToList();
                }
                RaisePropertyChanged(() => HasErrors);
            }
        }
        
        private OperationResult<AirportBases> BasesResult
        {
            get => _basesResult;
            set
            {
                _basesResult = value;
                // Any null link in the chain sets _bases to null, unlike the rank setter, which
                // keeps its old list.
                _bases = value?.Data?.AirportBaseList?.ToList();
                RaisePropertyChanged(() => HasErrors);
            }
        }
        
        private void RankTypeBases(string key, OperationResult<RankTypes> rankTypesResult)
        {
            RankTypesResult = rankTypesResult;
        }

        private void CheckAirportBases(string key, OperationResult<AirportBases> basesResult)
        {
            BasesResult = basesResult;
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Opens a sheet with one text field. The text the user submits is passed to DoSearch.
        /// </summary>
        private async Task DoShowSearchPopupAsync()
        {
            await MessageService.ShowActionSheet(AppResources.SharedScheduler_Header_Search,
                new List<PopUpSections>
                {
                    new PopUpSections
                    {
                        Fields = new List<IPopUpFields> 
                        {
                            new PopUpTextFields
                                {Id = "CrewMember", TextToShow = AppResources.NameCrewMember}
                        }
                    }
                },
                DoSearch, (o, e) => { },
                Gardaria.Employee.Resources.AppResources.GenericReport_Popup_Exit_CancelButton,
                AppResources.SharedScheduler_Header_Search);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            CmdRefreshCrew = new MvxAsyncCommand(async () =>
            {
                await Load();
            });
        }
        #endregion

        /// <summary>
        /// Shows everyone except the user whose full name contains the search term, ignoring case.
        /// When _allSchedule is null or CrewId is not positive, nothing changes and no status bar
        /// appears.
        /// </summary>
        private void DoSearch(string searchText)
        {
            _lastSearch = searchText;
            // The term is the part after the first '_'. For example, text "x_ana" searches for
            // "ana".
            searchText = searchText.Split('_')[1];
            // A search replaces any active filter, so a reload replays only the search.
            _lastFilter = string.Empty;
            if (_allSchedule != null && User.CrewData.CrewId > 0)
            {
                _ownSchedule = _allSchedule.FirstOrDefault(s => Convert.ToInt32(s.Id) == User.CrewData.CrewId);
                OwnScheduler = _ownSchedule;
                // The own entry is excluded by comparing its Id with CrewId as strings. The Remove
                // below also drops it if it is present.
                var listData = _allSchedule
                    .Where(s => !s.Id.Equals(User.CrewData.CrewId.ToString()) && s.FullName.ToLower().Contains(searchText.ToLower())).ToList();
                listData.Remove(_ownSchedule);
                Schedule = listData.ToObservableCollection();
                ShowStatusBar(searchText, true);
            }
        }

        /// <summary>
        /// The label tells whether the bar describes a search or a filter. The text is the search
        /// term or the comma-joined filter names.
        /// </summary>
        private void ShowStatusBar(string searchText, bool isASearch)
        {
            LabelStatusBarSearch = isASearch ? AppResources.Searched : AppResources.Filtered;
            TextSearched = searchText;
            StatusBarVisible = true;
        }
        
        /// <summary>
        /// Moves one week forward and reloads everything, including ranks and bases.
        /// </summary>
        private async Task AddWeekAsync()
        {
            CurrentSelectedWeek++;
            await Load();
        }

        private async Task RemoveWeekAsync()
        {
            CurrentSelectedWeek--;
            await Load();
        }

        /// <summary>
        /// Aborts with an error snackbar when ranks or bases are unusable, because the popup
        /// sections are built from those lists.
        /// </summary>
        private async Task DoFilterAsync()
        {
            if (HasErrors)
            {
                SnackBarService.ShowSnack(AppResources.Procedures_Error, null, null, "", Color.FromRgb(210, 70, 12), 12, 51, 20, 20, 20, TypeFaceStyleEnum.Bold);
                return;
            }
            var previousIdsRankType = _customIdsRankType;
            _customIdsRankType = new Dictionary<string, RankType>();
            _customIdsBases = new Dictionary<string, AirportBase>();
            // Each rank's real Id is kept as the dictionary key and the object's Id is swapped for
            // a fresh GUID, so the popup check fields carry GUIDs. DoFilter maps GUIDs back
            // through o.Value.Id (current) and o.Key (original). Because the same objects are
            // mutated, a second DoFilterAsync takes the original Id from the previous dictionary.
            foreach (RankType rankType in _rankTypes)
            {
                string idRank = Guid.NewGuid().ToString();
                string originalIdRank = previousIdsRankType
                    .FirstOrDefault(o => ReferenceEquals(o.Value, rankType)).Key ?? rankType.Id;
                _customIdsRankType.Add(originalIdRank, rankType);
                rankType.Id = idRank;
            }
            // Bases get the same GUID swap as ranks. Their keys are never used for matching, so no
            // previous-dictionary lookup is needed.
            foreach (AirportBase bas in _bases)
            {
                string idBase = Guid.NewGuid().ToString();
                _customIdsBases.Add(bas.Id, bas);
                bas.Id = idBase;
            }
            // Entries come from the last applied filter string, with empty pieces dropped.
            var currentFilters = new List<string>();
            if (!string.IsNullOrEmpty(_lastFilter))
            {
                currentFilters = _lastFilter.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            // The sheet is shown on the main thread. Each check field carries its item's current
            // GUID as Id, and DoFilter receives the chosen Ids joined by ';'.
            InvokeOnMainThread(async () => {
                await MessageService.ShowActionSheet("Filtrar",
                        new List<PopUpSections>
                        {
                            new PopUpSections
                            {
                                SectionName = "Rango",
                                Fields = _rankTypes.Select(t=>new PopUpCheckFields
                                    {TextToShow = t.RankCode, IsChecked = currentFilters.Contains(t.Id), Id = t.Id}).ToList()
                            },
                            new PopUpSections
                            {
                                SectionName = "Aeropuerto",
                                Fields = _bases.Select(t=>new PopUpCheckFields
                                {TextToShow = t.BaseName, IsChecked = currentFilters.Contains(t.Id), Id = t.Id}).ToList()
                            }
                        },
                        DoFilter, (o, e) => { },
                        AppResources.Scheduler_Share_Popup_CancelButton,
                        AppResources.ApplyFilters);

            });
        }
        /// <summary>
        /// Applies the chosen ranks and bases to the fetched week. Choices inside one category are
        /// ORed and the categories are ANDed. An empty category places no limit: with ranks A and B
        /// and no base selected, every entry whose Rank is A or B is kept, whatever its base.
        /// </summary>
        private void DoFilter(string searchText)
        {
            // The snackbar is only a warning here; the method goes on to apply the filter.
            if (HasErrors)
            {
                ShowProceduresErrorSnackBar();
            }
            try
            {
                _lastFilter = searchText;
                _lastSearch = string.Empty;
                IsBusy = true;
                var filters = searchText.Split(';');
                // Bases are matched by GUID and then compared with schedule entries by BaseName.
                var selectedBaseNames = _customIdsBases.Where(o => filters.Contains(o.Value.Id))
                    .Select(o => o.Value.BaseName).ToList();
                // The dictionary key, which is the original rank Id, is what gets compared with
                // each schedule entry's Rank.
                var selectedRankCodes = _customIdsRankType.Where(o => filters.Contains(o.Value.Id))
                    .Select(o => o.Key).ToList();
                // These names feed only the status-bar text: rank codes first, then base names.
                var selectedNames = _rankTypes.Where(r => filters.Contains(r.Id))
                    .Select(r => r.RankCode).ToList();
                selectedNames.AddRange(_bases.Where(r => filters.Contains(r.Id))
                    .Select(r => r.BaseName));
                var shortsDescription = string.Join(",", selectedNames);
                if (_allSchedule != null && User.CrewData.CrewId > 0)
                {
                    _ownSchedule = _allSchedule.FirstOrDefault(s =>
                        Convert.ToInt32(s.Id) == User.CrewData.CrewId);
                    OwnScheduler = _ownSchedule;
                    var listData = _allSchedule.Where(
                        s =>
                            (selectedBaseNames.Count == 0 ||
                             selectedBaseNames.Contains(s.Base)) &&
                            (selectedRankCodes.Count == 0 ||
                             selectedRankCodes.Contains(s.Rank))).ToList();
                    // The own entry is shown separately through OwnScheduler, so it is removed
                    // from the filtered list.
                    listData.Remove(_ownSchedule);
                    Schedule = listData.ToObservableCollection();
                }
                // The status bar shows the selected names even when there was no schedule to
                // filter.
                ShowStatusBar(shortsDescription, false);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #region Load Data

        /// <summary>
        /// Fetches the seven days from _startTimeWeek to six days later for the user's crew. It
        /// publishes the own entry and the rest separately, then reapplies whichever of filter or
        /// search is active.
        /// </summary>
        private async Task LoadCalendarAsync()
        {
            try
            {
                // When offline, the method returns before touching the week, so the previous week
                // and list stay on screen.
                if (!ConnectionService.IsConnected())
                    return;
                _startTimeWeek = _startTime.AddDays(7 * CurrentSelectedWeek);
                Week = new Week(_startTimeWeek);
                _allSchedule = await _managementSharedScheduler
                    .GetCrewScheduleAsync(_startTimeWeek, _startTimeWeek.AddDays(6), User.CrewData.CrewId);
                if (_allSchedule != null && User.CrewData.CrewId > 0)
                {
                    _ownSchedule =
                        _allSchedule.FirstOrDefault(s => Convert.ToInt32(s.Id) == User.CrewData.CrewId);
                    OwnScheduler = _ownSchedule;
                    var allSchedules = _allSchedule.ToList();
                    allSchedules.Remove(_ownSchedule);
                    Schedule = allSchedules.ToObservableCollection();
                    // At most one of the two replays runs, because filter and search each clear
                    // the other's stored value.
                    if (!string.IsNullOrEmpty(_lastFilter))
                    {
                        DoFilter(_lastFilter);
                    }

                    if (!string.IsNullOrEmpty(_lastSearch))
                    {
                        DoSearch(_lastSearch);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed fetch clears the list rather than leaving the previous week's entries
                // shown under the new week's header.
                Schedule = null;
                ProcessException(ex);
            }
        }
        
        /// <summary>
        /// Local data wins. The API is tried only when the local read failed or returned no ranks.
        /// </summary>
        private async Task LoadRankTypesAsync()
        {
            RankTypesResult = await _getRankTypesFromLocalApplicationService.ExecuteAsync();

            if (!RankTypesResult.IsSuccess || RankTypesResult.Data.IsEmpty)
                await GetRankTypesFromApiAsync();
        }

        private async Task GetRankTypesFromApiAsync()
        {
            // Without a connection, the failed or empty local result stays, and HasErrors then
            // reports it.
            if (!await CheckConnection(true))
                return;
            RankTypesResult = await _getRankTypesFromApiAndSaveLocalApplicationService.ExecuteAsync();
            // Broadcasts the fresh result so every subscribed view model, this one included,
            // adopts it through RankTypeBases.
            _messagingCenterService.Send("RanksRefreshed", "RanksRefreshed", RankTypesResult);
        }

        private async Task LoadBasesAsync()
        {
            BasesResult = await _getAirportBasesFromLocalApplicationService.ExecuteAsync();

            if (!BasesResult.IsSuccess || BasesResult.Data.IsEmpty)
                await GetBasesFromApiAsync();
        }

        /// <summary>
        /// Mirrors GetRankTypesFromApiAsync for airport bases, broadcasting under the bases message
        /// name.
        /// </summary>
        private async Task GetBasesFromApiAsync()
        {
            if (!await CheckConnection(true))
                return;
            BasesResult = await _getAirportBasesFromApiAndSaveLocalApplicationService.ExecuteAsync();
            _messagingCenterService.Send("AirportBasesRefreshed", "AirportBasesRefreshed", BasesResult);
        }

        /// <summary>
        /// Shared error snackbar used after loading and filtering. It sits higher on screen than
        /// the one in DoFilterAsync.
        /// </summary>
        private void ShowProceduresErrorSnackBar()
        {
            SnackBarService.ShowSnack(AppResources.Procedures_Error, null, null, snackColor: Color.FromRgb(210, 70, 12), bottom: 80);
        }

        #endregion
    }
}
