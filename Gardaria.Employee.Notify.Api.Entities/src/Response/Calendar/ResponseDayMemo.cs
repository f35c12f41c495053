/*
 * Maps each day memo of a response to a domain DayMemo, either one to one or lazily over a
 * sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
   public class ResponseDayMemo
   {
      public string Message { get; set; }
      public int LineNumber { get; set; }
      public bool HideMemoData { get; set; }
      public DateTime LastUpdate { get; set; }

   }

   public static class ResponseDayMemoExtensions
   {
      public static IEnumerable<DayMemo> ToEntities(this IEnumerable<ResponseDayMemo> context)
      {
         // Returns null, not an empty sequence, for null input.
         return context?.Select(ToEntity);
      }

      /// <summary>
      /// Message is renamed to MemoData; the line number, hide flag and last-update time are copied
      /// unchanged.
      /// </summary>
      public static DayMemo ToEntity(this ResponseDayMemo context)
      {
         return new DayMemo
         {
            MemoData = context.Message,
            LineNumber = context.LineNumber,
            HideMemoData = context.HideMemoData,
            LastUpdate = context.LastUpdate
         };
      }
   }
}
