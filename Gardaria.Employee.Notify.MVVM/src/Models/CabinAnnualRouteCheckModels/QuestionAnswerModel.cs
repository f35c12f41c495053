/*
 * Adapts one possible answer to a pressable, colored button. The answer title is shown as its
 * text, and the answer's own color drives the selected background and both borders. The remaining
 * colors are fixed.
 */
using System;
using System.Windows.Input;
using MvvmCross.ViewModels;
using WelsaLin.CrossCutting;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IModels.Pressables;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    public class QuestionAnswerModel : MvxNotifyPropertyChanged, ICloneable, IColoredPressable
    {
        object ICloneable.Clone() => Clone();

        public PossibleAnswer Entity { get; private set; }

        public QuestionAnswerModel(PossibleAnswer entity)
        {
            Entity = entity;
        }

        public virtual QuestionAnswerModel Clone()
        {
            // MemberwiseClone copies every field, so the command is shared with the source, while
            // the entity is replaced by its own copy.
            var retVal = (QuestionAnswerModel)MemberwiseClone();
            retVal.Entity = Entity.Clone();
            retVal.Pressed = Pressed;

            return retVal;
        }
        /// <summary>
        /// QuestionModel.Clone reads this flag to decide which cloned answer becomes the selected
        /// one.
        /// </summary>
        public bool Pressed { set; get; }
        public string SelectedBackgroundColor
        {
            get => Entity.Color;
            // Empty setters discard assigned values, so these properties keep reflecting the
            // entity or the fixed colors.
            set { }
        }
        public string UnSelectedBackgroundColor
        {
            get => "#FFFFFF";
            set { }
        }
        public string SelectedTextColor
        {
            get => "#FFFFFF";
            set { }
        }
        public string UnSelectedTextColor
        {
            get => "#4D4D4D";
            set { }
        }
        public string SelectedBorderColor
        {
            get => Entity.Color;
            set { }
        }
        public string UnSelectedBorderColor
        {
            get => Entity.Color;
            set { }
        }
        public bool Unselectable { set; get; }
        public string Value
        {
            get => Entity.Title;
            set { }
        }
        public ICommand Command { get; set; }
    }
}
