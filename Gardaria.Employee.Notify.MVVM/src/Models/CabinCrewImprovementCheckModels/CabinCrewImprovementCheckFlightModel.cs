/*
 * Holds the editable flight of an improvement check as three validated fields: date, flight number
 * with leg code, and departure. It also keeps plain copies of the flight number, leg code and
 * carrier. The constructor creates empty validatable fields and keeps the source flight only to
 * list its crews and to pass on to clones; values are filled in by the conversion extensions.
 * AddRules attaches the checks, using a supplied airport list for the departure field. Validate
 * runs those rules, while IsValid and IsCompleted only read the current state.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.ViewModels;
using Gardaria.Employee.Notify.MVVM.Validation;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.MVVM.Validation.Reports.MocReport.ValidationRules;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Domain.Flights.ValueObject.Base;
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
    public class CabinCrewImprovementCheckFlightModel : MvxNotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// May be null. It is read only by GetCrews and handed unchanged to clones.
        /// </summary>
        private readonly FlightExtended _entity;
        private ObservableCollection<Airport> _airportsSuggestions;

        public CabinCrewImprovementCheckFlightModel(FlightExtended entity)
        {
            _entity = entity;
            OperationDate = new ValidatableObject<DateTime?>();
            Departure = new ValidatableObject<string>();
            FlightNumberWithLegCode = new ValidatableObject<string>();
        }

        public ObservableCollection<Airport> AirportsSuggestions
        {
            get => _airportsSuggestions;
            set => SetProperty(ref _airportsSuggestions, value);
        }

        public ValidatableObject<DateTime?> OperationDate { get; set; }

        public ValidatableObject<string> FlightNumberWithLegCode { get; set; }

        public ValidatableObject<string> Departure { get; set; }

        public short FlightNumber { get; set; }

        public string LegCode { get; set; }

        /// <summary>
        /// Stays 1 unless a caller or the conversion from a flight sets it.
        /// </summary>
        public int CarrierId { set; get; } = 1;

        public bool IsAdded { get; set; }

        /// <summary>
        /// Copies field values into new validatable objects, so the clone starts with no validation
        /// rules or airport suggestions; AddRules must be called
        /// again on it.
        /// </summary>
        public CabinCrewImprovementCheckFlightModel Clone()
        {
            return new CabinCrewImprovementCheckFlightModel(_entity)
            {
                Departure = {Value = Departure.Value},
                OperationDate = {Value = OperationDate.Value},
                FlightNumberWithLegCode = {Value = FlightNumberWithLegCode.Value},
                LegCode = LegCode,
                FlightNumber = FlightNumber,
                CarrierId = CarrierId,
                IsAdded = IsAdded,
            };
        }

        object ICloneable.Clone() => Clone();

        public bool Validate()
        {
            // Uses the non-short-circuit & so that every field is validated and shows its own
            // message, even after an earlier field fails.
            return OperationDate.Validate() & FlightNumberWithLegCode.Validate() & Departure.Validate();
        }

        public bool IsValid => OperationDate.IsValid && FlightNumberWithLegCode.IsValid && Departure.IsValid;

        public IEnumerable<CrewFlightDetail> GetCrews()
        {
            // Returns an empty sequence when there is no source flight or the flight has no crew
            // details.
            return _entity?.CrewDetails ?? Enumerable.Empty<CrewFlightDetail>();
        }

        /// <summary>
        /// Only checks that each field has a value. A filled field can still break its rules, which
        /// IsValid reports.
        /// </summary>
        public bool IsCompleted => OperationDate.Value != null
                && !string.IsNullOrEmpty(FlightNumberWithLegCode.Value)
                && !string.IsNullOrEmpty(Departure.Value);

        /// <summary>
        /// Each call appends rules, so calling it twice leaves every rule in place twice. The
        /// departure checks run in order: non-empty, then letters only, then the code must exist in
        /// the airports passed in.
        /// </summary>
        public void AddRules(IEnumerable<Airport> airports)
        {
            OperationDate.Validations.Add(new ObjectIsNotNullRule<DateTime?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });

            FlightNumberWithLegCode.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });

            FlightNumberWithLegCode.Validations.Add(new FlightNumberWithLegCodeRule
            {
                ValidationMessage = AppResources.FlightNumberAndLegcode_Invalid
            });

            Departure.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });

            Departure.Validations.Add(new OnlyAlphabetTextRule
            {
                ValidationMessage = AppResources.Report_Validation_Only_Alphabet
            });

            Departure.Validations.Add(new IataCodeExistRule<string>
            {
                ValidationMessage = AppResources.Report_Validation_Incorrect_Format,
                MasterAirportList = airports
            });
        }
    }
}
