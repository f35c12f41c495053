/*
 * Holds one additional-crew entry as editable, validated fields and turns it into the data entity.
 * The constructor wraps the flight date, flight number and departure airport in validatable
 * objects and attaches rules to each. IsValid runs all the rules, and ToEntity then copies the
 * values into a new entity, turning the flight number text into an int. ToEntity reads the date's
 * value without a null check, so callers are expected to check IsValid first.
 */
using System;
using MvvmCross.ViewModels;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Models.AdditionalCrew
{
    /// <summary>
    /// Represents an additional crew
    /// </summary>
    public class AdditionalCrew : MvxNotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Gets or sets the FlightDateTime
        /// </summary>
        public ValidatableObject<DateTime?> FlightDateTime { get; set; }
        /// <summary>
        /// Gets or sets the FlightNumber
        /// </summary>
        public ValidatableObject<string> FlightNumber { get; set; }
        /// <summary>
        /// Gets or sets the DepartureAirport
        /// </summary>
        public ValidatableObject<string> DepartureAirport { get; set; }
        /// <summary>
        /// Gets or sets the legCode
        /// </summary>
        public string LegCode { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public AdditionalCrew()
        {
            // The date starts as today's date at midnight UTC, so a new entry already passes the
            // not-null rule.
            FlightDateTime = new ValidatableObject<DateTime?>{Value = DateTime.UtcNow.Date};
            FlightNumber = new ValidatableObject<string>();
            DepartureAirport = new ValidatableObject<string>();
            // Each rule is paired with its own resource message, so the user sees a different text
            // for an empty field than for a bad format.
            FlightDateTime.Validations.Add(new ObjectIsNotNullRule<DateTime?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
            FlightNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
            // The flight number is kept as text for input and has a separate format rule, because
            // ToEntity later turns it into an int.
            FlightNumber.Validations.Add(new OnlyIntegerNumber
            {
                ValidationMessage = AppResources.Report_Validation_Incorrect_Format
            });
            DepartureAirport.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
            DepartureAirport.Validations.Add(new OnlyAlphabetTextRule
            {
                ValidationMessage = AppResources.Report_Validation_Only_Alphabet
            });
        }


        #region Public Methods

        /// <summary>
        /// Indicates if the model has valid data
        /// </summary>
        public bool IsValid()
        {
            // All three fields are validated before the result is combined, so every field gets
            // its own error state even if an earlier one fails.
            FlightDateTime.Validate();
            FlightNumber.Validate();
            DepartureAirport.Validate();

            // The && only reads IsValid values already set by the Validate calls above.
            return FlightDateTime.IsValid && FlightNumber.IsValid && DepartureAirport.IsValid;
        }

        /// <summary>
        /// Returns a new entity representing this model
        /// </summary>
        /// <returns></returns>
        public Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew ToEntity()
        {
            // FlightDateTime.Value.Value throws if the date was cleared to null, which the
            // not-null rule is there to catch.
            var addCrew = new Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew
            {
                FlightDateTime = FlightDateTime.Value.Value,
                LegCode = LegCode,
                DepartureAirport = DepartureAirport.Value,
            };
            // The TryParse result is ignored: "123" gives 123, but text that isn't an integer,
            // such as "AB1", quietly gives 0.
            int.TryParse(FlightNumber.Value, out var flightNumber);
            addCrew.FlightNumber = flightNumber;
            return addCrew;
        }

        #endregion
    }

    /// <summary>
    /// Represents the key of an additional crew
    /// </summary>
    public class KeyFlightAdditionalCrew
    {
        /// <summary>
        /// The FlightNumber here is the int form, the same form ToEntity produces from the text
        /// field.
        /// </summary>
        public DateTime FlightDate { get; set; }
        public int FlightNumber { get; set; }
        public string LegCode { get; set; }
        public string DepartureAirport { get; set; }
    }
}
