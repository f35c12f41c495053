using System.Collections.Generic;
using Gardaria.Employee.MVVM.Models.Base;

namespace Gardaria.Employee.MVVM.Models.RemoteConfig
{
    /// <summary>
    /// A form field as the remote configuration stores it: the field definition plus its initial
    /// value, its signature and the nested fields grouped by key.
    /// </summary>
    public class RemoteConfigField : Field
    {
        public object FieldValue { get; set; }
        public string SignaturePointsBase64 { get; set; }
        public Dictionary<string, IEnumerable<RemoteConfigField>> DynamicsFieldValues { get; set; }

        /// <summary>
        /// Sets MaxValue on every field whose NameCode matches. A field holding nested fields is
        /// only a container: the value goes to its children, searched recursively.
        /// </summary>
        public void SetMaxAmount(object maxAmount, string nameCode)
        {
            if (DynamicsFieldValues != null && DynamicsFieldValues.Count > 0)
            {
                foreach (var fieldsValue in DynamicsFieldValues.Values)
                {
                    foreach (var field in fieldsValue)
                    {
                        field.SetMaxAmount(maxAmount, nameCode);
                    }
                }
            }
            else if (NameCode == nameCode)
            {
                MaxValue = maxAmount;
            }
        }
    }
}
