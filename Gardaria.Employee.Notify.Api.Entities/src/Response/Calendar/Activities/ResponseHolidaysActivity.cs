/*
 * Maps a holidays activity response, which adds no members to ResponseActivity, to a domain
 * HolidaysActivity.
 */
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
   public class ResponseHolidaysActivity : ResponseActivity
   {

   }

   public static class ResponseHolidaysActivityExtensions
   {
      /// <summary>
      /// Reads nothing from context, so even a null receiver returns a new, empty HolidaysActivity.
      /// </summary>
      public static HolidaysActivity ToHolidaysActivityEntity(this ResponseHolidaysActivity context)
      {
         return new HolidaysActivity();
      }
   }
}
