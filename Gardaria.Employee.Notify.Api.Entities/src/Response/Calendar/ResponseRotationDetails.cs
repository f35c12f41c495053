/*
 * Converts a rotation response, with its code, number, date and flights, into a domain
 * RotationDetails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
   public class ResponseRotationDetails
   {
      public string RotationCode { get; set; }
      public long RotationNumber { get; set; }
      public DateTime RotationDate { get; set; }
      public List<ResponseRotationFlight> RotationFlights { get; set; }
   }

   public static class ResponseRotationDetailsExtensions
   {
      public static RotationDetails ToEntity(this ResponseRotationDetails context)
      {
         // A null RotationFlights stays null. The second null-conditional also yields null if
         // ToEntities returns null, instead of throwing on ToList.
         return new RotationDetails
         {
            RotationCode = context.RotationCode,
            RotationDate = context.RotationDate,
            RotationFlights = context.RotationFlights?.ToEntities()?.ToList(),
            RotationNumber = context.RotationNumber
         };
      }
   }
}
