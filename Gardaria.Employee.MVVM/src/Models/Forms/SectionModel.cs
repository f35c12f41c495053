/*
 * Groups a section's fields and passes each saved result pair to every field, which decides by its
 * own name code whether the pair applies.
 */
using System.Collections.Generic;
using Gardaria.Employee.MVVM.Models.Base;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Models.Forms
{
    public class SectionModel : Section
    {
        public List<ValidatableObject<FieldModel>> Fields { get; set; }

        public void SetFieldResult(KeyValuePair<string, object> pair)
        {
            foreach (var field in Fields)
            {
                field.Value.SetFieldResult(pair);
            }
        }
    }
}
