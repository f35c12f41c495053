using System.Collections.Generic;
using Gardaria.Employee.MVVM.Models.Base;

namespace Gardaria.Employee.MVVM.Models.RemoteConfig
{
    /// <summary>
    /// A form as the remote configuration stores it: its texts and type, its sections and the
    /// fields that sit outside any section.
    /// </summary>
    public class RemoteConfigForm : Form
    {
        public List<RemoteConfigSection> Sections { get; set; }
        public List<RemoteConfigField> Fields { get; set; }
    }
}
