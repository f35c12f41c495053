/*
 * Runs the travels home screen. It reads stored preferences to decide which standby and request
 * options are open, and gives one command per option that navigates to the matching screen.
 * InitializeAsync only starts DoLoadData through an MvxNotifyTask, so the four CanGo flags stay
 * false until that load runs. Each command's can-execute check reads IsBusy and one of those
 * flags. Each handler then checks IsBusy and CanPerformApiOperation again before navigating.
 */
using System;
using System.Threading.Tasks;
using FluentDateTime;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.MVVM.ViewModels.Zed;
using Xamarin.Essentials;
namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels
{
    public class MainTravelsViewModel : BaseStaffViewModel, IMainTravelsViewModel
    {
        #region Private variables
        #endregion
        #region Public Variables
        private bool _canGoPriorityStandbys = false;
        public bool CanGoPriorityStandbys
        {
            get => _canGoPriorityStandbys;
            set => SetProperty(ref _canGoPriorityStandbys, value);
        }
        private bool _canGoStandardStandbys = false;
        public bool CanGoStandardStandbys
        {
            get => _canGoStandardStandbys;
            set => SetProperty(ref _canGoStandardStandbys, value);
        }
        private bool _canGoServiceFlights = false;
        public bool CanGoServiceFlights
        {
            get => _canGoServiceFlights;
            set => SetProperty(ref _canGoServiceFlights, value);
        }
        private bool _canGoZedRequests = false;
        public bool CanGoZedRequests
        {
            get => _canGoZedRequests;
            set => SetProperty(ref _canGoZedRequests, value);
        }
        #endregion
        #region Commands
        /// <summary>
        /// Priority and standard standbys both run GoRequestStandby; the bool becomes IsPrioritary
        /// on the request model passed to the search screen.
        /// </summary>
        public IMvxAsyncCommand CmdGoRequestPrioritaryStandby => new MvxAsyncCommand(() => GoRequestStandby(true), () => !IsBusy && CanGoPriorityStandbys);
        public IMvxAsyncCommand CmdGoRequestStandby => new MvxAsyncCommand(() => GoRequestStandby(false), () => !IsBusy && CanGoStandardStandbys);
        public IMvxAsyncCommand CmdGoRequestServiceFlight => new MvxAsyncCommand(GoRequestServiceFlight, () => !IsBusy && CanGoServiceFlights);
        public IMvxAsyncCommand CmdGoRequestZEDFligh => new MvxAsyncCommand(GoRequestZEDFligh, () => !IsBusy && CanGoZedRequests);
        public IMvxAsyncCommand CmdGoBooking => new MvxAsyncCommand(GoBooking, () => !IsBusy);

        #endregion

        #region Tasks

        /// <summary>
        /// Exposes the running load so the view can bind to its state; it is null until
        /// InitializeAsync runs.
        /// </summary>
        public MvxNotifyTask LoadMainData { get; set; }

        public override Task InitializeAsync()
        {
            LoadMainData = MvxNotifyTask.Create(DoLoadData);
            return Task.CompletedTask;
        }
        public async Task DoLoadData()
        {
            await TryRun(async () =>
            {
                // Preferences.Get returns the given default when a key is missing, so with nothing
                // stored every option stays closed. Standard standbys open either with a positive
                // count or when IsPiloto is stored as true; for example, a count of 0 with
                // IsPiloto true gives true.
                CanGoPriorityStandbys = Preferences.Get("AvailableStandByPositive", 0) > 0;
                CanGoStandardStandbys = Preferences.Get("AvailableStandBy", 0) > 0 || Preferences.Get("IsPiloto", false);
                // Fixed to false here, so the service-flight command cannot execute after loading.
                CanGoServiceFlights = false;
                CanGoZedRequests = Preferences.Get("IsAcuerdosZedEnabled", false);

                await Task.FromResult(0);
                return;
            });
        }

        protected virtual async Task GoRequestStandby(bool prioritaryStandby)
        {

            // Returns before navigating when busy or when the base API check fails; the true
            // argument is passed as is to that check.
            if (IsBusy || !CanPerformApiOperation(true))
            {
                await Task.FromResult(true);
                return;
            }

            var standByModel = new StandbyRequestBuilderModel
            {
                IsPrioritary = prioritaryStandby,
            };
            // Navigation is awaited before the analytics event, so tracking runs afterwards,
            // inside TryRun with hasBusy set.
            await _navigationService.Navigate<TravelsSearchFlightViewModel, StandbyRequestBuilderModel>(standByModel);

            await TryRun(async () =>
            {

                _managementStaffAnalytics.TrackStandbyPurchaseBegin(UserName);
                await Task.FromResult(0);
                return;
            }, hasBusy: true);

        }
        /// <summary>
        /// Does nothing and completes at once.
        /// </summary>
        protected virtual Task GoRequestServiceFlight()
        {
            return Task.FromResult(true);
        }
        protected virtual Task GoRequestZEDFligh()
        {
            if (IsBusy || !CanPerformApiOperation(true))
            {
                return Task.FromResult(true);
            }

            return _navigationService.Navigate<ZedAccessViewModel>();
        }
        protected virtual Task GoBooking()
        {
            if (IsBusy || !CanPerformApiOperation(true))
            {
                return Task.FromResult(true);
            }

            return _navigationService.Navigate<BookingListViewModel>();
        }
        #endregion
    }
}
