/*
 * Shows the crew of the flight held in the shared Utils.Flight and lets the user email or call the
 * captain. The constructor copies that flight and its display fields. InitializeAsync and
 * RefreshCommand both load the crew through GetFlightsAsync, which also stores the captain's email
 * and phone and enables each button only when its value is not blank. The email and call commands
 * open a mailto or tel URI and set ChangeBackColor to mark the pressed button. DelayActionAsync
 * resets it to 0 after 100 ms.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    using MvvmCross.Commands;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Gardaria.Employee.Notify.BL.IManagement;
    using Gardaria.Employee.Notify.Entities.DataModel;
    using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;
    using Gardaria.Employee.Notify.Entities.DataModel.Old;
    using Gardaria.Employee.Notify.MVVM.IViewModels;
    using Gardaria.Employee.Notify.Resources;
    using Xamarin.Forms;

    public class FlightListCrewViewModel : FlightListBaseViewModel, IFlightListCrewViewModel
    {
        private bool _btnEmailEnabled;
        private bool _btnTelEnabled;
        private int _selectedIndex;

        private readonly IManagementFlights _managementFlights;
        private ObservableCollection<Crew> _flightListCrew;

        public FlightListCrewViewModel(
            IManagementFlights managementFlights)
        {
            // Read at construction, so Utils.Flight must be set before this view model is created.
            // A null ScheduledTimeOfDeparture leaves FlightDate null.
            FlightExtended flight = Gardaria.Employee.Notify.MVVM.Utils.Utils.Flight;

            _managementFlights = managementFlights;
            FlightListCrew = new ObservableCollection<Crew>();
            Flight = flight;
            FlightDate = flight.ScheduledTimeOfDeparture?.ToString(AppResources.DateEuropeanFormat);
            DepartureLocation = flight.Departure;
            // MenuTitle raises no change notification, so it keeps the value built here.
            MenuTitle = $"{AppResources.FlightListCrew_FlightCrew} {Flight.FlightNumber}";

            // Commands
            CmdSendEmail = new Command(SendEmail);
            CmdCallCP = new Command(CallCaptain);
        }

        #region Properties

        public MvxAsyncCommand RefreshCommand => new MvxAsyncCommand(RefreshAsync);

        public FlightExtended Flight { get; set; }

        public string MenuTitle { get; set; }

        public ObservableCollection<Crew> FlightListCrew
        {
            get => _flightListCrew;
            set => SetProperty(ref _flightListCrew, value);
        }

        private Command _cmdFlightsCrewList
        {
            get;
        }

        public Command CmdFlightsCrewList
        {
            get { return _cmdFlightsCrewList; }
        }

        /// <summary>
        /// Holds which button is highlighted: 1 after email, 2 after call and 0 when idle. It
        /// notifies only when the value actually changes.
        /// </summary>
        public int ChangeBackColor
        {
            get => _selectedIndex;

            set
            {
                if (value != _selectedIndex)
                {
                    _selectedIndex = value;
                    RaisePropertyChanged(nameof(ChangeBackColor));
                }
            }
        }

        public ICommand CmdSendEmail { get; }

        public ICommand CmdCallCP { get; }

        public bool BtnEmailEnabled
        {
            get { return _btnEmailEnabled; }
            set
            {
                _btnEmailEnabled = value;
                RaisePropertyChanged(nameof(BtnEmailEnabled));
            }
        }

        public bool BtnTelEnabled
        {
            get { return _btnTelEnabled; }
            set
            {
                _btnTelEnabled = value;
                RaisePropertyChanged(nameof(BtnTelEnabled));
            }
        }

        /// <summary>
        /// Captain contacts are kept across loads; they are overwritten only by non-empty values
        /// from a later crew list.
        /// </summary>
        private string CP_email { get; set; }

        private string CP_tel { get; set; }

        #endregion Properties

        #region Lifecycle

        /// <summary>
        /// Exceptions from the load go to ProcessException, and IsBusy is cleared in every case.
        /// </summary>
        public override async Task InitializeAsync()
        {
            IsBusy = true;
            try
            {
                await GetFlightsAsync();
            }
            catch (Exception e)
            {
                ProcessException(e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion Lifecycle

        #region Methods

        /// <summary>
        /// Same shape as InitializeAsync, but toggles IsRefreshing instead of IsBusy.
        /// </summary>
        public async Task RefreshAsync()
        {
            IsRefreshing = true;
            try
            {
                await GetFlightsAsync();
            }
            catch (Exception e)
            {
                ProcessException(e);
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        private async Task GetFlightsAsync()
        {
            // Loads only for a flight with a positive number. Otherwise, or when the crew list is
            // null or empty, an alert shows the no-crews text, a colon and the flight number.
            if (Flight != null && Flight.FlightNumber > 0)
            {
                FlightCrew crewlist = await _managementFlights.GetFlightCrewsAsync(Flight);
                if (crewlist != null && crewlist.Crews.Any())
                {
                    // Replacing the whole collection raises one property change rather than one
                    // per added item.
                    FlightListCrew = new ObservableCollection<Crew>(crewlist.Crews);

                    if (!string.IsNullOrEmpty(crewlist.PilotEmail))
                    {
                        CP_email = crewlist.PilotEmail;
                    }

                    if (!string.IsNullOrEmpty(crewlist.PilotPhoneNumber))
                    {
                        CP_tel = crewlist.PilotPhoneNumber;
                    }
                    // Both buttons start enabled and are disabled when their contact is empty or
                    // whitespace; a phone of " " disables the call button.
                    BtnEmailEnabled = true;
                    BtnTelEnabled = true;
                    if (string.IsNullOrEmpty(CP_email) || string.IsNullOrWhiteSpace(CP_email))
                    {
                        BtnEmailEnabled = false;
                    }
                    if (string.IsNullOrEmpty(CP_tel) || string.IsNullOrWhiteSpace(CP_tel))
                    {
                        BtnTelEnabled = false;
                    }
                }
                else
                {
                    await MessageService.ShowAlert($"{AppResources.FlightList_NOCREWS}:{Flight.FlightNumber}");
                }
            }
            else
            {
                await MessageService.ShowAlert($"{AppResources.FlightList_NOCREWS}:{Flight.FlightNumber}");
            }
        }

        private void SendEmail(object s)
        {
            ChangeBackColor = 1;
            // Opens the platform handler for mailto with the captain's stored address as
            // recipient.
            Device.OpenUri(new Uri($"mailto:{CP_email}"));
            // Not awaited, so SendEmail returns at once and the highlight clears about 100 ms
            // later.
            DelayActionAsync(100);
        }

        private void CallCaptain(object s)
        {
            ChangeBackColor = 2;
            Device.OpenUri(new Uri($"tel:{CP_tel}"));
            DelayActionAsync(100);
        }

        /// <summary>
        /// Resets the button highlight after the given delay in milliseconds; with 100 the pressed
        /// state shows for a tenth of a second.
        /// </summary>
        public async Task DelayActionAsync(int delay)
        {
            await Task.Delay(delay);
            ChangeBackColor = 0;
        }

        #endregion Methods
    }
}
