/*
 * Maps a reserved activity response, which adds no members to ResponseActivity, to a domain
 * ReservedActivity.
 */
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
   public class ResponseReservedActivity : ResponseActivity
   {

   }

   public static class ResponseReservedActivityExtensions
   {
      /// <summary>
      /// Reads nothing from context, so even a null receiver returns a new, empty ReservedActivity.
      /// </summary>
      public static ReservedActivity ToReservedActivityEntity(this ResponseReservedActivity context)
      {
         return new ReservedActivity();
      }
   }
}
