/*
 * Holds the header fields of a flight report form as ValidatableObject wrappers with rules
 * attached in the constructor, checks them in IsValid and turns them into the data-model
 * FlightReport in ToEntity. The airport list passed in is shared by both airport rules as their
 * list of known codes. ToEntity unwraps the nullable values directly, so callers need a true
 * result from IsValid before calling it.
 */
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using Gardaria.Employee.Notify.MVVM.Validation.Reports.MocReport.ValidationRules;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.FlightReportModels
{
    public class FlightReport : MvxNotifyPropertyChanged
    {
        public ValidatableObject<DateTime?> FlightDate { get; set; }
        public ValidatableObject<int?> FlightNumber { get; set; }
        public ValidatableObject<string> DepartureAirport { get; set; }
        public ValidatableObject<string> ArrivalAirport { get; set; }
        public ValidatableObject<string> LegCode { get; set; }

        /// <summary>
        /// True once any of date, number, departure or arrival holds a value; LegCode is not
        /// counted, so a form with only a leg code reports no changes.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                return this.FlightDate.Value.HasValue
                   || this.FlightNumber.Value.HasValue
                   || !string.IsNullOrEmpty(this.DepartureAirport.Value)
                   || !string.IsNullOrEmpty(this.ArrivalAirport.Value);
            }
        }

        public FlightReport(IList<Airport> suggestions)
        {
            FlightDate = new ValidatableObject<DateTime?>();
            FlightNumber = new ValidatableObject<int?>();
            DepartureAirport = new ValidatableObject<string>();
            ArrivalAirport = new ValidatableObject<string>();
            // LegCode starts as an empty string rather than null and gets no validation rules.
            LegCode = new ValidatableObject<string> { Value = string.Empty };

            #region validations

            FlightDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText,
            });

            FlightNumber.Validations.Add(new IsNotNullOrEmptyRule<int?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText,
            });
            // The same limit, 4, is passed to the rule and formatted into its message, so the two
            // must change together.
            FlightNumber.Validations.Add(new OnChangeMaxLengthRule<int?>(4)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_Max_Length, 4)
            });

            DepartureAirport.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText,
            });

            DepartureAirport.Validations.Add(new IataCodeExistRule<string>
            {
                ValidationMessage = AppResources.Report_Validation_Incorrect_Format,
                MasterAirportList = suggestions
            });

            ArrivalAirport.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText,
            });

            ArrivalAirport.Validations.Add(new IataCodeExistRule<string>()
            {
                ValidationMessage = AppResources.Report_Validation_Incorrect_Format,
                MasterAirportList = suggestions
            });

            #endregion
        }

        public bool IsValid()
        {
            // All four fields are validated before any IsValid is read, so each shows its own
            // error instead of stopping at the first failure; LegCode is not checked.
            FlightDate.Validate();
            FlightNumber.Validate();
            DepartureAirport.Validate();
            ArrivalAirport.Validate();

            return this.FlightDate.IsValid
                && this.FlightNumber.IsValid
                && this.DepartureAirport.IsValid
                && this.ArrivalAirport.IsValid;
        }

        public Entities.DataModel.FlightReport.FlightReport ToEntity()
        {
            // Value.Value throws InvalidOperationException when the date or number is null, and
            // ToUpper needs non-null airports, so this relies on a prior true IsValid; LegCode
            // alone tolerates null through ?., and is trimmed and upper-cased, e.g. " ab1 "
            // becomes "AB1".
            return new Entities.DataModel.FlightReport.FlightReport
            {
                OperationDate = this.FlightDate.Value.Value,
                Arrival = this.ArrivalAirport.Value.ToUpper(),
                Departure = this.DepartureAirport.Value.ToUpper(),
                LegCode = this.LegCode.Value?.Trim().ToUpper(),
                FlightNumber = this.FlightNumber.Value.Value,
            };
        }
    }
}
