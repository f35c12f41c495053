using System.Collections.Generic;
using Gardaria.Employee.MVVM.Models.Base;

namespace Gardaria.Employee.MVVM.Models.RemoteConfig
{
    /// <summary>
    /// A form section as the remote configuration stores it, with its fields.
    /// </summary>
    public class RemoteConfigSection : Section
    {
        public List<RemoteConfigField> Fields { get; set; }

        /// <summary>
        /// Hands the maximum to every field of the section; see RemoteConfigField.SetMaxAmount.
        /// </summary>
        public void SetMaxAmount(object maxAmount, string nameCode)
        {
            if (Fields != null && Fields.Count > 0)
            {
                Fields.ForEach(field => field.SetMaxAmount(maxAmount, nameCode));
            }
        }
    }
}
