/*
 * Contract for an airport picker with bound search text, a focus flag and a list of airport
 * response DTOs. CmdSelectAirport takes no parameter, so a selection can only reach it through the
 * settable SelectedAirport.
 */
using System.Collections.Generic;
using MvvmCross.Commands;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Base
{
    public interface IBaseTravelsAirportsListViewModel
    {
        public string SearchText { get; set; }
        public bool IsSearchBarFocused { get; set; }
        public IEnumerable<ResponseAirportsDto> AirportsList { get; set; }
        public ResponseAirportsDto SelectedAirport { get; set; }
        public IMvxAsyncCommand CmdSelectAirport { get; }
    }
}
