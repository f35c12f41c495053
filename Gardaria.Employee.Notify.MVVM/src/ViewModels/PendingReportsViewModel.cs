/*
 * A view model for a screen that lists report history entries, newest first, with a button to
 * resend pending reports. InitializeAsync and the refresh command both run LoadAsync. LoadAsync
 * stamps a last-update text, reloads the list and recomputes whether the resend button shows. The
 * resend command hides that button, runs two send calls in order, rereads the list and then
 * decides visibility again. Prepare has to supply the callback before back navigation, because
 * CommandGoBack invokes it.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.IViewModels;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    public class PendingReportsViewModel : BaseViewModel, IPendingReportsViewModel, IMvxViewModel<Action>
    {
        #region Fields

        private readonly IManagementReportHistory _managementReportHistory;
        private readonly IManagementPendingReport _pendingReport;
        private readonly IManagementReportInstance _managementReportInstance;

        private ObservableCollection<ReportHistory> _pendingReportsList;

        private string _lastUpdateText;
        private string _isSendingReportText;

        private bool _pendingButtonVisibility;
        private bool _isSendingReport;
        #endregion

        /// <summary>
        /// Callback supplied through Prepare. CommandGoBack invokes it without a check, so it must
        /// be set before the back command runs.
        /// </summary>
        private Action _parameter;

        #region Properties

        public string SendingReportText
        {
            get => _isSendingReportText;
            private set
            {
                SetProperty(ref _isSendingReportText, value);
                // Raised again after SetProperty, so listeners are notified even when the assigned
                // text is unchanged.
                RaisePropertyChanged(() => SendingReportText);
            }
        }

        public bool IsSendingReport
        {
            get => _isSendingReport;
            private set
            {
                // Assigned without an equality check, so every set raises a change notification.
                _isSendingReport = value;
                RaisePropertyChanged(() => IsSendingReport);
            }
        }

        public ObservableCollection<ReportHistory> PendingReportsList
        {
            get => _pendingReportsList;
            private set
            {
                SetProperty(ref _pendingReportsList, value);
            }
        }

        public bool PendingButtonVisibility
        {
            get => _pendingButtonVisibility;
            set
            {
                _pendingButtonVisibility = value; RaisePropertyChanged(() => PendingButtonVisibility);
            }
        }

        public string LastUpdateText
        {
            get => _lastUpdateText;
            private set
            {
                SetProperty(ref _lastUpdateText, value);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read of these properties builds a new command instance.
        /// </summary>
        public IMvxAsyncCommand CmdRefreshPendingReports => new MvxAsyncCommand(RefreshAsync);

        public IMvxAsyncCommand SendPendingReportsCommand => new MvxAsyncCommand(ReSendReportsAsync);

        public IMvxCommand BackButtonCommand => new MvxCommand(CommandGoBack);

        private void CommandGoBack()
        {
            // The callback runs before Close, while this view model is still open.
            _parameter();
            this.NavigationService.Close(this);
        }

        #endregion

        #region Constructor

        public PendingReportsViewModel(
            IManagementReportHistory managementReportHistory,
            IManagementPendingReport pendingReport,
            IManagementReportInstance managementReportInstance)
        {
            _managementReportHistory = managementReportHistory;
            _pendingReport = pendingReport;
            _managementReportInstance = managementReportInstance;
        }

        #endregion

        #region Public methods

        public override async Task InitializeAsync()
        {
            // IsBusy covers only the first load; later pulls to refresh use IsRefreshing instead.
            IsBusy = true;
            await LoadAsync();
            IsBusy = false;
        }

        public void Prepare(Action parameter)
        {
            this._parameter = parameter;
        }

        private async Task ReSendReportsAsync()
        {
            IsSendingReport = true;
            // Hidden before sending starts. The finally block recomputes visibility from the
            // current list even when a send fails.
            PendingButtonVisibility = false;
            try
            {
                // The two send calls run one after the other, and the list is reread only after
                // both finish.
                await _managementReportInstance.TrySendPendingReportsAsync();
                await _pendingReport.SendPendingReportsAsync(false);
                await GetPendingReportsAsync();
            }
            catch (Exception e)
            {
                // A failure in any step skips the remaining steps, so the list keeps its previous
                // contents.
                ProcessException(e);
            }
            finally
            {
                IsSendingReport = false;
                CheckButtonVisibility();
            }
        }

        private async Task GetPendingReportsAsync()
        {
            var reports = await _managementReportHistory.Get();
            // Newest LastUpdateUtc comes first; entries updated at 09:00 and 10:30 display 10:30
            // at the top.
            PendingReportsList = reports.OrderByDescending(o => o.LastUpdateUtc).ToObservableCollection();
        }

        private void CheckButtonVisibility()
        {
            // Shown only when connected and at least one entry is pending. An empty list gives
            // false.
            PendingButtonVisibility = IsConnected && PendingReportsList.Any(x => x.IsPending);
        }

        private async Task RefreshAsync()

        {
            IsRefreshing = true;
            await LoadAsync();
            IsRefreshing = false;
        }

        private async Task LoadAsync()
        {
            try
            {
                // DateTime.Now is already local, so ToLocalTime leaves it unchanged. The text
                // marks when loading began, not when data arrived.
                var lastUpdateDate = DateTime.Now;
                // The date pattern comes from resources with " HH:mm:ss" appended, so the time
                // part reads like 14:05:09.
                LastUpdateText = string.Format(
                    AppResources.Scheduler_LastUpdate_Pattern,
                    lastUpdateDate.ToLocalTime().ToString(AppResources.DateEuropeanFormat + " HH:mm:ss")
                );
                await GetPendingReportsAsync();
                CheckButtonVisibility();
            }
            catch (Exception e)
            {
                // Errors go to ProcessException and are not rethrown, so the callers still reset
                // IsBusy or IsRefreshing afterwards.
                ProcessException(e);
            }
        }

        #endregion

    }
}
