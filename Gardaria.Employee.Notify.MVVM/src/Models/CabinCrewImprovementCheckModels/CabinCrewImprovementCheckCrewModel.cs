/*
 * Wraps one crew member for a cabin crew improvement check as a bindable model with validated Id
 * and Check fields, plus selection flags for a list UI. Models come from crew details through the
 * extension methods, which fill Id from the crew id and Check from the name and then attach the
 * validation rules. A model built with new has no rules until FillValidations is called. Validate
 * runs the rules and IsValid reads their outcome, while IsCompleted only checks that both values
 * are present.
 */
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.Common.ValueObject;
using Gardaria.Employee.MVVM.Validation.Rules;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
    public class CabinCrewImprovementCheckCrewModel : MvxNotifyPropertyChanged
    {
        private IEnumerable<string> _rankCodeSuggestions;

        public IEnumerable<string> RankCodeSuggestions
        {
            get => _rankCodeSuggestions;
            set => SetProperty(ref _rankCodeSuggestions, value);
        }

        public ValidatableObject<int?> Id { get; set; }

        public ValidatableObject<string> Check { get; set; }

        public string RankCode { get; } = RankType.CabinCrew;

        private bool _isSelected;
        private bool _isSelectionEnabled = true;

        public CabinCrewImprovementCheckCrewModel()
        {
            Id = new ValidatableObject<int?>();
            Check = new ValidatableObject<string>();
        }

        /// <summary>
        /// Appends rules on each call, so calling it twice leaves each rule registered twice; the
        /// extension methods call it exactly once per model.
        /// </summary>
        public void FillValidations()
        {
            Id.Validations.Add(new IsNotNullOrEmptyRule<int?> { ValidationMessage = Resources.AppResources.Report_Error_EmptyText });
            Id.Validations.Add(new MaxLengthRule<int?>(6) { ValidationMessage = string.Format(Resources.AppResources.Validation_Error_Max_Length, 6) });
            Check.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = Resources.AppResources.Report_Error_EmptyText });
            Check.Validations.Add(new MaxLengthRule<string>(50) { ValidationMessage = string.Format(Resources.AppResources.Validation_Error_Max_Length, 50) });
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsSelectionEnabled
        {
            get => _isSelectionEnabled;
            set => SetProperty(ref _isSelectionEnabled, value);
        }

        public bool Validate()
        {
            // Uses the non-short-circuit & so Check is still validated, and gets its messages,
            // even when Id fails.
            return Id.Validate() & Check.Validate();
        }

        public bool IsValid => Id.IsValid && Check.IsValid;

        /// <summary>
        /// Unlike IsValid, this runs no rules and only needs a non-null Id and a non-empty Check.
        /// </summary>
        public bool IsCompleted => Id.Value.HasValue && !string.IsNullOrEmpty(Check.Value);

    }

    public static class CabinCrewImprovementCheckCrewModelExtensions
    {
        public static IEnumerable<CabinCrewImprovementCheckCrewModel> ToCabinCrewImprovementCheckCrewModels(this IEnumerable<CrewFlightDetail> source)
        {
            // Lazy: models are built on enumeration, and each new enumeration builds fresh,
            // unselected models.
            return source.Select(ToCabinCrewImprovementCheckCrewModel);
        }

        public static CabinCrewImprovementCheckCrewModel ToCabinCrewImprovementCheckCrewModel(this CrewDetail source)
        {
            CabinCrewImprovementCheckCrewModel model = new CabinCrewImprovementCheckCrewModel
            {
                Id = { Value = source.CrewId },
                Check = { Value = source.Name },
                IsSelected = false
            };
            model.FillValidations();
            return model;
        }
    }
}
