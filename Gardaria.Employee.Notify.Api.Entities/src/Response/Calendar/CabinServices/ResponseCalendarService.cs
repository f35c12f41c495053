/*
 * Carries cabin-service type and description pairs and copies them into domain CabinService
 * objects, either singly or as a lazily mapped sequence.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.CabinServices;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.CabinServices
{
   public class ResponseCabinService
   {
      public string Type { get; set; }
      public string Description { get; set; }
   }

   public static class CabinServiceExtensions
   {
      /// <summary>
      /// Returns null for a null sequence. Otherwise, mapping runs only when the result is
      /// enumerated.
      /// </summary>
      public static IEnumerable<CabinService> ToEntities(this IEnumerable<ResponseCabinService> context)
      {
         return context?.Select(ToEntity);
      }

      public static CabinService ToEntity(this ResponseCabinService context)
      {
         return new CabinService
         {
            Type = context.Type,
            Description = context.Description
         };
      }
   }
}
