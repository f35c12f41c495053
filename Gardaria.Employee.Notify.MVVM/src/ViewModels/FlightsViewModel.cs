/*
 * Loads and shows a list of flights, either every flight for FlightDate or, once a filter type
 * other than index 0 is picked, the flights matched by a FlightFilter. Setting FilterSelectedIndex
 * writes the type into the shared filter, switches the filter entry's visibility and the picker's
 * column span, and raises notifications for the entry limits that are read back from the filter.
 * Startup, the search command and pull-to-refresh all call LoadFlightsAsync, and each wraps it in
 * its own busy or refreshing flag and sends exceptions to ProcessException. Tapping a flight opens
 * a three-button dialog; its first two buttons store the flight in Utils.Utils.Flight and then
 * navigate to the crew view or the trip detail view.
 */
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.DL.Filters;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.IViewModels;
using Gardaria.Employee.Notify.MVVM.Utils;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using System.Linq;
using Gardaria.Employee.MVVM.ViewModels.Base;
using System.Threading.Tasks;
using Xamarin.Forms;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{

    public class FlightsViewModel : BaseDropDownViewModel, IFlightsViewModel
    {
        #region Var declaration

        private readonly IManagementFlights _managementFlights;
        private readonly IMessagingCenterService _messaging;        
        private string _isBusyText;
                
        private string _entryFilterText;
        private Keyboard _filterKeyPad = Keyboard.Text;
        /// <summary>
        /// Backing list for FlightList. Each load replaces the whole collection rather than editing
        /// it in place.
        /// </summary>
        private ObservableCollection<FlightExtended> _flightList;
        private DateTime _flightDate = DateTime.Now;
        private int _filterSelectedIndex;
        /// <summary>
        /// Keeps the previously selected index so that Get_filter_mask can change the typed text
        /// when the filter type changes.
        /// </summary>
        private int _oldFilterSelectedIndex;
        private int _colSpanPicker;
        private bool _showFilter;


        /// <summary>
        /// Shared query state. The setters below write date, type and text into it, and
        /// LoadFlightsAsync passes it to GetAsync.
        /// </summary>
        public readonly FlightFilter filter;

        #endregion

        #region Binding

        public string IsBusyText
        {
            get { return _isBusyText; }
            set
            {
                _isBusyText = value;
                RaisePropertyChanged(() => IsBusyText);
            }
        }

        public Keyboard KeyboardType { get; set; } = Keyboard.Numeric;

        public ObservableCollection<FlightExtended> FlightList
        {
            get => _flightList;
            private set => SetProperty(ref _flightList, value);
        }

        /// <summary>
        /// These values are computed from the filter on every read and raise no notifications of
        /// their own, so the FilterSelectedIndex setter raises them after each change.
        /// </summary>
        public int EntryLength => filter.GetFilterMaxlength(_filterSelectedIndex);

        public bool EntryCheckNumber => filter.GetFilterCheckNumber(_filterSelectedIndex);

        public bool EntryCheckLicensePlate => filter.GetFilterCheckLicensePlate(_filterSelectedIndex);


        public bool ShowFilter
        {
            get => _showFilter;
            set
            {
                _showFilter = value;
                RaisePropertyChanged(() => ShowFilter);
            }
        }

        public int ColSpanPicker
        {
            get => _colSpanPicker;
            set
            {
                _colSpanPicker = value;
                RaisePropertyChanged(() => ColSpanPicker);
            }
        }

        public DateTime FlightDate
        {
            get
            {
                return _flightDate;
            }

            set
            {
                _flightDate = value;
                // The constructor sets FlightDate before it creates filter, so that first
                // assignment skips the filter. The filter's own date is set only by later
                // assignments.
                if (filter != null) filter.FlightDate = value;
                RaisePropertyChanged(() => FlightDate);
            }
        }

        public int FilterSelectedIndex
        {
            get => _filterSelectedIndex;
            set
            {
                // Selecting the same index again raises no notifications and does not recompute
                // the mask.
                if (_filterSelectedIndex == value) return;
                _oldFilterSelectedIndex = _filterSelectedIndex;
                _filterSelectedIndex = value;
                // Index 0 means no filter. The text entry is hidden and the picker spans both
                // columns; any other index shows the entry and gives the picker one column.
                if (_filterSelectedIndex == 0)
                {
                    ShowFilter = false;
                    ColSpanPicker = 2;
                }
                else
                {
                    ShowFilter = true;
                    ColSpanPicker = 1;
                }

                // Only a real filter type, meaning index greater than 0, is written into the
                // filter and changes the keypad.
                if (filter != null && _filterSelectedIndex > 0)
                {
                    filter.FilterType = _filterSelectedIndex;
                    switch (filter.Get_filter_keywords(_filterSelectedIndex))
                    {
                        case "Text":
                            FilterKeyPad = Keyboard.Text;
                            break;
                        case "Numeric":
                            FilterKeyPad = Keyboard.Text;
                            break;
                        default:
                            FilterKeyPad = Keyboard.Text;
                            break;
                    }
                }

                RaisePropertyChanged(() => EntryLength);
                RaisePropertyChanged(() => EntryCheckLicensePlate);
                RaisePropertyChanged(() => EntryCheckNumber);
                RaisePropertyChanged(() => FilterPlaceHolder);
                RaisePropertyChanged(() => UpdateFilter);
                RaisePropertyChanged(() => ColSpanPicker);

                // Runs after the notifications and uses the new index, the old index and the
                // current text. The result goes through the UpdateFilter setter, which also writes
                // filter.Filter. When the new index is 0, that setter returns early, so the text
                // stays as it was.
                UpdateFilter = filter.Get_filter_mask(_filterSelectedIndex, _oldFilterSelectedIndex, UpdateFilter);
            }
        }

        public List<string> Filter => filter.Get_filter_values();

        public List<string> FilterPlaceholder => filter.Get_filter_placeholder();

        public string UpdateFilter
        {
            get => _entryFilterText;
            set
            {
                // Text is ignored while no filter type is chosen, for example at index 0.
                if (_filterSelectedIndex <= 0) return;
                if (filter != null) filter.Filter = value;
                _entryFilterText = value;
                RaisePropertyChanged(() => UpdateFilter);
            }
        }

        public Keyboard FilterKeyPad
        {
            get => _filterKeyPad;
            set
            {
                _filterKeyPad = value;
                RaisePropertyChanged(() => FilterKeyPad);
            }
        }

        /// <summary>
        /// Reads the placeholder list at the current index, so the list needs an entry for every
        /// index, including 0.
        /// </summary>
        public string FilterPlaceHolder => FilterPlaceholder[_filterSelectedIndex];

        public string FontSizeNumber => filter.GetFilterTextSize(_filterSelectedIndex);

        #endregion

        #region Commands

        /// <summary>
        /// Each read of a command property builds a new command instance.
        /// </summary>
        public MvxAsyncCommand<FlightExtended> ItemTappedCommand => new MvxAsyncCommand<FlightExtended>(GoToDetailAsync);

        public IMvxAsyncCommand SearchFlightsCommand => new MvxAsyncCommand(SearchFlightsAsync);

        public IMvxAsyncCommand RefreshFlightsCommand => new MvxAsyncCommand(RefreshFlightsAsync);

        #endregion

        #region Constructor
        public FlightsViewModel(
            IManagementFlights managementFlights,
            IMessagingCenterService messaging
        )
        {
            _managementFlights = managementFlights;
            _messaging = messaging;

            // Runs while filter is still null; see the FlightDate setter.
            FlightDate = DateTime.Now;


            filter = new FlightFilter();
            

            _flightList = new ObservableCollection<FlightExtended>();
            _colSpanPicker = 2;
            IsBusyText = AppResources.Flights_Working_Label;
        }
        #endregion

        #region Public Methods

        public override async Task InitializeAsync()
        {
            // IsBusy is cleared in finally, so the busy state ends even when loading throws.
            IsBusy = true;
            try
            {
                await LoadFlightsAsync();
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion

        #region Commands
        private async Task LoadFlightsAsync()
        {
            // When offline, the method returns without touching FlightList. The earlier results
            // stay on screen and no alert is shown.
            if (!(ConnectionService.IsConnected()))
            {
                return;
            }

            // With a filter type chosen, the query uses the whole filter: type, text and date.
            // Otherwise it queries by FlightDate alone. The private FlightList setter raises the
            // change through SetProperty.
            FlightList = _filterSelectedIndex > 0 ? (await _managementFlights.GetAsync(filter)).ToObservableCollection() : (await _managementFlights.GetFlightByDateAsync(FlightDate)).ToObservableCollection();

            // Checks the backing field, which the line above has just replaced.
            if (!_flightList.Any())
            {
                // The alert is sent to the main thread because this code may continue after an
                // await on another thread.
                InvokeOnMainThread(() =>
                {
                    MessageService.ShowAlert(AppResources.FlightList_NOFLIGHT_RESULTS);

                });
            }

        }

        /// <summary>
        /// Same load as SearchFlightsAsync, but it sets IsRefreshing instead of IsBusy, so only the
        /// refresh state changes.
        /// </summary>
        private async Task RefreshFlightsAsync()
        {
            IsRefreshing = true;
            try
            {
                await LoadFlightsAsync();
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        private async Task SearchFlightsAsync()
        {
            IsBusy = true;
            try
            {
                await LoadFlightsAsync();
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Builds four parallel lists in which position i describes button i: crew detail, trip
        /// detail, then cancel.
        /// </summary>
        private async Task GoToDetailAsync(FlightExtended selectedFlightItem)
        {
            var buttonActions = new List<Action>();
            var buttonTexts = new List<string>();
            var buttonColors = new List<string>();
            var textColors = new List<string>();

            buttonActions.Add(async () =>
            {
                try
                {
                    if (selectedFlightItem != null)
                    {
                        // The flight is handed over through a static field before navigating,
                        // because Navigate is called here with no parameter.
                        Utils.Utils.Flight = selectedFlightItem;
                        await NavigationService.Navigate<FlightListCrewViewModel>();
                    }
                    else
                    {
                        // With no tapped item, an "Error" message is sent through the messaging
                        // service instead of navigating.
                        _messaging.Send<FlightsViewModel>(this, "Error");
                    }

                }
                catch (Exception ex)
                {

                    this.ProcessException(ex);
                }
            });
            buttonActions.Add(async () =>
            {
                try
                {
                    if (selectedFlightItem != null)
                    {
                        Utils.Utils.Flight = selectedFlightItem;
                        await NavigationService.Navigate<FlightListTripDetailViewModel>();
                    }
                    else
                    {
                        _messaging.Send<FlightsViewModel>(this, "Error");
                    }

                }
                catch (Exception ex)
                {
                    this.ProcessException(ex);
                }
            });

            // Cancel does nothing. It is added so that there are three actions to match the three
            // texts.
            buttonActions.Add(() => { });

            buttonTexts.Add(AppResources.Message_Flights_CrewDetail);
            buttonTexts.Add(AppResources.Message_Flights_TripDetail);
            buttonTexts.Add(AppResources.Popup_Exit_CancelButton);

            // Button colors and text colors follow the same order as buttonTexts.
            buttonColors.Add("#ffcc00");
            buttonColors.Add("#ffcc00");
            buttonColors.Add("#454545");

            textColors.Add("#333333");
            textColors.Add("#333333");
            textColors.Add("#ffffff");

            // MessageService shows the dialog with these lists and runs the action of the chosen
            // button.
            await MessageService.ShowButtonsDialog(buttonTexts, buttonActions, buttonColors, textColors, "Selecciona: ");

        }
        #endregion
    }
}
