/*
 * Holds a flight activity read from JSON with Newtonsoft and turns it into a domain
 * FlightActivity. Its extension copies the positional flag, the duty and rest timings and the
 * extended flag one to one. It converts the flight detail list through ToEntities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Gardaria.Employee.Notify.Api.Entities.JsonConverters;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base;
using WelsaLin.Domain.Calendar.ValueObject.Activities;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
   public class ResponseFlightActivity : ResponseActivity
   {
      /// <summary>
      /// Only this property has an explicit JSON name; the others bind by their own property names.
      /// </summary>
      [JsonProperty("isPositional")]
      public bool IsPositional { get; set; }

      [JsonConverter(typeof(ResponseFlightExtendedConverter))]
      public IList<ResponseFlightExtended> FlightDetails { get; set; }

      /// <summary>
      /// The nullable timings are passed through unchanged, so null means absent in the domain
      /// object too.
      /// </summary>
      public TimeSpan? BlockTime { get; set; }

      public TimeSpan? DutyPeriod { get; set; }

      public TimeSpan? FlightDutyPeriod { get; set; }

      public TimeSpan? FlightDutyPeriodMaximum { get; set; }
      public TimeSpan? Margin { get; set; }

      public TimeSpan? Rest { get; set; }

      public bool IsExtended { get; set; }
   }

   public static class ResponseFlightActivityExtensions
   {
      /// <summary>
      /// Sets only the members declared on this class. A null FlightDetails stays null instead of
      /// becoming an empty list.
      /// </summary>
      public static FlightActivity ToFlightEntity(this ResponseFlightActivity context)
      {
         return new FlightActivity
         {
            IsPositional = context.IsPositional,
            FlightDetails = context.FlightDetails?.ToEntities().ToList(),
            DutyPeriod = context.DutyPeriod,
            FlightDutyPeriod = context.FlightDutyPeriod,
            FlightDutyPeriodMaximum = context.FlightDutyPeriodMaximum,
            Margin = context.Margin,
            Rest = context.Rest,
            BlockTime = context.BlockTime,
            IsExtended = context.IsExtended
         };
      }
   }
}
