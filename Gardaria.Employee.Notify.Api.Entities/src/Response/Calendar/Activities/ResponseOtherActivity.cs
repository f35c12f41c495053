/*
 * Maps an other-activity response, which adds no members to ResponseActivity, to a domain
 * OtherActivity.
 */
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
   public class ResponseOtherActivity : ResponseActivity
   {

   }

   public static class ResponseOtherActivityExtensions
   {
      /// <summary>
      /// Reads nothing from context, so even a null receiver returns a new, empty OtherActivity.
      /// </summary>
      public static OtherActivity ToOtherActivityEntity(this ResponseOtherActivity context)
      {
         return new OtherActivity();
      }
   }
}
