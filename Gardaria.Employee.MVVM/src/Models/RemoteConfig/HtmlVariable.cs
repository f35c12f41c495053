using Gardaria.Employee.Api.Entities.Enum;

namespace Gardaria.Employee.MVVM.Models.RemoteConfig
{
    /// <summary>
    /// One variable of a remotely configured HTML page: the element id it replaces (Name), the tag
    /// and classes written in its place, and how Value is rendered (Type, with Format for dates).
    /// </summary>
    public class HtmlVariable
    {
        public string Name { get; set; }
        public int Order { get; set; }
        public string Tag { get; set; }
        public string AditionalsClass { get; set; }
        public string ChangeClass { get; set; }
        public string Format { get; set; }
        public RemoteConfigHtmlVariableType Type { get; set; }
        public string Value { get; set; }
    }
}
