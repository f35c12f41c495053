/*
 * Maps a generic ground activity response, which adds no members to ResponseActivity, to a domain
 * GenericGroundActivity.
 */
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
   public class ResponseGenericGroundActivity : ResponseActivity
   {

   }

   public static class ResponseGenericGroundActivityExtensions
   {
      /// <summary>
      /// Reads nothing from context, so even a null receiver returns a new, empty
      /// GenericGroundActivity.
      /// </summary>
      public static GenericGroundActivity ToGenericGroundActivityEntity(this ResponseGenericGroundActivity context)
      {
         return new GenericGroundActivity();
      }
   }
}
