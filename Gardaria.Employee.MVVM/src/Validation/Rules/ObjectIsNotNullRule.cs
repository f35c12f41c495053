using System;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    /// <summary>
    /// Passes for any non-null value. Clone makes a shallow copy, so the copy shares its
    /// ValidationMessage string with the source.
    /// </summary>
    [Serializable]
    public class ObjectIsNotNullRule<T> : IValidationRule<T>, ICloneable
    {
        #region Implementation of IValidationRule<T>

        /// <summary>
        /// The message to return if validation fails.
        /// </summary>
        public string ValidationMessage { get; set; }

        /// <summary>
        /// Execute validation according to the particular rule.
        /// </summary>
        /// <param name="value">The value to validate.</param>
        /// <returns>True if validation succeeded, false otherwise.</returns>
        public bool Check(T value)
        {
            return value != null;
        }

        #endregion Implementation of IValidationRule<T>

        #region Implementation of ICloneable

        /// <summary>
        /// The interface method hands off to the typed, overridable Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        public virtual ObjectIsNotNullRule<T> Clone()
        {
            return (ObjectIsNotNullRule<T>)MemberwiseClone();
        }

        #endregion Implementation of ICloneable
    }
}
