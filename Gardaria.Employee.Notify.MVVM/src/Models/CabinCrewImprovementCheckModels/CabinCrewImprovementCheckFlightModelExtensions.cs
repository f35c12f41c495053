/*
 * Converts flight entities into the editable flight model, and converts that model back into the
 * flight key used by the evaluation. Going to the model joins the flight number and leg code into
 * one text field. Going back splits that text again instead of reading the model's FlightNumber
 * and LegCode properties.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using WelsaLin.Domain.Flights.ValueObject.Base;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
    public static class CabinCrewImprovementCheckFlightModelExtensions
    {
        public static IEnumerable<CabinCrewImprovementCheckFlightModel> ToCabinCrewImprovementCheckFlightModels(
            this IEnumerable<FlightExtended> source)
        {
            // ToList builds each model once, so later enumeration returns the same instances and
            // edits made to them persist.
            return source.Select(ToCabinCrewImprovementCheckFlightModel).ToList();
        }

        public static CabinCrewImprovementCheckFlightModel ToCabinCrewImprovementCheckFlightModel(
            this FlightExtended source)
        {
            // Example: flight 1234 with leg code A gives the text 1234A. A null leg code
            // interpolates as empty, giving 1234.
            return new CabinCrewImprovementCheckFlightModel(source)
            {
                OperationDate = {Value = source.OperationDate},
                FlightNumberWithLegCode = {Value = $"{source.FlightNumber}{source.LegCode}"},
                Departure = {Value = source.Departure},
                FlightNumber = source.FlightNumber,
                LegCode = source.LegCode,
                CarrierId = source.Carrier.CarrierId
            };
        }

        public static FlightKey ToEntity(this CabinCrewImprovementCheckFlightModel model)
        {
            string flightNumberWithLegCode = model.FlightNumberWithLegCode.Value;
            // Example: "1234" parses whole, giving flight 1234 and an empty leg code. "1234A"
            // fails to parse, so the last character becomes the leg code and the rest, 1234, is
            // parsed. The operation date must be set, because its nullable value is read directly.
            var validFlightNumber = int.TryParse(flightNumberWithLegCode, out var flightNumber);
            flightNumber = validFlightNumber ? flightNumber : int.Parse(flightNumberWithLegCode.Substring(0, flightNumberWithLegCode.Length - 1));
            var legCode = validFlightNumber ? string.Empty : flightNumberWithLegCode.LastOrDefault().ToString();
            return new FlightKey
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
