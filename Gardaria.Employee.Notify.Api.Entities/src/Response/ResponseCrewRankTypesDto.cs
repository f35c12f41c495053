using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// A crew rank type; CabinOrTecnical is an integer code telling cabin from technical ranks.
    /// </summary>
    public class ResponseCrewRankTypesDto
    {
        public int CrewRankTypeId { get; set; }
        public string RankCode { get; set; }
        public string RankCodeAIMS { get; set; }
        public string Description { get; set; }
        public int CabinOrTecnical { get; set; }
    }

    public static class ResponseCrewRankTypesDtoExtensions
    {
        /// <summary>
        /// Gathers all rank types, in order, into one RankTypes set stamped now.
        /// </summary>
        public static RankTypes ToEntity(this IEnumerable<ResponseCrewRankTypesDto> context)
        {
            return new RankTypes
            {
                RankTypesList = context.Select(ToEntity).ToList()
            };
        }

        /// <summary>
        /// The rank code becomes the text Id, the code the crew rosters carry as their rank.
        /// </summary>
        public static RankType ToEntity(this ResponseCrewRankTypesDto context) =>
            new RankType
            {
                Id = context.RankCode,
                CrewRankTypeId = context.CrewRankTypeId,
                RankCode = context.RankCode,
                RankCodeAIMS = context.RankCodeAIMS,
                Description = context.Description,
                CabinOrTecnical = context.CabinOrTecnical
            };
    }
}
