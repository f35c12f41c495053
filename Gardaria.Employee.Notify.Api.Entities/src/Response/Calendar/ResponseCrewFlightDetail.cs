/*
 * Maps flight crew details into the domain CrewFlightDetail. The response class adds check-in,
 * categories and training code to the crew fields it inherits. ToEntity copies those and the
 * inherited id, names, rank, contact data, photo date and base into a new entity. ToEntities
 * applies ToEntity across a sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Items.Flight.CrewDetail;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Shared;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
    public class ResponseCrewFlightDetail : ResponseCrewDetail
    {
        [JsonProperty("checkIn")]
        public bool CheckIn { get; set; }

        [JsonProperty("categories")]
        public IEnumerable<ResponseCategory> Categories { get; set; }

        [JsonProperty("trainingCode")]
        public string TrainingCode { get; set; }
    }

    public static class ResponseCrewFlightDetailExtensions
    {
        public static IEnumerable<CrewFlightDetail> ToEntities(this IEnumerable<ResponseCrewFlightDetail> context)
        {
            // A null sequence yields null. Otherwise Select is lazy, so each enumeration maps
            // again, and the ToList in FillCommonInfo fixes one snapshot.
            if (context == null)
            {
                return null;
            }

            return context
                .Select(ToEntity);
        }

        public static CrewFlightDetail ToEntity(this ResponseCrewFlightDetail context)
        {
            // context is dereferenced directly, so it must not be null. Rank is stored as
            // RankCode, and Categories goes through the category sequence mapper.
            return new CrewFlightDetail
            {
                CrewId = context.CrewId,
                FullName = context.FullName,
                Name = context.Name,
                RankCode = context.Rank,
                Email = context.Email,
                PhoneNumber = context.PhoneNumber,
                TrainingCode = context.TrainingCode,
                PhotoUpdateDate = context.PhotoUpdateDate,
                Categories = context.Categories.ToEntities(),
                CheckIn = context.CheckIn,
                Base = context.Base
            };
        }
    }
}
