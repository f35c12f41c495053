/*
 * Maps between domain flights and the flight form model. On the way in it joins flight number and
 * leg code into one editable text, and on the way out it splits that text back apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using WelsaLin.Domain.Flights.ValueObject.Base;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    public static class CabinAnnualRouteCheckFlightModelExtensions
    {
        /// <summary>
        /// Materialized with ToList, so repeated enumeration returns the same model instances
        /// instead of rebuilding them.
        /// </summary>
        public static IEnumerable<CabinAnnualRouteCheckFlightModel> ToCabinAnnualRouteCheckFlightModels(this IEnumerable<FlightExtended> source) => source.Select(ToCabinAnnualRouteCheckFlightModel).ToList();

        public static CabinAnnualRouteCheckFlightModel ToCabinAnnualRouteCheckFlightModel(this FlightExtended source)
            => new CabinAnnualRouteCheckFlightModel(source)
            {
                OperationDate = {Value = source.OperationDate},
                FlightNumberWithLegCode = {Value = $"{source.FlightNumber}{source.LegCode}"},
                Departure = {Value = source.Departure},
                FlightNumber = source.FlightNumber,
                LegCode = source.LegCode,
                CarrierId = source.Carrier.CarrierId
            };

        public static Flight ToEntity(this CabinAnnualRouteCheckFlightModel model)
        {
            // Number and leg code are parsed from the edited text, not taken from FlightNumber and
            // LegCode. "123" parses whole and gets an empty leg code. "123A" fails the first
            // parse, so its last character becomes the leg code and "123" is parsed. Text that is
            // not digits plus one trailing character makes int.Parse throw, and an empty operation
            // date throws on .Value.
            var flightDesignator = model.FlightNumberWithLegCode.Value;
            var flightNumberIsInteger = Int32.TryParse(flightDesignator, out var flightNumber);
            flightNumber = flightNumberIsInteger ? flightNumber : int.Parse(flightDesignator.Substring(0, flightDesignator.Length - 1));
            var legCode = flightNumberIsInteger ? string.Empty : flightDesignator.LastOrDefault().ToString();
            return new Flight
            {
                FlightNumber = flightNumber,
                OperationDate = model.OperationDate.Value.Value,
                Departure = model.Departure.Value,
                LegCode = legCode,
                CarrierId = model.CarrierId
            };
        }
    }
}
