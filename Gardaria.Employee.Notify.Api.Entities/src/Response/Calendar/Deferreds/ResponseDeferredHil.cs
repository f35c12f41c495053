/*
 * Maps a HIL item of a deferred record field by field to a domain Hil. The fields are its MEL and
 * CDL items, category, defect text, expected date and order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Deferreds
{
   public class ResponseDeferredHil
   {
      public string MelItem { get; set; }
      public string CdlItem { get; set; }
      public string CategoryDescription { get; set; }
      /// <summary>
      /// Already typed as the domain HilType, so it is assigned directly without conversion.
      /// </summary>
      public HilType HilType { get; set; }
      public string DefectDescription { get; set; }
      public string Category { get; set; }
      /// <summary>
      /// A null ExpectedDate stays null in the Hil.
      /// </summary>
      public DateTime? ExpectedDate { get; set; }
      public short Order { get; set; }
   }

   public static class ResponseDeferredHilExtensions
   {
      /// <summary>
      /// Null in gives null out. A non-null sequence is projected lazily through ToEntity.
      /// </summary>
      public static IEnumerable<Hil> ToEntities(this IEnumerable<ResponseDeferredHil> context)
      {
         return context?.Select(ToEntity);
      }

      public static Hil ToEntity(this ResponseDeferredHil context)
      {
         return new Hil
         {
            Category = context.Category,
            CategoryDescription = context.CategoryDescription,
            CdlItem = context.CdlItem,
            DefectDescription = context.DefectDescription,
            ExpectedDate = context.ExpectedDate,
            HilType = context.HilType,
            MelItem = context.MelItem,
            Order = context.Order
         };
      }
   }
}
