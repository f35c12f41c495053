/*
 * Holds one crew entry of an annual route check as bindable, validatable fields, plus selection
 * flags for the list that shows it. The constructor creates the three ValidatableObject wrappers
 * and attaches their rules, so other code must set their Value rather than replace the wrappers,
 * or the rules are lost. Validate runs the rules, IsValid reads their last result, and IsCompleted
 * only checks that values are present.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    public class CabinAnnualRouteCheckCrewModel : MvxNotifyPropertyChanged
    {
        public IEnumerable<string> RankCodeSuggestions
        {
            get => _rankCodeSuggestions;
            set => SetProperty(ref _rankCodeSuggestions, value);
        }
        
        public ValidatableObject<int?> Id { get; set; }
        public ValidatableObject<string> Check { get; set; }
        public ValidatableObject<string> RankCode { get; set; }

        private IEnumerable<string> _rankCodeSuggestions;
        private bool _isSelected = false;
        private bool _isSelectionEnabled = true;

        public CabinAnnualRouteCheckCrewModel()
        {
            Id = new ValidatableObject<int?>();
            Check = new ValidatableObject<string>();
            RankCode = new ValidatableObject<string>();

            // Id must be present and also carries a max-length rule of 6, whose message is
            // formatted with the same number.
            Id.Validations.Add(new IsNotNullOrEmptyRule<int?> {ValidationMessage = AppResources.Report_Error_EmptyText});
            Id.Validations.Add(new MaxLengthRule<int?>(6)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_Max_Length,6)
            });
            
            // Check receives the crew name when built from crew details, and must be non-empty
            // with at most 50 characters.
            Check.Validations.Add(new IsNotNullOrEmptyRule<string>{ValidationMessage = AppResources.Report_Error_EmptyText});
            Check.Validations.Add(new MaxLengthRule<string>(50)
            {
                ValidationMessage = string.Format(AppResources.Validation_Error_Max_Length,50)
            });
            
            // RankCode has only the non-empty rule and no length limit.
            RankCode.Validations.Add(new IsNotNullOrEmptyRule<string>{ValidationMessage = AppResources.Report_Error_EmptyText});
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsSelectionEnabled { 
            get => _isSelectionEnabled;
            set => SetProperty(ref _isSelectionEnabled, value);
        }

        public bool Validate()
        {
            // The non-short-circuit & makes every field run its rules even after one fails, so all
            // three fields show their errors at once; with && a failing Id would leave Check and
            // RankCode unchecked.
            return Id.Validate() & Check.Validate() & RankCode.Validate();
        }

        public bool IsValid => Id.IsValid & Check.IsValid & RankCode.IsValid;

        /// <summary>
        /// Checks presence without running any rule, so a model can be completed yet invalid, for
        /// example with a 60-character Check.
        /// </summary>
        public bool IsCompleted => Id.Value != null && !string.IsNullOrEmpty(Check.Value) && !string.IsNullOrEmpty(RankCode.Value);
    }
}
