/*
 * Maps an incidence activity response, which adds no members to ResponseActivity, to a domain
 * IncidenceActivity.
 */
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
   public class ResponseIncidenceActivity : ResponseActivity
   {

   }

   public static class ResponseIncidenceActivityExtensions
   {
      /// <summary>
      /// Reads nothing from context, so even a null receiver returns a new, empty
      /// IncidenceActivity.
      /// </summary>
      public static IncidenceActivity ToIncidenceActivityEntity(this ResponseIncidenceActivity context)
      {
         return new IncidenceActivity();
      }
   }
}
