using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmCross;
using MvvmCross.ViewModels;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using Gardaria.Employee.Services.IModels.Pressables;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    /// <summary>
    /// Represents a possible answer to a subquestion of Cabin Annual Route Check
    /// </summary>
    public class SubQuestionAnswerModel : IImagePressable, ICloneable
    {
        #region Constants

        /// <summary>
        /// Compared with an exact, case-sensitive match against the entity code; any other code,
        /// including null, gets the cancel images.
        /// </summary>
        public const string YesCode = "YES";
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entity">Possible answer entity. Cannot be null</param>
        public SubQuestionAnswerModel(PossibleAnswer entity)
        {
            // The entity is not checked here, but every image and Value getter dereferences it, so
            // a null entity fails on first binding rather than at construction.
            Entity = entity;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clones the object
        /// </summary>
        /// <returns>A new SubQuestionAnswerModel, clone of the original one</returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Clones the object
        /// </summary>
        /// <returns>A new SubQuestionAnswerModel, clone of the original one</returns>
        public virtual SubQuestionAnswerModel Clone()
        {
            // MemberwiseClone copies Command and Unselectable by reference and value; only the
            // entity is replaced with its own clone.
            var clone = (SubQuestionAnswerModel)MemberwiseClone();
            clone.Entity = Entity.Clone();
            // MemberwiseClone already copies Pressed, so this assignment keeps the value it has.
            clone.Pressed = Pressed;
            return clone;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the possible answer entity
        /// </summary>
        public PossibleAnswer Entity { get; private set; }

        /// <summary>
        /// Gets or sets if the answer is pressed
        /// </summary>
        public bool Pressed { get; set; }

        /// <summary>
        /// Gets the image for selected state
        /// </summary>
        public string SelectedImage
        {
            get
            {
                if (Entity.Code == YesCode) return "roundCheckBoxOkEnabled.svg";
                return "roundCheckBoxCancelEnabled.svg";
            }
            // The empty setter lets two-way bindings or the pressable interface assign the
            // property without effect; the image always follows the entity code.
            set { }
        }

        /// <summary>
        /// Gets the image for unselected state
        /// </summary>
        public string UnSelectedImage
        {
            get
            {
                if (Entity.Code == YesCode) return "roundCheckBoxOkDisabled.svg";
                return "roundCheckBoxCancelDisabled.svg";
            }
            set { }
        }

        /// <summary>
        /// Gets if the SubQuestionAnswer is unselectable
        /// </summary>
        public bool Unselectable { get; set; }

        /// <summary>
        /// Gets the answer title
        /// </summary>
        public string Value
        {
            get { return Entity.Title; }
            // Writes are discarded; the title always comes from the entity.
            set { }
        }

        /// <summary>
        /// Gets the command
        /// </summary>
        public ICommand Command { get; set; }
        #endregion

        /// <summary>
        /// Gets the assembly of the image for selected state
        /// </summary>
        public string SelectedAssembly
        {
            // Both assemblies are fixed, so the svg names above are always resolved from the same
            // assembly.
            get { return "Core"; }
            set { }
        }

        /// <summary>
        /// Gets the assembly of the image for unselected state
        /// </summary>
        public string UnSelectedAssembly
        {
            get { return "Core"; }
            set { }
        }
    }

    /// <summary>
    /// Extension class for the SubQuestionAnswerModel
    /// </summary>
    public static class SubQuestionAnswerModelExtensions
    {
        /// <summary>
        /// Converts a possible answer entity into a SubQuestionAnswerModel
        /// </summary>
        /// <param name="context">Possible answer entity</param>
        /// <returns>SubQuestionAnswerModel</returns>
        public static SubQuestionAnswerModel ToSubQuestionAnswerModel(this PossibleAnswer context)
        {
            return new SubQuestionAnswerModel(context);
        }

        /// <summary>
        /// Converts a list of possible answers into a list of SubQuestionAnswerModel
        /// </summary>
        /// <param name="context">Possible answers entity list</param>
        /// <returns>SubQuestionAnswerModel list</returns>
        public static IEnumerable<SubQuestionAnswerModel> ToSubQuestionAnswerModel(this IEnumerable<PossibleAnswer> context)
        {
            // ToList runs the conversion once, so repeated enumeration yields the same model
            // instances and their Pressed state survives.
            return context.Select(ToSubQuestionAnswerModel).ToList();
        }
    }
}
