using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Common.ValueObject.PhotoCrew;

namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// A crew member's photo; Photo is Base64 text and may be null or empty when there is none.
    /// </summary>
    public class ResponseCrewPhotosDto
    {
        public int CrewId { get; set; }
        public string Photo { get; set; }
    }

    public static class ResponseCrewPhotosDtoExtensions
    {
        /// <summary>
        /// Maps every photo in order, keeping the Base64 text as it is.
        /// </summary>
        public static List<PhotoCrew> ToEntities(this IEnumerable<ResponseCrewPhotosDto> context)
        {
            return context.Select(ToEntity).ToList();
        }

        public static PhotoCrew ToEntity(this ResponseCrewPhotosDto context) =>
            new PhotoCrew
            {
                CrewId = context.CrewId,
                Photo = context.Photo
            };
    }
}
