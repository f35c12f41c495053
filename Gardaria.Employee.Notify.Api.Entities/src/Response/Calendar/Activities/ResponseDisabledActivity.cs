/*
 * Maps a disabled-activity response, which adds no members to ResponseActivity, to a domain
 * DisabledActivity.
 */
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
   public class ResponseDisabledActivity : ResponseActivity
   {

   }

   public static class ResponseDisabledActivityExtensions
   {
      /// <summary>
      /// Reads nothing from context, so even a null receiver returns a new, empty DisabledActivity.
      /// </summary>
      public static DisabledActivity ToDisabledActivityEntity(this ResponseDisabledActivity context)
      {
         return new DisabledActivity();
      }
   }
}
