/*
 * Wraps one possible answer of a sub-question as a pressable image item, showing a check or a
 * cancel icon depending on whether the answer code is YES. Most properties are derived from the
 * wrapped entity and their setters ignore writes. Clone returns a copy holding the result of
 * cloning the entity, so a copy can be pressed without changing the source item.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Gardaria.Employee.Services.IModels.Pressables;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
    public class SubQuestionAnswerModel : ICloneable, IImagePressable
    {
        public const string YesCode = "YES";

        object ICloneable.Clone() => Clone();

        public virtual SubQuestionAnswerModel Clone()
        {
            // MemberwiseClone already copies Command, Unselectable and Pressed; Entity is then
            // replaced by its Clone result instead of being shared with the source.
            var result = (SubQuestionAnswerModel) MemberwiseClone();
            result.Entity = Entity.Clone();
            result.Pressed = Pressed;

            return result;
        }

        public PossibleAnswer Entity { get; private set; }

        public bool Pressed { get; set; }
        
        public string SelectedImage 
        { 
            // Only the exact code YES picks the ok icons; any other code, including null, picks
            // the cancel icons.
            get => Entity.Code == YesCode ? "roundCheckBoxOkEnabled.svg" : "roundCheckBoxCancelEnabled.svg";
            set { }
        }
        
        public string UnSelectedImage
        {
            get => Entity.Code == YesCode ? "roundCheckBoxOkDisabled.svg" : "roundCheckBoxCancelDisabled.svg";
            set { }
        }
        
        public bool Unselectable { get; set; }
        
        /// <summary>
        /// Value shows the entity text; the empty setter discards any write.
        /// </summary>
        public string Value { get => Entity.Text; set { } }
        public ICommand Command { get; set; }
        public string SelectedAssembly { get => "Core"; set { } }
        public string UnSelectedAssembly { get => "Core"; set { } }

        public SubQuestionAnswerModel(PossibleAnswer entity)
        {
            Entity = entity;
        }
    }

    public static class SubQuestionAnswerModelExtensions
    {
        public static SubQuestionAnswerModel ToSubQuestionAnswerModel(this PossibleAnswer context) =>
            new SubQuestionAnswerModel(context);

        public static System.Collections.Generic.IEnumerable<SubQuestionAnswerModel> ToSubQuestionAnswerModel(
            this System.Collections.Generic.IEnumerable<PossibleAnswer> context) =>
            context.Select(ToSubQuestionAnswerModel).ToList();
    }
}
