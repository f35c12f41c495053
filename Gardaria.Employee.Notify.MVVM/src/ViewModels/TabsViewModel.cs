/*
 * Hosts the five tab view models of the main screen, which arrive through the constructor. It
 * initializes them only on the first InitializeAsync call, however often that call repeats. A back
 * press on the main page asks for confirmation before the app is closed through an optional close
 * service. The scheduler-tab action shows a snack reminding the user to update, with a link back
 * to the calendar. The snack appears only while the connection service reports the Notify API as
 * visible and at most once every five minutes.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.Notify.MVVM.IViewModels;
using Gardaria.Employee.Notify.MVVM.IViewModels.Calendar;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    public class TabsViewModel : BaseNotifyViewModel, ITabsViewModel
    {
        private ICalendarViewModel _calendarViewModel;
        private IProceduresViewModel _proceduresViewModel;
        private ISharedSchedulerViewModel _sharedSchedulerViewModel;
        private IFlightsViewModel _flightsViewModel;
        private IMoreOptionsTabViewModel _moreOptionsTabViewModel;
        private Action _schedulerTabSelectedAction;
        /// <summary>
        /// Holds the time of the last reminder snack. It starts at construction time, so no snack
        /// appears in the first five minutes after creation.
        /// </summary>
        private DateTime _timeToSchedulerTabSelectedAction;
        private bool _isViewModelInitialized;

        #region ---------- Properties -------------

        public ICalendarViewModel CalendarViewModel
        {
            get => _calendarViewModel;
            set => SetProperty(ref _calendarViewModel, value);
        }

        public IProceduresViewModel ProceduresViewModel
        {
            get => _proceduresViewModel;
            set => SetProperty(ref _proceduresViewModel, value);
        }

        public ISharedSchedulerViewModel SharedSchedulerViewModel
        {
            get => _sharedSchedulerViewModel;
            set => SetProperty(ref _sharedSchedulerViewModel, value);
        }

        public IFlightsViewModel FlightsViewModel
        {
            get => _flightsViewModel;
            set => SetProperty(ref _flightsViewModel, value);
        }

        public IMoreOptionsTabViewModel MoreOptionsTabViewModel
        {
            get => _moreOptionsTabViewModel;
            set => SetProperty(ref _moreOptionsTabViewModel, value);
        }

        public Action SchedulerTabSelectedAction
        {
            get => _schedulerTabSelectedAction;
            set => SetProperty(ref _schedulerTabSelectedAction, value);
        }
        #endregion

        public TabsViewModel(
            ICalendarViewModel calendarViewModel,
            IProceduresViewModel proceduresViewModel,
            IFlightsViewModel flightsViewModel,
            ISharedSchedulerViewModel sharedSchedulerViewModel,
            IMoreOptionsTabViewModel moreOptionsTabViewModel)
        {
            _calendarViewModel = calendarViewModel;
            _proceduresViewModel = proceduresViewModel;
            _flightsViewModel = flightsViewModel;
            _sharedSchedulerViewModel = sharedSchedulerViewModel;
            _moreOptionsTabViewModel = moreOptionsTabViewModel;
            SchedulerTabSelectedAction = SchedulerTabSelected;
            _timeToSchedulerTabSelectedAction = DateTime.Now;
        }

        public override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // The base initialization runs on every call, but the tabs are initialized only on the
            // first. The flag is set before InitializeViewModelTabs, so later calls skip the tabs
            // even if that method throws.
            if (_isViewModelInitialized)
            {
                return;
            }

            _isViewModelInitialized = true;

            InitializeViewModelTabs();
        }

        /// <summary>
        /// Calls Initialize on the five tabs in a fixed order. A direct call to this public method
        /// bypasses the once-only flag.
        /// </summary>
        public void InitializeViewModelTabs()
        {
            CalendarViewModel.Initialize();
            ProceduresViewModel.Initialize();
            FlightsViewModel.Initialize();
            SharedSchedulerViewModel.Initialize();
            MoreOptionsTabViewModel.Initialize();
        }

        public bool MainPageBackButtonPressed()
        {
            try
            {
                // TryResolve leaves service null when nothing is registered, and the ?. in the
                // confirm action then makes exiting do nothing.
                Mvx.IoCProvider.TryResolve(out ICloseApplicationService service);
                _messageService.ShowConfirmation(
                    AppResources.CloseApp_Popup_Title,
                    string.Empty,
                    AppResources.Popup_Exit_ExitButton,
                    null,
                    AppResources.Popup_Exit_CancelButton,
                    () =>
                    {
                        service?.CloseApp();
                    }
                );
                // Returns true once ShowConfirmation returns, marking the back press as handled.
                // It returns false only when showing the confirmation threw.
                return true;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            return false;
        }

        private async void SchedulerTabSelected()
        {
            var apiNotifyVisilbe = await _connectionService.IsApiNotifyVisible();

            // Nothing happens unless the connection service reports the Notify API as visible.
            if (!apiNotifyVisilbe)
            {
                return;
            }

            // The timestamp moves only when a snack is shown. With the last snack at 10:00, a
            // selection at 10:04 returns here, while one at 10:06 shows the snack and resets the
            // time to 10:06.
            if (_timeToSchedulerTabSelectedAction.AddMinutes(5) > DateTime.Now)
            {
                return;
            }

            _timeToSchedulerTabSelectedAction = DateTime.Now;

            // The snack's action pops the navigation stack back to CalendarViewModel.
            _snackBarService.ShowSnack(AppResources.RememberUpdate, 5000, async () =>
            {
                await _navigationService.PopToViewModel<CalendarViewModel>();
            }, "Actualizar");
        }
    }
}
