/*
 * Copies a deferred-flight record's number and date into a domain FlightInfo, either one item at a
 * time or across a sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Deferreds
{
   public class ResponseDeferredFlightInfo
   {
      public string FlightNumber { get; set; }
      public DateTime FlightDate { get; set; }
   }

   public static class ResponseDeferredFlightInfoExtensions
   {
      /// <summary>
      /// A null sequence gives null, not an empty sequence. Items are mapped lazily on enumeration,
      /// and a null item throws in ToEntity.
      /// </summary>
      public static IEnumerable<FlightInfo> ToEntities(this IEnumerable<ResponseDeferredFlightInfo> context)
      {
         return context?.Select(ToEntity);
      }

      public static FlightInfo ToEntity(this ResponseDeferredFlightInfo context)
      {
         return new FlightInfo
         {
            FlightDate = context.FlightDate,
            FlightNumber = context.FlightNumber
         };
      }
   }
}
