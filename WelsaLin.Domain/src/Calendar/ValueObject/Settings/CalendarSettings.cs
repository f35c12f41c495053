/*
 * Process-wide time display settings and the conversion behind Planification's BeginBySettings and
 * EndBySettings. TimeZone and BaseTimeZoneVariation are static, so they must be set before any
 * conversion, and a change affects every later read.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Entities.DataModel;

namespace WelsaLin.Domain.Calendar.ValueObject.Settings
{
    public static class CalendarSettings
    {
        public static CalendarTimeZone TimeZone { get; set; }

        public static IEnumerable<BaseTimeZoneVariation> BaseTimeZoneVariation { get; set; }

        /// <summary>
        /// Null passes through unchanged.
        /// </summary>
        public static DateTime? ToSettingsDateTime(this DateTime? context, TimeSpan airportOffSet = default)
        {
            if (context == null)
            {
                return context;
            }
            
            return context.Value.ToSettingsDateTime(airportOffSet);
        }

        /// <summary>
        /// AirportTime adds the given offset. BaseTime adds the offset of the variation active at
        /// context, or leaves context as it is when none is found. Any other setting returns
        /// context unchanged.
        /// </summary>
        public static DateTime ToSettingsDateTime(this DateTime context, TimeSpan airportOffSet = default)
        {
            if (TimeZone == CalendarTimeZone.AirportTime)
            {
                return context.Add(airportOffSet);
            }

            if (TimeZone == CalendarTimeZone.BaseTime)
            {
                var item = BaseTimeZoneVariation.GetActiveBaseTimeZoneVariation(context);
                if (item != null)
                    return context.Add(item.OffsetToTimeSpan());
                else
                    return context;
            }

            return context;
        }
    }
}
