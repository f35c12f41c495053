/*
 * Validation rule for a whole form that validates the form's sections when it has any, and
 * otherwise its top-level fields. A null form fails.
 */
using System;
using Xamarin.Forms;
using Gardaria.Employee.Services.Validation;
using System.Collections.Generic;
using Gardaria.Employee.MVVM.Models.Forms;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    public class FormRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }
        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            FormModel form = value as FormModel;

            // Sections take precedence, so a form with one section and several fields has only the
            // section validated.
            if (form.Sections.Count > 0)
            {
                return Validates(form.Sections);
            }

            return Validates(form.Fields);

        }

        /// <summary>
        /// Calls Validate on every item without stopping at the first failure, then passes only if
        /// none returned false. An empty list passes.
        /// </summary>
        private static bool Validates<TK>(List<ValidatableObject<TK>> validatables)
        {

            List<bool> results = new List<bool>();

            foreach (var field in validatables)
            {
                results.Add(field.Validate());
            }

            return (results.Contains(false)) ? false : true;
        }
    }
}
