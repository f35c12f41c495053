/*
 * Holds a full calendar response: days, deferred records, monthly scheduled hours, cabin services
 * and registration data. It builds the domain Calendar by running each list through its ToEntities
 * and materialising it with ToList.
 */
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Deferreds;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.RegistrationData;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.CabinServices;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
   public class ResponseCalendar
   {
      public List<ResponseDay> Days { get; set; }
      public List<ResponseDeferred> Deferreds { get; set; }
      public List<ResponseMonthScheduledHours> ScheduledHours { get; set; }
      public IEnumerable<ResponseCabinService> CabinServices { get; set; }
      public IEnumerable<ResponseRegistrationData> RegistrationsData { get; set; }
   }

   public static class ResponseCalendarExtensions
   {
      /// <summary>
      /// Fully qualified because, inside this namespace, Calendar names the enclosing namespace
      /// rather than the domain type.
      /// </summary>
      public static WelsaLin.Domain.Calendar.ValueObject.Base.Calendar ToEntity(this ResponseCalendar context)
      {
         // Each ToEntities returns null for a null list, and ToList then throws
         // ArgumentNullException, so all five collections must be present.
         return new WelsaLin.Domain.Calendar.ValueObject.Base.Calendar
         {
            Days = context.Days
               .ToEntities()
               .ToList(),
            Deferreds = context.Deferreds
               .ToEntities()
               .ToList(),
            MonthsScheduledHours = context.ScheduledHours
               .ToEntities()
               .ToList(),
            CabinServices = context.CabinServices
               .ToEntities()
               .ToList(),
            RegistrationsData = context.RegistrationsData
               .ToEntities()
               .ToList()
         };
      }

   }
}
