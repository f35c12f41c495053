/*
 * Converts simulator crew details from a response into domain CrewSimulatorDetail objects, either
 * singly or across a sequence whose items ToEntities maps through ToEntity.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Simulator;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
   public static class ResponseCrewSimulatorDetailExtensions
   {
      /// <summary>
      /// Copies fields one to one, except Rank, which becomes RankCode. A null context throws when
      /// its first member is read.
      /// </summary>
      public static CrewSimulatorDetail ToEntity(this ResponseCrewSimulatorDetail context)
      {
         return new CrewSimulatorDetail
         {
            CrewId = context.CrewId,
            FullName = context.FullName,
            Name = context.Name,
            RankCode = context.Rank,
            Email = context.Email,
            PhoneNumber = context.PhoneNumber,
            PhotoUpdateDate = context.PhotoUpdateDate,
            Component = context.Component,
            Role = context.Role,
            Category = context.Category,
            License = context.License,
            Licenses = context.Licenses
         };
      }

      public static IEnumerable<CrewSimulatorDetail> ToEntities(this IEnumerable<ResponseCrewSimulatorDetail> context)
      {
         // Null input yields null. Otherwise, items are mapped lazily when enumerated.
         return context?.Select(detail => detail.ToEntity());
      }
   }
}
