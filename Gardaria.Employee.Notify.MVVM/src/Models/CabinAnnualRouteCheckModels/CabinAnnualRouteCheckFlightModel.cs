/*
 * Holds the editable flight details of a route check form: the operation date, the combined flight
 * number and leg code, and the departure airport, each wrapped for validation. Rules are attached
 * afterwards through AddRules, which also receives the airport list used for the departure check.
 * Validate and IsValid combine the results of the three fields. The source flight given to the
 * constructor is kept only to list its crews and to seed clones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Validation;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.MVVM.Validation;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Domain.Flights.ValueObject.Base;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    public class CabinAnnualRouteCheckFlightModel : MvxNotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Defaults to 1 until the extension mapping copies the carrier from a source flight.
        /// </summary>
        public int CarrierId { set; get; } = 1;
        
        /// <summary>
        /// The clone shares the source flight reference. It gets fresh validatable fields from the
        /// constructor and copies only their values into them, so rules added by AddRules and the
        /// airport suggestions are not carried over.
        /// </summary>
        public CabinAnnualRouteCheckFlightModel Clone() => new CabinAnnualRouteCheckFlightModel(_entity)
        {
            Departure = {Value = Departure.Value},
            OperationDate = {Value = OperationDate.Value},
            FlightNumberWithLegCode = {Value = FlightNumberWithLegCode.Value},
            LegCode = LegCode,
            FlightNumber = FlightNumber,
            IsAdded = IsAdded,
            CarrierId = CarrierId
        };

        object ICloneable.Clone() => Clone();
        
        readonly FlightExtended _entity;
        ObservableCollection<Airport> _airportsSuggestions;
        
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
        public bool IsAdded { get; set; }
        
        
        /// <summary>
        /// Fields start empty and without rules. The entity may be null, in which case GetCrews
        /// returns an empty sequence.
        /// </summary>
        public CabinAnnualRouteCheckFlightModel(FlightExtended entity)
        {
            _entity = entity;
            OperationDate = new ValidatableObject<DateTime?>();
            Departure = new ValidatableObject<string>();
            FlightNumberWithLegCode = new ValidatableObject<string>();
        }

        /// <summary>
        /// The non-short-circuit &amp; runs all three validations, so every invalid field gets its
        /// message instead of stopping at the first failure.
        /// </summary>
        public bool Validate() => OperationDate.Validate()
                                  & FlightNumberWithLegCode.Validate()
                                  & Departure.Validate();

        public bool IsValid => OperationDate.IsValid & FlightNumberWithLegCode.IsValid & Departure.IsValid;

        public IEnumerable<CrewFlightDetail> GetCrews() => _entity?.CrewDetails ?? Enumerable.Empty<CrewFlightDetail>();

        /// <summary>
        /// Only checks that values are present and runs no rules, so a filled but malformed flight
        /// number still counts as completed.
        /// </summary>
        public bool IsCompleted => OperationDate.Value.HasValue
                                   && !string.IsNullOrEmpty(FlightNumberWithLegCode.Value)
                                   && !string.IsNullOrEmpty(Departure.Value);

        /// <summary>
        /// Rules are appended rather than replaced. Departure is checked in order of addition:
        /// presence, letters only, then membership in the given airports.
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

            Departure.Validations.Add(new OnlyAlphabetTextRule()
            {
                ValidationMessage = AppResources.Report_Validation_Only_Alphabet
            });

            Departure.Validations.Add(new Validation.Reports.MocReport.ValidationRules.IataCodeExistRule<string>
            {
                ValidationMessage = AppResources.Report_Validation_Incorrect_Format,
                MasterAirportList = airports
            });
        }
    }
}
