using System.Collections.Generic;

namespace Gardaria.Employee.MVVM.Models.RemoteConfig
{
    /// <summary>
    /// Remotely configured variables of an HTML document (the bank guarantee, the pilots' uniform
    /// order): each one says which element of the page is replaced and how its value is rendered.
    /// </summary>
    public class RemoteConfigHtmlVariables
    {
        public List<HtmlVariable> Variables { get; set; }
    }
}
