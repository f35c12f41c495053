/*
 * Declares a rest-activity response that adds no members to ResponseActivity and has no conversion
 * here.
 */
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
   public class ResponseRestActivity : ResponseActivity
   {

   }
}
