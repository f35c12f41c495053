/*
 * Maps flight language entries to domain Language values. ToEntity copies Code and Description
 * into a new Language. ToEntities returns null for a null sequence and otherwise projects each
 * item lazily with Select, so the mapping happens only when the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Flights.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base
{
    public class ResponseFlightLanguages
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public static class ResponseFlightLanguagesExtensions
    {
        public static IEnumerable<Language> ToEntities(this IEnumerable<ResponseFlightLanguages> context)
        {
            if (context == null)
            {
                return null;
            }

            return context
                .Select(ToEntity);
        }

        public static Language ToEntity(this ResponseFlightLanguages context) =>
            new Language
            {
                Code = context.Code,
                Description = context.Description
            };
    }
}
