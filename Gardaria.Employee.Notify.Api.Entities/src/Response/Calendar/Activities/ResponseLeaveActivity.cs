/*
 * Maps a leave activity response, which adds no members to ResponseActivity, to a domain
 * LeaveActivity.
 */
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
   public class ResponseLeaveActivity : ResponseActivity
   {

   }

   public static class ResponseLeaveActivityExtensions
   {
      /// <summary>
      /// Reads nothing from context, so even a null receiver returns a new, empty LeaveActivity.
      /// </summary>
      public static LeaveActivity ToLeaveActivityEntity(this ResponseLeaveActivity context)
      {
         return new LeaveActivity();
      }
   }
}
