/*
 * Backs a duty time exceedance report form, with each input held as a ValidatableObject that gets
 * its rule list in the constructor. HasChanges tells whether the user has entered anything in any
 * validated field. IsValid runs every field's validation and then combines their IsValid flags.
 * AsEntity copies the raw values into the data-model entity without validating them, so its output
 * reflects whatever the fields currently hold.
 */
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.MVVM.Validation.Reports.MocReport.ValidationRules;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.ExcessActivity
{
    public class DutyTimeExceedance : MvxNotifyPropertyChanged
    {
        #region Controls

        public ValidatableObject<DateTime?> ReportDate { get; set; }

        public ValidatableObject<string> FlightNumber { get; set; }
        public ValidatableObject<string> CpName { get; set; }
        public ValidatableObject<string> FoName { get; set; }
        public ValidatableObject<string> JcName { get; set; }
        public ValidatableObject<string> Aircraft { get; set; }

        public ValidatableObject<TimeSpan?> DepartureTime { get; set; }
        public ValidatableObject<TimeSpan?> ArrivalTime { get; set; }
        public ValidatableObject<TimeSpan?> OverDutyTime { get; set; }

        public ValidatableObject<string> Comments { get; set; }

        public ValidatableObject<string> Signature { get; set; }

        /// <summary>
        /// A plain flag with no validation, and it is not part of HasChanges.
        /// </summary>
        public bool CommanderDiscretionApply { get; set; }

        #endregion

        /// <summary>
        /// Strings that are only whitespace count as no change, and CommanderDiscretionApply is
        /// ignored, so toggling only that flag still reports no changes.
        /// </summary>
        public bool HasChanges => ReportDate.Value != null
                                || !string.IsNullOrWhiteSpace(FlightNumber.Value)
                                || !string.IsNullOrWhiteSpace(CpName.Value)
                                || !string.IsNullOrWhiteSpace(FoName.Value)
                                || !string.IsNullOrWhiteSpace(JcName.Value)
                                || !string.IsNullOrWhiteSpace(Aircraft.Value)
                                || DepartureTime.Value != null
                                || ArrivalTime.Value != null
                                || OverDutyTime.Value != null
                                || !string.IsNullOrWhiteSpace(Comments.Value)
                                || !string.IsNullOrWhiteSpace(Signature.Value);

        /// <summary>
        /// The aircraft list is used only by the Aircraft field's code rule; it is not stored on
        /// this model.
        /// </summary>
        public DutyTimeExceedance(IEnumerable<WelsaLin.Domain.Common.ValueObject.Aircraft> aircrafts)
        {
            FlightNumber = new ValidatableObject<string>();
            FlightNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
            // The flight number carries three rules: required, integer format and a maximum
            // length.
            FlightNumber.Validations.Add(new OnlyIntegerNumber
            {
                ValidationMessage = AppResources.Report_Validation_Incorrect_Format
            });
            // The limit 4 appears both in the rule's constructor and in the formatted message, so
            // changing one without the other makes the message disagree with the rule.
            FlightNumber.Validations.Add(new OnChangeMaxLengthRule<string>(4)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_Max_Length, 4),
            });


            ReportDate = new ValidatableObject<DateTime?>();
            // The same required-rule type is used here with the nullable DateTime type argument.
            ReportDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
            CpName = new ValidatableObject<string>();
            CpName.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
            // CpName, FoName and JcName share the same three-rule setup, each with a limit of 50
            // that is repeated in the message text.
            CpName.Validations.Add(new OnlyAlphabetTextRule()
            {
                ValidationMessage = AppResources.Report_Validation_Only_Alphabet
            });
            CpName.Validations.Add(new OnChangeMaxLengthRule<string>(50)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_Max_Length, 50)
            });


            FoName = new ValidatableObject<string>();
            FoName.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            }); 
            FoName.Validations.Add(new OnlyAlphabetTextRule()
            {
                ValidationMessage = AppResources.Report_Validation_Only_Alphabet
            });
            FoName.Validations.Add(new OnChangeMaxLengthRule<string>(50)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_Max_Length, 50)
            });

            JcName = new ValidatableObject<string>();
            JcName.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
            JcName.Validations.Add(new OnlyAlphabetTextRule()
            {
                ValidationMessage = AppResources.Report_Validation_Only_Alphabet
            });
            JcName.Validations.Add(new OnChangeMaxLengthRule<string>(50)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_Max_Length, 50)
            });

            Aircraft = new ValidatableObject<string>();
            Aircraft.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
            // The rule is given the constructor's enumerable reference itself, not a copy, so it
            // sees whatever that sequence yields each time it is read.
            Aircraft.Validations.Add(new AircraftCodeExistRule<string>
            {
                ValidationMessage = AppResources.Report_Validation_Incorrect_Format,
                MasterAircraftList = aircrafts
            });
            // The limit 10 is repeated in the message text, as with the other length rules.
            Aircraft.Validations.Add(new OnChangeMaxLengthRule<string>(10)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_Max_Length, 10),
            });

            DepartureTime = new ValidatableObject<TimeSpan?>();
            DepartureTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });

            ArrivalTime = new ValidatableObject<TimeSpan?>();
            ArrivalTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });

            OverDutyTime = new ValidatableObject<TimeSpan?>();
            OverDutyTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });

            // Comments is required and limited to 500, with the limit repeated in the message.
            Comments = new ValidatableObject<string>();
            Comments.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
            Comments.Validations.Add(new OnChangeMaxLengthRule<string>(500)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_Max_Length, 500),
            });



            Signature = new ValidatableObject<string>();
            Signature.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });

            // Assigns the same value a bool field already defaults to.
            CommanderDiscretionApply = false;
        }

        /// <summary>
        /// The Entities.DataModel prefix separates the target type from this model class, which has
        /// the same name.
        /// </summary>
        public Entities.DataModel.DutyTimeExceedance AsEntity()
        {
            return new Entities.DataModel.DutyTimeExceedance
            {
                ReportDate = ReportDate.Value,
                FlightNumber= FlightNumber.Value,
                CpName= CpName.Value,
                FoName= FoName.Value,
                JcName= JcName.Value,
                Aircraft= Aircraft.Value,
                DepartureTime= DepartureTime.Value,
                ArrivalTime = ArrivalTime.Value,
                OverDutyTime = OverDutyTime.Value,
                Comments = Comments.Value,
                Signature = Signature.Value,
                CommanderDiscretionApply= CommanderDiscretionApply,
            };
        }

        public bool IsValid()
        {
            // Every field is validated first, without short-circuiting, so all fields update their
            // state; chaining the Validate calls with && would skip the fields after the first
            // failure.
            ReportDate.Validate();
            FlightNumber.Validate();
            CpName.Validate();
            FoName.Validate();
            JcName.Validate();
            Aircraft.Validate();
            DepartureTime.Validate();
            ArrivalTime.Validate();
            OverDutyTime.Validate();
            Comments.Validate();
            Signature.Validate();

            // Reads each field's IsValid after the Validate calls above, so the result covers all
            // eleven validated fields.
            return ReportDate.IsValid
                && FlightNumber.IsValid
                && CpName.IsValid
                && FoName.IsValid
                && JcName.IsValid
                && Aircraft.IsValid
                && DepartureTime.IsValid
                && ArrivalTime.IsValid
                && OverDutyTime.IsValid
                && Comments.IsValid
                && Signature.IsValid;
        }
    }
}
