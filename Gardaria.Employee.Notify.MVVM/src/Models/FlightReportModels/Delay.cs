/*
 * Holds one delay row of a flight report form: a delay time, a category, a delay type and an
 * optional sub-type, each wrapped in a ValidatableObject with its rules attached in the
 * constructor. The row keeps a reference to the shared FlightReportDelay it belongs to. From that
 * report it reads its 1-based position for the placeholders and its sibling rows, which it
 * revalidates when its own delay or sub-delay changes so the repeated-selection rules see the new
 * choice. The bound commands keep the three pickers consistent: choosing a delay sets its
 * category, and changing the category or the delay clears a child choice that no longer belongs to
 * it. ResetDelay clears all four values and recomputes which pickers are shown.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Validation.Reports.FlightReport;
using Gardaria.Employee.Notify.MVVM.Validation.Reports.MocReport.ValidationRules;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;
using Question = WelsaLin.Domain.FlightReport.ValueObject.Questions;

namespace Gardaria.Employee.Notify.MVVM.Models.FlightReportModels
{
    public class Delay : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Shared parent report whose Delays list supplies this row's position and the sibling rows
        /// revalidated on change; the two repeated-selection rules are built from it as well.
        /// </summary>
        private readonly FlightReportDelay _delayReport;

        private ObservableCollection<Category> _categories;
        private ObservableCollection<Question.Delay> _delays;

        private ValidatableObject<TimeSpan?> _delayTime;
        private ValidatableObject<Category> _selectedCategory;
        private ValidatableObject<Question.Delay> _selectedDelay;
        private ValidatableObject<Question.SubDelay> _selectedSubDelay;
        private bool _delayVisible;
        private bool _subDelayVisible;

        public int NumberOfDelay
        {
            get
            {
                // IndexOf gives a 0-based position, so the third row (index 2) shows 3; a null
                // Delays list gives 0 + 1 = 1, and a row not in the list gets -1 + 1 = 0.
                return (_delayReport.Delays?.IndexOf(this) ?? 0) + 1;
            }
        }

        public string TimePlaceHolder
        {
            get
            {
                // Each placeholder is rebuilt on every read by appending the row number to the
                // resource label, e.g. the time label followed by 2 for the second row.
                return $"{AppResources.FlightReportDetail_Delay_Time} {NumberOfDelay}";
            }
        }

        public string CategoryPlaceHolder
        {
            get
            {
                return $"{AppResources.FlightReportDetail_Delay_Category} {NumberOfDelay}";
            }
        }

        public string DelayPlaceHolder
        {
            get
            {
                return $"{AppResources.FlightReportDetail_Delay_Type} {NumberOfDelay}"; ;
            }
        }

        public string SubDelayPlaceHolder
        {
            get
            {
                return $"{AppResources.FlightReportDetail_Delay_SubType} {NumberOfDelay}"; ;
            }
        }

        public ValidatableObject<TimeSpan?> DelayTime
        {
            get => _delayTime;
            set => SetProperty(ref _delayTime, value);
        }

        public ObservableCollection<Category> Categories
        {
            get => _categories;
            set => SetProperty(ref _categories, value);
        }

        public ObservableCollection<Question.Delay> Delays
        {
            get => _delays;
            set => SetProperty(ref _delays, value);
        }

        public ValidatableObject<Category> SelectedCategory
        {
            get => _selectedCategory;
            set => SetProperty(ref _selectedCategory, value);
        }

        public ValidatableObject<Question.Delay> SelectedDelay
        {
            get => _selectedDelay;
            set => SetProperty(ref _selectedDelay, value);
        }

        public ValidatableObject<Question.SubDelay> SelectedSubDelay
        {
            get => _selectedSubDelay;
            set => SetProperty(ref _selectedSubDelay, value);
        }

        public bool SubDelayVisible
        {
            get => _subDelayVisible;
            set => SetProperty(ref _subDelayVisible, value);
        }

        public bool DelayVisible
        {
            get => _delayVisible;
            set => SetProperty(ref _delayVisible, value);
        }

        /// <summary>
        /// Each read builds a new command; the parameter is ignored and the handler reads
        /// SelectedCategory directly.
        /// </summary>
        public MvxCommand<object> ChangeCategoryCommand
        {
            get
            {
                return new MvxCommand<object>(ChangeCategory);
            }
        }


        public MvxCommand<object> ChangeDelayCommand
        {
            get
            {
                return new MvxCommand<object>(ChangeDelay);
            }
        }

        public MvxCommand<object> ChangeSubDelayCommand
        {
            get
            {
                return new MvxCommand<object>(ChangeSubDelay);
            }
        }

        public Delay(List<Category> categories, FlightReportDelay delayReport)
        {
            _delayReport = delayReport;

            Categories = new ObservableCollection<Category>(categories);
            // The delay picker lists every delay of every category, ordered by
            // DescriptionFormatted, not only the selected category's delays; ChangeDelay then
            // derives the category from whichever delay is chosen.
            Delays = Categories.SelectMany(c => c.Delays).OrderBy(d => d.DescriptionFormatted).ToObservableCollection();

            #region validations

            DelayTime = new ValidatableObject<TimeSpan?>();

            DelayTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText,
            });

            // The time is checked against TimeSpan.Zero as its minimum, after the empty check
            // above.
            DelayTime.Validations.Add(new MinValueRule<TimeSpan?>(TimeSpan.Zero)
            {
                ValidationMessage = AppResources.Validation_Error_Incorrect_Time,
            });

            SelectedSubDelay = new ValidatableObject<Question.SubDelay>();

            SelectedSubDelay.Validations.Add(new IsNotNullOrEmptyRule<Question.SubDelay>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText,
            });

            // The repeated-sub-delay and repeated-delay rules receive the whole report, so their
            // results depend on the other rows and are refreshed by ChangeDelay and
            // ChangeSubDelay.
            SelectedSubDelay.Validations.Add(new SubDelayExistsRule<Question.SubDelay>(delayReport)
            {
                ValidationMessage = AppResources.FlightReportDetail_SubDelay_Error_Repeated
            });

            SelectedDelay = new ValidatableObject<Question.Delay>();

            SelectedDelay.Validations.Add(new IsNotNullOrEmptyRule<Question.Delay>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText,
            });

            SelectedDelay.Validations.Add(new DelayExistsRule<Question.Delay>(delayReport)
            {
                ValidationMessage = AppResources.FlightReportDetail_Delay_Error_Repeated
            });

            SelectedCategory = new ValidatableObject<Category>();

            SelectedCategory.Validations.Add(new IsNotNullOrEmptyRule<Category>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText,
            });

            #endregion

        }

        public void ResetDelay()
        {
            this.DelayTime.Value = default;

            this.SelectedCategory.Value = default;
            this.SelectedDelay.Value = default;
            this.SelectedSubDelay.Value = default;

            // Visibilities are recomputed here because clearing the values bypasses the change
            // commands that normally set them.
            CheckVisibilities();
        }

        public bool Validate()
        {
            var valid = true;

            // Using &= does not short-circuit, so every field is validated and shows its message
            // even after an earlier field has failed.
            valid &= this.DelayTime.Validate();

            valid &= this.SelectedCategory.Validate();

            valid &= this.SelectedDelay.Validate();

            // The sub-delay is required only when the chosen delay has sub-delays; with no delay,
            // or an empty SubDelays list, its value is not checked.
            if (this.SelectedDelay.Value != default
                && this.SelectedDelay.Value.SubDelays.Any())
            {
                valid &= this.SelectedSubDelay.Validate();
            }

            return valid;
        }

        public void CheckVisibilities()
        {
            // The delay picker shows only once a category with at least one delay is chosen, and
            // the sub-delay picker only for a delay with at least one sub-delay.
            this.DelayVisible = this.SelectedCategory.Value != null
                                    && this.SelectedCategory.Value.Delays.Any();

            this.SubDelayVisible = this.SelectedDelay.Value != null
                                    && this.SelectedDelay.Value.SubDelays.Any();
        }

        private void ChangeCategory(object value)
        {
            this.DelayVisible = this.SelectedCategory.Value != null
                                    && this.SelectedCategory.Value.Delays.Any();

            // When the new category's Delays does not contain the current delay, that delay is
            // cleared; if the category was cleared to null, the condition is false and the delay
            // stays.
            if (this.SelectedCategory.Value?.Delays != default
                && !this.SelectedCategory.Value.Delays.Contains(this.SelectedDelay.Value))
            {
                if (this.SelectedDelay != default)
                {
                    this.SelectedDelay.Value = default;
                }
            }
        }
        private void ChangeDelay(object value)
        {
            if (this.SelectedDelay.Value != default)
            {
                // Picking a delay selects its category by matching DelayCategoryId; if no category
                // matches, SelectedCategory becomes null.
                this.SelectedCategory.Value = this.Categories.FirstOrDefault(c => c.Id == this.SelectedDelay.Value.DelayCategoryId);
            }

            // Every row, this one included, is revalidated because the repeated-delay rule
            // compares against the selections held by the other rows of the report.
            foreach (var delay in _delayReport.Delays)
            {
                delay.Validate();
            }

            this.SubDelayVisible = this.SelectedDelay.Value != null
                                    && this.SelectedDelay.Value.SubDelays.Any();

            // A sub-delay that is not among the new delay's SubDelays is cleared; a null delay
            // makes the condition false and leaves the sub-delay as it was.
            if (this.SelectedDelay.Value?.SubDelays != default
                && !this.SelectedDelay.Value.SubDelays.Contains(this.SelectedSubDelay.Value))
            {
                if (this.SelectedSubDelay != default)
                {
                    this.SelectedSubDelay.Value = default;
                }
            }
        }

        private void ChangeSubDelay(object value)
        {
            // Only each row's sub-delay is revalidated here, since the rule that compares
            // sub-delays across rows is attached to SelectedSubDelay.
            foreach (var delaySubDelay in _delayReport.Delays.Select(d => d.SelectedSubDelay))
            {
                delaySubDelay.Validate();
            }
        }
    }
}
