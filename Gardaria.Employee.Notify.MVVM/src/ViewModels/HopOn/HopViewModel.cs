/*
 * Drives a screen that lists open hop-on routes and the user's own route requests, lets the user
 * request a route, and drops routes from the list once their start time passes. InitializeAsync
 * and RefreshListAsync both go through LoadListAsync, which fetches both lists, sorts them by
 * start date and recomputes the empty flags. A request goes from RequestRoute's confirmation sheet
 * to DoRequestRoute, which sends it and then reloads both lists. A one-second timer drives
 * UpdateTime on the UI thread until BackAction disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn.Map;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn.Views;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IModels;
using Gardaria.Employee.Services.Models;
using WelsaLin.UseCases.HopOn;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.HopOn
{
    public class HopViewModel : BaseViewModel
    {
        private readonly GetHopOnRoutesApplicationService _getHopOnRoutesApplicationService;
        private readonly RequestHopOnRoutesApplicationService _requestHopOnRoutesApplicationService;
        private readonly GetMyHopOnRoutesRequestApplicationService _getMyHopOnRoutesRequestApplicationService;
        private MvxObservableCollection<HopOnRouteView> _hopRoutesList;
        private DateTime _lastUpdated;
        private bool _isHopRoutesEmpty;
        private Timer _timer;
        private MvxObservableCollection<ObservableGroupCollection<string, HopOnRouteView>> _hopRequestsList;
        private bool _isHopRequestsEmpty;

        public HopViewModel(GetHopOnRoutesApplicationService getHopOnRoutesApplicationService,
            RequestHopOnRoutesApplicationService requestHopOnRoutesApplicationService,
            GetMyHopOnRoutesRequestApplicationService getMyHopOnRoutesRequestApplicationService)
        {
            _getHopOnRoutesApplicationService = getHopOnRoutesApplicationService;
            _requestHopOnRoutesApplicationService = requestHopOnRoutesApplicationService;
            _getMyHopOnRoutesRequestApplicationService = getMyHopOnRoutesRequestApplicationService;
            // Both collections start empty rather than null because CheckListVisibilities, called
            // from either list setter, calls Any on both lists.
            _hopRequestsList = new MvxObservableCollection<ObservableGroupCollection<string, HopOnRouteView>>();
            
            _hopRoutesList = new MvxObservableCollection<HopOnRouteView>();

            // Ticks every second from one second after construction and runs on a thread-pool
            // thread, which posts the update to the UI thread; it keeps running until BackAction
            // disposes it.
            _timer = new Timer(e =>
            {
                InvokeOnMainThread(UpdateTime);
            }, null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Each read of these properties builds a new command; the refresh command wraps the reload
        /// in IsRefreshing, while InitializeAsync uses IsBusy instead.
        /// </summary>
        public IMvxAsyncCommand RefreshHopListCommand => new MvxAsyncCommand(RefreshListAsync);
        public IMvxCommand BackCommand => new MvxCommand(BackAction);
        public IMvxCommand<HopOnRouteView> RequestRouteCommand => new MvxCommand<HopOnRouteView>(RequestRoute);
        public MvxObservableCollection<HopOnRouteView> HopRoutesList
        {
            get => _hopRoutesList;
            set
            {
                SetProperty(ref _hopRoutesList, value);
                // Replacing a list recomputes both empty flags so the empty-state views follow the
                // new content.
                CheckListVisibilities();
            }
        }
        public MvxObservableCollection<ObservableGroupCollection<string, HopOnRouteView>> HopRequestsList
        {
            get => _hopRequestsList;
            set
            {
                SetProperty(ref _hopRequestsList, value);
                CheckListVisibilities();
            }
        }

        public DateTime LastUpdated
        {
            get => _lastUpdated;
            private set => SetProperty(ref _lastUpdated, value);
        }
        public bool IsHopRoutesEmpty
        {
            get => _isHopRoutesEmpty;
            private set => SetProperty(ref _isHopRoutesEmpty, value);
        }
        public bool IsHopRequestsEmpty
        {
            get => _isHopRequestsEmpty;
            private set => SetProperty(ref _isHopRequestsEmpty, value);
        }

        public override async System.Threading.Tasks.Task InitializeAsync()
        {
            await base.InitializeAsync();
            // Both lists count as empty until the first load finishes, and they stay so if the
            // connection check fails, since LoadListAsync then changes nothing.
            IsHopRequestsEmpty = true;
            IsHopRoutesEmpty = true;
            IsBusy = true;
            await LoadListAsync();
            IsBusy = false;
        }

        private async System.Threading.Tasks.Task LoadListAsync()
        {
            // With no connection nothing is fetched and LastUpdated keeps its old value.
            if (!await CheckConnection())
                return;
            try
            {
                var hopOnRoutes = await _getHopOnRoutesApplicationService.ExecuteAsync();
                // Sorting by start date ascending puts the route whose countdown ends soonest
                // first.
                HopRoutesList = hopOnRoutes.OrderBy(h => h.StartRouteDate).ToModel();

                hopOnRoutes = await _getMyHopOnRoutesRequestApplicationService.ExecuteAsync();
                // The same variable is reused for the user's own requests, which ToGroupedModel
                // splits into active and inactive groups while keeping this date order inside each
                // group.
                HopRequestsList = hopOnRoutes.OrderBy(h => h.StartRouteDate).ToGroupedModel();

                // Each setter has already recomputed the flags; this repeats it once both lists
                // are in place.
                CheckListVisibilities();
                LastUpdated = DateTime.Now;
            }
            catch (Exception)
            {
                // A failure in either fetch lands here; if only the second fetch fails, the new
                // routes list stays while the requests list and LastUpdated keep their previous
                // values.
                ShowGenericError();
            }
        }

        private void RequestRoute(HopOnRouteView item)
        {
            // The sheet holds a single confirm item whose command captures the tapped route and
            // starts DoRequestRoute.
            var items = new List<IBottomSheetItem>
            {
                new BottomSheetItem
                {
                    Title = AppResources.HopOn_Confirm_Request,
                    Command = new MvxCommand(async () => { await DoRequestRoute(item); })
                },
            };
            BottomSheetDialogService.ShowBottomSheet(items, cancelButtonText: AppResources.Cancel);
        }

        private async System.Threading.Tasks.Task DoRequestRoute(HopOnRouteView item)
        {
            try
            {
                // Returning here happens before IsBusy is set, so neither the busy reset nor the
                // reload below runs when offline.
                if (!await CheckConnection())
                    return;

                IsBusy = true;
                // The view item is mapped back to a domain route before sending.
                var hopOnRoute = item.ToEntity();
                await _requestHopOnRoutesApplicationService.ExecuteAsync(hopOnRoute);
                
                SnackBarService.ShowSnack(AppResources.HopOn_Request_Send, 
                    animationType: AnimationsEnum.SlideFromBottomToTop,
                    typeFaceStyle: TypeFaceStyleEnum.Bold
                );
            }
            catch
            {
                // The error is shown and swallowed, so the code below still clears IsBusy and
                // reloads.
                ShowGenericError();
            }

            IsBusy = false;
            // Reloading after success or failure lets the new request show up in HopRequestsList.
            await RefreshListAsync();
        }

        private async System.Threading.Tasks.Task RefreshListAsync()
        {
            IsRefreshing = true;
            await LoadListAsync();
            IsRefreshing = false;
        }

        private void UpdateTime()
        {
            // Ticks can arrive before the first load finishes or while nothing is listed; then
            // there is nothing to update.
            if(HopRoutesList == null || !HopRoutesList.Any())
                return;

            foreach (var hop in HopRoutesList)
            {
                // EndDate is computed from the clock on each read, so raising its change every
                // tick makes bound views re-read the countdown.
                hop.RaisePropertyChanged(nameof(hop.EndDate));
            }

            // Ended routes are collected into a list first so the collection is not modified while
            // the Where query is still enumerating it.
            var routesHasEnded = HopRoutesList.Where(hp => hp.HasEnded).ToList();

            if (!routesHasEnded.Any())
                return;

            // One ended route is removed with a single Remove; several go through RemoveItems in
            // one call.
            if(routesHasEnded.Count == 1)
                HopRoutesList.Remove(routesHasEnded.FirstOrDefault());
            else
                HopRoutesList.RemoveItems(routesHasEnded);
            
            // Only the routes list changes here, but both flags are recomputed.
            CheckListVisibilities();
        }

        private void CheckListVisibilities()
        {
            // Both lists must be non-null here, or Any throws.
            IsHopRoutesEmpty = !HopRoutesList.Any();
            IsHopRequestsEmpty = !HopRequestsList.Any();
        }
        
        private void BackAction()
        {
            // Disposing stops further ticks so UpdateTime no longer runs for a closed screen;
            // after the null assignment a repeated back action skips the dispose.
            _timer?.Dispose();
            _timer = null;
            NavigationService.Close(this);
        }
    }
}
