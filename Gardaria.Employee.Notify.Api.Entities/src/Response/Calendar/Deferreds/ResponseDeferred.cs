/*
 * Maps a deferred-defect record for an aircraft registration, with its flight infos and HIL items,
 * to a domain Deferred. Each list is delegated to the matching ToEntities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Deferreds
{
   public class ResponseDeferred
   {
      public string AircraftRegistration { get; set; }
      public IEnumerable<ResponseDeferredFlightInfo> FlightInfos { get; set; }
      public IEnumerable<ResponseDeferredHil> Hils { get; set; }
      public DateTime LastUpdateUtc { get; set; }
   }

   public static class ResponseDeferredExtensions
   {
      public static IEnumerable<Deferred> ToEntities(this IEnumerable<ResponseDeferred> context)
      {
         return context?.Select(ToEntity);
      }

      public static Deferred ToEntity(this ResponseDeferred context)
      {
         // LastUpdateUtc is not copied. The nested ToEntities calls return null for null lists and
         // otherwise map lazily.
         return new Deferred
         {
            AircraftRegistration = context.AircraftRegistration,
            FlightInfos = context.FlightInfos.ToEntities(),
            Hils = context.Hils.ToEntities()
         };
      }
   }
}
