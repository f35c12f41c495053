/*
 * Maps an e-learning activity response, which adds no members to ResponseActivity, to a domain
 * ElearningActivity.
 */
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
   public class ResponseElearningActivity : ResponseActivity
   {

   }

   public static class ResponseElearningActivityExtensions
   {
      /// <summary>
      /// Reads nothing from context, so even a null receiver returns a new, empty
      /// ElearningActivity.
      /// </summary>
      public static ElearningActivity ToElearningActivityEntity(this ResponseElearningActivity context)
      {
         return new ElearningActivity();
      }
   }
}
