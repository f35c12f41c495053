/*
 * Holds a begin/end date pair in which both ends are required and the span between them can have
 * an optional minimum and maximum. Validate first runs the required checks on both fields, then
 * checks that the end is not before the begin, then checks the span limits. This order matters
 * because && stops at the first false. EndGreaterThanBegin reads both dates directly and is
 * reached only after ValidateControls has returned true.
 */
using MvvmCross.ViewModels;
using System;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Models.Common
{
    public class DateRange : MvxNotifyPropertyChanged
    {
        #region Private Properties

        private bool ApplyRangeValidation => MinRangeAllowed.HasValue || MaxRangeAllowed.HasValue;
        /// <summary>
        /// Passes when the span or the minimum is unknown; the minimum is inclusive, so with a 1h
        /// minimum a 1h span passes.
        /// </summary>
        private bool RangeGreaterThanMin => Range == null || MinRangeAllowed == null || (Range == null || Range >= MinRangeAllowed);
        /// <summary>
        /// The maximum is exclusive: with an 8h maximum, an 8h span fails and a 7h59m span passes.
        /// </summary>
        private bool RangeLessThanMax => Range == null || MaxRangeAllowed == null || (Range == null || Range < MaxRangeAllowed);

        #endregion

        #region Expose Properties

        public ValidatableObject<DateTime?> Begin { get;  set; }
        public ValidatableObject<DateTime?> End { get;  set; }
        /// <summary>
        /// Null when either date is missing; an end before the begin gives a negative span.
        /// </summary>
        public TimeSpan? Range { get { return End.Value == null || Begin.Value == null ? default(TimeSpan?) : (End.Value.Value).Subtract(Begin.Value.Value); } }
        public TimeSpan? MinRangeAllowed { get; set; }
        public TimeSpan? MaxRangeAllowed { get; set; }
        /// <summary>
        /// Dereferences both nullable values directly, so it throws InvalidOperationException if
        /// either date is null.
        /// </summary>
        public bool EndGreaterThanBegin { get { return End.Value.Value >= Begin.Value.Value; } }   


        /// <summary>
        /// True when no limits are set, so the range checks are skipped without a min or max.
        /// </summary>
        public bool IsRangeValid => !ApplyRangeValidation || (RangeGreaterThanMin && RangeLessThanMax);

        #endregion

        #region Constructors

        public DateRange()
        { 
             Begin = new ValidatableObject<DateTime?>();
            End = new ValidatableObject<DateTime?>();

            Begin.Validations.Add(new ObjectIsNotNullRule<DateTime?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
            End.Validations.Add(new ObjectIsNotNullRule<DateTime?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
        }

        #endregion

        #region Expose Methods

        /// <summary>
        /// &amp; runs both validations, so each field updates its own state even when the other one
        /// fails.
        /// </summary>
        public bool ValidateControls() => Begin.Validate() & End.Validate();

        public bool Validate() => ValidateControls() && EndGreaterThanBegin && IsRangeValid;

        #endregion

    }
}
