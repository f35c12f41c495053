/*
 * Contract for choosing a flight between two airports, each given by IATA code and name, with a
 * bindable day strip, a flight list, an error flag and refresh, day and flight commands.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MvvmCross.Commands;
using Gardaria.Employee.Staff.MVVM.Models.Travels;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Base
{
    /// <summary>
    /// It has no access modifier, so the interface is internal and visible only inside this
    /// assembly.
    /// </summary>
    interface IBaseTravelsSelectFlightViewModel
    {
        string OriginAirportIata { get; }
        string OriginAirportName { get; }

        string DestinationAirportIata { get; }
        string DestinationAirportName { get; }

        ObservableCollection<SelectFlightDay> Days { get; }
        IEnumerable<SelectFlightItem> FlightList { get; }
        bool IsErrorLabelVisible { get; }

        public IMvxAsyncCommand CmdRefreshFlights { get; }
        public IMvxAsyncCommand<SelectFlightDay> CmdDaySelected { get; }
        public IMvxAsyncCommand<SelectFlightItem> CmdFlightSelected { get; }
    }
}
