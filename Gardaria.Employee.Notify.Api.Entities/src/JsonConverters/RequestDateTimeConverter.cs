/*
 * Newtonsoft date converter that writes and parses dates in the fixed yyyy-MM-dd format, without a
 * time of day.
 */
using Newtonsoft.Json.Converters;

namespace Gardaria.Employee.Notify.Api.Entities.JsonConverters
{
    public class RequestDateTimeConverter : IsoDateTimeConverter
    {
        public RequestDateTimeConverter()
        {
            base.DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
