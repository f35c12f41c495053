/*
 * Declares a crew member's schedule entry read from a response: identity, rank, contact details,
 * training code, photo update date, categories, activity date and check-in flag. No conversion is
 * defined here.
 */
using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
   public class ResponseCrewSchedule
   {
      public int CrewId { get; set; }
      public string FullName { get; set; }
      public string Name { get; set; }
      public string RankCode { get; set; }

      public string Email { get; set; }
      public string PhoneNumber { get; set; }

      public string TrainingCode { get; set; }
      public DateTime? PhotoUpdateDate { get; set; }
      public List<string> Categories { get; set; }
      public DateTime ActivityDate { get; set; }
      public bool CheckIn { get; set; }
      
   }
}
