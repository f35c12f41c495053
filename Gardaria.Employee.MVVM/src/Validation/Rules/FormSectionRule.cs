/*
 * Validation rule for a form section that passes when every field in the section validates. A null
 * section fails.
 */
using System;
using Xamarin.Forms;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Entities.DataModel.Forms;
using System.Collections.Generic;
using Gardaria.Employee.MVVM.Models.Forms;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    public class FormSectionRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }
        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            var section = value as SectionModel;

            List<bool> results = new List<bool>();

            // Validate runs on each field even after one has failed, and the result is checked
            // only afterwards. A section with no fields passes.
            foreach (var field in section.Fields)
            {
                results.Add(field.Validate());
            }

            return (results.Contains(false)) ? false : true;
        }
    }
}
