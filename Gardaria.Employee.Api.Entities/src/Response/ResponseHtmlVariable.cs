/*
 * Describes one HTML template variable: placement data (Order, Tag, class strings, Format), a
 * RemoteConfigHtmlVariableType and the Value to insert.
 */
using Gardaria.Employee.Api.Entities.Enum;

namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseHtmlVariable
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
