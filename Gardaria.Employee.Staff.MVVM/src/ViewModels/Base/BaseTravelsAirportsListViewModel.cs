/*
 * Base class for airport-picker screens. It holds the airport list, filters it by the search box,
 * and hands the chosen airport to a subclass through OnSelectedAirport. Assigned lists lose the
 * blacklisted ids, and each read of AirportsList applies the search rules afresh. SearchText and
 * IsSearchBarFocused store their value and then re-raise AirportsList, IsEmty and
 * ErrorMessageDescription so the view reads them again. InitializeAsync clears the selection
 * without calling the subclass.
 */
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.MVVM.IViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Base
{
    public abstract class BaseTravelsAirportsListViewModel : BaseStaffViewModel, IBaseTravelsAirportsListViewModel
    {
        /// <summary>
        /// These ids are matched case-sensitively against each airport's Id whenever a list is
        /// assigned.
        /// </summary>
        protected readonly string[] _airportsBlackList = new string[] { "LON", "PAR", "MOW", "TCI" };

        protected IEnumerable<ResponseAirportsDto> _airportsList;
        protected IEnumerable<ResponseAirportsDto> _airportsListEmpty = new List<ResponseAirportsDto>();
        protected ResponseAirportsDto _selectedAirport;
        private string _errorMessageDescription = AppResources.Travels_Search_NotFound_Airport;

        protected bool _isSearchBarFocused;
        protected string _searchText;

        protected BaseTravelsAirportsListViewModel()
        {
        }

        public bool IsEmty
        {
            get
            {
                var travelsAirportsList = AirportsList;
                // A null list reports not empty. Only a loaded list with no items counts as empty,
                // such as a search that matches nothing or a focused search with blank text.
                return travelsAirportsList == null ? false : travelsAirportsList.Count() == 0;
            }
        }

        /// <inheritdoc cref="IBaseTravelsAirportsListViewModel.ErrorMessageDescription"/>
        public string ErrorMessageDescription
        {
            get { return _errorMessageDescription; }
            set { SetProperty(ref _errorMessageDescription, value); }
        }

        /// <inheritdoc cref="IBaseTravelsAirportsListViewModel.AirportsList"/>
        public IEnumerable<ResponseAirportsDto> AirportsList
        {
            get
            {
                // A focused search with blank text shows nothing until the user types. Any text
                // filters the list and sorts it by Name; otherwise the whole stored list is
                // returned.
                if (string.IsNullOrWhiteSpace(SearchText) && IsSearchBarFocused)
                {
                    return _airportsListEmpty;
                }

                if (!string.IsNullOrWhiteSpace(SearchText))
                {
                    // Both sides are lowercased and compared ignoring case and accents, so
                    // "malaga" matches a DisplayText of "Málaga". The query is lazy and runs again
                    // each time it is enumerated.
                    return _airportsList?.Where(a => ContainsWithDiacritics(a.DisplayText.ToLower(), SearchText.ToLower())).OrderBy(a => a.Name);
                }

                return _airportsList;
            }
            set
            {
                // The blacklist filter is also lazy, wrapping the given sequence, and a null list
                // stays null.
                SetProperty(ref _airportsList, value?.Where(a => !_airportsBlackList.Contains(a.Id)));
            }
        }


        /// <inheritdoc cref="IBaseTravelsAirportsListViewModel.SelectedAirport"/>
        public ResponseAirportsDto SelectedAirport
        {
            get
            {
                return _selectedAirport;
            }

            set
            {
                SetProperty(ref _selectedAirport, value);
                // A cleared selection stops here. Before IsIntialized is set the subclass is not
                // called either, so setting a value during setup has no side effect.
                if (value == null)
                {
                    return;
                }

                if (IsIntialized)
                {
                    OnSelectedAirport();
                }
            }
        }

        /// <inheritdoc cref="IBaseTravelsAirportsListViewModel.IsSearchBarFocused"/>
        public bool IsSearchBarFocused
        {
            get
            {
                return _isSearchBarFocused;
            }
            set
            {
                // The field is stored and the notices are raised even when the value is unchanged.
                _isSearchBarFocused = value;
                RaisePropertiesChanged(nameof(AirportsList), nameof(IsEmty), nameof(ErrorMessageDescription));
            }
        }

        /// <inheritdoc cref="IBaseTravelsAirportsListViewModel.SearchText"/>
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                _searchText = value;
                RaisePropertiesChanged(nameof(AirportsList), nameof(IsEmty), nameof(ErrorMessageDescription));
            }
        }


        /// <inheritdoc cref="IBaseTravelsAirportsListViewModel.CmdSelectAirport"/>
        public IMvxAsyncCommand CmdSelectAirport
        {
            // A new command is built on each read, and it cannot run while IsBusy is true.
            get =>
              new MvxAsyncCommand(OnSelectedAirport, () => !IsBusy);
        }

        public override Task InitializeAsync()
        {
            SelectedAirport = null;
            return Task.CompletedTask;
        }

        /// <inheritdoc cref="IBaseTravelsAirportsListViewModel.OnSelectedAirport"/>
        protected abstract Task OnSelectedAirport();

        /// <inheritdoc cref="IBaseTravelsAirportsListViewModel.ContainsWithDiacritics"/>
        public bool ContainsWithDiacritics(string source, string value)
        {
            // IndexOf with IgnoreNonSpace skips accent marks and returns -1 only when no match
            // exists.
            int resultado = CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, value, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace);
            return resultado != -1;
        }
    }
}
