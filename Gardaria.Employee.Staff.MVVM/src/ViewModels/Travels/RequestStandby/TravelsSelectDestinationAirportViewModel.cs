/*
 * Lists the airports reachable from a given origin and returns the chosen pair to the search
 * screen. Prepare records the origin and adds this view model to the shared navigation stack. The
 * background load fetches the reachable airports sorted by name and picks an error text by whether
 * any came back. Picking an airport builds a TravelsSelectAirportResponse of origin and
 * destination and closes the whole stack with it. DoCloseAsync, guarded by _closed, removes this
 * entry and closes with a null result.
 */
using MvvmCross;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    public class TravelsSelectDestinationAirportViewModel
        : BaseTravelsAirportsListViewModel, IMvxViewModel<ResponseAirportsDto, TravelsSelectAirportResponse>
    {
        private readonly IManagementTravels _managementTravels;

        private ResponseAirportsDto _inputParameter;
        protected bool _closed;

        public MvxNotifyTask LoadDataTask
        {
            get; set;
        }

        public TravelsSelectDestinationAirportViewModel()
        {
            _managementTravels = Mvx.IoCProvider.Resolve<IManagementTravels>();
        }

        public void Prepare(ResponseAirportsDto parameter)
        {
            (OriginDestinationModel.NavigationStack as List<IMvxViewModel>).Add(this);
            _inputParameter = parameter;
        }

        public override Task InitializeAsync()
        {
            LoadDataTask = MvxNotifyTask.Create(TryLoadData);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The base is always told the view is not finishing, whatever value is passed in.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(false);
        }

        /// <summary>
        /// A null selection is ignored and the screen stays open.
        /// </summary>
        public async Task Close(ResponseAirportsDto result)
        {
            if (result == null)
            {
                return;
            }

            var selectedAirports = new TravelsSelectAirportResponse
            {
                OriginAirport = _inputParameter,
                DestinationAirport = result
            };

            // Closing the whole stack delivers the same response to the screen that opened the
            // pickers.
            await CloseViewModelsStack(OriginDestinationModel.NavigationStack, selectedAirports);
        }

        protected override async System.Threading.Tasks.Task OnSelectedAirport()
        {
            await Close(SelectedAirport);
        }

        private async Task TryLoadData()
        {
            if (!CanPerformApiOperation())
            {
                return;
            }

            await TryRun(async () =>
            {
                var response = await _managementTravels.GetAirports(_inputParameter);
                // A non-empty response selects the destination-not-found text, and an empty one
                // selects the search-not-found text.
                ErrorMessageDescription = response.Any() ? AppResources.Travels_NotFound_Destination_Airport : AppResources.Travels_Search_NotFound_Airport;
                AirportsList = response.OrderBy(a => a.Name);
                // IsEmty is raised with the list so the empty-state view follows the new data.
                RaisePropertiesChanged(nameof(AirportsList), nameof(IsEmty), nameof(ErrorMessageDescription));
            });
        }

        protected override async System.Threading.Tasks.Task DoCloseAsync()
        {
            // _closed makes a repeated close a no-op, so the stack entry is removed once and the
            // null result, which the search screen treats as no change, is sent once.
            if (!_closed)
            {
                _closed = true;
                (OriginDestinationModel.NavigationStack as List<IMvxViewModel>).Remove(this);
                await _navigationService.Close<TravelsSelectAirportResponse>(this, null);
            }
        }
    }
}
