/*
 * Extends the shared crew detail with role and category, and converts it, or a sequence of it,
 * into domain CrewGroundActivityDetail objects.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Ground;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
   public class ResponseCrewGroundActivityDetail : Activities.Shared.ResponseCrewDetail
   {
      public string Role { get; set; }
      public string Category { get; set; }
   }

   public static class ResponseCrewGroundActivityDetailExtensions
   {
      /// <summary>
      /// Copies fields one to one, including Base inherited from ResponseCrewDetail, except Rank,
      /// which becomes RankCode.
      /// </summary>
      public static CrewGroundActivityDetail ToEntity(this ResponseCrewGroundActivityDetail context)
      {
         return new CrewGroundActivityDetail
         {
            CrewId = context.CrewId,
            FullName = context.FullName,
            Name = context.Name,
            RankCode = context.Rank,
            Email = context.Email,
            PhoneNumber = context.PhoneNumber,
            PhotoUpdateDate = context.PhotoUpdateDate,
            Role = context.Role,
            Category = context.Category,
            Base = context.Base
         };
      }

      public static IEnumerable<CrewGroundActivityDetail> ToEntities(this IEnumerable<ResponseCrewGroundActivityDetail> context)
      {
         // Returns null for null input. Each detail is converted lazily, when the result is
         // enumerated.
         return context?.Select(detail => detail.ToEntity());
      }
   }
}
