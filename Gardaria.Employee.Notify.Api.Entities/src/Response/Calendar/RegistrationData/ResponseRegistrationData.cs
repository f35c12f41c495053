/*
 * Copies registration and information text pairs into domain RegistrationData objects, either
 * singly or lazily over a sequence.
 */
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.RegistrationData
{
    using WelsaLin.Domain.Calendar.ValueObject.RegistrationData;

    public class ResponseRegistrationData
    {
        public string Registration { get; set; }
        public string Information { get; set; }
    }

    public static class ResponseRegistrationDataExtensions
    {
        public static IEnumerable<RegistrationData> ToEntities(this IEnumerable<ResponseRegistrationData>context)
        {
            return context?.Select(ToEntity);
        }

        public static RegistrationData ToEntity(this ResponseRegistrationData context)
        {
            return new RegistrationData
            {
                Information = context.Information,
                Registration = context.Registration
            };
        }
    }
}
