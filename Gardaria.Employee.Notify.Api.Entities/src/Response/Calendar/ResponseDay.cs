/*
 * Represents one calendar day with its activities and memos, and converts it to a domain
 * CalendarDay, materialising both converted lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
   public class ResponseDay
   {
      public DateTime Day { get; set; }

      /// <summary>
      /// Newtonsoft reads this list through ResponseActivityConverter instead of its default
      /// deserialisation.
      /// </summary>
      [JsonConverter(typeof(ResponseActivityConverter))]
      public IList<ResponseActivity> Activities { get; set; }

      public IList<ResponseDayMemo> Memos { get; set; }
   }

   public static class ResponseDayExtensions
   {
      public static IEnumerable<CalendarDay> ToEntities(this IEnumerable<ResponseDay> context)
      {
         return context?.Select(ToEntity);
      }

      public static CalendarDay ToEntity(this ResponseDay context)
      {
         // Memos goes through a null-conditional, so missing memos give null DayMemos. Activities
         // is converted without that guard.
         return new CalendarDay
         {
            Day = context.Day,
            Activities = context.Activities
               .ToEntities()
               .ToList(),
            DayMemos = context.Memos?
               .ToEntities()
               .ToList()
         };
      }
   }
}
