/*
 * Carries a single HTML string, which Json.NET maps to and from the "html" key.
 */
using Newtonsoft.Json;

namespace WelsaLin.Domain.Calendar.ValueObject
{
    public class CalendarHtml
    {
        [JsonProperty("html")]
        public string Html { get; set; }
    }
}
