/*
 * Converts a training facility response into a domain Facility, splitting its multi-line address
 * into three fixed address fields.
 */
using System;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Base.Training;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
   public class ResponseFacility
   {
      public string Device { get; set; }
      public string Address { get; set; }
      public string Location { get; set; }
   }

   public static class ResponseFacilityExtensions
   {
      public static Facility ToEntity(this ResponseFacility context)
      {
         // Splits on CRLF only and drops empty entries. For example, "A\r\n\r\nB" gives Address1
         // "A", Address2 "B" and an empty Address3. A null or empty Address gives three empty
         // strings, and lines past the third are dropped.
         string[] addressLines = string.IsNullOrEmpty(context.Address) ? null : context.Address.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

         return new Facility
         {
            Device = context.Device,
            Address1 = addressLines != null && addressLines.Any() ? addressLines[0] : string.Empty,
            Address2 = addressLines != null && addressLines.Any() && addressLines.Length > 1 ? addressLines[1] : string.Empty,
            Address3 = addressLines != null && addressLines.Any() && addressLines.Length > 2 ? addressLines[2] : string.Empty,
            Location = context.Location
         };
      }
   }
}
