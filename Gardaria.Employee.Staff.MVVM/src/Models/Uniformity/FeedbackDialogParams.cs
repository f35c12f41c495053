using System.Collections.Generic;
using System.Linq;
using MvvmCross.Commands;
using Gardaria.Employee.MVVM.Models.Base;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Services.Models;
using CommonResources = Gardaria.Employee.Resources.AppResources;

namespace Gardaria.Employee.Staff.MVVM.Models.Uniformity
{
    /// <summary>
    /// Values of the feedback popup shown when a uniform order is picked up: a star rating and a
    /// comment, both required before the confirmation is sent.
    /// </summary>
    public class FeedbackDialogParams : BaseDialogParams, IFeedbackDialogParams
    {
        public FeedbackDialogParams(int numberOfStars)
        {
            Stars = Enumerable.Range(1, numberOfStars).Select(value => new FeedbackStar(value)).ToList();
            Rating = new ValidatableObject<int>();
            Rating.Validations.Add(new MoreThanZeroRule<int> { ValidationMessage = CommonResources.Form_Required_Field_Message });
            Comments = new ValidatableObject<string>();
            Comments.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = CommonResources.Form_Required_Field_Message });
        }

        public string Placeholder { get; set; }

        public string CommentLabel => AppResources.Holidays_Detail_Comments_Label;

        public List<FeedbackStar> Stars { get; }

        /// <summary>
        /// Number of stars chosen; 0 until a star is tapped.
        /// </summary>
        public ValidatableObject<int> Rating { get; }

        /// <summary>
        /// Set by the dialog's editor, whose two-way binding builds a new wrapper from the text typed.
        /// </summary>
        public ValidatableObject<string> Comments { get; set; }

        public string StarError => Rating.Errors.FirstOrDefault() ?? string.Empty;

        public string Error => Comments.Errors.FirstOrDefault() ?? string.Empty;

        /// <summary>
        /// Tapping a star selects it and every star before it, so tapping the third of five gives a
        /// rating of 3.
        /// </summary>
        public IMvxCommand<FeedbackStar> CmdStarItemSelected => new MvxCommand<FeedbackStar>(star =>
        {
            foreach (var item in Stars)
            {
                item.IsSelected = item.Value <= star.Value;
            }

            Rating.Value = star.Value;
            Rating.Validate();
            RaisePropertyChanged(nameof(StarError));
        });

        /// <summary>
        /// Checks the comment and the rating together; run when the comment loses focus and before
        /// the feedback is sent.
        /// </summary>
        public IMvxCommand ValidateCommentsCommand => new MvxCommand(() =>
        {
            Comments.Validate();
            Rating.Validate();
            RaisePropertyChanged(nameof(Error));
            RaisePropertyChanged(nameof(StarError));
        });
    }
}
